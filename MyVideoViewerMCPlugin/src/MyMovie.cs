/*
 * Wraps a library Movie as a Media Center view model. It turns the Movie's fields into display
 * strings and images, and it exposes UI choice objects for the watched flag, the previews option
 * and a trailer-count spinner. Only the constructor that takes a Movie links the watched checkbox
 * to the Movie: it copies Watched into the checkbox and writes later changes back. Files stays
 * unset until GetFiles builds the labelled play list.
 */
using Microsoft.MediaCenter.UI;
using MyVideoViewerLibrary;
using static MyVideoViewerLibrary.MoviesBusiness;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyVideoViewerMCPlugin
{
    public class MyMovie
    {

        public Movie MovieTitle { get; set; }

        public string Title { get { return MovieTitle.Title; } }
        public string SortTitle { get { return MovieTitle.SortTitle; } }

        /// <summary>
        /// Runtime is stored in minutes: 135 becomes "2h 15m". Zero or negative values give an
        /// empty string.
        /// </summary>
        public string Runtime
        {
            get
            {
                if (MovieTitle.Runtime > 0)
                {
                    TimeSpan t = TimeSpan.FromMinutes(MovieTitle.Runtime);
                    return string.Format("{0}h {1}m", t.Hours, t.Minutes);
                }
                return "";
            }
        }

        /// <summary>
        /// A null Studios list gives an empty string. Otherwise the studio names are joined with ",
        /// ".
        /// </summary>
        public string Studio
        {
            get
            {
                if (MovieTitle.Studios == null)
                    return "";
                return string.Join(", ", MovieTitle.Studios.Select(s => s.Name).ToArray());
            }
        }

        public string Rating { get { return MovieTitle.MPAARating; } }

        public string MovieDescription { get { return MovieTitle.Description; } }

        public string Genre
        {
            get
            {
                if (MovieTitle.Genres == null)
                    return "";
                return string.Join(", ", MovieTitle.Genres.Select(s => s.GenreDesc).ToArray());

            }
        }

        public string FolderImage { get { return this.MovieTitle.PosterImageLocation; } }

        /// <summary>
        /// ShowBackgroundImage and BackgroundImage use the same file-exists check, so the flag
        /// tells whether the real background or the bundled "clear" resource is shown.
        /// </summary>
        public bool ShowBackgroundImage
        {
            get { return System.IO.File.Exists(this.MovieTitle.BackgroundImageLocation); }
        }

        public Microsoft.MediaCenter.UI.Image BackgroundImage
        {
            get
            {
                if (System.IO.File.Exists(this.MovieTitle.BackgroundImageLocation))
                    return new Microsoft.MediaCenter.UI.Image("file://" + this.MovieTitle.BackgroundImageLocation);
                else
                    return new Microsoft.MediaCenter.UI.Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/clear");
            }
        }
        public DateTime? ReleaseDate { get { return MovieTitle.ReleaseDate; } }

        public string RatingDescription { get { return MovieTitle.MPAARatingDescription; } }

        public string Director { get { return MovieTitle.Director; } }

        public bool ShowWatched
        {
            get
            {
                return MoviesBL.SupportsWatched();
            }
        }

        /// <summary>
        /// Falls back to the bundled NoImage resource when the poster file is missing, so the view
        /// always gets an image.
        /// </summary>
        public Microsoft.MediaCenter.UI.Image Image { get {

            if (System.IO.File.Exists(this.MovieTitle.PosterImageLocation))
                return new Microsoft.MediaCenter.UI.Image("file://" + this.MovieTitle.PosterImageLocation);
            else
                return new Microsoft.MediaCenter.UI.Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/NoImage");
            }
        }

        public List<MediaFile> Files { get; set; }

        public BooleanChoice CheckBoxItem { get; set; }

        public BooleanChoice WatchTrailersCheckBoxItem { get; set; }

        public Choice SpinnerItems { get; set; }

        /// <summary>
        /// Set only by the spinner handler, so it stays 0 until a spinner choice is made.
        /// </summary>
        public int NumberOfTrailersToPlay { get; set; }

        /// <summary>
        /// The spinner options are strings "0" through "6", and the ChosenChanged handler parses
        /// them back to numbers.
        /// </summary>
        public MyMovie()
        {
            this.CheckBoxItem = new BooleanChoice();
            this.WatchTrailersCheckBoxItem = new BooleanChoice();
            this.CheckBoxItem.Description = "Watched";
            this.WatchTrailersCheckBoxItem.Description = "Watch Previews";
            this.WatchTrailersCheckBoxItem.Value = false;
            this.SpinnerItems = new Choice();
            List<string> SpinnerChoices = new List<string>() { "0", "1", "2", "3", "4", "5", "6" };
            this.SpinnerItems.Options = SpinnerChoices;
            this.SpinnerItems.ChosenChanged += SpinnerItems_ChosenChanged;
            
        }

        /// <summary>
        /// this() runs first, so CheckBoxItem already exists here. Its Value is set before the
        /// handler is attached, so the initial assignment is not written back to the Movie.
        /// </summary>
        public MyMovie(Movie title)
            : this()
        {
            this.MovieTitle = title;
            this.CheckBoxItem.Value = MovieTitle.Watched;
            this.CheckBoxItem.PropertyChanged += CheckBoxItem_PropertyChanged;
        }

        void CheckBoxItem_PropertyChanged(IPropertyObject sender, string property)
        {
            // Only changes to Value reach the Movie. Other property notifications are ignored.
            if (property == "Value")
            {
                this.MovieTitle.Watched = CheckBoxItem.Value;
            }
        }

        void SpinnerItems_ChosenChanged(object sender, EventArgs e)
        {
            // Picking "3" sets NumberOfTrailersToPlay to 3.
            this.NumberOfTrailersToPlay = int.Parse(this.SpinnerItems.Chosen.ToString());
        }

        public void GetFiles()
        {
            // Movie.GetFiles fills MovieTitle.Files, and that list must be ready before the loop
            // below reads it.
            this.MovieTitle.GetFiles();
            this.Files = new List<MediaFile>();
            // Files are sorted by name without extension, so "Film-cd1.mkv" comes before
            // "Film-cd2.avi" whatever their extensions.
            foreach (var movieFile in this.MovieTitle.Files.OrderBy(f => System.IO.Path.GetFileNameWithoutExtension(f)))
            {
                this.Files.Add(new MediaFile() { Path = movieFile });
            }

            // A single file is labelled "Play". Three files are labelled "Part 1", "Part 2" and
            // "Part 3".
            if (this.Files.Count == 1)
                this.Files[0].FileName = "Play";
            else
            {
                for (int i = 0; i < this.Files.Count; i++)
                {
                    this.Files[i].FileName = string.Format("Part {0}", i + 1);
                }
            }

            // The trailer is added after labelling, so it keeps the label "Trailer" and is never
            // numbered. It is added only when its file exists on disk.
            if (System.IO.File.Exists(MovieTitle.Trailer))
            {
                this.Files.Add(new MediaFile() { FileName = "Trailer", Path = MovieTitle.Trailer });
            }
        }
    }

    public enum GalleryItemSize
    {
        Small,
        Medium,
        Large,
        Poster
    }
}
