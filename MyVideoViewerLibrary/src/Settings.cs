/*
 * Holds the machine-wide viewer settings as one shared object that is loaded lazily from an XML
 * config file in the common application data folder. The first read of Default deserializes that
 * file, or falls back to a blank instance if the file is missing or cannot be read. Editable
 * properties raise PropertyChanged so bound UI can track them. Read-only properties build the
 * share path, database path and connection string from the stored server names. Save writes the
 * shared instance back to the same file, creating its folder if needed.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System;
namespace MyVideoViewerLibrary
{
    /// <summary>
    /// XmlSerializer writes only public read/write members, so the get-only computed properties,
    /// the constants and the static members never appear in the file; each stored property is an
    /// element named after it.
    /// </summary>
    [XmlRoot("Settings")]
    public class Settings : INotifyPropertyChanged
    {
        const string CONFIG_FILE = "MyVideoViewer.config";
        const string CONFIG_FOLDER_NAME = "MyVideoViewer";

        /// <summary>
        /// Recomputed on every access, so it always follows the current common application data
        /// location plus the fixed subfolder.
        /// </summary>
        public static string DataFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CONFIG_FOLDER_NAME);

        public static string ConfigFile => Path.Combine(DataFolder, CONFIG_FILE);

        public const string DATABASE_FILE = "VideoViewer.sdf";

        public const string SHARE_NAME = "MyVideoViewer$";

        /// <summary>
        /// Builds a UNC path with a trailing backslash; for example, a VideoViewerServerName of
        /// "srv" gives \\srv\MyVideoViewer$\ and a null name gives \\\MyVideoViewer$\.
        /// </summary>
        public string ShareLocation
        {
            get
            {
                return $"\\\\{VideoViewerServerName}\\{SHARE_NAME}\\";
            }
        }

        /// <summary>
        /// Path.Combine joins onto the trailing backslash without adding another, so server "srv"
        /// yields \\srv\MyVideoViewer$\VideoViewer.sdf.
        /// </summary>
        public string DatabaseFile
        {
            get
            {
                return Path.Combine(ShareLocation, DATABASE_FILE);
            }
        }

        /// <summary>
        /// Only the server part varies; a MyMoviesServerName of "db1" makes the data source
        /// db1\MYMOVIES.
        /// </summary>
        public string MyMoviesConnectionString
        {
            get
            {
                return $"Data Source={MyMoviesServerName}\\MYMOVIES;Initial Catalog='My Movies';Persist Security Info=True;User ID=sa;Password=YOUR_PASSWORD";
            }
        }

        /// <summary>
        /// Caches the instance that Default returns; it is assigned once, on the first read of
        /// Default.
        /// </summary>
        static Settings singleSettingsInstance;

        public static Settings Default
        {
            get
            {
                if (singleSettingsInstance == null)
                {
                    try
                    {
                        // A missing file is thrown into the catch below, so a missing, unreadable
                        // or malformed file all end the same way: a new Settings with null
                        // strings, false flags and default(MovieSource). That fallback is cached
                        // too, so the file is not read again for the rest of the process.
                        if (File.Exists(ConfigFile))
                        {
                            XmlSerializer deserializer = new XmlSerializer(typeof(Settings));
                            // The using block closes the reader even when Deserialize throws.
                            using (TextReader textReader = new StreamReader(ConfigFile))
                                singleSettingsInstance = (Settings)deserializer.Deserialize(textReader);
                        }
                        else
                            throw new Exception("Config file does not exist.");
                    }
                    catch
                    {
                        singleSettingsInstance = new Settings();
                    }
                }
                return singleSettingsInstance;
            }
        }

        /// <summary>
        /// Every setter in this class stores the value and then raises PropertyChanged with the
        /// property's exact name, even when the new value equals the old one; a binding only
        /// updates if that string matches the property name.
        /// </summary>
        private string trailersDownloadFolder;
        [XmlElement("TrailersDownloadFolder")]
        public string TrailersDownloadFolder
        {
            get
            {
                return trailersDownloadFolder;
            }
            set
            {
                trailersDownloadFolder = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TrailersDownloadFolder"));
            }
        }

        private string myMoviesServerName;
        [XmlElement("MyMoviesServerName")]
        public string MyMoviesServerName
        {
            get
            {
                return myMoviesServerName;
            }
            set
            {
                myMoviesServerName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MyMoviesServerName"));
            }
        }

        private string eaxMovieCatalogFile;
        [XmlElement("EaxMovieCatalogFile")]
        public string EaxMovieCatalogFile
        {
            get
            {
                return eaxMovieCatalogFile;
            }
            set
            {
                eaxMovieCatalogFile = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("EaxMovieCatalogFile"));
            }
        }

        private string myMoviesXmlFile;
        [XmlElement("MyMoviesXmlFile")]
        public string MyMoviesXmlFile
        {
            get
            {
                return myMoviesXmlFile;
            }
            set
            {
                myMoviesXmlFile = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MyMoviesXmlFile"));
            }
        }

        private string videoViewerServerName;
        [XmlElement("VideoViewerServerName")]
        public string VideoViewerServerName
        {
            get
            {
                return videoViewerServerName;
            }
            set
            {
                videoViewerServerName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("VideoViewerServerName"));
            }
        }

        private bool downloadHD;
        [XmlElement("DownloadHD")]
        public bool DownloadHD
        {
            get
            {
                return downloadHD;
            }
            set
            {
                downloadHD = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadHD"));
            }
        }

        private bool try1080;
        [XmlElement("Try1080")]
        public bool Try1080
        {
            get
            {
                return try1080;
            }
            set
            {
                try1080 = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Try1080"));
            }
        }

        /// <summary>
        /// Each rating flag is stored and persisted independently, so any mix of them can be true
        /// at once.
        /// </summary>
        private bool downloadG;
        [XmlElement("DownloadG")]
        public bool DownloadG
        {
            get
            {
                return downloadG;
            }
            set
            {
                downloadG = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadG"));
            }
        }

        private bool downloadPG;
        [XmlElement("DownloadPG")]
        public bool DownloadPG
        {
            get
            {
                return downloadPG;
            }
            set
            {
                downloadPG = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadPG"));
            }
        }

        private bool downloadPG13;
        [XmlElement("DownloadPG13")]
        public bool DownloadPG13
        {
            get
            {
                return downloadPG13;
            }
            set
            {
                downloadPG13 = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadPG13"));
            }
        }
        private bool downloadR;
        [XmlElement("DownloadR")]
        public bool DownloadR
        {
            get
            {
                return downloadR;
            }
            set
            {
                downloadR = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadR"));
            }
        }

        private bool downloadNotYetRated;
        [XmlElement("DownloadNotYetRated")]
        public bool DownloadNotYetRated
        {
            get
            {
                return downloadNotYetRated;
            }
            set
            {
                downloadNotYetRated = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DownloadNotYetRated"));
            }
        }

        /// <summary>
        /// When no config file is loaded this holds default(MovieSource).
        /// </summary>
        private MovieSource movieSource;
        [XmlElement("MovieSource")]
        public MovieSource MovieSource
        {
            get
            {
                return movieSource;
            }
            set
            {
                movieSource = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MovieSource"));
            }
        }

        /// <summary>
        /// Serializes Settings.Default rather than this object, so calling Save on any instance
        /// writes the shared settings to ConfigFile and replaces any existing file.
        /// </summary>
        public void Save()
        {
            var info = new System.IO.FileInfo(ConfigFile);
            // StreamWriter does not create missing folders, so on a first save the MyVideoViewer
            // data folder must be created here.
            if (!info.Directory.Exists)
                info.Directory.Create();
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            TextWriter textWriter = new StreamWriter(info.FullName);
            serializer.Serialize(textWriter, Settings.Default);
            textWriter.Close();
        }

        /// <summary>
        /// Raised synchronously from the setters on the thread that assigns the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
