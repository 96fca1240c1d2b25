/*
 * Shows one season: its title, its folder image and its episode list. Changing the watched flag is
 * saved at once. Files dropped on the window are added to the series and season in the background,
 * and the episodes are reloaded when that finishes. A banner picked in ChooseImageWindow is
 * downloaded into the season's folder as folder.jpg and then redisplayed. The Season setter drives
 * every refresh, so it must be set after construction; Series is needed as well for the drop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for SeasonWindow.xaml
    /// </summary>
    public partial class SeasonWindow : Window
    {
        private Season season;
        /// <summary>
        /// The setter moves the change handler from the old season to the new one, rebinds the
        /// DataContext, and reloads the images and episodes. Setting null clears the binding and
        /// keeps the controls as they are.
        /// </summary>
        public Season Season
        {
            get { return season; }
            set
            {
                if (season != null) season.PropertyChanged -= value_PropertyChanged;
                season = value;
                DataContext = season;

                if (value != null)
                {
                    seasonTitle.Text = string.Format("{0} Season {1}", value.Series.SeriesName, value.SeasonNumber);
                    // The handler is removed from the season shown before, so one change saves once.
                    value.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(value_PropertyChanged);
                    // Images
                    LoadImages();

                    // Episodes
                    LoadEpisodes();
                }
            }
        }

        /// <summary>
        /// Set only through the Series property, separately from Season.Series, and passed by ref
        /// to AddFilesToSeriesAsync when files are dropped.
        /// </summary>
        private Series series;
        public Series Series
        {
            get { return series; }
            set { series = value; }
        }       

        /// <summary>
        /// Only the WatchSeason change triggers SubmitChanges on the library's shared context.
        /// Edits to any other property are not saved here.
        /// </summary>
        void value_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WatchSeason")
                MyVideoViewerLibrary.MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();
        }

        private MyVideoViewerManagerBusiness bl = new MyVideoViewerManagerBusiness();

        public SeasonWindow()
        {
            InitializeComponent();
            

            // Bind events
            chooseSeasonImageButton.Click += new RoutedEventHandler(chooseSeasonImageButton_Click);
            episodesListBox.SelectionChanged +=new SelectionChangedEventHandler(episodesListBox_SelectionChanged);
            displayEpisodesCheckbox.Click +=new RoutedEventHandler(displayEpisodesCheckbox_Click);
            // Checked means episodes without a file are hidden, as stored in the saved setting.
            displayEpisodesCheckbox.IsChecked = Properties.Settings.Default.HideEpisodesWithoutFiles;
            
            // drop
            seriesGrid.Drop += new DragEventHandler(seriesGrid_Drop);
            bl.AddFilesToSeriesCompleted += new EventHandler(bl_AddFilesToSeriesCompleted);
        }

        void bl_AddFilesToSeriesCompleted(object sender, EventArgs e)
        {
            LoadEpisodes();
            statusControl.SetDisplay(false);
        }

        void seriesGrid_Drop(object sender, DragEventArgs e)
        {
            if (e.Data is DataObject && (e.Data as DataObject).ContainsFileDropList())
            {
                statusControl.Update("Adding File(s)", true, 0);
                statusControl.SetDisplay(true);
                List<string> files = new List<string>();

                // Copies the dropped paths out of the StringCollection into a list for the
                // business call.
                foreach (string file in (e.Data as DataObject).GetFileDropList())
                    files.Add(file);

                bl.AddFilesToSeriesAsync(files, ref series, ref season);
            }
        }

        void displayEpisodesCheckbox_Click(object sender, RoutedEventArgs e)
        {
            // The choice is saved straight away, so later windows open with the same filter.
            Properties.Settings.Default.HideEpisodesWithoutFiles = displayEpisodesCheckbox.IsChecked.Value;
            Properties.Settings.Default.Save();
            LoadEpisodes();
        }

        void episodesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared, ep is null and the episode control keeps showing the
            // last episode.
            Episode ep = episodesListBox.SelectedValue as Episode;
            if (ep != null)
                episodeControl.Episode = ep;
                
        }

        void chooseSeasonImageButton_Click(object sender, RoutedEventArgs e)
        {
            ChooseImageWindow cw = new ChooseImageWindow();
            cw.Series = Season.Series;
            cw.BannerType = "season";
            cw.SeasonNumber = Season.SeasonNumber;
            cw.BannerSelected +=new BannerSelectedEvent(chooseImageWindow_BannerSelected);
            cw.ShowDialog();
        }

        void chooseImageWindow_BannerSelected(object sender, string bannerUrl, string bannerType)
        {
            statusControl.Update("Retrieving Image", true, 0);
            statusControl.SetDisplay(true);

            // For example, FolderLocation "D:\Shows\X" and SeasonNumber 2 give "D:\Shows\X\Season
            // 2\folder.jpg".
            string currentImage = System.IO.Path.Combine(Season.Series.FolderLocation, string.Format("Season {0}\\folder.jpg", Season.SeasonNumber));

            // clear the current image
            seasonImage.Source = null;

            DirectoryInfo info = new DirectoryInfo(System.IO.Path.GetDirectoryName(currentImage));

            // The season folder is created first, so that the download has a directory to write
            // into.
            if (!info.Exists)
                info.Create();

            WebClient client = new WebClient();
            client.DownloadFileCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadProgressChanged +=new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            statusControl.Update(false);
            client.DownloadFileAsync(new Uri(bannerUrl), currentImage);
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            statusControl.Update(e.ProgressPercentage);
        }

        void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // On failure only a message is shown and the old image is not reloaded. The status
            // panel is hidden in both cases.
            if (e.Error != null)
            {
                MessageBox.Show("There was an error downloading image.");
            }
            else LoadImages();

            statusControl.SetDisplay(false);
        }

        void LoadImages()
        {
            // Guards the download callback, which can arrive after Season has been cleared.
            if (Season == null)
                return;

            if (File.Exists(Season.ImageLocation))
            {
                BitmapImage bmi = new BitmapImage();
                bmi.BeginInit();
                // Reading the bytes into memory keeps the bitmap from holding the file open, so a
                // later download can overwrite it.
                bmi.StreamSource = new MemoryStream(File.ReadAllBytes(Season.ImageLocation));
                bmi.EndInit();
                seasonImage.Source = bmi;
            }
        }

        void LoadEpisodes()
        {
            // When checked, only episodes with a FileLocation are listed; when unchecked, all are.
            // Either way they are sorted by EpisodeNumber, so episodes 3, 1 and 2 show as 1, 2, 3.
            episodesListBox.ItemsSource = Season.Episodes.Where(e => !displayEpisodesCheckbox.IsChecked.Value || (displayEpisodesCheckbox.IsChecked.Value && !string.IsNullOrEmpty(e.FileLocation)))
                                                         .OrderBy(e => e.EpisodeNumber);
        }
    }
}
