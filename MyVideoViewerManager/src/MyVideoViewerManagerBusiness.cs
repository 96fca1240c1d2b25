/*
 * Keeps a local catalogue of TV series and movies in step with two online services. It downloads a
 * series from TVDB as a zip of XML files, merges the series, episode, banner and actor data into
 * the LINQ to SQL entities behind the shared context Ctx, and saves its changes after each series,
 * each episode, each banner and each actor. It also saves artwork into the series folder, matches
 * video files on disk to episodes by reading season and episode numbers from file and folder
 * names, and copies or moves those files into "Season N" folders. Movie lookups query TMDb by IMDB
 * id or by title and return Movie objects holding image URLs. Most public operations have an Async
 * twin that runs the synchronous method on a pool thread with the delegate's BeginInvoke and
 * raises a completion event on the caller's synchronization context. Progress and most errors go
 * out as text through DataUpdated, and some failures go out through DataError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MyVideoViewerLibrary;
using System.Net;
using System.Data.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Every method reads and writes through the one Ctx context, and no method takes a lock around
    /// it. An Async call therefore shares a change tracker with anything else running on the same
    /// instance, and one SubmitChanges call saves all changes that are pending at that moment.
    /// </summary>
    internal class MyVideoViewerManagerBusiness
    {
        /// <summary>
        /// http://www.thetvdb.com/api/GetSeries.php?seriesname={0}&language={1}
        /// </summary>
        private const string SeriesSearchUrl = "http://www.thetvdb.com/api/GetSeries.php?seriesname={0}&language={1}";
        /// <summary>
        /// DataUpdated carries a status line for each step and also most error texts. DataError is
        /// raised only when the search run by SearchForSeriesAsync fails and when AddFileToSeries
        /// catches an exception.
        /// </summary>
        public event UpdateEvent DataUpdated;
        public event UpdateEvent DataError;

        /// <summary>
        /// http://www.thetvdb.com/api/{0}/series/{1}/all/{2}.zip
        /// 0 - APIKEY
        /// 1 - Series ID
        /// 2 - Language
        /// </summary>
        private const string SeriesUrl = "http://www.thetvdb.com/api/{0}/series/{1}/all/{2}.zip";
        /// <summary>
        /// http://images.thetvdb.com/banners/
        /// </summary>
        public const string GraphicsUrl = "http://images.thetvdb.com/banners/";

        /// <summary>
        /// The IMDB id is placed into {0} as given, without escaping. TitleSearchString below gets
        /// an escaped title.
        /// </summary>
        private const string IMDBSearchString = "http://api.themoviedb.org/2.0/Movie.imdbLookup?imdb_id={0}&api_key=YOUR_TMDB_API_KEY";
        private const string TitleSearchString = "http://api.themoviedb.org/2.0/Movie.search?title={0}&api_key=YOUR_TMDB_API_KEY";

        /// <summary>
        /// http://api.themoviedb.org/2.0/Movie.getInfo?id={0}&api_key=YOUR_TMDB_API_KEY
        /// 0 - TMDB ID
        /// </summary>
        private const string MovieInfoString = "http://api.themoviedb.org/2.0/Movie.getInfo?id={0}&api_key=YOUR_TMDB_API_KEY";
        /// <summary>
        /// TVDB Hook-In APIKEY
        /// </summary>
        public const string APIKEY = "YOUR_TVDB_API_KEY";
        /// <summary>
        /// Set by the constructor to whatever MyVideoViewerBusiness.VideoViewerContext returns.
        /// Every query, insert and SubmitChanges in this class goes through this value, so
        /// assigning a different context redirects all of them.
        /// </summary>
        public VideoViewer Ctx { get; set; }

        /// <summary>
        /// These private delegate types mirror the signatures of the synchronous methods, so that
        /// BeginInvoke can run those methods on a pool thread. The ref parameters reappear in each
        /// delegate's EndInvoke, which is where the updated values come back.
        /// </summary>
        private delegate void AddFileToSeriesDelegate(ref Episode episode, string filePath);
        private delegate void AddFilesToSeriesDelegate(IEnumerable<string> filePaths, ref Series series, ref Season season);
        private delegate Series AddSeriesDelegate(int tvSeriesId, string folderLocation);
        private delegate List<Series> SearchForSeriesDelegate(string seriesName);
        private delegate void UpdateEpisodeFilesDelegate(ref Series series);
        private delegate void UpdateSeriesDelegate(ref Series series);

        /// <summary>
        /// Creates an instance of the MyVideoViewerManagerBusiness class
        /// </summary>
        public MyVideoViewerManagerBusiness()
        {
            Ctx = MyVideoViewerBusiness.VideoViewerContext;
        }

        /// <summary>
        /// Gets a list of the langages stored in the database. If the Langages table
        /// does not contain any entries, TVDB is queried for a list of available
        /// languages. This information is then stored back in 
        /// the Langages table for faster retrieval in the future.
        /// </summary>
        /// <returns></returns>
        public List<Language> GetLanguages()
        {
            // The download runs only while the table is empty. Once it holds even one row, TVDB is
            // never contacted again and no further languages are added.
            if (Ctx.Languages.Count() == 0)
            {
                // The XML is loaded synchronously over the network, and nothing in this method
                // catches a failure, so it reaches the caller.
                var xdoc = XDocument.Load(string.Format("http://www.thetvdb.com/api/{0}/languages.xml", APIKEY));

                // The query runs lazily when InsertAllOnSubmit enumerates it. A Language element
                // without a name or abbreviation child makes Value throw at that point, before
                // anything is submitted.
                var langs = from l in xdoc.Descendants("Language")
                            select new Language()
                            {
                                Name = l.Element("name").Value,
                                Abbreviation = l.Element("abbreviation").Value
                            };

                Ctx.Languages.InsertAllOnSubmit(langs);
                Ctx.SubmitChanges();
            }

            // The result is read back from the context after any insert and is sorted by Name. The
            // freshly inserted rows are included because SubmitChanges has already stored them.
            return Ctx.Languages.OrderBy(l => l.Name).ToList();
        }

        /// <summary>
        /// Gets all the series currently stored in the database.
        /// </summary>
        /// <returns></returns>
        public List<Series> GetSeries()
        {
            // Sorted by SortName, so a series titled "The Wire" is listed under W as "Wire, The".
            return Ctx.Series.OrderBy(s => s.SortName).ToList();
        }

        /// <summary>
        /// Queries TVDB for the specified series.
        /// </summary>
        /// <param name="seriesName"></param>
        /// <returns></returns>
        public List<Series> SearchForSeries(string seriesName)
        {
            // A null name is sent as an empty string. The name is URL-escaped, and the language
            // comes from the ChosenLanguage setting. Network and XML errors reach the caller, or
            // the async callback when this runs through SearchForSeriesAsync.
            var xdoc = XDocument.Load(string.Format(MyVideoViewerManagerBusiness.SeriesSearchUrl, Uri.EscapeDataString(seriesName ?? ""), Properties.Settings.Default.ChosenLanguage));
            var list = new List<Series>();
            foreach (var s in xdoc.Descendants("Series"))
            {
                // These Series objects are never attached to Ctx. The TVDB id goes into SeriesId
                // here, whereas stored series keep it in TVSeriesId and treat a SeriesId of 0 as
                // not yet saved. BannerUrl is given the full URL here, while ParseSeriesXml stores
                // only the relative path.
                var series = new Series()
                {
                    SeriesId = int.Parse(s.Element("seriesid").Value),
                    SeriesName = s.Element("SeriesName").Value,
                    BannerUrl = s.Element("banner") != null ? MyVideoViewerManagerBusiness.GraphicsUrl + s.Element("banner").Value : "",
                    Overview = s.Element("Overview") != null ? s.Element("Overview").Value : "",
                };
                // FirstAired is left unset when the element is missing or cannot be parsed as a
                // date.
                DateTime result;
                if (s.Element("FirstAired") != null && DateTime.TryParse(s.Element("FirstAired").Value, out result))
                    series.FirstAired = result;
                // Results keep the order the service returned them in. No sorting or
                // de-duplication is done.
                list.Add(series);
            }
            return list;
        }

        /// <summary>
        /// The AsyncOperation is created on the calling thread, so it captures that thread's
        /// SynchronizationContext. SearchForSeries then runs on a pool thread, and
        /// SearchForSeriesCallback runs on that pool thread when it finishes.
        /// </summary>
        public void SearchForSeriesAsync(string seriesName)
        {
            SearchForSeriesDelegate worker = new SearchForSeriesDelegate(SearchForSeries);
            AsyncCallback cb = new AsyncCallback(SearchForSeriesCallback);
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);
            worker.BeginInvoke(seriesName, cb, async);
        }

        private void SearchForSeriesCallback(IAsyncResult ar)
        {
            // Casting to the remoting AsyncResult recovers the delegate instance that was started,
            // because EndInvoke has to be called on that same delegate. EndInvoke rethrows any
            // exception thrown by SearchForSeries.
            SearchForSeriesDelegate worker = (SearchForSeriesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            // The state is the AsyncOperation passed as the last argument to BeginInvoke.
            AsyncOperation async = (AsyncOperation)ar.AsyncState;

            List<Series> result;
            try
            {
                result = worker.EndInvoke(ar);
            }
            catch (Exception e)
            {
                // A failed search is reported through DataError and completes with no series.
                if (DataError != null) DataError(e.Message);
                result = new List<Series>();
            }

            // PostOperationCompleted runs the handler through the captured context, which is the
            // UI thread when the call was made from one, and ends the operation. The list travels
            // as the state argument and is cast back inside the anonymous method.
            async.PostOperationCompleted(delegate(object e) { OnSearchForSeriesCompleted((List<Series>)e); }, result);
        }

        /// <summary>
        /// Raised once for each SearchForSeriesAsync call. On failure it carries an empty list,
        /// raised after DataError.
        /// </summary>
        public event SeriesListEvent SearchForSeriesCompleted;
        protected virtual void OnSearchForSeriesCompleted(List<Series> e)
        {
            if (SearchForSeriesCompleted != null) SearchForSeriesCompleted(e);
        }

        /// <summary>
        /// Gets the specified series.
        /// </summary>
        /// <param name="tvSeriesId"></param>
        /// <param name="folderLocation"></param>
        /// <returns></returns>
        public Series AddSeries(int tvSeriesId, string folderLocation)
        {
            // The lookup is by TVDB id, so adding a series that is already stored updates that row
            // in place and may move its FolderLocation. SingleOrDefault throws if two stored rows
            // share the id.
            var series = Ctx.Series.SingleOrDefault(s => s.TVSeriesId == tvSeriesId);
            if (series == null)
            {
                // The new object is not inserted here. ParseSeriesXml inserts it once the download
                // has parsed, so a failed download leaves it unsaved.
                series = new Series()
                {
                    TVSeriesId = tvSeriesId,
                };
            }

            // FolderLocation has to be set before UpdateSeries, because ParseSeriesXml builds the
            // artwork and actor folders from it.
            series.FolderLocation = folderLocation;
            
            // UpdateSeries catches its own errors, so this can return a series that was never
            // saved; callers cannot tell from the return value alone.
            UpdateSeries(ref series);
            return series;
        }
        public void AddSeriesAsync(int tvSeriesId, string folderLocation)
        {
            // Same pattern as SearchForSeriesAsync: AddSeries runs on a pool thread, and
            // AddSeriesCallback relays its result to the captured context.
            AddSeriesDelegate worker = new AddSeriesDelegate(AddSeries);
            AsyncCallback cb = new AsyncCallback(AddSeriesCallback);
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);
            worker.BeginInvoke(tvSeriesId, folderLocation, cb, async);
        }
        private void AddSeriesCallback(IAsyncResult ar)
        {
            AddSeriesDelegate worker = (AddSeriesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            AsyncOperation async = (AsyncOperation)ar.AsyncState;
            // The series returned by AddSeries, saved or not, is passed on as the state of the
            // completion post.
            Series result = worker.EndInvoke(ar);
            async.PostOperationCompleted(delegate(object e) { OnAddSeriesCompleted((Series)e); }, result);
        }

        public event SeriesEvent AddSeriesCompleted;
        protected virtual void OnAddSeriesCompleted(Series e)
        {
            // Raised on the captured context with the Series that AddSeries returned.
            if (AddSeriesCompleted != null) AddSeriesCompleted(e);
        }

        /// <summary>
        /// Downloads the data of the specified series from TVDB.
        /// </summary>
        /// <param name="series"></param>
        public void UpdateSeries(ref Series series)
        {
            // The first status message of a series update. The ones that follow come from the
            // parse methods.
            if (DataUpdated != null) DataUpdated("Downloading Series Data");
            try
            {
                string mainXml = "";
                string imageXml = "";
                string actorXml = "";

                // The whole zip is downloaded into memory and then unpacked entry by entry. No
                // temporary file is written.
                using (WebClient client = new WebClient())
                {
                    //load all tvdb info
                    string url = string.Format(MyVideoViewerManagerBusiness.SeriesUrl, MyVideoViewerManagerBusiness.APIKEY, series.TVSeriesId, Properties.Settings.Default.ChosenLanguage);
                    byte[] data = client.DownloadData(url);

                    using (MemoryStream memStm = new MemoryStream(data))
                    {

                        using (ZipInputStream zipStm = new ZipInputStream(memStm))
                        {
                            ZipEntry entry;
                            // GetNextEntry moves the stream to the next entry. After that, Read
                            // returns only that entry's bytes until they run out.
                            while ((entry = zipStm.GetNextEntry()) != null)
                            {
                                using (MemoryStream mStm = new MemoryStream())
                                {
                                    // Entries with an empty name are skipped without being read.
                                    if (!string.IsNullOrEmpty(entry.Name))
                                    {
                                        // The starting value of size is overwritten by the first
                                        // Read. Data is copied in 2048-byte chunks until Read
                                        // returns 0.
                                        int size = 2048;
                                        byte[] batchData = new byte[2048];
                                        while ((size = zipStm.Read(batchData, 0, batchData.Length)) > 0)
                                            mStm.Write(batchData, 0, size);

                                        // Only actors.xml and banners.xml are recognised by exact
                                        // name. Every other named entry is taken as the main
                                        // series XML, and if several exist, the last one read
                                        // replaces the earlier ones. For example, a zip holding
                                        // en.xml, banners.xml and actors.xml yields en.xml as
                                        // mainXml.
                                        switch (entry.Name)
                                        {
                                            case "actors.xml":
                                                actorXml = Encoding.UTF8.GetString(mStm.ToArray());
                                                break;
                                            case "banners.xml":
                                                imageXml = Encoding.UTF8.GetString(mStm.ToArray());
                                                break;
                                            default:
                                                mainXml = Encoding.UTF8.GetString(mStm.ToArray());
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Nothing is parsed without main XML, even when banner or actor data arrived. The
                // series is parsed first so that it is inserted and saved before episodes, banners
                // and actors are attached to it.
                if (!string.IsNullOrEmpty(mainXml))
                {
                    ParseSeriesXml(ref series, mainXml);
                    if (series != null)
                        ParseEpisodesXml(ref series, mainXml);

                    if (series != null && !string.IsNullOrEmpty(imageXml))
                        ParseBannersXml(ref series, imageXml);

                    if (series != null && !string.IsNullOrEmpty(actorXml))
                        ParseActorsXml(ref series, actorXml);
                }
            }
            catch (Exception e)
            {
                // Download and unzip failures are reported through DataUpdated, not DataError, and
                // the series stays as it was before the call.
                if (DataUpdated != null) DataUpdated("There was an error retrieving Series: " + e.Message);
            }
        }

        /// <summary>
        /// BeginInvoke takes the current value of series. The caller's variable is not touched when
        /// the work finishes, because the updated reference only comes back through EndInvoke in
        /// the callback.
        /// </summary>
        public void UpdateSeriesAsync(ref Series series)
        {
            UpdateSeriesDelegate worker = new UpdateSeriesDelegate(UpdateSeries);
            AsyncCallback cb = new AsyncCallback(UpdateSeriesCallback);
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);
            // The state array puts the series at index 0 and the operation at index 1.
            // UpdateSeriesCallback reads it in that order.
            worker.BeginInvoke(ref series, cb, new object[] { series, async });
        }

        private void UpdateSeriesCallback(IAsyncResult ar)
        {
            UpdateSeriesDelegate worker = (UpdateSeriesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            // The indices must match the array built in UpdateSeriesAsync.
            object[] objs = ar.AsyncState as object[];
            AsyncOperation async = (AsyncOperation)objs[1];

            Series series = objs[0] as Series;
            // EndInvoke writes the ref result into this local, which is then dropped. The
            // completion event carries no data. UpdateSeries catches its own exceptions, so
            // EndInvoke normally returns without throwing.
            worker.EndInvoke(ref series, ar);

            async.PostOperationCompleted(delegate(object e) { OnUpdateSeriesCompleted(); }, null);
        }

        public event EventHandler UpdateSeriesCompleted;
        protected virtual void OnUpdateSeriesCompleted()
        {
            // Sender and arguments are both null, unlike the file completion events, which pass
            // this.
            if (UpdateSeriesCompleted != null) UpdateSeriesCompleted(null, null);
        }
        /// <summary>
        /// reads series data from the xml
        /// </summary>
        /// <param name="xml"></param>
        private void ParseSeriesXml(ref Series series, string xml)
        {
            if (DataUpdated != null) DataUpdated("Parsing Series Data");

            try
            {
                // The first Series element found anywhere in the document is used. If there is
                // none, the method returns without saving or downloading anything.
                XDocument xdoc = XDocument.Parse(xml);
                XElement sxml = xdoc.Descendants("Series").FirstOrDefault();
                if (sxml == null) return;

                // A missing or non-numeric id throws here, and the catch at the end of the method
                // reports it.
                int seriesId = int.Parse(sxml.Element("id").Value);

                series.TVSeriesId = seriesId;
                // A SeriesId of 0 marks an object the database has not stored yet, so only such a
                // series is queued for insert. A stored one is updated in place.
                if (series.SeriesId == 0)
                {
                    Ctx.Series.InsertOnSubmit(series);
                }

                string temp = "";

                series.AirsDayOfWeek = sxml.Element("Airs_DayOfWeek") != null ? sxml.Element("Airs_DayOfWeek").Value : "";
                series.AirsTime = sxml.Element("Airs_Time") != null ? sxml.Element("Airs_Time").Value : "";
                DateTime firstaired;
                // The else belongs to the inner if. A missing element leaves the stored date
                // unchanged, while an element that is present but cannot be parsed clears it to
                // null. Rating, Runtime and lastupdated below follow the same rule.
                if (sxml.Element("FirstAired") != null)
                    if (DateTime.TryParse(sxml.Element("FirstAired").Value, out firstaired))
                        series.FirstAired = firstaired;
                    else
                        series.FirstAired = null;


                series.IMDB_ID = sxml.Element("IMDB_ID") != null ? sxml.Element("IMDB_ID").Value : "";
                series.Overview = sxml.Element("Overview") != null ? sxml.Element("Overview").Value : "";
                // Parsed with the current culture, like the other decimal and date fields in this
                // method.
                decimal rating;
                if (sxml.Element("Rating") != null)
                    if (decimal.TryParse(sxml.Element("Rating").Value, out rating))
                        series.Rating = rating;
                    else
                        series.Rating = null;
                int runtime;
                if (sxml.Element("Runtime") != null)
                    if (int.TryParse(sxml.Element("Runtime").Value, out runtime))
                        series.Runtime = runtime;
                    else
                        series.Runtime = null;
                // SeriesName and SortName both take the trimmed title, and then SortName moves a
                // leading "The". For example, " The Wire " becomes "The Wire", and SortName
                // becomes "Wire, The". A missing title gives an empty string for both.
                series.SeriesName = series.SortName = sxml.Element("SeriesName") != null ? sxml.Element("SeriesName").Value.Trim() : "";
                if (series.SortName.ToLower().StartsWith("the "))
                    series.SortName = series.SortName.Substring(4) + ", The";
                // lastupdated is parsed into the rating variable, which is reused here as a plain
                // decimal holder.
                if (sxml.Element("lastupdated") != null)
                    if (decimal.TryParse(sxml.Element("lastupdated").Value, out rating))
                        series.LastUpdated = rating;
                    else
                        series.LastUpdated = null;

                // Stored as paths relative to GraphicsUrl. The artwork downloads below and
                // AddFileToSeries add the prefix.
                series.BannerUrl = sxml.Element("banner") != null ? sxml.Element("banner").Value : "";
                series.FanartUrl = sxml.Element("fanart") != null ? sxml.Element("fanart").Value : "";
                series.PosterUrl = sxml.Element("poster") != null ? sxml.Element("poster").Value : "";
                series.Zap2ItId = sxml.Element("zap2it_id") != null ? sxml.Element("zap2it_id").Value : "";

                // ContentRating, Network and Status share one pattern. The description is looked
                // up in its table, a new row is queued when it is absent, and the series is added
                // to that row's Series collection, which sets the series' link to it.
                TVContentRating rate;
                if (sxml.Element("ContentRating") != null)
                {
                    temp = sxml.Element("ContentRating").Value;
                    // This query reads the database, so a row queued earlier but not yet submitted
                    // is not found by it.
                    rate = Ctx.TVContentRatings.SingleOrDefault(r => r.Description == temp);
                    if (rate == null)
                    {
                        rate = new TVContentRating() { Description = temp };
                        Ctx.TVContentRatings.InsertOnSubmit(rate);
                    }
                    rate.Series.Add(series);
                }

                if (sxml.Element("Genre") != null)
                {
                    temp = sxml.Element("Genre").Value;
                    // The genre text is pipe-separated with empty parts dropped. For example,
                    // "|Drama|Crime|" gives Drama and Crime.
                    foreach (string strGenre in temp.Split('|').Where(s => !string.IsNullOrEmpty(s)))
                    {
                        Genre genre = Ctx.Genres.SingleOrDefault(r => r.GenreDesc == strGenre);
                        if (genre == null)
                        {
                            genre = new Genre() { GenreDesc = strGenre };
                            Ctx.Genres.InsertOnSubmit(genre);
                        }
                        // An existing link to the same Genre object is reused, so updating a
                        // series again does not add a second link for the genre.
                        var sg = series.Series_Genres != null ? series.Series_Genres.SingleOrDefault(s => s.Genre == genre) : null;

                        if (sg == null)
                        {
                            // The new link is added to both the series' and the genre's
                            // collections, so it joins both rows when submitted.
                            sg = new Series_Genre();
                            series.Series_Genres.Add(sg);
                            genre.Series_Genres.Add(sg);
                        }
                    }
                }
                // Languages are only linked, never created. An abbreviation missing from the
                // Languages table, which GetLanguages fills, leaves the series' language
                // unchanged.
                if (sxml.Element("Language") != null)
                {
                    temp = sxml.Element("Language").Value;
                    Language lang = Ctx.Languages.SingleOrDefault(l => l.Abbreviation == temp);
                    if (lang != null)
                        lang.Series.Add(series);
                }
                if (sxml.Element("Network") != null)
                {
                    temp = sxml.Element("Network").Value;
                    Network net = Ctx.Networks.SingleOrDefault(r => r.Name == temp);
                    if (net == null)
                    {
                        net = new Network() { Name = temp };
                        Ctx.Networks.InsertOnSubmit(net);
                    }
                    net.Series.Add(series);
                }
                

                TVStatus status;
                if (sxml.Element("Status") != null)
                {
                    temp = sxml.Element("Status").Value;
                    status = Ctx.TVStatus.SingleOrDefault(r => r.Description == temp);
                    if (status == null)
                    {
                        status = new TVStatus() { Description = temp };
                        Ctx.TVStatus.InsertOnSubmit(status);
                    }
                    status.Series.Add(series);
                }

                // One submit saves the series and every new lookup row together. If it throws, the
                // catch below reports it and the image downloads are skipped.
                Ctx.SubmitChanges();

                // The folder comes from FolderLocation and is created if missing. A null or
                // invalid path throws, and the catch below reports it.
                var dir = new DirectoryInfo(series.FolderLocation);
                if (!dir.Exists)
                    dir.Create();
                // One WebClient is reused for the three artwork downloads.
                var client = new WebClient();
                string path = System.IO.Path.Combine(dir.FullName,"banner.jpg");
                
                // Existing files are never overwritten, and an empty URL means no download. Each
                // download has its own empty catch, so one failed image does not stop the next.
                if(!File.Exists(path) && !string.IsNullOrEmpty(series.BannerUrl))
                {
                    try
                    {
                        if (DataUpdated != null) DataUpdated("Downloading Banner Image");
                        client.DownloadFile(GraphicsUrl + series.BannerUrl, path);
                    }
                    catch { }
                }

                // The fanart image is saved as background.jpg.
                path = System.IO.Path.Combine(dir.FullName, "background.jpg");

                if (!File.Exists(path) && !string.IsNullOrEmpty(series.FanartUrl))
                {
                    try
                    {
                        if (DataUpdated != null) DataUpdated("Downloading Fan Art Image");
                        client.DownloadFile(GraphicsUrl + series.FanartUrl, path);
                    }
                    catch { }
                }

                // The poster image is saved as folder.jpg in the series folder.
                path = System.IO.Path.Combine(dir.FullName, "folder.jpg");

                if (!File.Exists(path) && !string.IsNullOrEmpty(series.PosterUrl))
                {
                    try
                    {
                        if (DataUpdated != null) DataUpdated("Downloading Poster Image");
                        client.DownloadFile(GraphicsUrl + series.PosterUrl, path);
                    }
                    catch { }
                }
            }
            catch (Exception e)
            {
                // Reported through DataUpdated. ParseEpisodesXml and the others still run
                // afterwards, because series is not set to null here.
                if (DataUpdated != null) DataUpdated("There was an error retrieving series info: " + e.Message);
            }
        }

        /// <summary>
        /// reads episode data from the xml
        /// </summary>
        /// <param name="xml"></param>
        private void ParseEpisodesXml(ref Series series, string xml)
        {
            // A document that fails to parse throws out to UpdateSeries' catch. Each episode has
            // its own try, so a bad episode is reported and the loop goes on with the next one.
            XDocument xdoc = XDocument.Parse(xml);
            foreach (XElement exml in xdoc.Descendants("Episode"))
            {
                try
                {
                    int episodeId = int.Parse(exml.Element("id").Value);
                    // Episodes are matched by TVDB id within this series, so running the method
                    // again updates them. DateAdded is set only when an episode is created.
                    var episode = series.Episodes.SingleOrDefault(s => s.TVDBId == episodeId);
                    if (episode == null)
                    {
                        episode = new Episode() { TVDBId = episodeId, DateAdded = DateTime.Now };
                        series.Episodes.Add(episode);
                    }
                    string temp = "";
                    int value;
                    episode.EpisodeName = exml.Element("EpisodeName") != null ? exml.Element("EpisodeName").Value : "";
                    if (DataUpdated != null) DataUpdated("Parsing Episode: " + episode.EpisodeName);
                    DateTime first;

                    // Number fields follow the rule used in ParseSeriesXml: a missing element
                    // keeps the old value, and an unparsable one becomes null.
                    if (exml.Element("EpisodeNumber") != null)
                        if (int.TryParse(exml.Element("EpisodeNumber").Value, out value))
                            episode.EpisodeNumber = value;
                        else
                            episode.EpisodeNumber = null;

                    if (exml.Element("SeasonNumber") != null)
                        if (int.TryParse(exml.Element("SeasonNumber").Value, out value))
                            episode.SeasonNumber = value;
                        else
                            episode.SeasonNumber = null;

                    // The season is matched by its TVDB id within the series, and a new one is
                    // built if there is none. Its SeasonNumber is copied from the episode only
                    // when the episode has one.
                    if (exml.Element("seasonid") != null)
                    {
                        if (int.TryParse(exml.Element("seasonid").Value, out value))
                        {
                            var season = series.Seasons.SingleOrDefault(s => s.TVDBId == value);
                            if (season == null)
                            {
                                season = new Season()
                                {
                                    TVDBId = value
                                };
                            }
                            if (episode.SeasonNumber != null) season.SeasonNumber = episode.SeasonNumber.Value;
                            season.Episodes.Add(episode);
                            series.Seasons.Add(season);
                        }
                    }

                    if (exml.Element("FirstAired") != null)
                        if (DateTime.TryParse(exml.Element("FirstAired").Value, out first))
                            episode.FirstAired = first;
                        else
                            episode.FirstAired = null;
                    if (exml.Element("GuestStars") != null)
                    {
                        temp = exml.Element("GuestStars").Value;
                        List<string> actorsList = new List<string>();
                        // Guest stars are split on pipes if any pipe is present, and otherwise on
                        // commas. For example, "|Ann|Bob|" gives Ann and Bob, while "Ann, Bob"
                        // gives "Ann" and " Bob", which the Trim calls below turn into Bob.
                        if (temp.Contains('|'))
                        {
                            actorsList.AddRange(temp.Split('|').Where(s => !string.IsNullOrEmpty(s)));
                        }
                        else
                            actorsList.AddRange(temp.Split(',').Where(s => !string.IsNullOrEmpty(s)));

                        // Distinct compares the untrimmed strings. Each name is trimmed before it
                        // is looked up or stored.
                        foreach (string actor in actorsList.Distinct())
                        {
                            // People are shared by exact name across episodes and series actors,
                            // so a guest star and a series actor with the same name point to one
                            // Person row.
                            Person person = Ctx.Persons.SingleOrDefault(p => p.PersonName == actor.Trim());

                            if (person == null)
                            {
                                person = new Person() { PersonName = actor.Trim() };
                                Ctx.Persons.InsertOnSubmit(person);
                            }

                            // The link is reused if this episode already points to the person, so
                            // an update does not duplicate guest-star links.
                            var ep = episode.Episode_Persons.SingleOrDefault(p => p.Person == person);
                            if (ep == null)
                            {
                                ep = new Episode_Person();
                                episode.Episode_Persons.Add(ep);
                                person.Episode_Persons.Add(ep);
                            }
                        }
                    }
                    episode.IMDB_ID = exml.Element("IMDB_ID") != null ? exml.Element("IMDB_ID").Value : "";

                    // As with series, an unknown language abbreviation is ignored rather than
                    // added.
                    if (exml.Element("Language") != null)
                    {
                        temp = exml.Element("Language").Value;
                        Language lang = Ctx.Languages.SingleOrDefault(l => l.Abbreviation == temp);
                        if (lang != null)
                            lang.Episodes.Add(episode);
                    }

                    episode.Overview = exml.Element("Overview") != null ? exml.Element("Overview").Value : "";
                    decimal rate;
                    if (exml.Element("Rating") != null)
                        if (decimal.TryParse(exml.Element("Rating").Value, out rate))
                            episode.Rating = rate;
                        else
                            episode.Rating = null;

                    episode.ProductionCode = exml.Element("ProductionCode") != null ? exml.Element("ProductionCode").Value : "";
                    // The relative episode image path that AddFileToSeries later downloads into
                    // the metadata folder.
                    episode.ImageUrl = exml.Element("filename") != null ? exml.Element("filename").Value : "";

                    
                    // Each episode is saved on its own, so an error in a later episode does not
                    // discard the ones already stored.
                    Ctx.SubmitChanges();
                }
                catch (Exception e)
                {
                    if (DataUpdated != null) DataUpdated("There was an error retrieving the episode: " + e.Message);
                }
            }
        }

        /// <summary>
        /// reads banner data from the xml
        /// </summary>
        /// <param name="xml"></param>
        private void ParseBannersXml(ref Series series, string xml)
        {
            // Banner data is parsed only when banners.xml was present in the zip.
            if (DataUpdated != null) DataUpdated("Parsing Banner Data");

            XDocument xdoc = XDocument.Parse(xml);
            string temp = "";
            foreach (XElement bxml in xdoc.Descendants("Banner"))
            {
                try
                {
                    int bannerId = int.Parse(bxml.Element("id").Value);
                    if (DataUpdated != null) DataUpdated("Importing Banner " + bannerId);
                    // Banners are matched by TVDB id within the series, and a new one is created
                    // if there is none.
                    var banner = series.Banners.SingleOrDefault(b => b.TVDBId == bannerId);
                    if (banner == null)
                    {
                        banner = new Banner()
                        {
                            TVDBId = bannerId
                        };
                    }
                    series.Banners.Add(banner);
                    banner.BannerPath = bxml.Element("BannerPath") != null ? bxml.Element("BannerPath").Value : "";
                    banner.BannerType = bxml.Element("BannerType") != null ? bxml.Element("BannerType").Value : "";
                    banner.BannerType2 = bxml.Element("BannerType2") != null ? bxml.Element("BannerType2").Value : "";
                    banner.ThumbnailPath = bxml.Element("ThumbnailPath") != null ? bxml.Element("ThumbnailPath").Value : "";
                    banner.VignettePath = bxml.Element("VignettePath") != null ? bxml.Element("VignettePath").Value : "";
                    int season;
                    if (bxml.Element("Season") != null)
                        if (int.TryParse(bxml.Element("Season").Value, out season))
                            banner.Season = season;
                        else
                            banner.Season = null;

                    // Queues deletion of the Banner_Color rows whose BannerId equals the id read
                    // from the XML, before the colour list is rebuilt.
                    Ctx.Banner_Colors.DeleteAllOnSubmit(from g in Ctx.Banner_Colors where g.BannerId == bannerId select g);
                    if (bxml.Element("Colors") != null)
                    {
                        temp = bxml.Element("Colors").Value;
                        // The colour text is pipe-separated "r,g,b" triples. For example,
                        // "|255,255,255|0,0,0|" gives two colour strings, and each is looked up or
                        // created by its exact text.
                        foreach (string colorStr in temp.Split('|').Where(s => !string.IsNullOrEmpty(s)))
                        {
                            var color = Ctx.Colors.SingleOrDefault(r => r.ColorValue == colorStr);
                            if (color == null)
                            {
                                color = new Color() { ColorValue = colorStr };
                                var col = colorStr.Split(',');
                                // Only a string with exactly three parts sets the components, and
                                // each part must parse as an int. Anything else keeps the text
                                // with default component values.
                                if (col.Length == 3)
                                {
                                    int value;
                                    if (int.TryParse(col[0], out value))
                                        color.Red = value;
                                    if (int.TryParse(col[1], out value))
                                        color.Green = value;
                                    if (int.TryParse(col[2], out value))
                                        color.Blue = value;
                                }
                                Ctx.Colors.InsertOnSubmit(color);
                            }

                            // The banner-to-colour link is reused when the same Color object is
                            // already attached.
                            var bc = banner.Banner_Colors.SingleOrDefault(i => i.Color == color);
                            if (bc == null)
                            {
                                bc = new Banner_Color();
                                color.Banner_Colors.Add(bc);
                                banner.Banner_Colors.Add(bc);
                            }
                        }
                    }

                    // The banner's language is linked only when the abbreviation is already
                    // stored.
                    if (bxml.Element("Language") != null)
                    {
                        temp = bxml.Element("Language").Value;
                        Language lang = Ctx.Languages.SingleOrDefault(l => l.Abbreviation == temp);
                        if (lang != null)
                            lang.Banners.Add(banner);
                    }

                    // Each banner is saved on its own, inside its own try.
                    Ctx.SubmitChanges();
                }
                catch (Exception e)
                {
                    if (DataUpdated != null) DataUpdated("There was an error retrieving the banner: " + e.Message);
                }
            }
        }
        /// <summary>
        /// reads actor data from the xml
        /// </summary>
        /// <param name="xml"></param>
        private void ParseActorsXml(ref Series series, string xml)
        {
            // Actor data is parsed only when actors.xml was present in the zip.
            string temp = "";

            if (DataUpdated != null) DataUpdated("Parsing Actor Data");

            XDocument xdoc = XDocument.Parse(xml);
            var client = new WebClient();

            foreach (XElement axml in xdoc.Descendants("Actor"))
            {
                try
                {
                    int actorId = int.Parse(axml.Element("id").Value);
                    // Actors are matched by their TVDB id within this series.
                    var seriesPerson = series.Series_Persons.SingleOrDefault(s => s.TVDBId == actorId);
                    if (seriesPerson == null)
                    {
                        seriesPerson = new Series_Person()
                        {
                            TVDBId = actorId
                        };
                    }
                    // The Name element is required. Without it, Value throws and only this actor
                    // is skipped.
                    temp = axml.Element("Name").Value;
                    if (DataUpdated != null) DataUpdated("Importing Actor: " + temp);
                    Person person = Ctx.Persons.SingleOrDefault(p => p.PersonName == temp);

                    if (person == null)
                    {
                        person = new Person() { PersonName = temp };
                        Ctx.Persons.InsertOnSubmit(person);
                    }

                    seriesPerson.Image = axml.Element("Image") != null ? axml.Element("Image").Value : "";
                    seriesPerson.Role = axml.Element("Role") != null ? axml.Element("Role").Value : "";
                    int sort;
                    if (axml.Element("SortOrder") != null)
                        if (int.TryParse(axml.Element("SortOrder").Value, out sort))
                            seriesPerson.SortOrder = sort;
                        else
                            seriesPerson.SortOrder = null;

                    // The link is added to both the person and the series, so it joins both rows
                    // when submitted.
                    person.Series_Persons.Add(seriesPerson);
                    series.Series_Persons.Add(seriesPerson);

                    // Actor images are stored in an "actors" subfolder of the series folder and
                    // named after the last segment of the image path. For example,
                    // "actors/123.jpg" is saved as 123.jpg.
                    if (!string.IsNullOrEmpty(seriesPerson.Image))
                    {
                        var dir = new DirectoryInfo(System.IO.Path.Combine(series.FolderLocation, "actors"));
                        if (!dir.Exists)
                            dir.Create();
                        try
                        {
                            temp = Path.GetFileName(seriesPerson.Image);
                            string path = Path.Combine(dir.FullName, temp);
                            // An image file that already exists is reused and is only recorded in
                            // ImageLocation.
                            if (!File.Exists(path))
                            {
                                if (DataUpdated != null) DataUpdated("Downloading Actor Image");
                                client.DownloadFile(GraphicsUrl + seriesPerson.Image, System.IO.Path.Combine(dir.FullName, path));
                            }
                            // Skipped when the download throws, so ImageLocation keeps its earlier
                            // value in that case.
                            seriesPerson.ImageLocation = path;
                        }
                        catch { }
                    }

                    // Saved per actor, so a failing actor leaves the others stored.
                    Ctx.SubmitChanges();
                }
                catch (Exception e)
                {
                    if (DataUpdated != null) DataUpdated("There was an error retrieving the actor: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Gets a list of the seasons that have been watched
        /// </summary>
        /// <returns></returns>
        public List<Season> GetWatchedSeasons()
        {
            // Only seasons flagged WatchSeason are returned, ordered by series name and then by
            // season number.
            return Ctx.Seasons.Where(s => s.WatchSeason).OrderBy(s => s.Series.SeriesName).ThenBy(s => s.SeasonNumber).ToList();
        }

        #region File Methods
        /// <summary>
        /// Only subfolders of the series folder whose names start with Season are scanned, and
        /// files in the series folder itself are ignored. A missing series folder ends the call
        /// silently.
        /// </summary>
        public void UpdateEpisodeFiles(ref Series series)
        {
            var dir = new DirectoryInfo(series.FolderLocation);
            if (!dir.Exists) return;

            var files = dir.GetDirectories("Season*");
            
            foreach (var folder in files)
            {
                Season temp = null;
                // A null season is passed, so each file's season number has to come from an sNNeNN
                // file name or from "season N" in its folder name.
                AddFilesToSeries(folder.GetFiles().Select(f => f.FullName), ref series, ref temp);
            }
        }

        public void UpdateEpisodeFilesAsync(ref Series series)
        {
            UpdateEpisodeFilesDelegate worker = new UpdateEpisodeFilesDelegate(UpdateEpisodeFiles);
            AsyncCallback cb = new AsyncCallback(UpdateEpisodeFilesCallback);
            // Same pattern as UpdateSeriesAsync. The caller's series variable is not updated when
            // the scan finishes.
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);

            // The state array order, series and then operation, must match the indices read in
            // UpdateEpisodeFilesCallback.
            worker.BeginInvoke(ref series, cb, new object[] { series, async });
        }

        private void UpdateEpisodeFilesCallback(IAsyncResult ar)
        {
            UpdateEpisodeFilesDelegate worker = (UpdateEpisodeFilesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            object[] objs = ar.AsyncState as object[];
            AsyncOperation async = (AsyncOperation)objs[1];

            Series series = objs[0] as Series;
            // The ref result lands in this local and is dropped.
            worker.EndInvoke(ref series, ar);

            async.PostOperationCompleted(delegate(object e) { OnUpdateEpisodeFilesCompleted(); },null);
        }

        public event EventHandler UpdateEpisodeFilesCompleted;
        protected virtual void OnUpdateEpisodeFilesCompleted()
        {
            // Unlike UpdateSeriesCompleted, the sender is this instance.
            if (UpdateEpisodeFilesCompleted != null) UpdateEpisodeFilesCompleted(this, null);
        }

        public void AddFilesToSeries(IEnumerable<string> filePaths, ref Series series, ref Season season)
        {
            // Tried in order and both case-insensitive. The first gives season and episode, and
            // the second gives only an episode number from the first run of digits at a word
            // boundary.
            string[] expressions = new string[]{
                @"s(\d+)e(\d+)",   // Format: "s00e00"
                @"\b(\d+)"         // Format: "00"
            };

            foreach (string filePath in filePaths)
            {
                try
                {
                    FileInfo fi = new FileInfo(filePath);
                    int seasonNum = -1;

                    int episodeNum = -1;
                    Regex r = new Regex(expressions[0], RegexOptions.IgnoreCase);
                    // For example, "Show.S02E05.avi" matches the first pattern, giving season 2
                    // and episode 5.
                    if (r.IsMatch(fi.Name))
                    {
                        Match m = r.Match(fi.Name);
                        seasonNum = int.Parse(m.Groups[1].Value);
                        episodeNum = int.Parse(m.Groups[2].Value);
                    }
                    else
                    {
                        // For example, "05 - Pilot.avi" gives episode 5. A name such as "Show 2009
                        // 05.avi" gives 2009, since the first digit run wins.
                        r = new Regex(expressions[1], RegexOptions.IgnoreCase);
                        if (r.IsMatch(fi.Name))
                        {
                            Match m = r.Match(fi.Name);
                            episodeNum = int.Parse(m.Groups[1].Value);
                            //look for the season number in the directory name
                            r = new Regex("season (\\d+)", RegexOptions.IgnoreCase);
                            // The folder name must contain "season", a space and digits. For
                            // example, "Season 3" gives 3, but "Season3" does not match.
                            if (r.IsMatch(fi.Directory.Name))
                            {
                                Match p = r.Match(fi.Directory.Name);
                                seasonNum = int.Parse(p.Groups[1].Value);
                            }
                            else if (season != null)
                                seasonNum = season.SeasonNumber;
                        }
                    }

                    // A file is matched only when both numbers were found. Files that match
                    // neither pattern are skipped without any message.
                    if (episodeNum > -1 && seasonNum > -1 && series.Episodes != null)
                    {
                        // Episodes whose numbers are null never match. If two episodes share the
                        // same numbers, SingleOrDefault throws, and the file is reported as not
                        // imported.
                        Episode e = series.Episodes.SingleOrDefault(e2 => e2.EpisodeNumber == episodeNum && e2.SeasonNumber == seasonNum);
                        if (e != null)
                            AddFileToSeries(ref e, filePath);
                    }
                }
                catch (Exception)
                {
                    // The exception text is dropped, and the loop goes on with the next path.
                    if (DataUpdated != null) DataUpdated("Could not import file");
                }
            }
        }

        public void AddFilesToSeriesAsync(IEnumerable<string> filePaths, ref Series series, ref Season season)
        {
            AddFilesToSeriesDelegate worker = new AddFilesToSeriesDelegate(AddFilesToSeries);
            AsyncCallback cb = new AsyncCallback(AddFilesToSeriesCallback);
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);

            // The state array order is series, season, operation. AddFilesToSeriesCallback reads
            // the operation from index 2.
            worker.BeginInvoke(filePaths, ref series, ref season, cb, new object[] { series, season, async });
        }

        private void AddFilesToSeriesCallback(IAsyncResult ar)
        {
            AddFilesToSeriesDelegate worker = (AddFilesToSeriesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            object[] objs = ar.AsyncState as object[];
            AsyncOperation async = (AsyncOperation)objs[2];

            Series series = objs[0] as Series;
            Season season = objs[1] as Season;
            // Both ref results come back into locals and are dropped.
            worker.EndInvoke(ref series, ref season, ar);

            async.PostOperationCompleted(delegate(object e) { OnAddFilesToSeriesCompleted(); }, null);
        }

        public event EventHandler AddFilesToSeriesCompleted;
        protected virtual void OnAddFilesToSeriesCompleted()
        {
            if (AddFilesToSeriesCompleted != null) AddFilesToSeriesCompleted(this, null);
        }

        public void AddFileToSeries(ref Episode _episode, string filePath)
        {
            if (DataUpdated != null) DataUpdated("Importing File: " + filePath);

            // A ref parameter cannot be used in the lambdas below, so the episode is copied.
            var episode = _episode;
            // The MoveFile setting chooses between moving and copying, and renaming below always
            // forces a move.
            bool move = Properties.Settings.Default.MoveFile;

            try
            {
                if (episode != null)
                {
                    FileInfo oldinfo = new FileInfo(filePath);

                    if (DataUpdated != null) DataUpdated("Adding file to episode: " + episode.EpisodeName);

                    string filename = oldinfo.Name;
                    if (Properties.Settings.Default.RenameFile)
                    {
                        move = true;
                        // RenameFormat receives the series name as {0}, the season number as {1},
                        // the episode name as {2} and the episode number as {3}. The extension,
                        // with its dot, is appended as {4}. For example, a format of "{0} -
                        // S{1}E{3} - {2}" with Lost, 1, Pilot, 1 and ".avi" gives "Lost - S1E1 -
                        // Pilot.avi".
                        filename = string.Format(Properties.Settings.Default.RenameFormat + "{4}",
                            new object[] { episode.Series.SeriesName, episode.SeasonNumber, episode.EpisodeName, episode.EpisodeNumber, oldinfo.Extension });
                    }
                    // Removes ?, :, /, *, double quote, <, > and | from the file name before the
                    // folder is joined on. For example, "Who?: Part 1" becomes "Who Part 1".
                    filename = Regex.Replace(filename, @"[?:\/*""<>|]", "");
                    // The target is "Season N" under the series folder. A null SeasonNumber makes
                    // Value throw, and the catch reports it through DataError.
                    filename = System.IO.Path.Combine(System.IO.Path.Combine(episode.Series.FolderLocation, "Season " + episode.SeasonNumber.Value), filename);

                    DirectoryInfo di = new DirectoryInfo(System.IO.Path.GetDirectoryName(filename));
                    if (!di.Exists) di.Create();

                    // Load Posters
                    var client = new WebClient();
                    string path = System.IO.Path.Combine(di.FullName, "folder.jpg");

                    // A season poster is fetched only if folder.jpg is absent. It comes from the
                    // first banner matching the episode's series, season number and language.
                    if (!System.IO.File.Exists(path))
                    {
                        var banner = Ctx.Banners.FirstOrDefault(b => b.SeriesId == episode.SeriesId &&
                            b.Season.HasValue && b.Season.Value == episode.SeasonNumber.Value && b.LanguageId == episode.LanguageId);

                        if (banner != null)
                        {
                            if (DataUpdated != null) DataUpdated("Dowloading Folder Poster");
                            client.DownloadFile(System.IO.Path.Combine(GraphicsUrl, banner.BannerPath), path);
                        }
                    }

                    var di2 = new DirectoryInfo(System.IO.Path.Combine(di.FullName, "metadata"));
                    if (!di2.Exists) di2.Create();

                    // The episode image goes into a metadata subfolder and is named after the
                    // target file. For example, "Lost - S1E1 - Pilot.avi" gets metadata\Lost -
                    // S1E1 - Pilot.jpg.
                    string path2 = System.IO.Path.Combine(di2.FullName, System.IO.Path.GetFileNameWithoutExtension(filename) + ".jpg");

                    // The image is downloaded only when it is missing and a URL is known. An
                    // existing file is simply recorded, and a failed download leaves
                    // ImageFileLocation unchanged.
                    if (!System.IO.File.Exists(path2) && !string.IsNullOrEmpty(episode.ImageUrl))
                    {
                        if (DataUpdated != null) DataUpdated("Dowloading Episode Poster: " + episode.EpisodeNameAndNumber);
                        try
                        {
                            client.DownloadFile(GraphicsUrl + episode.ImageUrl, path2);
                            episode.ImageFileLocation = path2;
                        }
                        catch { }
                    }
                    else if (System.IO.File.Exists(path2))
                        episode.ImageFileLocation = path2;

                    // Nothing is moved or copied when the file already sits at its target path.
                    // CopyTo overwrites an existing target, while FileInfo.MoveTo throws if the
                    // target exists.
                    if (oldinfo.FullName != filename)
                    {
                        if (move)
                        {
                            if (DataUpdated != null) DataUpdated("Moving File for Episode: " + episode.EpisodeNameAndNumber);
                            oldinfo.MoveTo(filename);
                        }
                        else
                        {
                            if (DataUpdated != null) DataUpdated("Copying File for Episode: " + episode.EpisodeNameAndNumber);
                            oldinfo.CopyTo(filename, true);
                        }
                    }

                    // Reached only after the move or copy succeeded. FileLocation and any new
                    // ImageFileLocation are then saved together.
                    episode.FileLocation = filename;
                    Ctx.SubmitChanges();
                }
            }
            catch (Exception e)
            {
                // Any failure, including a poster download, skips the rest of the import. The
                // episode's file fields stay unsaved.
                if (DataError != null) DataError(e.Message);
            }
        }

        public void AddFileToSeriesAsync(ref Episode episode, string filePath)
        {
            AddFileToSeriesDelegate worker = new AddFileToSeriesDelegate(AddFileToSeries);
            AsyncCallback cb = new AsyncCallback(AddFileToSeriesCallback);
            AsyncOperation async = AsyncOperationManager.CreateOperation(null);

            // The state array holds the episode at index 0 and the operation at index 1.
            worker.BeginInvoke(ref episode, filePath, cb, new object[] { episode, async });
        }

        private void AddFileToSeriesCallback(IAsyncResult ar)
        {
            AddFileToSeriesDelegate worker = (AddFileToSeriesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            object[] objs = ar.AsyncState as object[];
            AsyncOperation async = (AsyncOperation)objs[1];

            Episode episode = objs[0] as Episode;
            // EndInvoke returns the episode through the ref parameter into this local, where it is
            // not used further.
            worker.EndInvoke(ref episode, ar);

            async.PostOperationCompleted(delegate(object e) { OnAddFileToSeriesCompleted(); }, null);
        }

        public event EventHandler AddFileToSeriesCompleted;
        protected virtual void OnAddFileToSeriesCompleted()
        {
            if (AddFileToSeriesCompleted != null) AddFileToSeriesCompleted(this, null);
        }
        #endregion

        public List<Movie> SearchByIMDB(string imdb)
        {
            // An empty id returns an empty list without any network call.
            if(string.IsNullOrEmpty(imdb))
                return new List<Movie>();

            XDocument xdoc = XDocument.Load(string.Format(MyVideoViewerManagerBusiness.IMDBSearchString, imdb));
            
            // Network and XML errors are not caught here and reach the caller.
            return ParseSearch(ref xdoc);
        }

        public List<Movie> SearchByTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return new List<Movie>();

            // The title is URL-escaped, unlike the IMDB id above.
            XDocument xdoc = XDocument.Load(string.Format(MyVideoViewerManagerBusiness.TitleSearchString, Uri.EscapeDataString(title)));

            return ParseSearch(ref xdoc);
        }

        /// <summary>
        /// Builds one Movie per movie element. An element missing id or title throws inside the try
        /// and is skipped silently.
        /// </summary>
        private List<Movie> ParseSearch(ref XDocument xdoc)
        {
            List<Movie> movies = new List<Movie>();
            Movie m;
            
            XElement xele;
            foreach (XElement el in xdoc.Descendants("movie"))
            {
                try
                {
                    m = new Movie()
                    {
                        ID = el.Element("id").Value,
                        Title = el.Element("title").Value,
                        ShortOverview = el.Element("short_overview") != null ? el.Element("short_overview").Value : ""
                    };
                    // Images are chosen by their size attribute: the first thumb poster, the first
                    // mid poster and the first original backdrop. A missing size leaves that URL
                    // unset.
                    xele = el.Elements("poster").Where(p => p.Attribute("size") != null && p.Attribute("size").Value == "thumb").FirstOrDefault();
                    if (xele != null)
                        m.ThumbnailUrl = xele.Value;
                    xele = el.Elements("poster").Where(p => p.Attribute("size") != null && p.Attribute("size").Value == "mid").FirstOrDefault();
                    if (xele != null)
                        m.PosterUrl = xele.Value;
                    xele = el.Elements("backdrop").Where(p => p.Attribute("size") != null && p.Attribute("size").Value == "original").FirstOrDefault();
                    if (xele != null)
                        m.BackgroundUrl = xele.Value;
                    movies.Add(m);
                }
                catch { }
            }
            return movies;
        }

        /// <summary>
        /// Returns one Movie per original-size poster or backdrop. Each copies its id, title and
        /// overview from the movie passed in and carries a thumbnail and an image URL. Any
        /// imageType other than poster or background gives an empty list.
        /// </summary>
        public List<Movie> GetMovieInfo(Movie movie, ImageType imageType)
        {
            XDocument xdoc = XDocument.Load(string.Format(MyVideoViewerManagerBusiness.MovieInfoString, movie.ID));
            
            List<Movie> movies = new List<Movie>();
            Movie m;
            XElement xele;
            if (imageType == ImageType.poster)
            {
                var posters = xdoc.Descendants("poster").ToList();
                foreach (XElement el in posters.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "original"))
                {
                    string temp = el.Value;
                    // The variants of an image are found by prefix. For example, an original
                    // ".../abc.jpg" gives ".../abc", which a mid URL like ".../abc_mid.jpg" starts
                    // with.
                    temp = temp.Replace(Path.GetExtension(temp), "");
                    try
                    {
                        m = new Movie()
                        {
                            ID = movie.ID,
                            Title = movie.Title,
                            ShortOverview = movie.ShortOverview
                        };
                        // The thumbnail prefers the cover size and falls back to mid.
                        xele = posters.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "cover" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele == null)
                            xele = posters.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "mid" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele != null)
                            m.ThumbnailUrl = xele.Value;
                        // The image prefers mid and falls back to cover. An original with neither
                        // variant is skipped by the continue.
                        xele = posters.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "mid" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele == null)
                            xele = posters.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "cover" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele != null)
                            m.ImageUrl = xele.Value;
                        else
                            continue;

                        movies.Add(m);
                    }
                    catch { }
                }

            }
            else if (imageType == ImageType.background)
            {
                var backdrops = xdoc.Descendants("backdrop").ToList();
                foreach (XElement el in backdrops.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "original"))
                {
                    string temp = el.Value;
                    temp = temp.Replace(Path.GetExtension(temp), "");
                    try
                    {
                        m = new Movie()
                        {
                            ID = movie.ID,
                            Title = movie.Title,
                            ShortOverview = movie.ShortOverview
                        };
                        // The thumbnail prefers the mid backdrop and falls back to the original.
                        xele = backdrops.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "mid" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele == null)
                            xele = backdrops.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "original" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele != null)
                            m.ThumbnailUrl = xele.Value;
                        // The original backdrop itself fits this query, so ImageUrl is always set,
                        // to the first original whose URL starts with the prefix.
                        xele = backdrops.Where(i => i.Attribute("size") != null && i.Attribute("size").Value == "original" && i.Value.StartsWith(temp)).FirstOrDefault();
                        if (xele != null)
                            m.ImageUrl = xele.Value;
                        else
                            continue;

                        movies.Add(m);
                    }
                    catch { }
                }
            }
            return movies;
        }

        /// <summary>
        /// An IMDB lookup is used only when it returns exactly one movie. Otherwise exactly one
        /// title match is used, and otherwise null is returned. An empty id skips straight to the
        /// title search.
        /// </summary>
        public Movie GetDefaultImages(string title, string imdb)
        {
            var movies = SearchByIMDB(imdb);
            if (movies.Count == 1)
                return movies[0];

            movies = SearchByTitle(title);
            if(movies.Count ==1)
                return movies[0];

            return null;
        }
    }
    
}
