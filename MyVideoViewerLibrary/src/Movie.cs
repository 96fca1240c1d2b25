using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MyVideoViewerLibrary {
    #region Event Handler for dealing with files
    /// <summary>
    /// Raised on a movie so its provider can fill in the file list only when it is needed.
    /// </summary>
    public delegate void GetFilesEvent(Movie movie);
    #endregion

    /// <summary>
    /// One movie as a movie source hands it out. The source fills the fields, keeps its own record
    /// in Data and finds the files on disk when GetFiles raises OnGetFiles.
    /// </summary>
    public class Movie : INotifyPropertyChanged {
        public Movie() {
            Genres = new List<Genre>();
            Studios = new List<Studio>();
            Cast = new List<CastMember>();
            Files = new List<string>();
        }

        public string Title { get; set; }
        public string SortTitle { get; set; }
        public string Description { get; set; }
        public string IMDBId { get; set; }
        public int Runtime { get; set; }
        public DateTime? DateAdded { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public string MPAARating { get; set; }
        public string MPAARatingDescription { get; set; }
        public decimal? Rating { get; set; }
        public string Director { get; set; }
        public string Trailer { get; set; }
        public string PosterImageLocation { get; set; }
        public string BackgroundImageLocation { get; set; }
        public List<Genre> Genres { get; set; }
        public List<Studio> Studios { get; set; }
        public List<CastMember> Cast { get; set; }
        public List<string> Files { get; set; }

        /// <summary>
        /// The source's own record of the movie, read back by its handlers.
        /// </summary>
        public object Data { get; set; }

        private bool watched;
        /// <summary>
        /// Raises PropertyChanged, so a source that keeps watched state can write it back.
        /// </summary>
        public bool Watched {
            get { return watched; }
            set {
                if (watched != value) {
                    watched = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Watched"));
                }
            }
        }

        public event GetFilesEvent OnGetFiles;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Empties Files and lets the source fill them again.
        /// </summary>
        public void GetFiles() {
            Files.Clear();
            if (OnGetFiles != null)
                OnGetFiles(this);
        }
    }
}
