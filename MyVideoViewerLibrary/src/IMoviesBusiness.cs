using System.Collections.Generic;

namespace MyVideoViewerLibrary {
    //Types of movies behind the viewer to be supported
    public enum MovieSource {
        /// <summary>
        /// Values are explicit so stored settings keep meaning the same source.
        /// </summary>
        MyMovies = 0,
        MyMoviesXML = 1,
        EAX = 2,
    }

    //List of filter you can apply to a collection
    public enum FilterType {
        Title = 0,
        LastAdded = 1,
        NotWatched = 2,
        Watched = 3,
        Rating = 4,
        MPAARating = 5,
        Genre = 6,
        ReleaseDate = 7,
        Studio = 8,
        Runtime = 9,
        DayAirs = 10,
        Network = 11,
    }

    //Root menu entries of the catalogue sources; AllTitles opens the gallery of every movie
    public enum CommandType {
        AllTitles = 0,
        Categories = 1,
        Genres = 2,
        Ratings = 3,
    }

    //Kind of trailer named in a catalogue
    public enum TrailerType {
        Local = 0,
        Online = 1,
    }

    public enum MPAARating {
        None = 0,
        NotRated = 1,
        /// <summary>
        /// Values from G onward follow the declaration order, so inserting a member renumbers the
        /// ones after it.
        /// </summary>
        G,
        PG,
        PG13,
        NC17,
        R
    }

    //This is the business object we are going to implement and use for all movies
    public interface IMoviesBusiness {
        List<Movie> GetMovies();
        List<CommandItem> GetFilterItems();
        List<CommandItem> GetCommandItems();
        List<CommandItem> GetCommandItems(int id);
        List<Movie> GetMoviesFromCommand(int commandId, object data);
        bool SupportsWatched();
    }
}
