/*
 * Reads an XML movie catalogue into Movie objects when the object is built, and builds a shared
 * list of Genre objects as it goes so that each genre and movie point at each other. LoadMovies
 * fills each Movie from the attributes of one Movie element and picks a background image through a
 * chain of fallbacks. It then keeps the element in Movie.Data, where a handler later reads the
 * Disc elements to list the video files and the trailer. The IMoviesBusiness methods serve those
 * lists: root ids 0, 1 and 2, genre and rating sub-items, and the movies behind a chosen item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace MyVideoViewerLibrary.EAXMovies
{
    public class EAXBusiness : IMoviesBusiness
    {
        /// <summary>
        /// Holds the movies in file order. GetMovies and command 0 hand out this same list
        /// instance.
        /// </summary>
        private List<Movie> movies;
        /// <summary>
        /// Holds one Genre per distinct trimmed name, compared case-sensitively, and each Genre is
        /// shared by every movie that names it.
        /// </summary>
        private List<Genre> genres;

        public EAXBusiness()
        {
            genres = new List<Genre>();
            movies = new List<Movie>();

            // The constructor fails with the exception from LoadMovies when the catalogue file is
            // missing.
            LoadMovies();
        }

        /// <summary>
        /// Neither list is cleared here, so a second call appends the catalogue again and adds its
        /// movies to the existing genres a second time.
        /// </summary>
        public void LoadMovies()
        {
            if (!File.Exists(Settings.Default.EaxMovieCatalogFile)) throw new Exception("File does not exist.");

            XDocument doc = XDocument.Load(Settings.Default.EaxMovieCatalogFile);
            foreach (XElement element in doc.Descendants("Movie"))
            {
                // Missing attributes become empty strings. IMDBId is the last path segment of a
                // Website value containing "imdb", so ".../title/tt123" gives "tt123", while a
                // value ending in "/" gives "".
                Movie movie = new Movie()
                {
                    Title = element.Attribute("OriginalTitle") != null ? element.Attribute("OriginalTitle").Value : "",
                    SortTitle = element.Attribute("FormattedTitle") != null ? element.Attribute("FormattedTitle").Value : "",
                    Description = element.Attribute("PlotOriginal") != null ? element.Attribute("PlotOriginal").Value : "",
                    PosterImageLocation = element.Attribute("Picture") != null ? element.Attribute("Picture").Value : "",
                    IMDBId = element.Attribute("Website") != null && element.Attribute("Website").Value.Contains("imdb")
                        ? Path.GetFileName(element.Attribute("Website").Value) : ""
                };

                decimal dVal;
                int iVal;
                DateTime date;
                // When a value is missing or does not parse, the default stays: Runtime 0,
                // DateAdded null, Rating null.
                if (element.Attribute("RunningTime") != null)
                {
                    if (int.TryParse(element.Attribute("RunningTime").Value, out iVal)) movie.Runtime = iVal;
                }
                if (element.Attribute("EntryDate") != null)
                {
                    if (DateTime.TryParse(element.Attribute("EntryDate").Value, out date)) movie.DateAdded = date;
                }
                if (element.Attribute("PersonelRating") != null)
                {
                    if (decimal.TryParse(element.Attribute("PersonelRating").Value, out dVal)) movie.Rating = dVal;
                }
                // Rating is still null unless PersonelRating parsed, so the Rating attribute is
                // read only when PersonelRating parsed to exactly 0.
                if (movie.Rating == 0 && movie.Rating.HasValue && element.Attribute("Rating") != null)
                {
                    if (decimal.TryParse(element.Attribute("Rating").Value, out dVal)) movie.Rating = dVal;
                }

                string bgLocation;
                string[] linkPieces;
                //set location for background image if available
                if (element.Attribute("Links") != null)
                {
                    // Links is pipe-separated, and the first entry ending in "background" is taken
                    // unchanged as the path.
                    linkPieces = element.Attribute("Links").Value.Split('|');
                    bgLocation = linkPieces.Where(l => l.EndsWith("background")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(bgLocation)) movie.BackgroundImageLocation = bgLocation;
                }

                //set background image from EAX response
                if (string.IsNullOrEmpty(movie.BackgroundImageLocation) || !File.Exists(movie.BackgroundImageLocation))
                {
                    // A Thumbnail element without a ThumbInfotext attribute is not a background.
                    XElement backgroundElement = element.Descendants("Thumbnail").Where(x => x.Attribute("ThumbInfotext") != null && x.Attribute("ThumbInfotext").Value == "Background" && x.Attribute("ThumbPath") != null
                        && !string.IsNullOrEmpty(x.Attribute("ThumbPath").Value)).FirstOrDefault();
                    // This step is reached only when no Links path was found or that file does not
                    // exist on disk.
                    if (backgroundElement != null) movie.BackgroundImageLocation = backgroundElement.Attribute("ThumbPath").Value;                    
                }

                //create the background from the poster
                if (string.IsNullOrEmpty(movie.BackgroundImageLocation) || !File.Exists(movie.BackgroundImageLocation))
                {
                    // The derived name is kept whether or not that file exists, so any poster path
                    // ends the search for a background.
                    if (!string.IsNullOrEmpty(movie.PosterImageLocation))
                    {
                        // Inserted before the extension, e.g. "poster.jpg" becomes
                        // "poster_background.jpg".
                        movie.BackgroundImageLocation = movie.PosterImageLocation.Insert(movie.PosterImageLocation.Length - Path.GetExtension(movie.PosterImageLocation).Length, "_background");
                    }
                }
                //use location of the files to try and find the background
                if (string.IsNullOrEmpty(movie.BackgroundImageLocation))
                {
                    // This runs only when no step above set any path, which needs a missing poster
                    // too. A first Disc at "X\movie.mkv" gives "X\background.jpg".
                    XElement disc = element.Descendants("Disc").FirstOrDefault();
                    if (disc != null && disc.Attribute("VideoFullPath") != null && !string.IsNullOrEmpty(disc.Attribute("VideoFullPath").Value))
                    {
                        FileInfo movieFile = new FileInfo(disc.Attribute("VideoFullPath").Value);
                        string bgFileLoc = Path.Combine(movieFile.DirectoryName, "background.jpg");
                        movie.BackgroundImageLocation = bgFileLoc;
                    }
                }

                if (element.Attribute("ReleaseDate") != null)
                {
                    string releaseDate = element.Attribute("ReleaseDate").Value;
                    // The greedy pattern removes everything from the first "(" to the last ")", so
                    // "12/05/2001 (USA)" becomes "12/05/2001 " before the culture-dependent parse.
                    releaseDate = Regex.Replace(releaseDate, @"\(.*\)", "");
                    if (DateTime.TryParse(releaseDate, out date)) movie.ReleaseDate = date;
                }

                string[] valueArray;
                //Let's deal with genre
                if (element.Attribute("Genre") != null)
                {
                    valueArray = element.Attribute("Genre").Value.Split('|');
                    foreach (string genreString in valueArray)
                    {
                        // SingleOrDefault cannot find two matches, because a name is added only
                        // after this lookup misses. An empty entry, such as one from a trailing
                        // "|", becomes a genre with an empty name.
                        Genre g = genres.SingleOrDefault(genre => genre.GenreDesc == genreString.Trim());
                        if (g == null)
                        {
                            g = new Genre() { GenreDesc = genreString.Trim(), Movies = new List<Movie>() };
                            genres.Add(g);
                        }

                        // A name repeated within one movie adds the same Genre to it twice and
                        // counts the movie twice in that genre.
                        movie.Genres.Add(g);
                        g.Movies.Add(movie);
                    }
                }

                //Let's deal with actors
                if (element.Attribute("Cast") != null)
                {
                    // Entries without "(as ...)" are dropped. The greedy name group keeps the
                    // space before "(", so " John Smith (as Bob)" gives Name "John Smith " and
                    // Role "Bob".
                    valueArray = element.Attribute("Cast").Value.Split(',');
                    foreach (string actor in valueArray)
                    {
                        Match match = Regex.Match(actor, @" ?([^(]*) ?\(as ([^)]*)\)", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            CastMember cast = new CastMember()
                            {
                                Name = match.Groups[1].Value,
                                Role = match.Groups[2].Value
                            };

                            movie.Cast.Add(cast);
                        }
                    }
                }

                // Files are not listed at load. They are read from the element kept in Data each
                // time Movie.GetFiles raises OnGetFiles.
                movie.OnGetFiles += new GetFilesEvent(movie_OnGetFiles);
                movie.Data = element;
                movies.Add(movie);
            }
        }

        /// <summary>
        /// A Disc file named "trailer", with any extension, sets Trailer, and the last such Disc
        /// wins. Every other non-empty path is appended to Files, which GetFiles has just cleared.
        /// Trailer itself is not reset.
        /// </summary>
        void movie_OnGetFiles(Movie movie)
        {
            XElement element = movie.Data as XElement;
            if (element == null) return;
            foreach (XElement disc in element.Descendants("Disc"))
            {
                if (disc != null && disc.Attribute("VideoFullPath") != null && !string.IsNullOrEmpty(disc.Attribute("VideoFullPath").Value))
                {
                    if (Path.GetFileNameWithoutExtension(disc.Attribute("VideoFullPath").Value) == "trailer")
                        movie.Trailer = disc.Attribute("VideoFullPath").Value;
                    else
                        movie.Files.Add(disc.Attribute("VideoFullPath").Value);
                }
            }
        }

        #region IMoviesBusiness Members

        public List<Movie> GetMovies()
        {
            return movies;
        }

        /// <summary>
        /// The watched filters are not offered, and SupportsWatched returns false.
        /// </summary>
        public List<CommandItem> GetFilterItems()
        {
            List<CommandItem> items = new List<CommandItem>();
            items.Add(new CommandItem("Title", FilterType.Title));
            items.Add(new CommandItem("Last Added", FilterType.LastAdded));
            items.Add(new CommandItem("Rating", FilterType.Rating));
            items.Add(new CommandItem("Genre", FilterType.Genre));
            items.Add(new CommandItem("Release Date", FilterType.ReleaseDate));
            items.Add(new CommandItem("Runtime", FilterType.Runtime));

            return items;
        }

        /// <summary>
        /// These ids are what GetCommandItems(int) and GetMoviesFromCommand switch on. They differ
        /// from CommandType, where Genres is 2.
        /// </summary>
        public List<CommandItem> GetCommandItems()
        {
            List<CommandItem> items = new List<CommandItem>();
            items.Add(new CommandItem("All Titles", 0));
            items.Add(new CommandItem("Genres", 1));
            items.Add(new CommandItem("Ratings", 2));

            return items;
        }

        public List<CommandItem> GetCommandItems(int id)
        {
            List<CommandItem> items = new List<CommandItem>();
            switch (id)
            {
                case 1:
                    // Genres are listed alphabetically with labels such as "Drama (12)", and the
                    // item carries the Genre itself as its data.
                    foreach (Genre genre in genres.OrderBy(g => g.GenreDesc))
                    {
                        items.Add(new CommandItem(string.Format("{0} ({1})", genre.GenreDesc, genre.Movies.Count), genre));
                    }
                    break;
                case 2:
                    // Groups come in order of first appearance. A null rating formats as empty,
                    // giving labels like " (3)", and each item carries a new list of that group's
                    // movies.
                    var rateGroups = movies.GroupBy(m => m.Rating);
                    foreach (var rateGroup in rateGroups)
                    {
                        items.Add(new CommandItem(string.Format("{0} ({1})", rateGroup.Key, rateGroup.Count()), rateGroup.ToList()));
                    }
                    break;
            }

            return items;
        }

        /// <summary>
        /// The data must be an item's data from GetCommandItems(commandId). For case 1, data that
        /// is null or not a Genre throws NullReferenceException. For case 2, data of another type
        /// returns null.
        /// </summary>
        public List<Movie> GetMoviesFromCommand(int commandId, object data)
        {
            switch (commandId)
            {
                case 0:
                    return movies;
                case 1:
                    Genre genre = data as Genre;
                    // This is the Genre's own list, so changes to it alter that genre.
                    return genre.Movies;
                case 2:
                    return data as List<Movie>;
                default:
                    return new List<Movie>();
            }
        }

        /// <summary>
        /// This source keeps no watched state, so callers should not expect Watched changes to be
        /// stored.
        /// </summary>
        public bool SupportsWatched()
        {
            return false;
        }

        #endregion
    }
}
