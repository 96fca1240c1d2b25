using System;
using System.IO;
using System.Reflection;
using MyVideoViewerLibrary;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MyVideoViewer.Tests
{
    /// <summary>
    /// Folders and catalogue files that the tests write, and the shared settings they point at.
    /// </summary>
    static class TestFiles
    {
        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "mvv-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Touch(string folder, string name)
        {
            var path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, name);
            return path;
        }

        /// <summary>
        /// Drops the settings that Settings.Default keeps, so that the next read loads the file again.
        /// </summary>
        public static void ForgetLoadedSettings()
        {
            typeof(Settings).GetField("singleSettingsInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// Runs body in a new application domain, where every static type, Settings.Default and
        /// MoviesBusiness among them, starts afresh from the settings file. Returns what body
        /// stored with AppDomain.CurrentDomain.SetData("result", ...).
        /// </summary>
        public static object InNewDomain(CrossAppDomainDelegate body)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            var domain = AppDomain.CreateDomain("fresh", null, setup);
            try
            {
                domain.DoCallBack(body);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
