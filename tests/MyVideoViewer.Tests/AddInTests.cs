using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using MyVideoViewerLibrary;
using MyVideoViewerMCPlugin;
using Xunit;

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// The Media Center add-in, launched as Media Center launches it and driven through the
    /// stand-in host's commands, each of which acts only where the page's markup offers it.
    /// </summary>
    [Collection("StandIns")]
    public class AddInTests
    {
        readonly SqlServerFixture server;
        /// <summary>
        /// Not readonly because the PageChanged handler sets it during launch; the tests read the
        /// current page, its data and its markup through it and go back with BackPage.
        /// </summary>
        HistoryOrientedPageSession session;
        /// <summary>
        /// The launched host; its MediaCenterEnvironment records what was played and which dialogs
        /// were shown, and it carries the transport that the playback tests drive.
        /// </summary>
        readonly AddInHost host;

        /// <summary>
        /// Every test gets a fresh launch and starts on the main menu. The handler is attached only
        /// around Launch and removed in finally, even when launch throws, so the field keeps the
        /// session reported while launching and later page changes cannot replace it.
        /// </summary>
        public AddInTests(SqlServerFixture server)
        {
            this.server = server;
            // Made ready before launch; the previews test later reads playlist.wpl from this
            // folder.
            Directory.CreateDirectory(Settings.DataFolder);
            Action<HistoryOrientedPageSession> keep = s => session = s;
            HistoryOrientedPageSession.PageChanged += keep;
            try
            {
                host = MediaCenterHost.Program.Launch(new MyAddIn());
            }
            finally
            {
                HistoryOrientedPageSession.PageChanged -= keep;
            }
        }

        /// <summary>
        /// The last segment of the page source after its final '/': a source ending in "/Menu"
        /// gives "Menu". With no '/', LastIndexOf gives -1 and the whole source is returned.
        /// </summary>
        string PageName { get { return session.CurrentPage.Source.Substring(session.CurrentPage.Source.LastIndexOf('/') + 1); } }

        /// <summary>
        /// Casts the object that the current page keeps under key. An object of another type fails
        /// the cast, so a read also confirms which page is showing.
        /// </summary>
        T Page<T>(string key) { return (T)session.CurrentPage.Data[key]; }

        static List<string> Items(VirtualList content)
        {
            // Builds the descriptions in display order by asking GetItemForDisplay for each index
            // from 0 to Count - 1.
            return Enumerable.Range(0, content.Count).Select(i => ((ModelItem)content.GetItemForDisplay(i)).Description).ToList();
        }

        static void Invoke(VirtualList content, string description)
        {
            // Single throws unless exactly one command has the description, so a missing or
            // duplicated entry fails the test; every item in the list must cast to Command.
            content.Cast<Command>().Single(c => c.Description == description).Invoke();
        }

        /// <summary>A command of the host, which the current page must offer.</summary>
        static void Run(string command)
        {
            // Program.Run reports whether the current page offered the command. The command is
            // passed as the message so a failure names it. Tests that expect a refusal call
            // Program.Run directly.
            Assert.True(MediaCenterHost.Program.Run(command), command);
        }

        static void Choose(Choice filters, string description)
        {
            // The host picks a filter by position, so the option's index is looked up by
            // description: if Genre is the second option, the command is "filter 1". A description
            // that is not there gives -1, and that is sent as it is.
            Run("filter " + filters.Options.Cast<ModelItem>().ToList().FindIndex(f => f.Description == description));
        }

        static VideoViewer FreshVideoViewer()
        {
            // A separate context on the same connection string, so a check reads what the add-in
            // saved without going through the context the add-in uses.
            return new VideoViewer(MyVideoViewerBusiness.VideoViewerContext.Connection.ConnectionString);
        }

        [Fact]
        public void MainMenuOpensMoviesTrailersAndTVShows()
        {
            Assert.Equal("Menu", PageName);
            Assert.Contains("<UI Name=\"Menu\">", session.CurrentPage.Markup);
            var menu = Page<MainMenu>("MainMenu");
            Assert.Equal(new[] { "Movies", "Trailers", "TV Shows" }, Items(menu.Content));
            // Typing jumps within the list: "tv" matches the third entry, TV Shows, so the index
            // becomes 2.
            Run("type tv");
            Assert.Equal(2, menu.Index.Value);
            // Each entry pairs a menu item with the page it must open, split at the colon.
            // BackPage has to return to the main menu before the next item, because menu.Content
            // is invoked again.
            foreach (var entry in new[] { "Movies:MovieMenu", "Trailers:TrailerMenu", "TV Shows:TVMenu" })
            {
                Invoke(menu.Content, entry.Split(':')[0]);
                Assert.Equal(entry.Split(':')[1], PageName);
                Assert.True(session.BackPage());
            }
        }

        [Fact]
        public void MoviesMenusLeadToAGalleryWithFiltersItemSizeAndJumpInList()
        {
            // The item size starts from no settings file, and is read back as the add-in loads it.
            File.Delete(MySettings.SettingsFile);
            // Cleared here and again after the size change, so the final read of
            // MySettings.Default is not answered by the instance held before the change.
            var cached = typeof(MySettings).GetField("defaultInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cached.SetValue(null, null);
            Invoke(Page<MainMenu>("MainMenu").Content, "Movies");
            var root = Page<MovieMenu>("MovieMenu");
            Assert.Equal(new[] { "All Titles", "Categories", "Genres", "MPAA Ratings", "Ratings", "Series" }, Items(root.Content));
            // "g" passes over Categories and lands on Genres, index 2.
            Run("type g");
            Assert.Equal(2, root.Index.Value);
            Invoke(root.Content, "Genres");
            var genres = Page<MovieMenu>("MovieMenu");
            Assert.Equal(new[] { "Crime (1)", "Horror (1)", "Science-Fiction (2)" }, Items(genres.Content));
            Invoke(genres.Content, "Science-Fiction (2)");

            Assert.Equal("MovieGallery", PageName);
            var gallery = Page<MovieGallery>("MovieGallery");
            Assert.Equal(new[] { "Alien", "Aliens" }, Items(gallery.Content));
            var first = (ThumbnailCommand)gallery.Content.GetItemForDisplay(0);
            Assert.Equal("file://" + Path.Combine(server.MoviesFolder, "Alien", "folder.jpg"), first.Image.Source);
            // A filter changes the metadata on the first item: Genre shows the genres joined by ",
            // ", and MPAA Rating shows the rating.
            Choose(gallery.Filters, "Genre");
            Assert.Equal("Horror, Science-Fiction", ((ThumbnailCommand)gallery.Content[0]).Metadata);
            Assert.True(((ThumbnailCommand)gallery.Content[0]).ShowHeading);
            Choose(gallery.Filters, "MPAA Rating");
            Assert.Equal("R", ((ThumbnailCommand)gallery.Content[0]).Metadata);

            // Medium is what the gallery shows with no settings file, since that file was deleted
            // at the start.
            Assert.Equal(GalleryItemSize.Medium, gallery.ItemSize);
            Run("size Large");
            Assert.Equal(GalleryItemSize.Large, gallery.ItemSize);
            // Clearing the held instance before the read makes the check depend on the value
            // stored for MoviesItemSize, not on an object changed in memory.
            cached.SetValue(null, null);
            Assert.Equal("Large", MySettings.Default.MoviesItemSize);

            // "aliens" matches the second title, so the index becomes 1.
            Run("type aliens");
            Assert.Equal(1, gallery.Index.Value);
            Assert.Equal("Aliens", gallery.CurrentMovie.Title);
            // No title starts with "alx", and the test expects the focus back on Alien.
            Run("type alx");
            Assert.Equal("Alien", gallery.CurrentMovie.Title);
            // focus moves by index, regardless of what was typed.
            Run("focus 1");
            Assert.Equal("Aliens", gallery.CurrentMovie.Title);

            // Two steps back, from the gallery to the Genres menu and then to the movie root menu,
            // whose All Titles lists all three movies.
            session.BackPage();
            session.BackPage();
            Invoke(Page<MovieMenu>("MovieMenu").Content, "All Titles");
            Assert.Equal(new[] { "Alien", "Aliens", "Heat" }, Items(Page<MovieGallery>("MovieGallery").Content));
        }

        /// <summary>
        /// Needs the main menu to be current, as it is right after the constructor. It walks
        /// through Movies, All Titles and the title, and fails unless the details page opens.
        /// </summary>
        MyMovie OpenMovie(string title)
        {
            Invoke(Page<MainMenu>("MainMenu").Content, "Movies");
            Invoke(Page<MovieMenu>("MovieMenu").Content, "All Titles");
            Invoke(Page<MovieGallery>("MovieGallery").Content, title);
            Assert.Equal("MovieDetailsPage", PageName);
            return Page<MyMovie>("Movie");
        }

        [Fact]
        public void MovieDetailsShowFilesSaveWatchedAndPlayWithResumeOrSimilarTrailersFirst()
        {
            var movie = OpenMovie("Aliens");
            Assert.Equal(new[] { "Part 1", "Part 2" }, movie.Files.Select(f => f.FileName));
            Assert.False(movie.CheckBoxItem.Value);
            // The watched flag is checked in the MyMovies database through a context of its own,
            // as bitWatched of the tblTitles row with intId 2.
            Run("watched on");
            using (var check = new MyVideoViewerLibrary.MyMovies.MyMoviesDataContext(Settings.Default.MyMoviesConnectionString))
                Assert.True(check.tblTitles.Single(t => t.intId == 2).bitWatched);

            var env = host.MediaCenterEnvironment;
            // A stored time of 125 seconds makes playing ask to resume, and 125 s is shown as
            // 0:02:05.
            MyVideoViewerBusiness.SetPlaybackTime(movie.Files[0].Path, 125);
            Run("play 0");
            Assert.Equal("Video " + movie.Files[0].Path, env.Played.Last());
            Assert.Equal("Resume playback at 0:02:05?", env.Dialogs.Single().Text);
            // The first answer is taken. The position is read after the transport reports Paused
            // and then Playing, and it must be the stored 125 seconds.
            env.AnswerDialog(0);
            env.MediaExperience.Transport.PlayState = PlayState.Paused;
            env.MediaExperience.Transport.PlayState = PlayState.Playing;
            Assert.Equal(TimeSpan.FromSeconds(125), env.MediaExperience.Transport.Position);

            // A trailer with the Horror genre and a real file is added so that previews have
            // something to pick for Alien, whose genres include Horror in the gallery test.
            var db = MyVideoViewerBusiness.VideoViewerContext;
            var horror = new Genre { GenreDesc = "Horror" };
            var folder = TestFiles.NewFolder();
            var trailerFile = TestFiles.Touch(folder, "scary.mov");
            var trailer = new MovieTrailer { Title = "Scary", SortTitle = "Scary", MovieFolder = folder };
            trailer.MovieTrailer_Genres.Add(new MovieTrailer_Genre { Genre = horror });
            db.MovieTrailers.InsertOnSubmit(trailer);
            db.SubmitChanges();
            // Back to the All Titles gallery that OpenMovie opened, then into Alien, whose files
            // are named Play and Trailer.
            session.BackPage();
            Invoke(Page<MovieGallery>("MovieGallery").Content, "Alien");
            var alien = Page<MyMovie>("Movie");
            Assert.Equal(new[] { "Play", "Trailer" }, alien.Files.Select(f => f.FileName));
            // With previews on and set to 6, playing starts a playlist in the data folder instead
            // of the file. Its entries must end with the movie and include the new trailer.
            Run("previews on");
            Run("previews 6");
            Run("play 0");
            var playlist = Path.Combine(Settings.DataFolder, "playlist.wpl");
            Assert.Equal("Video " + playlist, env.Played.Last());
            // Collects the src of each media element in order, so Last is the final entry played.
            var media = System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(playlist), "<media src=\"([^\"]*)\"").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(alien.Files[0].Path, media.Last());
            Assert.Contains(trailerFile, media);
        }

        [Fact]
        public void TrailerMenusGalleryDetailsWatchedAndRandomPlay()
        {
            // Three Western trailers: the first two share a post date, the NC-17 rating and the
            // studio, and each has a touched .MOV file. The third has none of these and no file.
            var db = MyVideoViewerBusiness.VideoViewerContext;
            var western = new Genre { GenreDesc = "Western" };
            var rating = new Rating { RatingDesc = "NC-17" };
            var studio = new Studio { Name = "Test Studio" };
            var files = new List<string>();
            foreach (var title in new[] { "Unforgiven", "Tombstone" })
            {
                var folder = TestFiles.NewFolder();
                files.Add(TestFiles.Touch(folder, title.ToLower() + ".MOV"));
                var trailer = new MovieTrailer { Title = title, SortTitle = title, MovieFolder = folder, PostDate = new DateTime(2008, 7, 1), Rating = rating, Studio = studio };
                trailer.MovieTrailer_Genres.Add(new MovieTrailer_Genre { Genre = western });
                db.MovieTrailers.InsertOnSubmit(trailer);
            }
            var undated = new MovieTrailer { Title = "Hang Em High", SortTitle = "Hang Em High", MovieFolder = TestFiles.NewFolder() };
            undated.MovieTrailer_Genres.Add(new MovieTrailer_Genre { Genre = western });
            db.MovieTrailers.InsertOnSubmit(undated);
            db.SubmitChanges();

            Invoke(Page<MainMenu>("MainMenu").Content, "Trailers");
            var root = Page<TrailerMenu>("TrailerMenu");
            Assert.Equal(new[] { "All Titles", "Genres", "MPAA Ratings", "Studios", "Play Random" }, Items(root.Content));
            // "s" lands on Studios, index 3.
            Run("type s");
            Assert.Equal(3, root.Index.Value);
            Invoke(root.Content, "Genres");
            // A trailer without a post date, rating or studio comes last, under empty headings.
            Invoke(Page<TrailerMenu>("TrailerMenu").Content, "Western (3)");
            var genreGallery = Page<TrailerGallery>("TrailerGallery");
            Assert.Equal(new[] { "Tombstone", "Unforgiven", "Hang Em High" }, Items(genreGallery.Content));
            // Under MPAA Rating and under Studio, the first item is the trailer without that
            // value: its metadata is empty, and under Studio it is Hang Em High.
            Choose(genreGallery.Filters, "MPAA Rating");
            Assert.Equal("", ((ThumbnailCommand)genreGallery.Content[0]).Metadata);
            Choose(genreGallery.Filters, "Studio");
            Assert.Equal("Hang Em High", ((ThumbnailCommand)genreGallery.Content[0]).Description);
            // Two steps back reach the trailer root again; root still refers to that page's list,
            // so its content is invoked directly.
            session.BackPage();
            session.BackPage();
            Invoke(root.Content, "Studios");
            // Contains rather than Equal, since the list may hold other studios as well.
            Assert.Contains("Test Studio (2)", Items(Page<TrailerMenu>("TrailerMenu").Content));
            session.BackPage();
            Invoke(root.Content, "MPAA Ratings");
            Invoke(Page<TrailerMenu>("TrailerMenu").Content, "NC-17 (2)");

            Assert.Equal("TrailerGallery", PageName);
            var gallery = Page<TrailerGallery>("TrailerGallery");
            // The items are sorted before comparing, so only which two trailers appear is checked,
            // not their order.
            Assert.Equal(new[] { "Tombstone", "Unforgiven" }, Items(gallery.Content).OrderBy(t => t));
            Choose(gallery.Filters, "Genre");
            Assert.Equal("Western", ((ThumbnailCommand)gallery.Content[0]).Metadata);
            Run("focus 0");
            Run("type u");
            Assert.Equal("Unforgiven", gallery.CurrentTrailer.Title);
            Run("size Small");
            Assert.Equal(GalleryItemSize.Small, gallery.ItemSize);
            var env = host.MediaCenterEnvironment;
            // Play Random is offered among the filter options, but it plays one of the two trailer
            // files ("Video " is stripped before the check) and leaves Genre as the chosen filter.
            Choose(gallery.Filters, "Play Random");
            Assert.Contains(env.Played.Last().Substring("Video ".Length), files);
            Assert.Equal("Genre", ((ModelItem)gallery.Filters.Chosen).Description);

            Invoke(gallery.Content, "Tombstone");
            Assert.Equal("TrailerDetailsPage", PageName);
            var details = Page<Trailer>("Movie");
            Assert.Equal("Watch", details.Files.Single().FileName);
            Assert.Equal("Test Studio", details.Studio);
            // The flag is read back through a fresh context by title.
            Run("watched on");
            using (var check = FreshVideoViewer())
                Assert.True(check.MovieTrailers.Single(t => t.Title == "Tombstone").Watched);
            // Tombstone was the second title in the loop above, so its file is files[1].
            Run("play 0");
            Assert.Equal("Video " + files[1], env.Played.Last());
        }

        [Fact]
        public void TVMenusLeadToSeriesSeasonsActorsAndPlayedEpisodes()
        {
            var db = MyVideoViewerBusiness.VideoViewerContext;
            var folder = TestFiles.NewFolder();
            // Test Show gets a network, an airing day, a rating, one genre, one actor and two
            // seasons of two episodes. Each episode file is touched under its season folder:
            // season 2, episode 2 gives "Season 2/show s02e02.avi".
            var series = new Series { SeriesName = "Test Show", SortName = "Test Show", FolderLocation = folder, AirsDayOfWeek = "Friday", Rating = 7.5m, Network = new Network { Name = "Test Network" } };
            series.Series_Genres.Add(new Series_Genre { Genre = new Genre { GenreDesc = "Whodunit" } });
            series.Series_Persons.Add(new Series_Person { Person = new Person { PersonName = "Test Actor" }, Role = "Detective" });
            for (int s = 1; s <= 2; s++)
            {
                var season = new Season { SeasonNumber = s };
                series.Seasons.Add(season);
                for (int e = 1; e <= 2; e++)
                {
                    var episode = new Episode { EpisodeName = "Part " + e, EpisodeNumber = e, SeasonNumber = s, DateAdded = DateTime.Now, FileLocation = TestFiles.Touch(folder, string.Format("Season {0}/show s0{0}e0{1}.avi", s, e)) };
                    series.Episodes.Add(episode);
                    // Each episode is added to both the series and its season.
                    season.Episodes.Add(episode);
                }
            }
            db.Series.InsertOnSubmit(series);
            var another = new Series { SeriesName = "Another Show", SortName = "Another Show", FolderLocation = folder, Rating = 5m };
            // Another Show reuses the same Genre object, so Whodunit counts two series.
            another.Series_Genres.Add(new Series_Genre { Genre = series.Series_Genres.Single().Genre });
            db.Series.InsertOnSubmit(another);
            db.SubmitChanges();

            Invoke(Page<MainMenu>("MainMenu").Content, "TV Shows");
            var root = Page<TVMenu>("TVMenu");
            Assert.Equal(new[] { "All Titles", "Genres", "Ratings", "TV Ratings", "Network", "Day Airs" }, Items(root.Content));
            // "d" lands on Day Airs, index 5.
            Run("type d");
            Assert.Equal(5, root.Index.Value);
            Invoke(root.Content, "Network");
            Assert.Contains("Test Network (1)", Items(Page<TVMenu>("TVMenu").Content));
            session.BackPage();
            Invoke(root.Content, "Day Airs");
            Assert.Contains("Friday (1)", Items(Page<TVMenu>("TVMenu").Content));
            session.BackPage();
            Invoke(root.Content, "Genres");
            Invoke(Page<TVMenu>("TVMenu").Content, "Whodunit (2)");

            var gallery = Page<SeriesGallery>("SeriesGallery");
            Assert.Equal(new[] { "Another Show", "Test Show" }, Items(gallery.Content));
            // Under Rating the first item shows 7.5, and focus 0 then lands on Test Show, so this
            // filter puts Test Show ahead of Another Show.
            Choose(gallery.Filters, "Rating");
            Assert.Equal("7.5", ((ThumbnailCommand)gallery.Content[0]).Metadata);
            Run("focus 0");
            Assert.Equal("Test Show", gallery.CurrentSeries.Series.SeriesName);
            Run("type an");
            Assert.Equal("Another Show", gallery.CurrentSeries.Series.SeriesName);
            Invoke(gallery.Content, "Test Show");

            Assert.Equal("SeasonGallery", PageName);
            var seasons = Page<SeasonGallery>("SeasonGallery");
            Assert.Equal(new[] { "Season 1", "Season 2", "Actors" }, Items(seasons.Content));
            Run("focus 1");
            Assert.Equal(2, seasons.CurrentSeason.SeasonNumber);
            // The season gallery offers neither item sizes nor filters, so the host refuses both.
            // Program.Run is called directly because Run would fail the test.
            Assert.False(MediaCenterHost.Program.Run("size Large"));
            Assert.False(MediaCenterHost.Program.Run("filter 0"));
            Invoke(seasons.Content, "Actors");
            Run("focus 0");
            Assert.Equal("Test Actor as Detective", Page<ActorsGallery>("ActorsGallery").CurrentActor.ActorDescription);
            session.BackPage();
            Invoke(seasons.Content, "Season 2");

            var episodes = Page<EpisodeGallery>("EpisodeGallery");
            // Episodes are labelled by number, a dash and the name.
            Assert.Equal(new[] { "1 - Part 1", "2 - Part 2" }, Items(episodes.Content));
            Run("type 2");
            Assert.Equal(2, episodes.CurrentEpisode.Episode.EpisodeNumber);
            // Choosing an episode plays its file at once. Afterwards the Not Watched filter hides
            // it, and the database shows it as watched.
            Invoke(episodes.Content, "2 - Part 2");
            Assert.EndsWith("show s02e02.avi", host.MediaCenterEnvironment.Played.Last());
            Choose(episodes.Filters, "Not Watched");
            Assert.Equal(new[] { "1 - Part 1" }, Items(episodes.Content));
            using (var check = FreshVideoViewer())
                Assert.True(check.Episodes.Single(e => e.FileLocation.EndsWith("show s02e02.avi")).Watched);
        }

        [Fact]
        public void PlaybackPositionIsKeptWhilePlayingAndOnStopAndResetAtTheEnd()
        {
            // A new file in a new folder has no stored time, so PlayMedia must show no resume
            // dialog.
            var file = TestFiles.Touch(TestFiles.NewFolder(), "Heat.avi");
            var transport = host.MediaCenterEnvironment.MediaExperience.Transport;
            MyVideoViewerMCPlugin.Application.Current.PlayMedia(new MediaFile { Path = file });
            Assert.Empty(host.MediaCenterEnvironment.Dialogs);
            // Moving the position stores it in whole seconds while playing: 83.9 is kept as 83,
            // not rounded to 84.
            transport.Position = TimeSpan.FromSeconds(83.9);
            Assert.Equal(83, MyVideoViewerBusiness.GetPlaybackTime(file));
            // Stopping keeps the stored 83 seconds.
            transport.PlayState = PlayState.Stopped;
            Assert.Equal(83, MyVideoViewerBusiness.GetPlaybackTime(file));
            // Moving on with Next resets the stored time to 0.
            host.MediaCenterEnvironment.MediaExperience.Next();
            Assert.Equal(0, MyVideoViewerBusiness.GetPlaybackTime(file));
        }
    }
}
