/*
 * Drives Downloader against a feed whose posters and trailers WebServicesFixture serves. It then
 * checks the folders written under the download folder and the trailer rows in the program's
 * database. FeedMovie builds one feed entry and registers its poster and 640w trailer with the
 * fixture. Run starts one download and blocks until Complete. The first test runs twice, the
 * second time with a shorter feed, to check that trailers no longer in the feed are removed; the
 * second test cancels a run at its first progress event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using MyVideoViewerLibrary;
using TrailersDownloader;
using Xunit;

namespace MyVideoViewer.Tests
{
    [Collection("StandIns")]
    public class DownloaderTests
    {
        /// <summary>
        /// The host and path under which the fixture serves the feed that the downloader reads.
        /// </summary>
        const string FeedHost = "www.apple.com", FeedPath = "trailers/home/xml/current.xml";
        readonly WebServicesFixture web;

        public DownloaderTests(WebServicesFixture web)
        {
            this.web = web;
        }

        /// <summary>
        /// Returns one movieinfo element with info, cast, genre, poster and preview children. The
        /// poster and the large preview are registered with web.Serve under bodies such as 'poster
        /// heat' and '640w heat', and whatever Serve returns goes into location and large. A
        /// downloaded file can then be matched to its source by its contents.
        /// </summary>
        XElement FeedMovie(int id, string title, string rating, string studio, string director, string[] cast, string[] genres, string file)
        {
            return new XElement("movieinfo", new XAttribute("id", id),
                new XElement("info", new XElement("title", title), new XElement("rating", rating), new XElement("studio", studio),
                    new XElement("director", director), new XElement("postdate", "2008-07-01"), new XElement("description", title + " trailer")),
                new XElement("cast", cast.Select(c => new XElement("name", c))),
                new XElement("genre", genres.Select(g => new XElement("name", g))),
                new XElement("poster", new XElement("location", web.Serve("images.apple.com", "posters/" + file + ".jpg", Encoding.ASCII.GetBytes("poster " + file)))),
                new XElement("preview", new XElement("large", web.Serve("movies.apple.com", "movies/" + file + "_h640w.mov", Encoding.ASCII.GetBytes("640w " + file)))));
        }

        /// <summary>
        /// Starts one Downloader and waits up to 60 seconds for Complete. Status texts are
        /// collected under a lock, because the events may come on another thread. Each Complete
        /// adds one entry to completions, so callers can check that a run ended exactly once. The
        /// short sleep gives status events raised around Complete time a chance to be added before
        /// the list is copied.
        /// </summary>
        static List<string> Run(List<int> completions)
        {
            // Each run starts on a fresh context, as each start of the program does.
            Settings.Default.VideoViewerServerName = Settings.Default.VideoViewerServerName;
            var statuses = new List<string>();
            var done = new ManualResetEvent(false);
            var downloader = new Downloader();
            downloader.StatusChanged += s => { lock (statuses) statuses.Add(s); };
            downloader.Complete += () => { lock (completions) completions.Add(1); done.Set(); };
            downloader.Start();
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "the download run did not complete");
            Thread.Sleep(500);
            lock (statuses) return statuses.ToList();
        }

        [Fact]
        public void DownloadRunFetchesAllowedTrailersImportsThemAndRemovesThoseThatLeftTheFeed()
        {
            var folder = TestFiles.NewFolder();
            Settings.Default.TrailersDownloadFolder = folder;
            // Only R and PG-13 trailers are allowed. HD is on, but 1080 is not tried.
            Settings.Default.DownloadHD = true;
            Settings.Default.Try1080 = false;
            Settings.Default.DownloadR = Settings.Default.DownloadPG13 = true;
            Settings.Default.DownloadPG = Settings.Default.DownloadG = Settings.Default.DownloadNotYetRated = false;
            // The title starts with 'The', which the asserts expect moved to the end: both the
            // folder and SortTitle become 'Alien Trailer, The'.
            var alien = FeedMovie(1001, "The Alien Trailer", "R", "20th Century Fox", "Ridley Scott", new[] { "Sigourney Weaver", "Tom Skerritt" }, new[] { "Science Fiction", "Horror" }, "alien");
            // A backslash is left out of the folder name; an entry without an id and a trailer that
            // is not on its host do not stop the run.
            var heat = FeedMovie(1002, "Heat\\", "PG-13", "Warner Bros.", "Michael Mann", new[] { "Al Pacino" }, new[] { "Crime" }, "heat");
            // Kids is rated PG, which is not allowed, so it gets neither a folder nor a row.
            var kids = FeedMovie(1003, "Kids", "PG", "Disney", "Someone", new string[0], new[] { "Family" }, "kids");
            var noId = FeedMovie(0, "No Id", "R", "Disney", "Someone", new string[0], new[] { "Family" }, "noid");
            // Removing the id still leaves a 'No Id' folder in the asserts, but no database row.
            noId.Attribute("id").Remove();
            var missing = FeedMovie(1004, "Missing", "R", "Disney", "Someone", new string[0], new[] { "Family" }, "missing");
            // The 640w trailer just registered for Missing is deleted, so its folder ends up with
            // folder.jpg and movie.xml but no trailer.
            File.Delete(Path.Combine(web.Folder, "movies.apple.com", "movies", "missing_h640w.mov"));
            // With HD on, Alien's 720p file is expected in place of its 640w one; only the 720p
            // file ends up in Alien's folder.
            web.Serve("movies.apple.com", "movies/alien_h720p.mov", Encoding.ASCII.GetBytes("720p alien"));
            web.Serve(FeedHost, FeedPath, Encoding.UTF8.GetBytes(new XElement("records", alien, noId, heat, missing, kids).ToString()));

            var completions = new List<int>();
            // One run must raise Complete exactly once.
            var statuses = Run(completions);
            Assert.Single(completions);

            Assert.Contains("Processing 'Alien Trailer, The'", statuses);
            Assert.Equal("Complete", statuses.Last());
            var alienFolder = Path.Combine(folder, "Alien Trailer, The");
            var heatFolder = Path.Combine(folder, "Heat");
            var missingFolder = Path.Combine(folder, "Missing");
            Assert.Equal(new[] { alienFolder, heatFolder, missingFolder, Path.Combine(folder, "No Id") }, Directory.GetDirectories(folder).OrderBy(d => d));
            Assert.Equal(new[] { "folder.jpg", "movie.xml" }, Directory.GetFiles(missingFolder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("720p alien", File.ReadAllText(Path.Combine(alienFolder, "alien_h720p.mov")));
            Assert.Equal("640w heat", File.ReadAllText(Path.Combine(heatFolder, "heat_h640w.mov")));
            Assert.Equal("poster heat", File.ReadAllText(Path.Combine(heatFolder, "folder.jpg")));
            // movie.xml keeps the feed entry, including its id attribute.
            Assert.Equal("1002", XElement.Load(Path.Combine(heatFolder, "movie.xml")).Attribute("id").Value);
            Assert.Equal(new[] { "alien_h720p.mov", "folder.jpg", "movie.xml" }, Directory.GetFiles(alienFolder).Select(Path.GetFileName).OrderBy(f => f));

            // A new context reads what the run stored, not what the shared context has cached.
            using (var db = new VideoViewer(MyVideoViewerBusiness.VideoViewerContext.Connection.ConnectionString))
            {
                var trailer = db.MovieTrailers.Single(t => t.MovieInfoId == 1001);
                Assert.Equal("The Alien Trailer", trailer.Title);
                Assert.Equal("Alien Trailer, The", trailer.SortTitle);
                Assert.Equal(alienFolder, trailer.MovieFolder);
                Assert.Equal(Path.Combine(alienFolder, "folder.jpg"), trailer.PosterLocation);
                Assert.Equal("R", trailer.Rating.RatingDesc);
                Assert.Equal("20th Century Fox", trailer.Studio.Name);
                Assert.Equal("Ridley Scott", trailer.Director.PersonName);
                Assert.Equal(new[] { "Horror", "Science Fiction" }, trailer.MovieTrailer_Genres.Select(g => g.Genre.GenreDesc).OrderBy(g => g));
                Assert.Equal(new[] { "Sigourney Weaver", "Tom Skerritt" }, trailer.MovieTrailer_Persons.Select(p => p.Person.PersonName).OrderBy(p => p));
                Assert.False(db.MovieTrailers.Any(t => t.MovieInfoId == 1003));
                Assert.True(db.MovieTrailers.Any(t => t.MovieInfoId == 1002));
                Assert.False(db.MovieTrailers.Any(t => t.Title == "No Id"));
            }

            // The second feed holds only Alien and Kids, so Heat and Missing have left it.
            web.Serve(FeedHost, FeedPath, Encoding.UTF8.GetBytes(new XElement("records", alien, kids).ToString()));
            Run(completions);

            Assert.Equal(2, completions.Count);
            // Heat's and Missing's folders are expected to be gone, while the 'No Id' folder
            // stays.
            Assert.Equal(new[] { alienFolder, Path.Combine(folder, "No Id") }, Directory.GetDirectories(folder).OrderBy(d => d));
            using (var db = new VideoViewer(MyVideoViewerBusiness.VideoViewerContext.Connection.ConnectionString))
            {
                Assert.False(db.MovieTrailers.Any(t => t.MovieInfoId == 1002));
                // Heat's cast link is removed together with its row.
                Assert.False(db.MovieTrailer_Persons.Any(p => p.Person.PersonName == "Al Pacino"));
                // Importing Alien again leaves its two genre links without duplicates.
                Assert.Equal(2, db.MovieTrailers.Single(t => t.MovieInfoId == 1001).MovieTrailer_Genres.Count);
            }
        }

        [Fact]
        public void CancelEndsTheRunAndKeepsTheTrailersItHasNotReached()
        {
            var folder = TestFiles.NewFolder();
            Settings.Default.TrailersDownloadFolder = folder;
            Settings.Default.DownloadHD = false;
            Settings.Default.DownloadR = true;
            var big = FeedMovie(1005, "Big", "R", "Studio", "Director", new string[0], new[] { "Drama" }, "big");
            // A trailer of 30,000,000 bytes keeps the download running long enough to be canceled
            // partway through.
            web.Serve("movies.apple.com", "movies/big_h640w.mov", new byte[30000000]);
            web.Serve(FeedHost, FeedPath, Encoding.UTF8.GetBytes(new XElement("records", big).ToString()));
            // Assigning the setting to itself gives the run a fresh context, as Run does.
            Settings.Default.VideoViewerServerName = Settings.Default.VideoViewerServerName;
            var downloader = new Downloader();
            var db = MyVideoViewerBusiness.VideoViewerContext;
            // A row whose MovieInfoId is not in the feed. The canceled run must not remove it,
            // because the run stops before reaching it.
            db.MovieTrailers.InsertOnSubmit(new MovieTrailer { MovieInfoId = 1006, Title = "Kept", SortTitle = "Kept", MovieFolder = folder + "/Kept", DateUpdated = DateTime.Now });
            db.SubmitChanges();

            // Cancel while the trailer is being downloaded: Complete comes once the worker has ended.
            var done = new ManualResetEvent(false);
            // Nullable, so the check below also fails if Complete never set it.
            bool? tempFileAtComplete = null;
            int progress = 0;
            // Interlocked limits Cancel to the first progress event, even if events arrive on
            // several threads.
            downloader.DownloadProgressChanged += e => { if (Interlocked.Increment(ref progress) == 1) downloader.Cancel(); };
            // The temp file is checked at the moment Complete is raised, so the partial download
            // must already be gone by then.
            downloader.Complete += () => { tempFileAtComplete = File.Exists(Path.Combine(folder, "temp", "big_h640w.mov")); done.Set(); };
            downloader.Start();
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "the canceled run did not complete");
            Assert.False(tempFileAtComplete);
            // The canceled trailer must not reach its final folder either.
            Assert.False(File.Exists(Path.Combine(folder, "Big", "big_h640w.mov")));
            using (var check = new VideoViewer(db.Connection.ConnectionString))
                Assert.True(check.MovieTrailers.Any(t => t.MovieInfoId == 1006));
        }
    }
}
