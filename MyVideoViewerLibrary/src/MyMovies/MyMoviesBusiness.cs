/*
 * Reads a movie catalog from a SQL Server "My Movies" database through a static LINQ to SQL
 * context shared by all instances, and turns title rows into Movie objects for the viewer.
 * GetMovies(titles) fills each Movie from its title row and related person, genre, studio and disc
 * rows, then attaches two handlers: one writes a changed Watched flag back to the database, the
 * other scans disc folders for playable files when the movie asks for them. GetCommandItems builds
 * a top menu and per-menu sub-lists with counts, and GetMoviesFromCommand turns a chosen menu id
 * and sub-list value back into titles sorted by sort title. The static constructor creates the
 * context before first use, and ResetContext replaces it for every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MyVideoViewerLibrary.MyMovies
{
  public class MyMoviesBusiness : IMoviesBusiness
  {
    /// <summary>
    /// Video extensions used by movie_OnGetFiles to decide which files in a disc folder are
    /// playable; matching there ignores case.
    /// </summary>
    private string[] extensions = new string[] { ".mov", ".avi", ".mpeg", ".mpg", ".mkv", ".wmv", ".mp4", ".dvr-ms", ".m2ts", ".ts", ".divx" };
    /// <summary>
    /// Index is the stored certification value, so 3 names "PG"; GetMovies keeps its own copy of
    /// this list and the two must stay in step.
    /// </summary>
    private List<string> parentalRatings = new List<string>(new string[] { "", "Not Rated", "G", "PG", "PG-13", "NC-17", "R" });

    #region Properties

    /// <summary>
    /// One context for the whole class; the Movie handlers read it at call time, so after
    /// ResetContext they use the new one.
    /// </summary>
    static MyMoviesDataContext _MyMoviesContext;
    public static MyMoviesDataContext MyMoviesContext
    {
      get { return _MyMoviesContext; }
      set { _MyMoviesContext = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs once before the class is first used, so MyMoviesContext is set before any query.
    /// </summary>
    static MyMoviesBusiness()
    {
      ResetContext();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Opens its own connection each time it is read instead of using the shared context. Only
    /// SqlException is caught, and a successful check leaves ErrorMessage as it was.
    /// </summary>
    public static bool IsValid
    {
      get
      {
        // Reports the database unusable when the server cannot be reached or queried, or when it
        // has no "My Movies" database.
        SqlConnection conn = new SqlConnection(Settings.Default.MyMoviesConnectionString);
        SqlCommand command = new SqlCommand("select count(*) from sys.databases where name = 'My Movies'", conn);
        int result;
        using (conn)
        {
          try
          {
            conn.Open();
            result = (int)command.ExecuteScalar();
          }
          catch (SqlException ex)
          {
            ErrorMessage = ex.Message;
            return false;
          }
        }
        return result > 0;
      }
    }

    /// <summary>
    /// Written only by a failed IsValid; nothing here clears it.
    /// </summary>
    static string _ErrorMessage;
    public static string ErrorMessage
    {
      get { return _ErrorMessage; }
      set { _ErrorMessage = value; }
    }

    public static void ResetContext()
    {
      MyMoviesContext = new MyMoviesDataContext(Settings.Default.MyMoviesConnectionString);
    }

    /// <summary>
    /// Yields one Movie per title in the input's order. Each title runs separate queries for
    /// director, genres, studios, cast and discs, so the cost grows with the number of titles.
    /// </summary>
    public List<Movie> GetMovies(IEnumerable<tblTitle> titles)
    {
      List<Movie> list = new List<Movie>();
      Movie movie;
      var ratings = new[] { "", "Not Rated", "G", "PG", "PG-13", "NC-17", "R" };
      foreach (var title in titles)
      {
        movie = new Movie();
        movie.Title = title.nvcOriginalTitle;
        movie.Description = title.ntxDescription;
        movie.SortTitle = title.nvcSortTitle;
        // A missing runtime becomes 0.
        movie.Runtime = title.intRuntime ?? 0;
        movie.MPAARatingDescription = title.nvcCertificationCause;
        movie.Rating = title.intRating;
        movie.ReleaseDate = title.datDVDRelease;
        movie.IMDBId = title.nvcIMDB;
        movie.Trailer = title.nvcTrailerUrl;
        movie.Watched = title.bitWatched;
        movie.DateAdded = title.datAdded;

        // MPAA Rating
        if (title.intCertification.HasValue && title.intCertification < ratings.Length && title.intCertification >= 0) movie.MPAARating = ratings[title.intCertification.Value];

        // Director 
        if (title.intDirector.HasValue)
        {
          // SingleOrDefault throws if two person rows share the id; a missing person leaves
          // Director unset.
          var person = MyMoviesContext.tblPersons.SingleOrDefault(p => p.intId == title.intDirector.Value);
          if (person != null) movie.Director = person.nvcName;
        }

        // Genres
        var genres = from tg in MyMoviesContext.tblTitleGenres
                     join g in MyMoviesContext.tblGenres on tg.intGenre equals g.intId
                     where tg.intTitle == title.intId
                     select new { GenreDesc = g.nvcLocalizedName };
        // Genres have no orderby, unlike studios and cast, which follow intSort.
        foreach (var g in genres) movie.Genres.Add(new Genre { GenreDesc = g.GenreDesc });

        // Studios
        var studios = from ts in MyMoviesContext.tblTitleStudios
                      join s in MyMoviesContext.tblStudios on ts.intStudio equals s.intId
                      where ts.intTitle == title.intId
                      orderby ts.intSort
                      select new { Name = s.nvcName };
        foreach (var s in studios) movie.Studios.Add(new Studio { Name = s.Name });

        // Cast Members
        var people = from tp in MyMoviesContext.tblTitlePersons
                     join s in MyMoviesContext.tblPersons on tp.intPerson equals s.intId
                     where tp.intTitle == title.intId
                     orderby tp.intSort
                     select new { Name = s.nvcName, Role = tp.nvcCharacter };
        foreach (var p in people) movie.Cast.Add(new CastMember { Name = p.Name, Role = p.Role });

        // Set the background and poster images based on the disc for this title
        var discs = (from d in MyMoviesContext.tblDiscs
                     where d.intTitle == title.intId &&
                       d.nvcLocation != null &&
                       d.nvcLocation != ""
                     select d).ToList();
        // Only the first disc with a location supplies images, and only the folder is checked, not
        // that the jpg files exist.
        if (discs.Count > 0)
        {
          var direc = new DirectoryInfo(discs.First().nvcLocation);
          if (direc.Exists)
          {
            movie.BackgroundImageLocation = Path.Combine(direc.FullName, "background.jpg");
            movie.PosterImageLocation = Path.Combine(direc.FullName, "folder.jpg");
          }
        }

        // The handlers belong to this instance, which also keeps them reachable from each Movie.
        movie.OnGetFiles += new GetFilesEvent(movie_OnGetFiles);
        movie.PropertyChanged += new PropertyChangedEventHandler(movie_PropertyChanged);
        // Both handlers read intId from this stored row.
        movie.Data = title; // Store the database object for later use

        list.Add(movie);
      }
      return list;
    }

    void movie_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var movie = sender as Movie;
      if (movie == null) return;
      var title = movie.Data as tblTitle;
      if (title == null) return;
      if (e.PropertyName == "Watched")
      {
        MyMoviesContext.ExecuteCommand("update tblTitles set bitWatched = @p0 where intId = @p1", movie.Watched, title.intId);
      }
    }

    /// <summary>
    /// For each disc whose folder exists, a VIDEO_TS subfolder is added first, then matching files.
    /// Example: part2.mkv, part1.mkv, trailer.mp4 and cover.jpg give Files part1.mkv then
    /// part2.mkv, Trailer trailer.mp4, and cover.jpg is skipped. The "trailer" name test uses ==,
    /// so it is case-sensitive and "Trailer.mp4" lands in Files.
    /// </summary>
    void movie_OnGetFiles(Movie movie)
    {
      var title = movie.Data as tblTitle;
      if (title == null) return;
      var discsRaw = from d in MyMoviesContext.tblDiscs
                     where d.intTitle == title.intId &&
                       d.nvcLocation != null &&
                       d.nvcLocation != ""
                     select d;
      List<tblDisc> discs = discsRaw.ToList();
      foreach (tblDisc d in discs)
      {
        var direc = new DirectoryInfo(d.nvcLocation);
        if (direc.Exists)
        {
          var vidTs = direc.GetDirectories("VIDEO_TS").FirstOrDefault();
          if (vidTs != null)
          {
            movie.Files.Add(vidTs.FullName);
          }
          // Files are sorted by name so multi-part videos play in order. A file named "trailer"
          // with a video extension becomes the trailer and is kept out of Files; the extension
          // match ignores case, so ".AVI" is taken too.
          foreach (var f in direc.GetFiles().OrderBy(f => f.Name))
          {
            if (Path.GetFileNameWithoutExtension(f.Name) == "trailer" && extensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase))
            {
              movie.Trailer = f.FullName;
            }
            else if (extensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase))
            {
              movie.Files.Add(f.FullName);
            }
          }
        }
      }
    }

    /// <summary>
    /// Same set and order as command 0.
    /// </summary>
    public List<Movie> GetMovies()
    {
      return GetMovies(MyMoviesContext.tblTitles.OrderBy(t => t.nvcSortTitle));
    }

    public List<CommandItem> GetFilterItems()
    {
      // Watched and Studio are not offered, so the ids are not list positions.
      return new List<CommandItem>() 
      { 
        new CommandItem("Title", (int)FilterType.Title),
        new CommandItem("Last Added", (int)FilterType.LastAdded),
        new CommandItem("Not Watched", (int)FilterType.NotWatched),
        new CommandItem("Rating", (int)FilterType.Rating),
        new CommandItem("MPAA Rating", (int)FilterType.MPAARating),
        new CommandItem("Genre", (int)FilterType.Genre),
        new CommandItem("Release Date", (int)FilterType.ReleaseDate),
        new CommandItem("Runtime", (int)FilterType.Runtime),
      };
    }

    /// <summary>
    /// These ids are the commandId for GetMoviesFromCommand and the id for GetCommandItems(int); 0
    /// has no case there, so it gets an empty sub-list.
    /// </summary>
    public List<CommandItem> GetCommandItems()
    {
      return new List<CommandItem>() 
      { 
        new CommandItem("All Titles", 0),
        new CommandItem("Categories", 1),
        new CommandItem("Genres", 2),
        new CommandItem("MPAA Ratings", 3),
        new CommandItem("Ratings", 4),
        new CommandItem("Series", 5),
      };
    }

    /// <summary>
    /// Lists the entries of one sub-menu of GetCommandItems as "Name (count)". Each entry carries the
    /// int that GetMoviesFromCommand reads for that menu: the category or genre id, the
    /// certification or rating value, or the id of the title that holds the series.
    /// </summary>
    public List<CommandItem> GetCommandItems(int id)
    {
      var context = MyMoviesContext;
      var items = new List<CommandItem>();
      switch (id)
      {
        case 1: // Categories
          {
            // Links are loaded once and counted in memory, so a category with no titles shows
            // "(0)".
            var links = context.tblTitleCategories.ToList();
            foreach (var cat in context.tblCategories.ToList().OrderBy(c => c.nvcName))
              items.Add(new CommandItem(string.Format("{0} ({1})", cat.nvcName, links.Count(l => l.intCategory == cat.intId)), cat.intId));
            break;
          }
        case 2: // Genres
          {
            var links = context.tblTitleGenres.ToList();
            foreach (var genre in context.tblGenres.ToList().OrderBy(g => g.nvcLocalizedName))
              items.Add(new CommandItem(string.Format("{0} ({1})", genre.nvcLocalizedName, links.Count(l => l.intGenre == genre.intId)), genre.intId));
            break;
          }
        case 3: // MPAA Ratings
          {
            // Only certification values in use appear. Example: value 3 on five titles gives "PG
            // (5)" with id 3; a value outside parentalRatings is shown as its number.
            var certifications = context.tblTitles.Where(t => t.intCertification != null).Select(t => t.intCertification.Value).ToList();
            foreach (var group in certifications.GroupBy(c => c).OrderBy(g => g.Key))
            {
              string name = group.Key >= 0 && group.Key < parentalRatings.Count ? parentalRatings[group.Key] : group.Key.ToString();
              items.Add(new CommandItem(string.Format("{0} ({1})", name, group.Count()), group.Key));
            }
            break;
          }
        case 4: // Ratings
          {
            // Example: rating 7 on two titles gives "7 (2)" with id 7.
            var ratings = context.tblTitles.Where(t => t.intRating != null).Select(t => t.intRating.Value).ToList();
            foreach (var group in ratings.GroupBy(r => r).OrderBy(g => g.Key))
              items.Add(new CommandItem(string.Format("{0} ({1})", group.Key, group.Count()), group.Key));
            break;
          }
        case 5: // Series
          {
            // The series is named after the title that holds it; like GetMoviesFromCommand, the count
            // takes in that title with its linked titles.
            var holders = context.tblTitleSeries.ToList().GroupBy(s => s.intTitle);
            var titles = context.tblTitles.ToList();
            // Example: holder rows pointing at 12, 15 and 15 count as 2 distinct titles plus the
            // holder, so "(3)".
            foreach (var holder in holders)
            {
              // Series rows whose holder has no title row are skipped.
              var title = titles.SingleOrDefault(t => t.intId == holder.Key);
              if (title != null)
                items.Add(new CommandItem(string.Format("{0} ({1})", title.nvcSortTitle, holder.Select(s => s.intTitleSerie).Distinct().Count() + 1), title.intId));
            }
            // Sorted by the full display text, count suffix included.
            items = items.OrderBy(i => i.Description).ToList();
            break;
          }
      }
      return items;
    }

    /// <summary>
    /// data must be a boxed int taken from a GetCommandItems(int) entry, or null; an unknown
    /// commandId returns an empty list.
    /// </summary>
    public List<Movie> GetMoviesFromCommand(int commandId, object data)
    {
      var context = MyMoviesContext;
      int? id = (int?)data;
      switch (commandId)
      {
        case 0: // All
          return GetMovies(context.tblTitles.OrderBy(m => m.nvcSortTitle));
        case 1: // Categories
          {
            // SingleOrDefault throws if two categories share the id.
            var cat = context.tblCategories.SingleOrDefault(c => c.intId == id);
            var intTitles = context.tblTitleCategories.Where(t => t.intCategory == cat.intId).Select(t => t.intTitle);
            return GetMovies(context.tblTitles.Where(m => intTitles.Contains(m.intId)).OrderBy(m => m.nvcSortTitle));
          }
        case 2: // Genres
          {
            var genre = context.tblGenres.SingleOrDefault(c => c.intId == id);
            var intTitles = context.tblTitleGenres.Where(t => t.intGenre == genre.intId).Select(t => t.intTitle);
            return GetMovies(context.tblTitles.Where(m => intTitles.Contains(m.intId)).OrderBy(m => m.nvcSortTitle));
          }
        case 3: // MPAA Ratings
          {
            return GetMovies(context.tblTitles.Where(m => m.intCertification == id).OrderBy(m => m.nvcSortTitle));
          }
        case 4: // Ratings
          {
            return GetMovies(context.tblTitles.Where(m => m.intRating == id).OrderBy(m => m.nvcSortTitle));
          }
        case 5: // Series
          {
            // Returns the holder title and its linked titles together; an id with no title row
            // falls through to the empty list.
            var rawTitles = context.tblTitles.Where(t => t.intId == id);
            if (rawTitles.Count() > 0)
            {
              var item = rawTitles.First();
              var itemIds = context.tblTitleSeries.Where(t => t.intTitle == item.intId).Select(t => t.intTitleSerie).ToList();
              itemIds.Add(item.intId);

              return GetMovies(context.tblTitles.Where(m => itemIds.Contains(m.intId)).OrderBy(m => m.nvcSortTitle));
            }
            break;
          }
      }

      return new List<Movie>();
    }

    /// <summary>
    /// True because Watched changes are saved through movie_PropertyChanged.
    /// </summary>
    public bool SupportsWatched()
    {
      return true;
    }

    #endregion
  }
}
