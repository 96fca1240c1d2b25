/*
 * Exercises the manager's business layer end to end. Each test writes the language list and two
 * series as XML and image files for the web fixture to serve. It then drives
 * MyVideoViewerManagerBusiness through language lookup, series search, import, file matching,
 * copying and renaming, and movie image lookup. Results are checked through the business object's
 * own returns and through a separate database context on the same connection string. The tests
 * share the static manager settings and the business layer's static data context, so values a test
 * changes are set back in the constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MyVideoViewerLibrary;
using MyVideoViewerManager;
using Xunit;
using ManagerSettings = MyVideoViewerManager.Properties.Settings;

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// The manager's business layer against TheTVDB and TheMovieDB as the web services stand-in
    /// serves them from data the tests write, and the SQL Server stand-in.
    /// </summary>
    [Collection("StandIns")]
    public class ManagerTests
    {
        /// <summary>
        /// Host names that served files sit under; the language test shows a served file lives at
        /// the fixture folder, then the host, then the path.
        /// </summary>
        const string Tvdb = "www.thetvdb.com", Images = "images.thetvdb.com";
        /// <summary>
        /// Supplied through the StandIns collection, so one instance serves every test in that
        /// collection.
        /// </summary>
        readonly WebServicesFixture web;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The static
        /// settings go back to English with renaming and moving off, since the import test turns
        /// renaming on. The languages and both series are served afresh, which restores the
        /// languages file that the language test deletes.
        /// </summary>
        public ManagerTests(WebServicesFixture web)
        {
            this.web = web;
            ManagerSettings.Default.ChosenLanguage = "en";
            ManagerSettings.Default.RenameFile = false;
            ManagerSettings.Default.MoveFile = false;
            Serve(Tvdb, "languages.xml", new XElement("Languages",
                new XElement("Language", new XElement("name", "English"), new XElement("abbreviation", "en")),
                new XElement("Language", new XElement("name", "Deutsch"), new XElement("abbreviation", "de"))));
            // Both names contain "lost", so the search in the import test finds two series; Lost
            // gets two seasons and Lost Girl one.
            WriteSeries(73739, "Lost", 2);
            WriteSeries(79886, "Lost Girl", 1);
        }

        void Serve(string host, string path, object content)
        {
            // Byte arrays go through unchanged; anything else, such as an XElement, becomes its
            // XML text through ToString, encoded as UTF-8.
            web.Serve(host, path, content is byte[] ? (byte[])content : Encoding.UTF8.GetBytes(content.ToString()));
        }

        /// <summary>A series as TheTVDB holds it: two episodes a season, a banner for each season and one
        /// for the series, and one actor; the images on the image host.</summary>
        void WriteSeries(int id, string name, int seasons)
        {
            // Banner, fanart and poster are paths relative to the image host's banners folder.
            // Genre is a pipe-delimited list, which the import test expects back as the two genres
            // Drama and Mystery.
            var data = new XElement("Data", new XElement("Series",
                new XElement("id", id), new XElement("SeriesName", name), new XElement("Overview", name + " overview"),
                new XElement("Airs_DayOfWeek", "Wednesday"), new XElement("FirstAired", "2004-09-22"), new XElement("Rating", "8.9"),
                new XElement("Runtime", "60"), new XElement("ContentRating", "TV-14"), new XElement("Network", "ABC"),
                new XElement("Status", "Ended"), new XElement("Genre", "|Drama|Mystery|"), new XElement("Language", "en"),
                new XElement("banner", "graphical/" + id + "-g.jpg"), new XElement("fanart", "fanart/" + id + ".jpg"), new XElement("poster", "posters/" + id + ".jpg")));
            // The series banner gets id times ten and season banners id times ten plus the season,
            // so for 73739 the ids are 737390, 737391 and 737392. Colors holds two pipe-separated
            // entries, which the import test counts as two banner colours.
            var banners = new XElement("Banners", new XElement("Banner", new XElement("id", id * 10), new XElement("BannerPath", "graphical/" + id + "-g.jpg"),
                new XElement("BannerType", "series"), new XElement("Language", "en"), new XElement("Colors", "|255,255,255|0,0,0|")));
            for (int s = 1; s <= seasons; s++)
            {
                banners.Add(new XElement("Banner", new XElement("id", id * 10 + s), new XElement("BannerPath", "seasons/" + id + "-" + s + ".jpg"),
                    new XElement("BannerType", "season"), new XElement("BannerType2", "season"), new XElement("Language", "en"), new XElement("Season", s)));
                // Each image's content is text naming what it is, so a downloaded file can be told
                // apart, as the check that Season 1/folder.jpg reads "season 1" does.
                Serve(Images, "banners/seasons/" + id + "-" + s + ".jpg", "season " + s);
                for (int e = 1; e <= 2; e++)
                {
                    // For series 73739, season 1, episode 2 this is 7373900 + 10 + 2 = 7373912,
                    // which also names the episode's image file.
                    int episodeId = id * 100 + s * 10 + e;
                    // GuestStars holds two pipe-separated names, each of which the import test
                    // expects as a person on the episode.
                    data.Add(new XElement("Episode", new XElement("id", episodeId), new XElement("EpisodeName", "Part " + s + "." + e),
                        new XElement("EpisodeNumber", e), new XElement("SeasonNumber", s), new XElement("seasonid", id * 10 + s),
                        new XElement("FirstAired", "2005-01-0" + e), new XElement("GuestStars", "|Guest One|Guest Two|"), new XElement("Language", "en"),
                        new XElement("Rating", "8.5"), new XElement("filename", "episodes/" + episodeId + ".jpg")));
                    Serve(Images, "banners/episodes/" + episodeId + ".jpg", "episode " + episodeId);
                }
            }
            // Served as en.xml because the constructor chose "en" as the language.
            Serve(Tvdb, "series/" + id + "/en.xml", data);
            Serve(Tvdb, "series/" + id + "/banners.xml", banners);
            Serve(Tvdb, "series/" + id + "/actors.xml", new XElement("Actors", new XElement("Actor", new XElement("id", id + 1),
                new XElement("Image", "actors/" + id + ".jpg"), new XElement("Name", "Actor of " + name), new XElement("Role", "Lead"), new XElement("SortOrder", "0"))));
            // Every image named above is served under banners/, matching the BannerUrl the search
            // expects: the image host, then banners/, then the relative path.
            foreach (var image in new[] { "graphical/" + id + "-g.jpg", "fanart/" + id + ".jpg", "posters/" + id + ".jpg", "actors/" + id + ".jpg" })
                Serve(Images, "banners/" + image, image);
        }

        [Fact]
        public void LanguagesComeFromTheTVDBOnceAndThenFromTheDatabase()
        {
            var bl = new MyVideoViewerManagerBusiness();
            // Served as English then Deutsch, yet expected with Deutsch first, so the returned
            // list is ordered by name.
            Assert.Equal(new[] { "Deutsch", "English" }, bl.GetLanguages().Select(l => l.Name));
            // With the served file gone, a second business object can get the languages only from
            // what the first call stored.
            File.Delete(Path.Combine(web.Folder, Tvdb, "languages.xml"));
            Assert.Equal(new[] { "de", "en" }, new MyVideoViewerManagerBusiness().GetLanguages().Select(l => l.Abbreviation));
        }

        [Fact]
        public void ImportAddsTheSeriesWithEpisodesSeasonsBannersActorsAndImagesThenItsFiles()
        {
            var bl = new MyVideoViewerManagerBusiness();
            bl.GetLanguages();
            var found = bl.SearchForSeries("lost");
            Assert.Equal(new[] { "Lost", "Lost Girl" }, found.Select(s => s.SeriesName));
            // The relative banner path comes back as a full URL on the image host.
            Assert.Equal("http://images.thetvdb.com/banners/graphical/73739-g.jpg", found[0].BannerUrl);

            // A search in the background whose reply can't be read is reported and finds nothing.
            Serve(Tvdb, "series/0/en.xml", new XElement("Data", new XElement("Series", new XElement("id", "none"), new XElement("SeriesName", "Broken Show"))));
            string error = null;
            System.Collections.Generic.List<Series> none = null;
            var searched = new System.Threading.ManualResetEvent(false);
            // Both handlers are attached before the search starts so neither event is missed.
            // Completion comes off the test thread, hence the wait on the reset event with a
            // thirty-second limit.
            bl.DataError += message => error = message;
            bl.SearchForSeriesCompleted += list => { none = list; searched.Set(); };
            bl.SearchForSeriesAsync("broken");
            Assert.True(searched.WaitOne(TimeSpan.FromSeconds(30)), "the search did not complete");
            // The unreadable reply yields an empty list, not null, and the error arrives through
            // DataError.
            Assert.Empty(none);
            Assert.NotNull(error);

            var folder = TestFiles.NewFolder();
            // The assertions below expect this SxxEyy-named file on season 1 episode 2. The next
            // file, with only a leading number, takes its season from the Season 2 folder and its
            // episode from that number.
            TestFiles.Touch(folder, "Season 1/Lost.S01E02.avi");
            TestFiles.Touch(folder, "Season 2/01 Part.avi");
            var series = bl.AddSeries(found[0].SeriesId, folder);
            // The series is passed by ref, so the call can replace the caller's reference after
            // matching the files on disk to episodes.
            bl.UpdateEpisodeFiles(ref series);

            // A separate context on the same connection string reads what was saved rather than
            // objects the shared context still holds.
            using (var db = new VideoViewer(MyVideoViewerBusiness.VideoViewerContext.Connection.ConnectionString))
            {
                var saved = db.Series.Single(s => s.TVSeriesId == 73739);
                Assert.Equal("Lost", saved.SeriesName);
                Assert.Equal("Ended", saved.TVStatus.Description);
                Assert.Equal("ABC", saved.Network.Name);
                Assert.Equal("TV-14", saved.TVContentRating.Description);
                Assert.Equal("en", saved.Language.Abbreviation);
                Assert.Equal(new[] { "Drama", "Mystery" }, saved.Series_Genres.Select(g => g.Genre.GenreDesc).OrderBy(g => g));
                Assert.Equal(new[] { 1, 2 }, saved.Seasons.Select(s => s.SeasonNumber).OrderBy(n => n));
                // Two seasons of two episodes each gives four.
                Assert.Equal(4, saved.Episodes.Count);
                Assert.Equal(2, saved.Seasons.Single(s => s.SeasonNumber == 1).Episodes.Count);
                Assert.Equal(new[] { "Guest One", "Guest Two" }, saved.Episodes.First().Episode_Persons.Select(p => p.Person.PersonName).OrderBy(p => p));
                // One series banner plus one for each of the two seasons.
                Assert.Equal(3, saved.Banners.Count);
                Assert.Equal(2, saved.Banners.Single(b => b.BannerType == "series").Banner_Colors.Count);
                var actor = saved.Series_Persons.Single();
                Assert.Equal("Actor of Lost", actor.Person.PersonName);
                // The actor image is kept in the series folder under its served relative path.
                Assert.Equal(Path.Combine(folder, "actors", "73739.jpg"), actor.ImageLocation);
                Assert.Equal(Path.Combine(folder, "Season 1", "Lost.S01E02.avi"), saved.Episodes.Single(e => e.SeasonNumber == 1 && e.EpisodeNumber == 2).FileLocation);
                Assert.Equal(Path.Combine(folder, "Season 2", "01 Part.avi"), saved.Episodes.Single(e => e.SeasonNumber == 2 && e.EpisodeNumber == 1).FileLocation);
                // Episode 1 of season 1 has no file in the folder, so it keeps no location.
                Assert.Null(saved.Episodes.Single(e => e.SeasonNumber == 1 && e.EpisodeNumber == 1).FileLocation);
            }
            // Images land in the series folder, in the season folder and in a metadata folder
            // named after the episode file; only the episode that has a file is checked for one.
            foreach (var image in new[] { "banner.jpg", "background.jpg", "folder.jpg", "actors/73739.jpg", "Season 1/folder.jpg", "Season 1/metadata/Lost.S01E02.jpg" })
                Assert.True(File.Exists(Path.Combine(folder, image)), image);
            Assert.Equal("season 1", File.ReadAllText(Path.Combine(folder, "Season 1", "folder.jpg")));

            // A file from elsewhere is copied, or moved, and renamed as the settings say.
            var season = series.Seasons.Single(s => s.SeasonNumber == 1);
            var dropped = TestFiles.Touch(TestFiles.NewFolder(), "s01e01.mkv");
            // With renaming and moving off, the file is copied into the season's folder under its
            // own name and the original stays.
            bl.AddFilesToSeries(new[] { dropped }, ref series, ref season);
            Assert.True(File.Exists(dropped));
            Assert.True(File.Exists(Path.Combine(folder, "Season 1", "s01e01.mkv")));
            ManagerSettings.Default.RenameFile = true;
            // As the expected name shows, argument 0 is the series name, 1 the season, 2 the
            // episode name and 3 the episode number. "02.avi" matches season 2 episode 2, "Part
            // 2.2", giving "Lost 2x02 Part 2.2.avi".
            ManagerSettings.Default.RenameFormat = "{0} {1}x{3:00} {2}";
            var renamed = TestFiles.Touch(TestFiles.NewFolder(), "02.avi");
            season = series.Seasons.Single(s => s.SeasonNumber == 2);
            bl.AddFilesToSeries(new[] { renamed }, ref series, ref season);
            // Once renamed, the test expects the dropped file gone from its old place and the
            // episode pointing at the new name.
            Assert.False(File.Exists(renamed));
            Assert.Equal(Path.Combine(folder, "Season 2", "Lost 2x02 Part 2.2.avi"), series.Episodes.Single(e => e.SeasonNumber == 2 && e.EpisodeNumber == 2).FileLocation);

            Assert.Contains(bl.GetSeries(), s => s.SeriesName == "Lost");
            season.WatchSeason = true;
            // The season object came from the business layer, and saving through its shared
            // context makes the change visible to GetWatchedSeasons.
            MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();
            Assert.Contains(bl.GetWatchedSeasons(), s => s.Series.SeriesName == "Lost" && s.SeasonNumber == 2);
        }

        [Fact]
        public void MovieImagesAreFoundByImdbIdThenTitleWithPostersAndBackgrounds()
        {
            // The test expects the mid poster as the poster and cover as its thumbnail, and the
            // original backdrop as the background and mid as its thumbnail.
            Serve("api.themoviedb.org", "movies/348.xml", new XElement("movie", new XElement("id", "348"), new XElement("title", "Alien"),
                new XElement("imdb", "tt0078748"), new XElement("short_overview", "In space."),
                new XElement("poster", new XAttribute("size", "original"), "http://images.example/posters/a1.jpg"),
                new XElement("poster", new XAttribute("size", "mid"), "http://images.example/posters/a1_mid.jpg"),
                new XElement("poster", new XAttribute("size", "cover"), "http://images.example/posters/a1_cover.jpg"),
                new XElement("poster", new XAttribute("size", "thumb"), "http://images.example/posters/a1_thumb.jpg"),
                new XElement("backdrop", new XAttribute("size", "original"), "http://images.example/backdrops/b1.jpg"),
                new XElement("backdrop", new XAttribute("size", "mid"), "http://images.example/backdrops/b1_mid.jpg")));
            // A second movie with no images, found only by title below.
            Serve("api.themoviedb.org", "movies/679.xml", new XElement("movie", new XElement("id", "679"), new XElement("title", "Aliens"), new XElement("imdb", "tt0090605")));
            var bl = new MyVideoViewerManagerBusiness();

            var byImdb = bl.GetDefaultImages("Alien", "tt0078748");
            Assert.Equal("348", byImdb.ID);
            Assert.Equal("http://images.example/posters/a1_mid.jpg", byImdb.PosterUrl);
            Assert.Equal("http://images.example/backdrops/b1.jpg", byImdb.BackgroundUrl);
            // An empty IMDb id falls back to the title.
            Assert.Equal("679", bl.GetDefaultImages("Aliens", "").ID);
            // An IMDb id matching no movie gives null, even though a movie titled Alien is served.
            Assert.Null(bl.GetDefaultImages("Alien", "tt0000000"));

            var posters = bl.GetMovieInfo(byImdb, ImageType.poster);
            Assert.Equal("http://images.example/posters/a1_mid.jpg", posters.Single().ImageUrl);
            Assert.Equal("http://images.example/posters/a1_cover.jpg", posters.Single().ThumbnailUrl);
            var backgrounds = bl.GetMovieInfo(byImdb, ImageType.background);
            Assert.Equal("http://images.example/backdrops/b1.jpg", backgrounds.Single().ImageUrl);
            Assert.Equal("http://images.example/backdrops/b1_mid.jpg", backgrounds.Single().ThumbnailUrl);
        }
    }
}
