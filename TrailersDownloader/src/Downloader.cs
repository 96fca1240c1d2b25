/*
 * Downloads the trailers listed in a remote XML feed into one folder per movie, and keeps a LINQ
 * to SQL database of those movies in step with the folders. Start runs the whole job on a
 * BackgroundWorker. StartDownload loads the feed and queues each movieinfo element.
 * ProcessMovieQueue and SaveMovieInfo then take one movie at a time: they filter it by rating,
 * save its XML and poster, record it through ImportFolder and queue its missing trailers.
 * ProcessTrailerQueue downloads those one after another and then returns to the movie queue; once
 * that queue is empty, CleanUp deletes rows and folders of movies not recorded in this run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using MyVideoViewerLibrary;
using System.Data.Linq;


namespace TrailersDownloader
{
    /// <summary>
    /// Callback types for the public events; DownloadProgressChangedEvent passes the WebClient's
    /// own progress arguments through unchanged.
    /// </summary>
    public delegate void DownloaderEvent();
    public delegate void DownloadProgressChangedEvent(DownloadProgressChangedEventArgs e);
    public delegate void StatusChangedEvent(string status);

    /// <summary>
    /// Holds the state of a run in fields shared by the worker thread, the WebClient callbacks and
    /// Cancel, which is called from the caller's thread.
    /// </summary>
    public class Downloader
    {
        /// <summary>
        /// Read by XDocument.Load in StartDownload; each movieinfo element in it becomes one queued
        /// movie.
        /// </summary>
        private const String TRAILERSXML = "http://www.apple.com/trailers/home/xml/current.xml";

        private DownloadProgressChangedEvent downloadProgressChanged;
        private StatusChangedEvent statusChanged;
        private DownloaderEvent complete;
        private DownloaderEvent downloadStarted;
        /// <summary>
        /// Set whenever no trailer download is in flight. It is created set, reset before each
        /// DownloadFileAsync and set again by client_DownloadFileCompleted.
        /// </summary>
        private ManualResetEvent waitHandle;

        /// <summary>
        /// Starts as a bare folder name; StartDownload joins it to the download folder, and posters
        /// and trailers are written there before being moved.
        /// </summary>
        private String tempdir;
        private WebClient client;
        /// <summary>
        /// Scratch path of the poster being fetched, built from the cleaned movie title.
        /// </summary>
        private String tempPath;
        private Settings settings;
        private VideoViewer ctx;
        private BackgroundWorker worker;

        /// <summary>
        /// Feed elements not yet processed, filled once by StartDownload and drained by
        /// ProcessMovieQueue.
        /// </summary>
        private Queue<XElement> xMovies;
        /// <summary>
        /// Trailers of the current movie that were not found on disk, drained by
        /// ProcessTrailerQueue.
        /// </summary>
        private Queue<Trailer> trailerQueue;
        /// <summary>
        /// Rows recorded by ImportFolder in this run; CleanUp keeps these and deletes every other
        /// MovieTrailer row.
        /// </summary>
        private List<MovieTrailer> movieTrailers;
        /// <summary>
        /// Set by Cancel and read on the worker thread and in the download completion handler.
        /// </summary>
        private bool canceled;

        /// <summary>
        /// One file to fetch. It is passed as the WebClient user state, so the completion handler
        /// knows which temp file to move and where.
        /// </summary>
        private class Trailer
        {
            public String FileName { get; set; }
            public String FilePath { get; set; }
            public String Url { get; set; }
            public String TempPath { get; set; }
        }

        public Downloader()
        {
            tempdir = "temp";
            canceled = false;

            settings = Settings.Default;
            // Created signaled, so nothing waits until the first trailer download resets it.
            waitHandle = new ManualResetEvent(true);
            xMovies = new Queue<XElement>();
            trailerQueue = new Queue<Trailer>();
            movieTrailers = new List<MovieTrailer>();
            ctx = MyVideoViewerBusiness.VideoViewerContext;
            // Eager loading lets CleanUp delete each trailer's genre and person links from the
            // loaded rows. A DataContext accepts LoadOptions only before it has run a query, so
            // this constructor must run before the shared context is queried.
            var loadOptions = new DataLoadOptions();
            loadOptions.LoadWith((MovieTrailer m) => m.MovieTrailer_Genres);
            loadOptions.LoadWith((MovieTrailer m) => m.MovieTrailer_Persons);
            loadOptions.LoadWith((MovieTrailer m) => m.Director);
            loadOptions.LoadWith((MovieTrailer m) => m.Rating);
            loadOptions.LoadWith((MovieTrailer_Person m) => m.Person);
            loadOptions.LoadWith((MovieTrailer_Genre m) => m.Genre);
            ctx.LoadOptions = loadOptions;
 

            // One WebClient serves the synchronous poster download, the HD probes and the
            // asynchronous trailer downloads. These never overlap, because the worker waits for
            // each asynchronous download before it makes the next call.
            client = new WebClient();

            client.DownloadProgressChanged +=new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadFileCompleted +=new AsyncCompletedEventHandler(client_DownloadFileCompleted);

            worker = new BackgroundWorker();

            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
        }

        public event DownloadProgressChangedEvent DownloadProgressChanged
        {
            add { downloadProgressChanged += value; }
            remove { downloadProgressChanged -= value; }
        }

        public event StatusChangedEvent StatusChanged
        {
            add { statusChanged += value; }
            remove { statusChanged -= value; }
        }

        /// <summary>
        /// Every ReportProgress call here passes a status string as user state; the percentage,
        /// always 0, is ignored.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (statusChanged != null) statusChanged(e.UserState.ToString());
        }

        public event DownloaderEvent Complete
        {
            add { complete += value; }
            remove { complete -= value; }
        }

        /// <summary>
        /// Raised whether DoWork finished, stopped after Cancel or threw; e.Error and e.Cancelled
        /// are not passed on to subscribers.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (complete != null) complete();
        }

        public event DownloaderEvent DownloadStarted
        {
            add { downloadStarted += value; }
            remove { downloadStarted -= value; }
        }

        /// <summary>
        /// The whole run, CleanUp included, happens inside this call; an exception from it ends the
        /// run and still leads to Complete.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            StartDownload();
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is still running.
        /// </summary>
        public void Start()
        {
            worker.RunWorkerAsync();
        }

        private void StartDownload()
        {
            // make working directory
            worker.ReportProgress(0, "Checking Directory");
            // If the download folder is absolute, tempdir becomes absolute too, and joining it
            // again would return it unchanged.
            tempdir = Path.Combine(settings.TrailersDownloadFolder, tempdir);
            if (!Directory.Exists(tempdir))
            {
                worker.ReportProgress(0, "Creating Directory");
                Directory.CreateDirectory(tempdir);
            }

            worker.ReportProgress(0, "Loading XML");

            // Synchronous network read; if it fails, the exception leaves DoWork before any movie
            // is queued.
            XDocument doc = XDocument.Load(TRAILERSXML);

            worker.ReportProgress(0, "Processing XML");
            // Descendants finds movieinfo elements at any depth, in document order.
            IEnumerable<XElement> items = from x in doc.Descendants("movieinfo") select x;

            foreach (XElement item in items)
            {
                this.xMovies.Enqueue(item);
            }

            worker.ReportProgress(0, "Processing Trailers");
         
            // Returns only when the movie queue, every trailer download and CleanUp have run in
            // turn, or after Cancel.
            ProcessMovieQueue();
        }

        private void SaveMovieInfo(XElement movieInfo)
        {
            // A movie rejected by the rating filter is not added to movieTrailers, so CleanUp
            // deletes any row and folder kept for it from an earlier run.
            if (!DownloadTrailer(movieInfo))
            {
                ProcessMovieQueue();
            }
            else
            {
                // Removes characters that are not allowed in Windows file names, path separators
                // among them, so the title can be used as a folder name.
                string movieTitle = Regex.Replace(movieInfo.Element("info").Element("title").Value, @"[\\/:*?""<>|]", "");

                // The check ignores case, so "The Matrix" and "THE Matrix" both become "Matrix,
                // The", matching the SortTitle that ImportFolder builds.
                if (movieTitle.ToLower().StartsWith("the "))
                    movieTitle = movieTitle.Substring(4) + ", The";

                worker.ReportProgress(0, String.Format("Processing '{0}'", movieTitle));
                
            
                // Only one dot is removed: "Mr." becomes "Mr", while "Wait..." becomes "Wait..".
                if (movieTitle.EndsWith("."))
                    movieTitle = movieTitle.Substring(0, movieTitle.Length - 1);

                // A title left empty or made only of dots would name the download folder itself or
                // its parent, so that movie is skipped.
                if (movieTitle.Trim('.', ' ').Length == 0)
                {
                    ProcessMovieQueue();
                    return;
                }

                string movieFolder = Path.Combine(settings.TrailersDownloadFolder, movieTitle);

                if (!Directory.Exists(movieFolder))
                    Directory.CreateDirectory(movieFolder);


                string posterPath = Path.Combine(movieFolder, "folder.jpg");
                tempPath = Path.Combine(tempdir, movieTitle + ".jpg");

                // movie.xml is rewritten on every run, while folder.jpg below is fetched only if
                // it is missing.
                movieInfo.Save(Path.Combine(movieFolder, "movie.xml"));

                #region Download Poster
                if (!File.Exists(posterPath) && !String.IsNullOrEmpty(movieInfo.Element("poster").Element("location").Value))
                {
                    worker.ReportProgress(0, String.Format("Downloading {0} Poster: ", movieInfo.Element("info").Element("title").Value));

                    try
                    {
                        // A failed download or move is swallowed, and any partial temp file is
                        // deleted, so the movie is still processed without a poster.
                        client.DownloadFile(new Uri(movieInfo.Element("poster").Element("location").Value), tempPath);

                        File.Move(tempPath, posterPath);
                    }
                    catch
                    {
                        if (File.Exists(tempPath))
                            File.Delete(tempPath);

                    }
                }
                #endregion

                // The query is deferred and runs in the foreach below. Only preview elements with
                // a large child yield a trailer.
                IEnumerable<Trailer> trailers = from t in movieInfo.Descendants("preview")
                                    where t.Element("large") != null
                                    select new Trailer
                                    {
                                        Url = t.Element("large").Value
                                    };

                // ImportFolder runs before the download check because the check uses the
                // MovieFolder it assigns. If the movie has no id, it returns null: the movie is not
                // imported, and its trailers are not downloaded.
                var newTrailer = ImportFolder(movieInfo, movieFolder);
                if (newTrailer == null)
                {
                    ProcessMovieQueue();
                    return;
                }
                // From here the movie counts as seen and survives CleanUp, even if none of its
                // trailers download.
                movieTrailers.Add(newTrailer);

                foreach (Trailer t in trailers)
                {
                    // May replace the address with a 1080p or 720p one; FileName and FilePath are
                    // then taken from the address that was chosen.
                    t.Url = GetTrailerUrl(t.Url);

                    t.FileName = Path.GetFileName(t.Url);
                    t.FilePath = Path.Combine(movieFolder, t.FileName);
                    t.TempPath = Path.Combine(tempdir, t.FileName);

                    bool needDownload = true;
               
                    // Files are compared without extensions. "clip_720p.mov" is skipped if
                    // "clip_720p.m4v" already exists, but "clip_1080p.mov" is still fetched.
                    foreach (string s in Directory.GetFiles (newTrailer.MovieFolder))
                    {
                        if (Path.GetFileNameWithoutExtension(t.FilePath) == Path.GetFileNameWithoutExtension (s))
                        {
                            needDownload = false;
                            break;
                        }
                    }

                    if (needDownload)
                    {
                        trailerQueue.Enqueue(t);

                        // trailer not watched since files were added
                        newTrailer.Watched = false;
                        // Saved through MyVideoViewerBusiness.VideoViewerContext, the same
                        // property ctx was read from in the constructor.
                        MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();
                    }
                }

               

                // Downloads the queued trailers; once the queue is empty, it calls
                // ProcessMovieQueue for the next movie.
                ProcessTrailerQueue();
            }
        }

        private void CleanUp()
        {
            worker.ReportProgress(0, "Cleaning up trailers");

            // This local list of every database row hides the field of the same name;
            // this.movieTrailers in the loop below is the list of rows recorded in this run.
            List<MovieTrailer> movieTrailers = ctx.MovieTrailers.ToList();

            foreach (MovieTrailer trailer in this.movieTrailers)
            {
                // SingleOrDefault throws if two database rows share a MovieInfoId.
                MovieTrailer t = movieTrailers.SingleOrDefault(m => m.MovieInfoId == trailer.MovieInfoId);
                
                if (t != null)
                    movieTrailers.Remove(t);
            }

            // Only a folder directly inside the download folder is deleted.
            string downloadFolder = Path.GetFullPath(settings.TrailersDownloadFolder).TrimEnd(Path.DirectorySeparatorChar);

            // Example: with rows for ids 1, 2 and 3 and only 1 and 3 recorded in this run, row 2
            // is deleted. Its folder goes only if, after GetFullPath, its parent text equals
            // downloadFolder exactly, letter case included.
            foreach (MovieTrailer trailer in movieTrailers)
            {
                if (!String.IsNullOrEmpty(trailer.MovieFolder) && Directory.Exists(trailer.MovieFolder)
                    && Path.GetFullPath(Path.Combine(trailer.MovieFolder, "..")) == downloadFolder)
                    Directory.Delete(trailer.MovieFolder, true);

                // Only the link rows go with the trailer; Person, Genre, Rating and Studio rows
                // are kept.
                ctx.MovieTrailer_Genres.DeleteAllOnSubmit(trailer.MovieTrailer_Genres);

                ctx.MovieTrailer_Persons.DeleteAllOnSubmit(trailer.MovieTrailer_Persons);

                ctx.MovieTrailers.DeleteOnSubmit(trailer);
            }
            ctx.SubmitChanges();

            // The scratch folder goes last, after all moves out of it are done.
            if (Directory.Exists(tempdir))
                Directory.Delete(tempdir, true);

            // Complete is raised by worker_RunWorkerCompleted once the worker has finished.
            worker.ReportProgress(0, "Complete");
        }

        /// <summary>
        /// Together with SaveMovieInfo and ProcessTrailerQueue, this walks both queues by calls
        /// between the methods rather than by loops: every step ends by calling the next one.
        /// </summary>
        private void ProcessMovieQueue()
        {
            // After Cancel the run stops here: no further movie is processed, and CleanUp does not
            // remove the trailers that this run has not reached.
            if (canceled) return;

            // On an empty queue, the run ends in CleanUp.
            if (xMovies.Count > 0)
            {
                this.SaveMovieInfo(xMovies.Dequeue());
            }
            else
            {
                CleanUp();
            }
        }

        private void ProcessTrailerQueue()
        {
            // After Cancel, no further trailer is started, and control passes to
            // ProcessMovieQueue, which then returns at once.
            if (trailerQueue.Count > 0 && !canceled)
            {
                Trailer trailer = trailerQueue.Dequeue();

                worker.ReportProgress(0, String.Format("Downloading {0}", trailer.FileName));
            
                waitHandle.Reset();

                // Raised on the worker thread, not marshalled to the caller's thread like the
                // status events.
                if (downloadStarted != null) downloadStarted();

                // The Trailer object rides along as user state into client_DownloadFileCompleted.
                client.DownloadFileAsync(new Uri(trailer.Url), trailer.TempPath, trailer);

                // Blocks until client_DownloadFileCompleted sets the handle, which it also does
                // after Cancel.
                waitHandle.WaitOne();

                // Runs only after the previous download has ended, so at most one trailer
                // downloads at a time.
                ProcessTrailerQueue();
            }
            else
            {
                ProcessMovieQueue();
            }
        }

        /// <summary>
        /// Upgrades by text replacement of "640w" and probes whether the address can be opened.
        /// With DownloadHD and Try1080 on, "x_640w.mov" is tried as "x_1080p.mov", then
        /// "x_720p.mov", and finally kept as is. An address without "640w" passes its probe
        /// unchanged.
        /// </summary>
        private string GetTrailerUrl(string trailerUrl)
        {
            string newUrl = "";

            if (Settings.Default.DownloadHD)
            {
                if (Settings.Default.Try1080)
                {
                    newUrl = trailerUrl.Replace("640w", "1080p");

                    try
                    {
                        // The stream is opened only to test reachability and is closed at once;
                        // any exception counts as "not available".
                        Stream s = client.OpenRead(newUrl);
                        s.Close();
                        return newUrl;
                    }
                    catch
                    {
                    }
                }

                newUrl = trailerUrl.Replace("640w", "720p");

                try
                {
                    Stream s = client.OpenRead(newUrl);
                    s.Close();
                    return newUrl;
                }
                catch
                {
                }

            }

            // Returned when DownloadHD is off or both probes failed.
            return trailerUrl;
        }

        /// <summary>
        /// Runs on a thread chosen by WebClient while the worker thread waits in WaitOne.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Trailer t = e.UserState as Trailer;

            try
            {
                // The file is downloaded into the temp folder and moved into the movie folder only
                // once complete and without error. A partial file therefore never sits where the
                // existence check in SaveMovieInfo would count it as already downloaded. Move
                // failures, such as the target already existing, are ignored, and the temp copy is
                // removed in finally.
                if (!canceled && e.Error == null) File.Move(t.TempPath, t.FilePath);
            }
            catch
            {
            }
            finally
            {
                if (File.Exists(t.TempPath)) File.Delete(t.TempPath);
            }
             // Releases the waiting worker, also after Cancel, so that it can end.
             waitHandle.Set();
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Forwards the WebClient progress of the trailer download in flight; the synchronous
            // poster download and the probes do not raise it.
            if (downloadProgressChanged != null) downloadProgressChanged(e);
        }

        /// <summary>
        /// Returns whether the rating filter lets a movie through. A movie with no info or no
        /// rating element always passes.
        /// </summary>
        private bool DownloadTrailer(XElement xMovie)
        {
            #region Check Rating
            if (xMovie.Element("info") != null)
            {
                XElement xInfo = xMovie.Element("info");

                if (xInfo.Element("rating") != null)
                {
                    switch (xInfo.Element("rating").Value)
                    {

                        case "R":
                            return settings.DownloadR;

                        case "PG-13":
                            return settings.DownloadPG13;

                        case "PG":
                           return settings.DownloadPG;

                        case "G":
                            return settings.DownloadG;

                       // Any other rating text, for example "NC-17" or an empty string, falls
                       // under the not-yet-rated setting.
                       default:
                            return settings.DownloadNotYetRated;
                       
                    }
                }
            }
            #endregion

            return true;
            
        }

        /// <summary>
        /// Can be called while a download is running. The cancelled download still raises
        /// client_DownloadFileCompleted, which deletes the temp file and releases the worker.
        /// </summary>
        public void Cancel()
        {
            canceled = true;

            if (client.IsBusy)
                client.CancelAsync();

            // DoWork never reads CancellationPending, so the stop comes from the canceled flag
            // checked in ProcessMovieQueue and ProcessTrailerQueue.
            worker.CancelAsync();

            // Complete follows from worker_RunWorkerCompleted, once the worker has stopped.
        }

        /// <summary>
        /// Inserts or updates the database row for one feed movie, keyed by the feed's id
        /// attribute, and saves it. It returns that row, or null when the id is missing or 0.
        /// </summary>
        private MovieTrailer ImportFolder(XElement xMovie, string movieDirectory)
        {
            int appleId = 0;

            if (xMovie == null) return null;

            if (xMovie.Attribute("id") != null)
                appleId = Int32.Parse(xMovie.Attribute("id").Value);
            
            if (appleId == 0) return null;


            // movie folder attributes
            MovieTrailer trailer = ctx.MovieTrailers.SingleOrDefault(m => m.MovieInfoId == appleId);

            if (trailer == null)
            {
                trailer = new MovieTrailer();
                trailer.MovieInfoId = appleId;

            }

            trailer.MovieFolder = movieDirectory;

            if (xMovie.Element("info") != null)
            {
                XElement xInfo = xMovie.Element("info");

                if (xInfo.Element("title") != null)
                {
                    trailer.Title = xInfo.Element("title").Value;
                    trailer.SortTitle = trailer.Title;

                    // "The Matrix" is stored with SortTitle "Matrix, The".
                    if (trailer.SortTitle.ToLower().StartsWith("the "))
                    {
                        trailer.SortTitle = trailer.SortTitle.Substring(4) + ", The";
                    }
                }

                if (xInfo.Element("runtime") != null)
                    trailer.Runtime = xInfo.Element("runtime").Value;

                if (xInfo.Element("rating") != null)
                {
                    string strRating = xInfo.Element("rating").Value;

                    if (!String.IsNullOrEmpty(strRating))
                    {
                        // Ratings and studios are matched by exact text; a new one is inserted and
                        // saved with the final SubmitChanges.
                        Rating rating = ctx.Ratings.SingleOrDefault(r => r.RatingDesc == strRating);

                        if (rating == null)
                        {
                            rating = new Rating();
                            rating.RatingDesc = strRating;
                            ctx.Ratings.InsertOnSubmit(rating);
                        }

                        rating.MovieTrailers.Add(trailer);
                    }
                }

                if (xInfo.Element("studio") != null)
                {
                    string strStudio = xInfo.Element("studio").Value;

                    if (!String.IsNullOrEmpty(strStudio))
                    {
                        Studio studio = ctx.Studios.SingleOrDefault(s => s.Name == strStudio);

                        if (studio == null)
                        {
                            studio = new Studio();
                            studio.Name = strStudio;
                            ctx.Studios.InsertOnSubmit(studio);
                        }

                        studio.MovieTrailers.Add(trailer);
                    }
                }

                DateTime dt;

                if (xInfo.Element("postdate") != null)
                {
                    // TryParse uses the current culture; text that does not parse leaves the
                    // earlier date in place.
                    if (DateTime.TryParse(xInfo.Element("postdate").Value, out dt))
                        trailer.PostDate = dt;
                }

                if (xInfo.Element("releasedate") != null)
                {
                    if (DateTime.TryParse(xInfo.Element("releasedate").Value, out dt))
                        trailer.ReleaseDate = dt;
                }

                if (xInfo.Element("director") != null)
                {
                    string strDirector = xInfo.Element("director").Value;

                    if (!String.IsNullOrEmpty(strDirector))
                    {
                        Person person = ctx.Persons.SingleOrDefault(p => p.PersonName == strDirector);

                        if (person == null)
                        {
                            person = new Person();
                            person.PersonName = strDirector;
                            ctx.Persons.InsertOnSubmit(person);
                            // Saved at once because the lookup above queries the database. An
                            // unsaved Person would not be found again if the same name appears as
                            // director and in the cast, and a duplicate row would be made.
                            ctx.SubmitChanges();
                        }

                        person.MovieTrailers.Add(trailer);
                    }
                }

                if (xInfo.Element("description") != null)
                    trailer.Description = xInfo.Element("description").Value;
            }

            if (xMovie.Element("genre") != null)
            {
                foreach (XElement xGenre in xMovie.Element("genre").Descendants("name"))
                {
                    Genre genre = ctx.Genres.SingleOrDefault(g => g.GenreDesc == xGenre.Value);

                    if (genre == null)
                    {
                        genre = new Genre();
                        genre.GenreDesc = xGenre.Value;
                        ctx.Genres.InsertOnSubmit(genre);
                        ctx.SubmitChanges();
                    }

                    // This search runs over the loaded links in memory. Matching by reference
                    // works because the DataContext returns one object per row. Links are only
                    // added here, never removed, so genres dropped from the feed stay linked.
                    MovieTrailer_Genre movieTrailer_Genre = trailer.MovieTrailer_Genres.SingleOrDefault(m => m.Genre == genre);

                    if (movieTrailer_Genre == null)
                    {
                        movieTrailer_Genre = new MovieTrailer_Genre();
                        trailer.MovieTrailer_Genres.Add(movieTrailer_Genre);
                        genre.MovieTrailer_Genres.Add(movieTrailer_Genre);

                    }
                }
            }

            // Set whether or not the poster download succeeded.
            trailer.PosterLocation = Path.Combine(movieDirectory, "folder.jpg");

            if (xMovie.Element("cast") != null)
            {

                foreach (XElement xCast in xMovie.Element("cast").Descendants("name"))
                {
                    Person person = ctx.Persons.SingleOrDefault(p => p.PersonName == xCast.Value);

                    if (person == null)
                    {
                        person = new Person();
                        person.PersonName = xCast.Value;
                        ctx.Persons.InsertOnSubmit(person);
                        ctx.SubmitChanges();
                    }

                    MovieTrailer_Person movieTrailer_Person = trailer.MovieTrailer_Persons.SingleOrDefault(m => m.Person == person);

                    if (movieTrailer_Person == null)
                    {
                        movieTrailer_Person = new MovieTrailer_Person();
                        trailer.MovieTrailer_Persons.Add(movieTrailer_Person);
                        person.MovieTrailer_Persons.Add(movieTrailer_Person);
                    }
                }
            }

            trailer.DateUpdated = DateTime.Now;

            // MovieTrailerId is still 0 only for a row that has not been saved yet.
            if (trailer.MovieTrailerId == 0)
                ctx.MovieTrailers.InsertOnSubmit(trailer);

            // Also saves the rating, studio and new link rows attached above.
            ctx.SubmitChanges();

            return trailer;
        }
    }
}
