// Stand-in for TheTVDB's API, not the service: it answers from the series data in the data folder,
// laid out as series/{id}/{language}.xml (the series and its episodes), series/{id}/banners.xml and
// series/{id}/actors.xml, beside languages.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebServicesStandIn
{
    static class TheTvDb
    {
        public static byte[] Answer(string folder, string path, Dictionary<string, string> query)
        {
            if (path == "/api/GetSeries.php")
                return Search(folder, Value(query, "seriesname"), Value(query, "language"));
            // The path segment where TheTVDB expects its API key matches anything here, so any key
            // is accepted.
            if (Regex.IsMatch(path, @"^/api/[^/]+/languages\.xml$"))
                return Read(Path.Combine(folder, "languages.xml"));
            var zip = Regex.Match(path, @"^/api/[^/]+/series/(\d+)/all/([\w-]+)\.zip$");
            if (zip.Success)
                return SeriesZip(Path.Combine(folder, "series", zip.Groups[1].Value), zip.Groups[2].Value);
            return null;
        }

        static string Value(Dictionary<string, string> query, string key)
        {
            string value;
            return query.TryGetValue(key, out value) ? value : "";
        }

        static byte[] Read(string file)
        {
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        /// <summary>The series whose name holds the searched text, in the shape of GetSeries.php.</summary>
        static byte[] Search(string folder, string name, string language)
        {
            var found = new XElement("Data");
            var seriesFolder = Path.Combine(folder, "series");
            if (Directory.Exists(seriesFolder))
                foreach (var dir in Directory.GetDirectories(seriesFolder).OrderBy(d => d))
                {
                    var file = Path.Combine(dir, language + ".xml");
                    if (!File.Exists(file)) continue;
                    var series = XDocument.Load(file).Descendants("Series").FirstOrDefault();
                    if (series == null || series.Element("SeriesName") == null ||
                        series.Element("SeriesName").Value.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    found.Add(new XElement("Series",
                        new XElement("seriesid", series.Element("id").Value),
                        new XElement("language", language),
                        series.Element("SeriesName"),
                        series.Element("banner"),
                        series.Element("Overview"),
                        series.Element("FirstAired")));
                }
            return Encoding.UTF8.GetBytes(new XDocument(found).ToString());
        }

        /// <summary>The series data as the zip of series/{id}/all/{language}.zip: {language}.xml,
        /// banners.xml and actors.xml.</summary>
        static byte[] SeriesZip(string dir, string language)
        {
            if (!File.Exists(Path.Combine(dir, language + ".xml"))) return null;
            using (var memory = new MemoryStream())
            {
                using (var archive = new ZipArchive(memory, ZipArchiveMode.Create, true))
                    foreach (var name in new[] { language + ".xml", "banners.xml", "actors.xml" })
                        if (File.Exists(Path.Combine(dir, name)))
                            archive.CreateEntryFromFile(Path.Combine(dir, name), name);
                return memory.ToArray();
            }
        }
    }
}
