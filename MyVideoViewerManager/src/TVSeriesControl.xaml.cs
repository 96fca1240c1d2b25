/*
 * Shows one series and drives the actions on it: opening a season dialog, choosing and downloading
 * a banner, and asking the business layer to look for new episode files. Every action that changes
 * the series ends by assigning Series to itself, which clears and resets the DataContext and
 * redraws the details line and banner. Progress is forwarded through StatusUpdated: a non-empty
 * text with an indeterminate bar while work runs, and an empty text with the control hidden when
 * it ends.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    /// <summary>
    /// The series view of the main window: the series with its banner, details and seasons, the
    /// aired episodes that have no file yet, and the ways to open a season, choose the banner and
    /// look for new episode files. Work in progress is reported through StatusUpdated.
    /// </summary>
    public partial class TVSeriesControl : UserControl
    {
        private Series series;
        /// <summary>
        /// Each control owns its business object, and that object's events are subscribed once in
        /// the constructor.
        /// </summary>
        private MyVideoViewerManagerBusiness bl = new MyVideoViewerManagerBusiness();

        public event StatusUpdatedEvent StatusUpdated;

        public Series Series
        {
            get { return series; }
            set
            {
                series = value;
                // Cleared first, so setting the same series again refreshes every binding.
                DataContext = null;
                DataContext = series;
                // A null series hides the whole grid and skips the details and banner.
                mainGrid.Visibility = series == null ? Visibility.Hidden : Visibility.Visible;
                if (series != null)
                {
                    // Missing parts become empty strings and only the ends are trimmed. For
                    // example, status "Continuing", no network, "Monday" and "9:00 PM" give
                    // "Continuing  Monday 9:00 PM", with two spaces in the middle.
                    detailsTextBlock.Text = string.Format("{0} {1} {2} {3}",
                        series.TVStatus != null ? series.TVStatus.Description : "",
                        series.Network != null ? series.Network.Name : "",
                        series.AirsDayOfWeek, series.AirsTime).Trim();
                    LoadBanner();
                }
            }
        }

        public TVSeriesControl()
        {
            InitializeComponent();

            chooseBannerButton.Click += new RoutedEventHandler(chooseBannerButton_Click);
            openSeasonButton.Click += new RoutedEventHandler(openSeasonButton_Click);
            seasonsListBox.MouseDoubleClick += new MouseButtonEventHandler(seasonsListBox_MouseDoubleClick);
            updateFilesButton.Click += new RoutedEventHandler(updateFilesButton_Click);

            bl.DataUpdated += new UpdateEvent(bl_DataUpdated);
            bl.UpdateEpisodeFilesCompleted += new EventHandler(bl_UpdateEpisodeFilesCompleted);
        }

        protected virtual void OnStatusUpdated(string statusText, bool showControl, bool isIndeterminate, int percent)
        {
            if (StatusUpdated != null) StatusUpdated(statusText, showControl, isIndeterminate, percent);
        }

        void bl_DataUpdated(string updateText)
        {
            OnStatusUpdated(updateText, true, true, 0);
        }

        void updateFilesButton_Click(object sender, RoutedEventArgs e)
        {
            if (series == null) return;
            OnStatusUpdated("Updating episode files", true, true, 0);
            // The field is passed by reference; the completed handler later reassigns it through
            // the property to refresh the view.
            bl.UpdateEpisodeFilesAsync(ref series);
        }

        void bl_UpdateEpisodeFilesCompleted(object sender, EventArgs e)
        {
            OnStatusUpdated("", false, false, 0);
            Series = series;
        }

        void seasonsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenSeason();
        }

        void openSeasonButton_Click(object sender, RoutedEventArgs e)
        {
            OpenSeason();
        }

        private void OpenSeason()
        {
            Season season = seasonsListBox.SelectedItem as Season;
            if (season == null) return;

            SeasonWindow sw = new SeasonWindow();
            sw.Series = series;
            sw.Season = season;
            // Blocks until the season window closes; the reassignment afterwards shows any changes
            // the window made.
            sw.ShowDialog();
            Series = series;
        }

        void chooseBannerButton_Click(object sender, RoutedEventArgs e)
        {
            if (series == null) return;
            ChooseImageWindow cw = new ChooseImageWindow();
            cw.Series = series;
            cw.BannerType = "series";
            cw.BannerSelected += new BannerSelectedEvent(chooseImageWindow_BannerSelected);
            cw.ShowDialog();
        }

        void chooseImageWindow_BannerSelected(object sender, string bannerUrl, string bannerType)
        {
            OnStatusUpdated("Retrieving Image", true, true, 0);
            // The old banner is blanked while the new file downloads into the series' banner path.
            bannerImage.Source = null;

            WebClient client = new WebClient();
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadFileAsync(new Uri(bannerUrl), series.BannerImage);
        }

        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On failure the banner stays blank; either way the status is cleared afterwards.
            if (e.Error != null)
                MessageBox.Show("There was an error downloading image.");
            else
                LoadBanner();

            OnStatusUpdated("", false, false, 0);
        }

        void LoadBanner()
        {
            bannerImage.Source = null;
            // With no folder location or no banner file yet, the image simply stays empty.
            if (series.FolderLocation != null && File.Exists(series.BannerImage))
            {
                BitmapImage bmi = new BitmapImage();
                bmi.BeginInit();
                // Reading the whole file into memory means the image does not keep the file open,
                // so a later banner download can overwrite it.
                bmi.StreamSource = new MemoryStream(File.ReadAllBytes(series.BannerImage));
                bmi.EndInit();
                bannerImage.Source = bmi;
            }
        }
    }
}
