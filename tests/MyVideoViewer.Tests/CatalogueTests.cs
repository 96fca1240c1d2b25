/*
 * Checks the two catalogue-file movie sources against XML files that the tests write into a folder
 * of their own. The constructor builds one DVD folder and one two-part movie folder. Each test
 * points a shared setting at the written file before it builds the source. It then goes from
 * GetMovies to the menu items, the movies behind each item, the filter items, and finally GetFiles
 * on single movies. The last test saves the chosen source, reads it back in a new application
 * domain, and restores the config file afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MyVideoViewerLibrary;
using MyVideoViewerLibrary.EAXMovies;
using MyVideoViewerLibrary.MyMoviesXML;
using Xunit;

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// The two catalogue-file sources, on an export and a catalogue that the tests write: a DVD
    /// folder with a trailer beside it, and a movie in two parts.
    /// </summary>
    public class CatalogueTests
    {
        /// <summary>
        /// Every path written into the catalogues and compared by the asserts is built under this
        /// folder from TestFiles.NewFolder.
        /// </summary>
        readonly string folder = TestFiles.NewFolder();
        readonly string dvdFolder, partsFolder;

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets freshly made movie folders.
        /// </summary>
        public CatalogueTests()
        {
            // The sources name MPAA ratings through MoviesBusiness, whose first use builds the
            // source of the setting; the default one needs nothing until it is queried.
            Settings.Default.MovieSource = MovieSource.MyMovies;
            // Alien holds a VIDEO_TS folder, trailer.avi and folder.jpg. The asserts expect the
            // VIDEO_TS folder as its only file, trailer.avi as its trailer and folder.jpg as its
            // poster or picture.
            dvdFolder = Path.Combine(folder, "Alien");
            partsFolder = Path.Combine(folder, "Heat");
            Directory.CreateDirectory(Path.Combine(dvdFolder, "VIDEO_TS"));
            TestFiles.Touch(dvdFolder, "trailer.avi");
            TestFiles.Touch(dvdFolder, "folder.jpg");
            // part2.AVI is made before part1.avi and with an upper-case extension. The expected
            // order is part1 then part2, which does not follow the order of creation. notes.txt is
            // expected to stay out of Files.
            TestFiles.Touch(partsFolder, "part2.AVI");
            TestFiles.Touch(partsFolder, "part1.avi");
            TestFiles.Touch(partsFolder, "notes.txt");
        }

        /// <summary>
        /// Saves a Titles export as export.xml in the given folder and returns its path. Alien has
        /// a release date, a rating description, a studio and a director. Heat has no release date,
        /// a LocalTrailer of type Local and one empty Genre. Both share the Classics category and
        /// parental rating value 6, which is where the counts of 2 in the menu asserts come from.
        /// </summary>
        public static string WriteXmlExport(string folder, string dvdFolder, string partsFolder)
        {
            // Heat's empty Genre element is expected to make no genre menu entry; the genre menu
            // asserts list only Horror and Science-Fiction.
            var xml = new XElement("Titles",
                new XElement("Title",
                    new XElement("OriginalTitle", "Alien"), new XElement("SortTitle", "Alien"), new XElement("IMDB", "tt0078748"),
                    new XElement("RunningTime", "117"), new XElement("Added", "2009-01-02"), new XElement("ReleaseDate", "1979-05-25"),
                    new XElement("ParentalRating", new XElement("Value", "6"), new XElement("Description", "Violence")),
                    new XElement("Discs", new XElement("Disc", new XElement("LocationSideA", dvdFolder))),
                    new XElement("Genres", new XElement("Genre", "Horror"), new XElement("Genre", "Science-Fiction")),
                    new XElement("Studios", new XElement("Studio", "Fox")),
                    new XElement("Categories", new XElement("Category", "Classics")),
                    new XElement("Persons",
                        new XElement("Person", new XElement("Type", "Director"), new XElement("Name", "Ridley Scott")),
                        new XElement("Person", new XElement("Type", "Actor"), new XElement("Name", "Sigourney Weaver")))),
                new XElement("Title",
                    new XElement("OriginalTitle", "Heat"), new XElement("SortTitle", "Heat"),
                    new XElement("RunningTime", "170"), new XElement("Added", "2010-03-04"),
                    new XElement("ParentalRating", new XElement("Value", "6")),
                    new XElement("LocalTrailer", new XElement("Type", ((int)TrailerType.Local).ToString()), new XElement("URL", "/trailers/heat.mov")),
                    new XElement("Discs", new XElement("Disc", new XElement("LocationSideA", partsFolder))),
                    new XElement("Genres", new XElement("Genre", "Science-Fiction"), new XElement("Genre", "")),
                    new XElement("Categories", new XElement("Category", "Classics")),
                    new XElement("Persons", new XElement("Person", new XElement("Type", "Director"), new XElement("Name", "Michael Mann")))));
            var path = Path.Combine(folder, "export.xml");
            xml.Save(path);
            return path;
        }

        /// <summary>
        /// Saves an attribute-based Catalog as catalog.xml and returns its path. Alien has a
        /// Picture in its folder, a Website whose last segment is the expected IMDBId, a release
        /// date followed by a country note, a pipe-separated Genre and a Cast of 'Name (as Role)'
        /// entries. Its two Disc entries are the VIDEO_TS folder and the trailer. Heat has no
        /// Picture but a Thumbnail, a Genre padded with spaces, and one Disc for each part.
        /// </summary>
        public static string WriteEaxCatalogue(string folder, string dvdFolder, string partsFolder)
        {
            // Alien has PersonelRating 0 and Rating 8.5, while Heat has 7 and 9. The asserts
            // expect 8.5 and 7, so a nonzero PersonelRating is what the source reports in place of
            // Rating.
            var xml = new XElement("Catalog",
                new XElement("Movie",
                    new XAttribute("OriginalTitle", "Alien"), new XAttribute("FormattedTitle", "Alien"),
                    new XAttribute("Picture", Path.Combine(dvdFolder, "folder.jpg")), new XAttribute("Website", "http://www.imdb.com/title/tt0078748"),
                    new XAttribute("RunningTime", "117"), new XAttribute("EntryDate", "2009-01-02"), new XAttribute("ReleaseDate", "1979-05-25 (USA)"),
                    new XAttribute("PersonelRating", "0"), new XAttribute("Rating", "8.5"),
                    new XAttribute("Genre", "Horror|Science-Fiction"),
                    new XAttribute("Cast", "Sigourney Weaver (as Ripley), Tom Skerritt (as Dallas)"),
                    new XElement("Disc", new XAttribute("VideoFullPath", Path.Combine(dvdFolder, "VIDEO_TS"))),
                    new XElement("Disc", new XAttribute("VideoFullPath", Path.Combine(dvdFolder, "trailer.avi")))),
                new XElement("Movie",
                    new XAttribute("OriginalTitle", "Heat"), new XAttribute("FormattedTitle", "Heat"),
                    new XAttribute("PersonelRating", "7"), new XAttribute("Rating", "9"), new XAttribute("Genre", " Science-Fiction "),
                    new XElement("Thumbnail", new XAttribute("ThumbPath", Path.Combine(partsFolder, "cover.jpg"))),
                    new XElement("Disc", new XAttribute("VideoFullPath", Path.Combine(partsFolder, "part1.avi"))),
                    new XElement("Disc", new XAttribute("VideoFullPath", Path.Combine(partsFolder, "part2.AVI")))));
            var path = Path.Combine(folder, "catalog.xml");
            xml.Save(path);
            return path;
        }

        [Fact]
        public void XmlExportGivesMoviesMenusFiltersAndFiles()
        {
            // The file setting must be set before the constructor runs, because the constructor is
            // where a missing file raises.
            Settings.Default.MyMoviesXmlFile = WriteXmlExport(folder, dvdFolder, partsFolder);
            IMoviesBusiness source = new MyMoviesXMLBusiness();

            var movies = source.GetMovies();
            Assert.Equal(new[] { "Alien", "Heat" }, movies.Select(m => m.Title));
            var alien = movies[0];
            // The export gives only the number 6 and a description; the expected MPAA text comes
            // from the source's own mapping.
            Assert.Equal("R", alien.MPAARating);
            Assert.Equal("Violence", alien.MPAARatingDescription);
            Assert.Equal("Ridley Scott", alien.Director);
            Assert.Equal(117, alien.Runtime);
            Assert.Equal(new DateTime(1979, 5, 25), alien.ReleaseDate);
            // The export names no poster, so the expected poster is folder.jpg inside Alien's disc
            // location.
            Assert.Equal(Path.Combine(dvdFolder, "folder.jpg"), alien.PosterImageLocation);
            Assert.Equal(new[] { "Fox" }, alien.Studios.Select(s => s.Name));
            // Heat's trailer is the LocalTrailer URL exactly as written.
            Assert.Equal("/trailers/heat.mov", movies[1].Trailer);
            Assert.False(source.SupportsWatched());

            // The top menu entries come in this order.
            Assert.Equal(new[] { "All Titles", "Categories", "Genres", "MPAA Ratings" }, source.GetCommandItems().Select(c => c.Description));
            var genres = source.GetCommandItems((int)CommandType.Genres);
            // The count in brackets is the number of titles. Science-Fiction is in both titles and
            // Horror only in Alien.
            Assert.Equal(new[] { "Horror (1)", "Science-Fiction (2)" }, genres.Select(c => c.Description));
            Assert.Equal(new[] { "Classics (2)" }, source.GetCommandItems((int)CommandType.Categories).Select(c => c.Description));
            var ratings = source.GetCommandItems((int)CommandType.Ratings);
            // Both titles carry rating value 6, so there is one entry with a count of 2.
            Assert.Equal(new[] { "R (2)" }, ratings.Select(c => c.Description));
            // AllTitles needs no data, so null is passed.
            Assert.Equal(2, source.GetMoviesFromCommand((int)CommandType.AllTitles, null).Count);
            // A menu item's Data is what GetMoviesFromCommand takes back to choose movies.
            // genres[0] is Horror, which only Alien has.
            Assert.Equal(new[] { "Alien" }, source.GetMoviesFromCommand((int)CommandType.Genres, genres[0].Data).Select(m => m.Title));
            Assert.Equal(2, source.GetMoviesFromCommand((int)CommandType.Ratings, ratings[0].Data).Count);

            // Filter items carry their FilterType as an int in Data, so each description maps to
            // the enum cast back from it.
            var filters = source.GetFilterItems().ToDictionary(c => c.Description, c => (FilterType)(int)c.Data);
            Assert.Equal(FilterType.LastAdded, filters["Last Added"]);
            Assert.Equal(FilterType.MPAARating, filters["MPAA Rating"]);

            // GetFiles looks in the disc folder. The VIDEO_TS folder is expected as the one entry
            // in Files, and trailer.avi as Trailer.
            alien.GetFiles();
            Assert.Equal(new[] { Path.Combine(dvdFolder, "VIDEO_TS") }, alien.Files);
            Assert.Equal(Path.Combine(dvdFolder, "trailer.avi"), alien.Trailer);
            // GetFiles runs twice on Heat, and Files still holds each part once, in name order,
            // without notes.txt.
            movies[1].GetFiles();
            movies[1].GetFiles();
            Assert.Equal(new[] { Path.Combine(partsFolder, "part1.avi"), Path.Combine(partsFolder, "part2.AVI") }, movies[1].Files);
        }

        [Fact]
        public void EaxCatalogueGivesMoviesMenusFiltersAndFiles()
        {
            Settings.Default.EaxMovieCatalogFile = WriteEaxCatalogue(folder, dvdFolder, partsFolder);
            IMoviesBusiness source = new EAXBusiness();

            var movies = source.GetMovies();
            Assert.Equal(new[] { "Alien", "Heat" }, movies.Select(m => m.Title));
            var alien = movies[0];
            // IMDBId is expected to be the last segment of the Website attribute.
            Assert.Equal("tt0078748", alien.IMDBId);
            Assert.Equal(8.5m, alien.Rating);
            Assert.Equal(7m, movies[1].Rating);
            // The country note after the release date is dropped.
            Assert.Equal(new DateTime(1979, 5, 25), alien.ReleaseDate);
            // The expected background is Alien's Picture name with _background added. Heat has no
            // Picture, so its expected background.jpg sits in the folder of its thumbnail instead.
            Assert.Equal(Path.Combine(dvdFolder, "folder_background.jpg"), alien.BackgroundImageLocation);
            // Cast is split at commas, and each '(as Role)' part becomes Role. Name is trimmed
            // here, so any space left around it does not fail the check.
            Assert.Equal(new[] { "Sigourney Weaver:Ripley", "Tom Skerritt:Dallas" }, alien.Cast.Select(c => c.Name.Trim() + ":" + c.Role));
            Assert.Equal(Path.Combine(partsFolder, "background.jpg"), movies[1].BackgroundImageLocation);

            Assert.Equal(new[] { "All Titles", "Genres", "Ratings" }, source.GetCommandItems().Select(c => c.Description));
            // The menu ids 1 and 2 match the positions of Genres and Ratings in the top menu
            // above.
            var genres = source.GetCommandItems(1);
            // Heat's padded genre is trimmed, so it counts together with Alien's Science-Fiction.
            Assert.Equal(new[] { "Horror (1)", "Science-Fiction (2)" }, genres.Select(c => c.Description));
            var ratings = source.GetCommandItems(2);
            Assert.Equal(new[] { "8.5 (1)", "7 (1)" }, ratings.Select(c => c.Description));
            // ratings[1] is the 7 entry, which only Heat has.
            Assert.Equal(new[] { "Heat" }, source.GetMoviesFromCommand(2, ratings[1].Data).Select(m => m.Title));
            Assert.Equal(2, source.GetMoviesFromCommand(1, genres[1].Data).Count);
            // The second filter item is expected to be LastAdded.
            Assert.Equal(FilterType.LastAdded, (FilterType)(int)source.GetFilterItems()[1].Data);

            // Of Alien's two Disc paths, the VIDEO_TS one is expected in Files and trailer.avi as
            // Trailer.
            alien.GetFiles();
            Assert.Equal(new[] { Path.Combine(dvdFolder, "VIDEO_TS") }, alien.Files);
            Assert.Equal(Path.Combine(dvdFolder, "trailer.avi"), alien.Trailer);
            // Heat's two Disc entries give one file each.
            movies[1].GetFiles();
            Assert.Equal(2, movies[1].Files.Count);
        }

        /// <summary>
        /// xUnit's Assert.Throws matches the exact type. Both constructors must therefore throw a
        /// plain Exception with this message when the configured file is absent.
        /// </summary>
        [Fact]
        public void AMissingCatalogueFileRaises()
        {
            Settings.Default.EaxMovieCatalogFile = Path.Combine(folder, "none.xml");
            Settings.Default.MyMoviesXmlFile = Path.Combine(folder, "none.xml");
            Assert.Equal("File does not exist.", Assert.Throws<Exception>(() => new EAXBusiness()).Message);
            Assert.Equal("File does not exist.", Assert.Throws<Exception>(() => new MyMoviesXMLBusiness()).Message);
        }

        /// <summary>
        /// MoviesBusiness.MoviesBL builds the source named by the setting on first use and keeps
        /// it. Each choice is therefore checked in a new application domain that loads the saved
        /// config.
        /// </summary>
        [Fact]
        public void TheSettingChoosesTheSource()
        {
            // The existing config, if any, is saved so that the finally block can write it back,
            // or delete the file this test creates.
            var saved = File.Exists(Settings.ConfigFile) ? File.ReadAllText(Settings.ConfigFile) : null;
            try
            {
                TestFiles.ForgetLoadedSettings();
                Settings.Default.MyMoviesXmlFile = WriteXmlExport(folder, dvdFolder, partsFolder);
                Settings.Default.EaxMovieCatalogFile = WriteEaxCatalogue(folder, dvdFolder, partsFolder);
                Settings.Default.MovieSource = MovieSource.MyMoviesXML;
                // Save writes the config that the new domain loads; without it, that domain would
                // not see the chosen source.
                Settings.Default.Save();
                // InNewDomain runs SourceName in another domain and returns the result it stores.
                Assert.Equal(typeof(MyMoviesXMLBusiness).FullName, TestFiles.InNewDomain(SourceName));
                Settings.Default.MovieSource = MovieSource.EAX;
                Settings.Default.Save();
                Assert.Equal(typeof(EAXBusiness).FullName, TestFiles.InNewDomain(SourceName));
            }
            finally
            {
                if (saved != null) File.WriteAllText(Settings.ConfigFile, saved); else File.Delete(Settings.ConfigFile);
                TestFiles.ForgetLoadedSettings();
            }
        }

        /// <summary>
        /// Runs inside the new domain and stores the full type name of the source. A note is
        /// appended when the source does not return exactly two movies, so a source that fails to
        /// read its file also fails the equality check.
        /// </summary>
        static void SourceName()
        {
            var source = MoviesBusiness.MoviesBL;
            AppDomain.CurrentDomain.SetData("result", source.GetType().FullName + (source.GetMovies().Count == 2 ? "" : " without its movies"));
        }
    }
}
