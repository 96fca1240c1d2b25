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
            TestFiles.Touch(MoviesFolder, "Aliens/part2.mkv");
            TestFiles.Touch(MoviesFolder, "Aliens/part1.mkv");
            var myMovies = Path.Combine(data, "MyMovies.sql");
            File.WriteAllText(myMovies, File.ReadAllText(Path.Combine(bin, "Data", "MyMovies.sql")).Replace("$(MoviesFolder)", MoviesFolder));

            var start = new ProcessStartInfo("mono", string.Format("SqlServer.exe \"{0}\" --port 0 --load MyVideoViewer.sql --load \"{1}\"", Path.Combine(data, "databases"), myMovies))
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            server = Process.Start(start);
            string line = server.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening"))
                throw new InvalidOperationException("the SQL Server stand-in did not start: " + line);

            Settings.Default.VideoViewerServerName = "localhost";
            Settings.Default.MyMoviesServerName = "localhost";
            Settings.Default.MovieSource = MovieSource.MyMovies;
            MyVideoViewerLibrary.MyMovies.MyMoviesBusiness.ResetContext();
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            server.Dispose();
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
    {
    }
}
