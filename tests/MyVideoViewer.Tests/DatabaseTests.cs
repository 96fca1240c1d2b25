/*
 * Runs the database-backed code against the server that SqlServerFixture provides. This covers the
 * MyMovies database as a movie source, the program's own database for similar trailers and
 * playback positions, and the validity checks for both. Changes are read back through a new
 * context on the same connection string, so a passing assert shows a change was written to the
 * database and not only held by the shared context. The last test points the server setting
 * elsewhere and puts it back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using MyVideoViewerLibrary;
using MyVideoViewerLibrary.MyMovies;
using Xunit;

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel. They share the collection's fixtures,
    /// which is how SqlServerFixture reaches the constructor.
    /// </summary>
    [Collection("StandIns")]
    public class DatabaseTests
    {
        readonly SqlServerFixture server;

        public DatabaseTests(SqlServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// A new context on the shared context's connection string reads rows from the database
        /// rather than from the shared context's cache.
        /// </summary>
        static VideoViewer FreshVideoViewer()
        {
            return new VideoViewer(MyVideoViewerBusiness.VideoViewerContext.Connection.ConnectionString);
        }

        [Fact]
        public void MyMoviesDatabaseGivesMoviesMenusFilesAndKeepsWatched()
        {
            // With the fixture's settings, the chosen source is expected to be MyMoviesBusiness.
            var source = MoviesBusiness.MoviesBL;
            Assert.IsType<MyMoviesBusiness>(source);
            Assert.True(source.SupportsWatched());

            var movies = source.GetMovies();
            Assert.Equal(new[] { "Alien", "Aliens", "Heat" }, movies.Select(m => m.Title));
            var alien = movies[0];
            Assert.Equal("Ridley Scott", alien.Director);
            Assert.Equal("R", alien.MPAARating);
            Assert.Equal(8m, alien.Rating);
            Assert.Equal(new DateTime(1999, 10, 5), alien.ReleaseDate);
            // The genre order from the database is not asserted, so the names are sorted before
            // comparing.
            Assert.Equal(new[] { "Horror", "Science-Fiction" }, alien.Genres.Select(g => g.GenreDesc).OrderBy(g => g));
            Assert.Equal(new[] { "20th Century Fox" }, alien.Studios.Select(s => s.Name));
            Assert.Equal("Sigourney Weaver as Ripley", alien.Cast.Select(c => c.Name + " as " + c.Role).Single());
            Assert.Equal(Path.Combine(server.MoviesFolder, "Alien", "folder.jpg"), alien.PosterImageLocation);
            Assert.True(movies[2].Watched);

            // There are six top menu entries. The ids used below, 1 to 5, are categories, genres,
            // MPAA ratings, ratings and series, as their descriptions show.
            Assert.Equal(6, source.GetCommandItems().Count);
            var categories = source.GetCommandItems(1);
            Assert.Equal(new[] { "Classics (2)" }, categories.Select(c => c.Description));
            Assert.Equal(new[] { "Alien", "Heat" }, source.GetMoviesFromCommand(1, categories[0].Data).Select(m => m.Title));
            var genres = source.GetCommandItems(2);
            Assert.Equal(new[] { "Crime (1)", "Horror (1)", "Science-Fiction (2)" }, genres.Select(c => c.Description));
            // genres[2] is Science-Fiction, which Alien and Aliens share.
            Assert.Equal(new[] { "Alien", "Aliens" }, source.GetMoviesFromCommand(2, genres[2].Data).Select(m => m.Title));
            var mpaa = source.GetCommandItems(3);
            Assert.Equal(new[] { "PG-13 (1)", "R (2)" }, mpaa.Select(c => c.Description));
            // mpaa[0] is PG-13, which only Heat has.
            Assert.Equal(new[] { "Heat" }, source.GetMoviesFromCommand(3, mpaa[0].Data).Select(m => m.Title));
            var ratings = source.GetCommandItems(4);
            Assert.Equal(new[] { "8 (2)", "9 (1)" }, ratings.Select(c => c.Description));
            // ratings[1] is 9, which only Aliens has.
            Assert.Equal(new[] { "Aliens" }, source.GetMoviesFromCommand(4, ratings[1].Data).Select(m => m.Title));
            var series = source.GetCommandItems(5);
            Assert.Equal(new[] { "Alien (2)" }, series.Select(c => c.Description));
            Assert.Equal(new[] { "Alien", "Aliens" }, source.GetMoviesFromCommand(5, series[0].Data).Select(m => m.Title));

            // Setting Watched is expected to write to tblTitles at once; row 1 is Alien's.
            alien.Watched = true;
            using (var check = new MyMoviesDataContext(Settings.Default.MyMoviesConnectionString))
                Assert.True(check.tblTitles.Single(t => t.intId == 1).bitWatched);

            alien.GetFiles();
            Assert.Equal(new[] { Path.Combine(server.MoviesFolder, "Alien", "VIDEO_TS") }, alien.Files);
            Assert.Equal(Path.Combine(server.MoviesFolder, "Alien", "trailer.avi"), alien.Trailer);
            movies[1].GetFiles();
            // Files are compared by name only. The two parts differ in the case of their
            // extensions.
            Assert.Equal(new[] { "part1.mkv", "part2.MKV" }, movies[1].Files.Select(Path.GetFileName));
        }

        /// <summary>
        /// Fresh and Seen share the Thriller genre, and Other has Crime. The movie's
        /// 'Suspense/Thriller' genre is expected to match Thriller only, so Other never comes back.
        /// </summary>
        [Fact]
        public void SimilarTrailersAreUnwatchedFirstAndThenMarkedWatched()
        {
            var db = MyVideoViewerBusiness.VideoViewerContext;
            // One Genre object serves both Thriller trailers, so LINQ to SQL inserts a single
            // genre row that both link to.
            var thriller = new Genre { GenreDesc = "Thriller" };
            var crime = new Genre { GenreDesc = "Crime" };
            var fresh = AddTrailer(db, "Fresh", false, thriller, "b.MOV", "a.avi");
            AddTrailer(db, "Seen", true, thriller, "seen.avi");
            AddTrailer(db, "Other", false, crime, "other.avi");
            db.SubmitChanges();
            var movie = new Movie { Title = "Se7en" };
            movie.Genres.Add(new Genre { GenreDesc = "Suspense/Thriller" });

            // Asking for one trailer gives Fresh's b.MOV, and Fresh is then stored as watched.
            // AddTrailer dates b.MOV two minutes back and a.avi one minute back, so b.MOV is
            // neither the newer file nor first by name.
            var first = MyVideoViewerBusiness.GetSimilarTrailers(movie, 1);
            Assert.Equal(new[] { Path.Combine(fresh.MovieFolder, "b.MOV") }, first);
            using (var check = FreshVideoViewer())
                Assert.True(check.MovieTrailers.Single(t => t.Title == "Fresh").Watched);

            // With room for five, one file comes from each Thriller trailer. Their order is not
            // asserted, so the names are sorted first.
            var all = MyVideoViewerBusiness.GetSimilarTrailers(movie, 5);
            Assert.Equal(new[] { "b.MOV", "seen.avi" }, all.Select(Path.GetFileName).OrderBy(f => f));
        }

        /// <summary>
        /// Makes a new folder with the given files and queues a MovieTrailer for it with one genre
        /// link; the caller must call SubmitChanges. File i of n gets a write time i - n minutes
        /// from now. With two files, the first is dated 2 minutes back and the second 1 minute
        /// back, so later names are newer.
        /// </summary>
        static MovieTrailer AddTrailer(VideoViewer db, string title, bool watched, Genre genre, params string[] files)
        {
            var folder = TestFiles.NewFolder();
            for (int i = 0; i < files.Length; i++)
                File.SetLastWriteTime(TestFiles.Touch(folder, files[i]), DateTime.Now.AddMinutes(i - files.Length));
            var trailer = new MovieTrailer { Title = title, SortTitle = title, MovieFolder = folder, Watched = watched };
            trailer.MovieTrailer_Genres.Add(new MovieTrailer_Genre { Genre = genre });
            db.MovieTrailers.InsertOnSubmit(trailer);
            return trailer;
        }

        [Fact]
        public void PlaybackPositionAndPlayedAreKeptPerFile()
        {
            // A path that was never stored gives 0.
            Assert.Equal(0, MyVideoViewerBusiness.GetPlaybackTime("/movies/unknown.avi"));
            MyVideoViewerBusiness.SetPlaybackTime("/movies/alien.avi", 42);
            // The second call must replace the first position rather than add a row, because
            // Single below requires exactly one row for the path.
            MyVideoViewerBusiness.SetPlaybackTime("/movies/alien.avi", 3600);
            MyVideoViewerBusiness.SetPlayed("/movies/alien.avi", true);
            Assert.Equal(3600, MyVideoViewerBusiness.GetPlaybackTime("/movies/alien.avi"));
            using (var check = FreshVideoViewer())
            {
                var playback = check.MediaPlaybacks.Single(m => m.MediaUrl == "/movies/alien.avi");
                Assert.Equal(3600, playback.PlaybackTime);
                Assert.True(playback.Played);
            }
        }

        /// <summary>
        /// IsValid is read again after the server name changes and must then give false, so it
        /// reflects the current setting.
        /// </summary>
        [Fact]
        public void DatabaseCheckPassesHereAndFailsWhereNoServerAnswers()
        {
            Assert.True(MyVideoViewerBusiness.IsValid);
            Assert.True(MyMoviesBusiness.IsValid);
            try
            {
                Settings.Default.MyMoviesServerName = "127.0.0.2";
                Assert.False(MyVideoViewerBusiness.IsValid);
                Assert.False(string.IsNullOrEmpty(MyVideoViewerBusiness.ErrorMessage));
                Assert.False(MyMoviesBusiness.IsValid);
                Assert.False(string.IsNullOrEmpty(MyMoviesBusiness.ErrorMessage));
            }
            finally
            {
                // Restores the name under which both checks passed above, so later tests in the
                // collection still reach the server.
                Settings.Default.MyMoviesServerName = "localhost";
            }
        }
    }
}
