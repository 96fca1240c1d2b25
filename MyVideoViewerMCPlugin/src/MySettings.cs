using System;
using System.IO;
using System.Xml.Serialization;

namespace MyVideoViewerMCPlugin
{
    /// <summary>
    /// The add-in's own settings, kept per user in the user's application data folder: the item
    /// size each gallery was last shown in. Written with XmlSerializer, as the library's Settings
    /// are; a missing or unreadable file gives the defaults.
    /// </summary>
    [XmlRoot("MySettings")]
    public class MySettings
    {
        public static string SettingsFile =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MyVideoViewer", "MyVideoViewerMCPlugin.config");

        static MySettings defaultInstance;

        public static MySettings Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    try
                    {
                        using (TextReader reader = new StreamReader(SettingsFile))
                            defaultInstance = (MySettings)new XmlSerializer(typeof(MySettings)).Deserialize(reader);
                    }
                    catch
                    {
                        defaultInstance = new MySettings();
                    }
                }
                return defaultInstance;
            }
        }

        public string MoviesItemSize { get; set; } = "Medium";

        public string TrailersItemsSize { get; set; } = "Medium";

        public string SeriesItemSize { get; set; } = "Medium";

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            using (TextWriter writer = new StreamWriter(SettingsFile))
                new XmlSerializer(typeof(MySettings)).Serialize(writer, this);
        }
    }
}
