/*
 * Keeps one shared data context over a SQL Server database chosen from application settings, and
 * rebuilds it whenever a setting that shapes the connection changes. The static constructor
 * subscribes to settings changes and then builds the first context, so every static member finds a
 * context ready. Trailer selection reads trailers linked to matching genres, prefers unwatched
 * ones, marks those watched, and maps each chosen trailer to one video file on disk. Playback
 * position and played state are stored per file path, and a new row is inserted when the path has
 * none.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MyVideoViewerLibrary
{
    public class MyVideoViewerBusiness
    {
        /// <summary>
        /// Extensions that count as video files when a trailer folder is scanned; the comparison
        /// ignores case.
        /// </summary>
        private static string[] extensions = new string[] { ".mov", ".avi", ".mpeg", ".mpg", ".mkv", ".wmv", ".mp4", ".dvr-ms", ".m2ts", ".ts" };
        public static VideoViewer VideoViewerContext { get; set; }

        /// <summary>
        /// Runs once, before the class is first used; subscribing before building the context means
        /// later setting changes rebuild it.
        /// </summary>
        static MyVideoViewerBusiness()
        {
            Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Default_PropertyChanged);

            ResetContext();
        }

        private static void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three settings feed GetConnectionString, so changes to any other setting
            // keep the current context.
            if(e.PropertyName == "MovieSource" || e.PropertyName == "MyMoviesServerName" || e.PropertyName == "VideoViewerServerName")
            {
                ResetContext();
            }
        }

        /// <summary>
        /// Each read opens a new connection; a SqlException counts as invalid, and its message is
        /// kept in ErrorMessage. An absent database is invalid too.
        /// </summary>
        public static bool IsValid
        {
            get
            {
                SqlConnection connection = new SqlConnection(GetConnectionString());
                SqlCommand command = new SqlCommand(@"select count(*) from sys.databases where name = 'MyVideoViewer'", connection);
                using (connection)
                {
                    try
                    {
                        connection.Open();
                        return (int)command.ExecuteScalar() > 0;
                    }
                    catch (SqlException ex)
                    {
                        ErrorMessage = ex.Message;
                        return false;
                    }
                }
            }
        }

        public static string ErrorMessage { get; set; }

        /// <summary>
        /// Both MyMovies sources use the MYMOVIES instance on MyMoviesServerName; any other source
        /// uses the SQLEXPRESS instance on VideoViewerServerName. The catalog is MyVideoViewer in
        /// both cases.
        /// </summary>
        private static string GetConnectionString()
        {
            if (Settings.Default.MovieSource == MovieSource.MyMovies || Settings.Default.MovieSource == MovieSource.MyMoviesXML)
                return String.Format(@"Data Source={0}\MYMOVIES;Initial Catalog='MyVideoViewer';Persist Security Info=True;User ID=sa;Password=<password>", Settings.Default.MyMoviesServerName);
            else
                return String.Format(@"Data Source={0}\SQLEXPRESS;Initial Catalog='MyVideoViewer';Persist Security Info=True;User ID=MyVideoViewerUser;Password=<password>", Settings.Default.VideoViewerServerName);
        }

        /// <summary>
        /// Replaces the shared context, so changes made on the old one that were not yet submitted
        /// are not saved by it.
        /// </summary>
        private static void ResetContext()
        {
            if (Settings.Default.MovieSource == MovieSource.MyMovies || Settings.Default.MovieSource == MovieSource.MyMoviesXML)
                VideoViewerContext = new VideoViewer(GetConnectionString());
            else
                VideoViewerContext = new VideoViewer(GetConnectionString());
        }
        /// <summary>
        /// Returns up to number file paths of trailers that share a genre with movie. It returns
        /// fewer when too few trailers match, or when a trailer's folder is missing or holds no
        /// video file.
        /// </summary>
        public static List<string> GetSimilarTrailers(Movie movie, int number)
        {
            var db = VideoViewerContext;
            var genreStrings = movie.Genres.Select(g => g.GenreDesc).ToList();

            // Maps movie genre names to the names trailer genres use. For example, Action and
            // Adventure both become "Action and Adventure", so the list may hold duplicates, which
            // Contains tolerates.
            for (int x = 0; x < genreStrings.Count; x++)
            {
                if (genreStrings[x] == "Suspense/Thriller")
                    genreStrings[x] = "Thriller";
                else if (genreStrings[x] == "Action")
                    genreStrings[x] = "Action and Adventure";
                else if (genreStrings[x] == "Adventure")
                    genreStrings[x] = "Action and Adventure";
                else if (genreStrings[x] == "Science-Fiction")
                    genreStrings[x] = "Science Fiction";
            }


            // The query is deferred, and each ToList below runs it against the database. A trailer
            // appears once per matching genre link.
            var trailers = VideoViewerContext.MovieTrailer_Genres.Where(mg => genreStrings.Contains(mg.Genre.GenreDesc)).Select(mg => mg.MovieTrailer);
            var watchedTrailerList = trailers.Where(t => t.Watched == true).ToList();
            var notWatchedTrailerList = trailers.Where(t => t.Watched == false).ToList();
            List<MovieTrailer> selectedTrailers = new List<MovieTrailer>();
            var random = new Random();

            // Unwatched trailers are drawn at random without replacement and flagged watched. For
            // example, with number 3 and two unwatched trailers, both are taken and one watched
            // trailer fills the last place.
            while (notWatchedTrailerList.Count > 0 && selectedTrailers.Count < number)
            {
                int index = random.Next(0, notWatchedTrailerList.Count);
                MovieTrailer trailer = notWatchedTrailerList[index];
                selectedTrailers.Add(trailer);
                trailer.Watched = true;
                notWatchedTrailerList.Remove(trailer);
            }

            // Watched trailers fill any remaining places, and their flag is left as it is.
            while (watchedTrailerList.Count > 0 && selectedTrailers.Count < number)
            {
                int index = random.Next(0, watchedTrailerList.Count);
                MovieTrailer trailer = watchedTrailerList[index];
                selectedTrailers.Add(trailer);
                watchedTrailerList.Remove(trailer);
            }

            // Persists the Watched flags set above through the shared context.
            VideoViewerContext.SubmitChanges();

            List<string> filePaths = new List<string>();
            foreach (var trailer in selectedTrailers)
            {
                DirectoryInfo folder = new DirectoryInfo(trailer.MovieFolder);

                if (folder.Exists == true)
                {
                    // Files are tried oldest write time first, and only the first file with a
                    // video extension is kept for each trailer.
                    foreach (FileInfo file in folder.GetFiles().OrderBy(f => f.LastWriteTime))
                    {
                        // The extension match ignores case, so ".MOV" is picked too.
                        if (extensions.Contains(file.Extension, StringComparer.OrdinalIgnoreCase))
                        {
                            filePaths.Add(file.FullName);
                            break;
                        }
                    }
                }
            }
            return filePaths;
        }

        /// <summary>
        /// Returns the stored position for an exact path match, or 0 when the path has no row.
        /// </summary>
        public static int GetPlaybackTime(string filePath)
        {
            var playback = VideoViewerContext.MediaPlaybacks.FirstOrDefault(m => m.MediaUrl == filePath);
            if (playback == null)
                return 0;
            else
                return (playback.PlaybackTime);
        }
        /// <summary>
        /// Updates the playback found by path; a new one still has MediaPlaybackId 0, which marks
        /// it for insert before the save.
        /// </summary>
        public static void SetPlaybackTime(string filePath, int seconds)
        {
            var playback = VideoViewerContext.MediaPlaybacks.FirstOrDefault(m => m.MediaUrl == filePath);
            if (playback == null)
                playback = new MediaPlayback { MediaUrl = filePath };

            playback.PlaybackTime = seconds;

            if (playback.MediaPlaybackId == 0)
                VideoViewerContext.MediaPlaybacks.InsertOnSubmit(playback);

            VideoViewerContext.SubmitChanges();
        }

        /// <summary>
        /// Same upsert as SetPlaybackTime, but it writes Played; a new row gets only the path and
        /// this flag from this method.
        /// </summary>
        public static void SetPlayed(string filePath, bool played)
        {
            var playback = VideoViewerContext.MediaPlaybacks.FirstOrDefault(m => m.MediaUrl == filePath);

            if (playback == null)
                playback = new MediaPlayback { MediaUrl = filePath };

            playback.Played = played;

            if (playback.MediaPlaybackId == 0)
                VideoViewerContext.MediaPlaybacks.InsertOnSubmit(playback);

            VideoViewerContext.SubmitChanges();
        }
    }
}
