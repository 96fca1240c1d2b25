/*
 * Wraps a MovieTrailer record for display: read-only properties turn its related entities into
 * strings, with "" standing in for a missing studio, director or rating, and the trailer folder is
 * checked for a fanart.jpg background. A Watched check box is kept in step with the record:
 * toggling it sets MovieTrailer.Watched, and the record's change notification for Watched submits
 * the shared data context. GetFiles scans the trailer folder for video files and labels them for
 * playback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using MyVideoViewerLibrary;
using System.IO;

namespace MyVideoViewerMCPlugin
{
    public class Trailer
    {
        /// <summary>
        /// Must be set, as the three-argument constructor does, before any display property or
        /// GetFiles is used.
        /// </summary>
        public MovieTrailer MovieTrailer;

        // Files
        public List<MediaFile> Files { get; set; }

        public List<CastMember> Cast { get; set; } 

        /// <summary>
        /// Extensions include the leading dot to match FileInfo.Extension.
        /// </summary>
        string[] extensions = { ".mov", ".avi", ".mpeg", ".mpg", ".mkv", ".wmv", ".mp4", ".dvr-ms" };

        public BooleanChoice CheckBoxItem
        {
            get
            {
                // Recreated on demand if the setter was given null, so readers always get a choice
                // object.
                if (_checkBoxItem == null)
                {
                    _checkBoxItem = new BooleanChoice();
                }
                return _checkBoxItem;
            }
            set
            {
                _checkBoxItem = value;
            }
        }
        private BooleanChoice _checkBoxItem = new BooleanChoice();

        public string Title
        {
            get
            {
                return MovieTrailer.Title;
            }
        }

        public string Runtime
        {
            get
            {
                return MovieTrailer.Runtime; 
            }
        }

        public string Studio
        {
            get
            {
                if (MovieTrailer.Studio == null)
                    return "";
                else
                    return MovieTrailer.Studio.Name;
            }
        }

        public string Director
        {
            get
            {
                if (MovieTrailer.Director == null) return "";
                else
                    return MovieTrailer.Director.PersonName;
            }
        }

        public string Rating
        {
            get
            {
                if (MovieTrailer.Rating == null) return "";
                else
                   return MovieTrailer.Rating.RatingDesc; 
            }
        }

        public string Description
        {
            get
            {
                return MovieTrailer.Description;
            }
        }

        public string GenreString
        {
            get
            {
                // Genre names are joined with a bare comma, with no space between them.
                return string.Join(",",
                    (from g in MovieTrailer.MovieTrailer_Genres
                     select g.Genre.GenreDesc).ToArray());
            }
        }

        public Image Image { get; set; }

        public bool ShowBackgroundImage
        {
            // Checks the disk on every read, so a fanart file added later is picked up.
            get { return File.Exists(Path.Combine(MovieTrailer.MovieFolder, "fanart.jpg")); }
        }

        public Image BackgroundImage
        {
            get
            {
                string fanartFile = Path.Combine(MovieTrailer.MovieFolder, "fanart.jpg");
                if (File.Exists(fanartFile))
                    return new Image("file://" + fanartFile);
                else
                    return new Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/clear");
            }
        }

        public Trailer() { }

        public Trailer(MovieTrailer movieTrailer, System.Data.Linq.EntitySet<MovieTrailer_Genre> genres,
            System.Data.Linq.EntitySet<MovieTrailer_Person> persons)
        {
            MovieTrailer = movieTrailer;

            CheckBoxItem.Description = "Watched";
            // The initial value is copied before the handler is attached, so loading the box does
            // not write back to the record.
            CheckBoxItem.Value = MovieTrailer.Watched;
            CheckBoxItem.PropertyChanged += new PropertyChangedEventHandler(CheckBoxItem_PropertyChanged);
            MovieTrailer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Trailer_PropertyChanged);
        }

        void Trailer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Watched")
            {
                // Submits every pending change in the shared context, not just this trailer's
                // Watched flag.
                MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();
            }
        }

        public void GetFiles()
        {
            Files = new List<MediaFile>();
            
            DirectoryInfo curDir = new DirectoryInfo(MovieTrailer.MovieFolder);
            // Files are taken oldest write time first, which sets the order of the "Trailer n"
            // labels.
            foreach (FileInfo curFile in curDir.GetFiles().OrderBy(f => f.LastWriteTime))
            {
                // Extension includes the dot and is compared without regard to case, so ".MOV"
                // matches too.
                if (extensions.Contains(curFile.Extension, StringComparer.OrdinalIgnoreCase))
                    Files.Add(new MediaFile { Path = curFile.FullName });
            }

            // A single file is labelled "Watch"; several become "Trailer 1", "Trailer 2" and so
            // on; with none, nothing is labelled.
            if (Files.Count == 1)
                Files[0].FileName = "Watch";
            else
            {
                for (int i = 0; i < Files.Count; i++)
                {
                    Files[i].FileName = string.Format("Trailer {0}", i + 1);
                }
            }
        }

        void CheckBoxItem_PropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "Value")
            {
                // Setting Watched here raises the record's notification, which in turn submits the
                // context.
                MovieTrailer.Watched = CheckBoxItem.Value;
            }
        }
    }
}
