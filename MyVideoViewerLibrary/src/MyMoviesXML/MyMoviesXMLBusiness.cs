/*
 * Reads titles from the configured XML file into Movie objects and builds in-memory groups by
 * genre, studio, category and rating, which back the menu commands this backend offers. Loading
 * happens once, in the constructor, and every later query reads the same lists. File paths are
 * resolved later: each Movie keeps its source XElement in Data, and when its OnGetFiles event
 * fires, movie_OnGetFiles scans the disc folders named in that element. The command ids from
 * GetCommandItems are the keys that GetCommandItems(int) and GetMoviesFromCommand expect back,
 * along with the group object carried in each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyVideoViewerLibrary.MyMovies;
using System.Xml.Linq;
using System.IO;

namespace MyVideoViewerLibrary.MyMoviesXML
{
    public class MyMoviesXMLBusiness : IMoviesBusiness
    {
        /// <summary>
        /// Holds every movie parsed from the file, in document order; GetMovies and the AllTitles
        /// command hand out this same list.
        /// </summary>
        List<Movie> movies;
        List<Genre> genres;
        List<Studio> studios;
        /// <summary>
        /// Categories and ratings use the Generic group type; unlike genres and studios, the movies
        /// in them keep no link back to the group.
        /// </summary>
        public List<Generic> categories;
        public List<Generic> mpaaRatings;
        /// <summary>
        /// Compared against FileInfo.Extension without regard to case, so "MOVIE.AVI" is matched
        /// by ".avi".
        /// </summary>
        private string[] extensions = { ".mov", ".avi", ".mpeg", ".mpg", ".mkv", ".wmv", ".mp4", 
                                            ".dvr-ms", ".m2ts", ".ts", ".divx" };
        /// <summary>
        /// The lists must exist before LoadMovies runs, because it adds to them; a missing XML file
        /// makes construction throw.
        /// </summary>
        public MyMoviesXMLBusiness()
        {
            genres = new List<Genre>();
            movies = new List<Movie>();
            studios = new List<Studio>();
            categories = new List<Generic>();
            mpaaRatings = new List<Generic>();
            LoadMovies();
        }

        /// <summary>
        /// Nothing here clears the lists, so each call appends all titles again alongside any
        /// loaded earlier.
        /// </summary>
        public void LoadMovies()
        {
            if (!File.Exists(Settings.Default.MyMoviesXmlFile))
                throw new Exception("File does not exist.");

            XDocument xd = XDocument.Load(Settings.Default.MyMoviesXmlFile);
            XElement xtitles = xd.Element("Titles");
            int n;
            DateTime dt;

            // A file whose root is not Titles loads no movies and raises no error.
            if (xtitles == null) return;
            foreach (XElement title in xtitles.Elements("Title"))
            {
                // Missing text elements become empty strings rather than null.
                Movie movie = new Movie
                {
                    Title = title.Element("OriginalTitle") != null ? title.Element("OriginalTitle").Value : "",
                    SortTitle = title.Element("SortTitle") != null ? title.Element("SortTitle").Value : "",
                    Description = title.Element("Description") != null ? title.Element("Description").Value : "",
                    IMDBId = title.Element("IMDB") != null ? title.Element("IMDB").Value : ""
                };
                // Numeric and date fields keep the Movie defaults when the element is missing or
                // does not parse.
                if (title.Element("RunningTime") != null)
                {
                    if (int.TryParse(title.Element("RunningTime").Value, out n))
                        movie.Runtime = n;
                }
                if (title.Element("Added") != null)
                {
                    if (DateTime.TryParse(title.Element("Added").Value, out dt))
                        movie.DateAdded = dt;
                }

                if (title.Element("ParentalRating") != null)
                {
                    XElement xpr = title.Element("ParentalRating");
                    if (xpr.Element("Value") != null && int.TryParse(xpr.Element("Value").Value, out n))
                    {
                        // The integer is cast straight to the enum, so a value with no matching
                        // case maps to an empty rating text, and all such movies join one group
                        // named by the empty string. Groups are found by exact text match, one per
                        // distinct text.
                        movie.MPAARating = MoviesBusiness.GetMPAARatingText((MPAARating)n);
                        Generic gen = mpaaRatings.SingleOrDefault(m => m.Name == movie.MPAARating);
                        if (gen == null)
                        {
                            gen = new Generic(movie.MPAARating);
                            mpaaRatings.Add(gen);
                        }
                        gen.Movies.Add(movie);
                    }
                    if (xpr.Element("Description") != null)
                        movie.MPAARatingDescription = xpr.Element("Description").Value;
                }
                if (title.Element("Added") != null)
                {
                    if (DateTime.TryParse(title.Element("Added").Value, out dt))
                        movie.DateAdded = dt;
                }
                if (title.Element("ReleaseDate") != null)
                {
                    if (DateTime.TryParse(title.Element("ReleaseDate").Value, out dt))
                        movie.ReleaseDate = dt;
                }

                XElement xtrailer = title.Element("LocalTrailer");
                if (xtrailer != null && xtrailer.Element("URL") != null && xtrailer.Element("Type") != null)
                {
                    // Only a trailer whose Type equals TrailerType.Local is kept here;
                    // movie_OnGetFiles may later replace it with a trailer file found on disc.
                    if (int.TryParse(xtrailer.Element("Type").Value, out n))
                    {
                        if (n == (int)TrailerType.Local)
                            movie.Trailer = xtrailer.Element("URL").Value;
                    }
                }

                // Only the first disc with a location sets the image paths, and only when that
                // folder exists. The image files themselves are not checked, so the paths may
                // point to nothing.
                var xdiscs = title.Descendants("Disc").Where(d => d.Element("LocationSideA") != null && 
                             !string.IsNullOrEmpty(d.Element("LocationSideA").Value));
                var xdisc = xdiscs.FirstOrDefault();
                if (xdisc != null)
                {
                    var discDir = new DirectoryInfo(xdisc.Element("LocationSideA").Value);
                    if (discDir.Exists)
                    {
                        movie.PosterImageLocation = Path.Combine(discDir.FullName, "folder.jpg");
                        movie.BackgroundImageLocation = Path.Combine(discDir.FullName, "background.jpg");
                    }
                }
                if (title.Element("Genres") != null)
                {
                    foreach (var xgenre in title.Element("Genres").Descendants("Genre"))
                    {
                        // Empty entries are skipped. Names match case-sensitively, so "Drama" and
                        // "drama" become two genres, and each genre found is linked both ways, to
                        // the movie and back.
                        if (xgenre == null || string.IsNullOrEmpty(xgenre.Value)) continue;
                        Genre genre = genres.SingleOrDefault(g => g.GenreDesc == xgenre.Value);
                        if (genre == null)
                        {
                            genre = new Genre
                            {
                                GenreDesc = xgenre.Value,
                                Movies = new List<Movie>()
                            };
                            genres.Add(genre);
                        }
                        movie.Genres.Add(genre);
                        genre.Movies.Add(movie);
                    }
                }
                if (title.Element("Studios") != null)
                {
                    foreach (var xstudio in title.Element("Studios").Descendants("Studio"))
                    {
                        // Follows the same match-or-create and two-way linking as genres, keyed by
                        // studio name.
                        if (xstudio == null || string.IsNullOrEmpty(xstudio.Value)) continue;
                        Studio studio = studios.SingleOrDefault(g => g.Name == xstudio.Value);
                        if (studio == null)
                        {
                            studio = new Studio
                            {
                                Name = xstudio.Value,
                                Movies = new List<Movie>()
                            };
                            studios.Add(studio);
                        }
                        movie.Studios.Add(studio);
                        studio.Movies.Add(movie);
                    }
                }
                if (title.Element("Categories") != null)
                {
                    foreach (var xcat in title.Element("Categories").Descendants("Category"))
                    {
                        // Follows the genre pattern, except that only the category lists the
                        // movie.
                        if (xcat == null || string.IsNullOrEmpty(xcat.Value)) continue;
                        Generic cat = categories.SingleOrDefault(g => g.Name == xcat.Value);
                        if (cat == null)
                        {
                            cat = new Generic
                            {
                                Name = xcat.Value,
                                Movies = new List<Movie>()
                            };
                            categories.Add(cat);
                        }
                        cat.Movies.Add(movie);
                    }
                }
                var xpersons = title.Element("Persons");
                if (xpersons != null)
                {
                    // The names of all persons typed Director are joined with ", ", so two
                    // directors give "A, B" and none gives an empty string.
                    var directors = xpersons.Elements("Person")
                                            .Where(p => p.Element("Type") != null && 
                                                   p.Element("Type").Value == "Director");
                    if (directors != null)
                        movie.Director = string.Join(", ", directors.Select(d => d.Element("Name").Value).ToArray());
                }
                // File lookup is deferred: when the movie raises OnGetFiles, the handler reads the
                // disc folders from the XElement kept in Data.
                movie.OnGetFiles += new GetFilesEvent(movie_OnGetFiles);
                movie.Data = title;
                movies.Add(movie);
            }
        }

        /// <summary>
        /// Walks every disc with a location, not just the first, so a multi-disc title collects
        /// files from each existing folder in disc order. Within one folder a VIDEO_TS subfolder is
        /// added before any loose files, and those follow in name order.
        /// </summary>
        private void movie_OnGetFiles(Movie movie)
        {
            var title = movie.Data as XElement;
            var xdiscs = title.Descendants("Disc").Where(d => d.Element("LocationSideA") != null &&
                                 !string.IsNullOrEmpty(d.Element("LocationSideA").Value));
            foreach (var xdisc in xdiscs)
            {
                var dir = new DirectoryInfo(xdisc.Element("LocationSideA").Value);
                if (dir.Exists)
                {
                    var videodir = dir.GetDirectories("VIDEO_TS").FirstOrDefault();

                    if (videodir != null)
                    {
                        movie.Files.Add(videodir.FullName);
                    }
                    var files = dir.GetFiles().OrderBy(f => f.Name);
                    foreach (var fi in files)
                    {
                        // The base name must be exactly "trailer", case-sensitive, while the
                        // extension test ignores case. So "trailer.MKV" becomes the trailer and
                        // "Trailer.mkv" is added as a playable file. If several files match, the
                        // last in name order wins.
                        if (Path.GetFileNameWithoutExtension(fi.Name) == "trailer" && extensions.Contains(fi.Extension, StringComparer.OrdinalIgnoreCase))
                        {
                            movie.Trailer = fi.FullName;
                        }
                        else
                            if (extensions.Contains(fi.Extension, StringComparer.OrdinalIgnoreCase))
                                movie.Files.Add(fi.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes a caller makes are seen by later calls.
        /// </summary>
        public List<Movie> GetMovies()
        {
            return movies;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may modify it.
        /// </summary>
        public List<CommandItem> GetFilterItems()
        {
            return new List<CommandItem>
            {
                new CommandItem("Title", (int)FilterType.Title),
                new CommandItem("Last Added", (int)FilterType.LastAdded),
                new CommandItem("MPAA Rating", (int)FilterType.MPAARating),
                new CommandItem("Genre", (int)FilterType.Genre),
                new CommandItem("Release Date", (int)FilterType.ReleaseDate),
                new CommandItem("Runtime", (int)FilterType.Runtime),
            };
        }

        /// <summary>
        /// These ids are the ones GetCommandItems(int) and GetMoviesFromCommand recognise;
        /// AllTitles has no sub-items and yields an empty list from GetCommandItems(int).
        /// </summary>
        public List<CommandItem> GetCommandItems()
        {
            return new List<CommandItem>
            {
                new CommandItem("All Titles", (int)CommandType.AllTitles),
                new CommandItem("Categories", (int)CommandType.Categories),
                new CommandItem("Genres", (int)CommandType.Genres),
                new CommandItem("MPAA Ratings", (int)CommandType.Ratings)
            };
        }

        public List<CommandItem> GetCommandItems(int id)
        {
            var commands = new List<CommandItem>();
            // Each item's label shows the group size, and its data is the group itself, which
            // GetMoviesFromCommand later expects; a genre "Drama" holding 12 movies shows as
            // "Drama (12)". Groups are sorted by name, and an unknown id gives an empty list.
            switch (id)
            {
                case (int)CommandType.Categories:
                    foreach (var cat in categories.OrderBy(g => g.Name))
                    {
                        commands.Add(new CommandItem(string.Format("{0} ({1})", cat.Name, cat.Movies.Count), cat));
                    }
                    break;
                case (int)CommandType.Genres:
                    foreach (var genre in genres.OrderBy(g => g.GenreDesc))
                    {
                        commands.Add(new CommandItem(string.Format("{0} ({1})", genre.GenreDesc, genre.Movies.Count), genre));
                    }
                    break;
                case (int)CommandType.Ratings:
                    foreach (var rating in mpaaRatings.OrderBy(g => g.Name))
                    {
                        commands.Add(new CommandItem(string.Format("{0} ({1})", rating.Name, rating.Movies.Count), rating));
                    }
                    break;
            }
            return commands;
        }

        public List<Movie> GetMoviesFromCommand(int commandId, object data)
        {
            // data must be the group object from the matching command item, since the as casts
            // yield null for any other type. The returned lists are the live group lists, not
            // copies, and an unknown id gives a new empty list.
            switch (commandId)
            {
                case (int)CommandType.AllTitles:
                    return movies;
                case (int)CommandType.Categories:
                    {
                        var cat = data as Generic;
                        return cat.Movies;
                    }
                case (int)CommandType.Genres:
                    {
                        var genre = data as Genre;
                        return genre.Movies;
                    }
                case (int)CommandType.Ratings:
                    {
                        var rating = data as Generic;
                        return rating.Movies;
                    }
                default:
                    return new List<Movie>();
            }
        }

        /// <summary>
        /// Reports that this source has no watched-state tracking.
        /// </summary>
        public bool SupportsWatched()
        {
            return false;
        }
    }
}
