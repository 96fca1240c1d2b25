/*
 * Lists seasons the business layer reports as watched and opens a web search for an episode on
 * click. The list is loaded each time the control raises Loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MyVideoViewerLibrary;
using MyVideoViewerManager.Properties;
using Settings = MyVideoViewerManager.Properties.Settings;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for WatchedSeasonsControl.xaml
    /// </summary>
    public partial class WatchedSeasonsControl : UserControl
    {
        private MyVideoViewerManagerBusiness bl = new MyVideoViewerManagerBusiness();

        public WatchedSeasonsControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(WatchedSeasonsControl_Loaded);

        }

        private void WatchedSeasonsControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {
            List<Season> watchedShows = bl.GetWatchedSeasons();
            seasonListBox.ItemsSource = watchedShows;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            if (tb == null)
                return;

            Episode episode = tb.Tag as Episode;
            // The setting is a format string whose placeholders take, in order, the series name,
            // season number, episode name and episode number.
            string url = String.Format(Settings.Default.EpisodeSearchString, episode.Series.SeriesName, episode.SeasonNumber, episode.EpisodeName, episode.EpisodeNumber);

            // Starting a process with the formatted text lets the shell open it, for a URL usually
            // in the default browser.
            System.Diagnostics.Process.Start(url);
        }
    }
}
