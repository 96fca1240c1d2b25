using System;
using System.Diagnostics;
using System.IO;
using MyVideoViewerLibrary;
using Xunit;

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in with the MyVideoViewer schema and the My Movies test data,
    /// whose disc folders it writes, and points the settings at it.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        readonly Process server;
        public readonly string MoviesFolder = TestFiles.NewFolder();

        public SqlServerFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory, data = TestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(MoviesFolder, "Alien", "VIDEO_TS"));
            TestFiles.Touch(MoviesFolder, "Alien/trailer.avi");
            TestFiles.Touch(MoviesFolder, "Aliens/part2.MKV");
            TestFiles.Touch(MoviesFolder, "Aliens/part1.mkv");
            var myMovies = Path.Combine(data, "MyMovies.sql");
            // The shipped script's $(MoviesFolder) placeholder is replaced with this run's folder,
            // so the loaded rows name the disc folders written just above.
            File.WriteAllText(myMovies, File.ReadAllText(Path.Combine(bin, "Data", "MyMovies.sql")).Replace("$(MoviesFolder)", MoviesFolder));

            var start = new ProcessStartInfo("mono", string.Format("SqlServer.exe \"{0}\" --port 0 --load MyVideoViewer.sql --load \"{1}\"", Path.Combine(data, "databases"), myMovies))
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            server = Process.Start(start);
            string line = server.StandardOutput.ReadLine();
            // ReadLine gives null when the process closes its output before printing anything, and
            // the message then ends with nothing after the colon.
            if (line == null || !line.Contains("listening"))
                throw new InvalidOperationException("the SQL Server stand-in did not start: " + line);

            Settings.Default.VideoViewerServerName = "localhost";
            Settings.Default.MyMoviesServerName = "localhost";
            Settings.Default.MovieSource = MovieSource.MyMovies;
            // The context is reset only after all three settings have been set.
            MyVideoViewerLibrary.MyMovies.MyMoviesBusiness.ResetContext();
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            server.Dispose();
        }
    }

    /// <summary>
    /// Starts the web services stand-in on a data folder that the tests fill, and sends this
    /// process's web calls through it.
    /// </summary>
    public class WebServicesFixture : IDisposable
    {
        readonly Process proxy;
        public readonly string Folder = TestFiles.NewFolder();

        public WebServicesFixture()
        {
            var start = new ProcessStartInfo("mono", string.Format("WebServices.exe \"{0}\" --port 0", Folder))
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            proxy = Process.Start(start);
            var line = proxy.StandardOutput.ReadLine();
            var address = line == null ? null : System.Text.RegularExpressions.Regex.Match(line, @"http://127\.0\.0\.1:\d+/").Value;
            if (string.IsNullOrEmpty(address))
                throw new InvalidOperationException("the web services stand-in did not start: " + line);
            // It logs each request; the log is read so that the pipe never fills.
            new System.Threading.Thread(() => { while (proxy.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start();
            // The address keeps its trailing slash, as matched.
            Environment.SetEnvironmentVariable("http_proxy", address);
        }

        /// <summary>Writes a file that the stand-in serves at http://host/path.</summary>
        public string Serve(string host, string path, byte[] content)
        {
            var file = Path.Combine(Folder, host, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
            return "http://" + host + "/" + path;
        }

        public void Dispose()
        {
            if (!proxy.HasExited) proxy.Kill();
            proxy.Dispose();
        }
    }

    /// <summary>
    /// Test classes marked with this collection name get one shared instance of each fixture, and
    /// none of these classes runs in parallel with another.
    /// </summary>
    [CollectionDefinition("StandIns")]
    public class StandInsCollection : ICollectionFixture<SqlServerFixture>, ICollectionFixture<WebServicesFixture>
    {
    }
}
