// Stand-in for TheMovieDB's 2.0 API, not the service: it answers Movie.imdbLookup, Movie.search and
// Movie.getInfo from the movies in the data folder, one <movie> element a file under movies/
// (id, title, imdb, short_overview, and poster and backdrop addresses with their size).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace WebServicesStandIn
{
    static class TheMovieDb
    {
        public static byte[] Answer(string folder, string path, Dictionary<string, string> query)
        {
            var movies = Movies(folder);
            IEnumerable<XElement> found;
            string value;
            switch (path)
            {
                case "/2.0/Movie.imdbLookup":
                    found = query.TryGetValue("imdb_id", out value) ? movies.Where(m => (string)m.Element("imdb") == value) : null;
                    break;
                case "/2.0/Movie.search":
                    found = query.TryGetValue("title", out value) ? movies.Where(m => ((string)m.Element("title") ?? "").IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0) : null;
                    break;
                case "/2.0/Movie.getInfo":
                    found = query.TryGetValue("id", out value) ? movies.Where(m => (string)m.Element("id") == value) : null;
                    break;
                default:
                    return null;
            }
            if (found == null) return null;
            var answer = new XElement("OpenSearchDescription", new XElement("movies", found));
            return Encoding.UTF8.GetBytes(new XDocument(answer).ToString());
        }

        static List<XElement> Movies(string folder)
        {
            var dir = Path.Combine(folder, "movies");
            if (!Directory.Exists(dir)) return new List<XElement>();
            return Directory.GetFiles(dir, "*.xml").OrderBy(f => f).Select(f => XElement.Load(f)).ToList();
        }
    }
}
