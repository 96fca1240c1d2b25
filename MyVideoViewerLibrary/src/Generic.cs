using System.Collections.Generic;

namespace MyVideoViewerLibrary {
    /// <summary>
    /// A named group of movies, such as a category or an MPAA rating, built by a movie source.
    /// </summary>
    public class Generic {
        public Generic() {
            Movies = new List<Movie>();
        }

        public Generic(string name) : this() {
            Name = name;
        }

        public string Name { get; set; }

        public List<Movie> Movies { get; set; }
    }
}
