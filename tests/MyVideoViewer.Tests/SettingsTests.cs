/*
 * Checks that the library settings fall back to defaults when the config file is missing or
 * unreadable, and that saved values read back. Dropping the cached instance makes each read load
 * the file again. Each test keeps the current file text and in finally writes it back, or deletes
 * the file if there was none, then drops the cache again.
 */
using System;
using System.IO;
using MyVideoViewerLibrary;
using Xunit;

namespace MyVideoViewer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DefaultsWithoutAFileAndSavedValuesReadBack()
        {
            // Kept so an existing configuration on this machine survives the test.
            var saved = File.Exists(Settings.ConfigFile) ? File.ReadAllText(Settings.ConfigFile) : null;
            try
            {
                File.Delete(Settings.ConfigFile);
                TestFiles.ForgetLoadedSettings();
                // With no file, the server name is null, HD download is off and the movie source
                // is MyMovies.
                Assert.Null(Settings.Default.VideoViewerServerName);
                Assert.False(Settings.Default.DownloadHD);
                Assert.Equal(MovieSource.MyMovies, Settings.Default.MovieSource);

                Settings.Default.VideoViewerServerName = "media01";
                Settings.Default.MyMoviesServerName = "media02";
                Settings.Default.MovieSource = MovieSource.EAX;
                Settings.Default.DownloadHD = true;
                Settings.Default.Save();
                // Forces the next read to load the saved file, so the values below prove the save.
                TestFiles.ForgetLoadedSettings();

                Assert.Equal("media01", Settings.Default.VideoViewerServerName);
                Assert.Equal(MovieSource.EAX, Settings.Default.MovieSource);
                Assert.True(Settings.Default.DownloadHD);
                // The share path is built from the server name: \\media01\MyVideoViewer$\.
                Assert.Equal(@"\\media01\MyVideoViewer$\", Settings.Default.ShareLocation);
                // The MyMovies connection string names the MyMovies server with the MYMOVIES
                // instance.
                Assert.Contains(@"Data Source=media02\MYMOVIES;", Settings.Default.MyMoviesConnectionString);
            }
            finally
            {
                if (saved != null) File.WriteAllText(Settings.ConfigFile, saved); else File.Delete(Settings.ConfigFile);
                TestFiles.ForgetLoadedSettings();
            }
        }

        [Fact]
        public void AnUnreadableFileGivesDefaultsAndIsSavedOver()
        {
            var saved = File.Exists(Settings.ConfigFile) ? File.ReadAllText(Settings.ConfigFile) : null;
            try
            {
                // The data folder may not exist yet, and writing the file needs it.
                Directory.CreateDirectory(Settings.DataFolder);
                // The root is unclosed and the value isn't a boolean, so reading fails and
                // defaults are used.
                File.WriteAllText(Settings.ConfigFile, "<Settings><DownloadHD>maybe</DownloadHD>");
                TestFiles.ForgetLoadedSettings();
                Assert.False(Settings.Default.DownloadHD);
                Settings.Default.DownloadHD = true;
                Settings.Default.Save();
                TestFiles.ForgetLoadedSettings();
                Assert.True(Settings.Default.DownloadHD);
            }
            finally
            {
                if (saved != null) File.WriteAllText(Settings.ConfigFile, saved); else File.Delete(Settings.ConfigFile);
                TestFiles.ForgetLoadedSettings();
            }
        }
    }
}
