/*
 * Lists the library's series and updates the selected ones, one at a time. Clicking the update
 * button queues the selection and starts the first update. Each UpdateSeriesCompleted event starts
 * the next one, and an empty queue ends the run. The shared status control shows messages from the
 * business layer and from the series control. On load the window closes if the library is not
 * valid, asks for settings if no language is chosen, and then fills the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private MyVideoViewerManagerBusiness bl;
        /// <summary>
        /// Series waiting to be updated. It is filled from the list selection on each click and
        /// loses one item each time an update is started.
        /// </summary>
        private Queue<Series> queue;
        public MainWindow()
        {
            InitializeComponent();

            queue = new Queue<Series>();

            bl = new MyVideoViewerManagerBusiness();
            bl.DataUpdated +=new UpdateEvent(bl_DataUpdated);
            bl.UpdateSeriesCompleted += new EventHandler(bl_UpdateSeriesCompleted);
            settingsMenu.Click += new RoutedEventHandler(settingsMenu_Click);
            updateSeriesButton.Click += new RoutedEventHandler(updateSeriesButton_Click);
            importFolderButton.Click += new RoutedEventHandler(importFolderButton_Click);
            seriesListBox.SelectionChanged += new SelectionChangedEventHandler(seriesListBox_SelectionChanged);
            seriesControl.StatusUpdated += new StatusUpdatedEvent(seriesControl_StatusUpdated);
            Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        /// <summary>
        /// Chains the updates: each finished series starts the next queued one, so only one update
        /// runs at a time.
        /// </summary>
        void bl_UpdateSeriesCompleted(object sender, EventArgs e)
        {
            ProcessQueue();
        }

        void seriesControl_StatusUpdated(string statusText, bool showControl, bool isIndeterminate, int percent)
        {
            statusControl.SetDisplay(showControl);
            statusControl.Update(statusText, isIndeterminate, percent);
        }

        /// <summary>
        /// The update button is hidden first and shown again only for a multi-selection. With one
        /// item selected, that series goes to the detail control. With two or more, only the button
        /// appears. With none, the button stays hidden and the detail control keeps its last
        /// series.
        /// </summary>
        void seriesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            updateSeriesButton.Visibility = System.Windows.Visibility.Hidden;
            if (seriesListBox.SelectedItems.Count == 1)
            {
                Series s = seriesListBox.SelectedValue as Series;
                seriesControl.Series = s;
            }
            else if (seriesListBox.SelectedItems.Count > 1)
            {
                updateSeriesButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        void importFolderButton_Click(object sender, RoutedEventArgs e)
        {
            ImportFolderWindow ifw = new ImportFolderWindow();
            ifw.ShowDialog();
            // Reloads after the modal dialog closes, so that imported series appear in the list.
            LoadSeries();
        }

        void bl_DataUpdated(string updateText)
        {
            // BeginInvoke moves the text update onto the UI thread, so the handler still works
            // when the event is raised from another thread.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { statusControl.Update(updateText); }));
        }

        void updateSeriesButton_Click(object sender, RoutedEventArgs e)
        {
            // One run at a time: the button comes back once the queue is done.
            updateSeriesButton.IsEnabled = false;
            statusControl.SetDisplay(true);
            foreach (Series s in seriesListBox.SelectedItems.Cast<Series>())
                queue.Enqueue(s);

            ProcessQueue();
        }

        /// <summary>
        /// With the queue empty, the run ends: the status is hidden and the button is enabled again
        /// for the next batch.
        /// </summary>
        void ProcessQueue()
        {
            if (queue.Count > 0)
            {
                Series s = queue.Dequeue();
                bl.UpdateSeriesAsync(ref s);
            }
            else
            {
                // hide the status control
                statusControl.SetDisplay(false);
                updateSeriesButton.IsEnabled = true;
            }
        }

        void settingsMenu_Click(object sender, RoutedEventArgs e)
        {
            SettingsWindow sw = new SettingsWindow();
            sw.ShowDialog();
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window closes without loading any series when the library reports it is not
            // valid.
            if (!MyVideoViewerLibrary.MyVideoViewerBusiness.IsValid)
            {
                MessageBox.Show("Please run the configuration utility before continuing.");
                this.Close();
                return;
            }

            if (string.IsNullOrEmpty(Properties.Settings.Default.ChosenLanguage))
            {
                // The settings dialog is modal, so on first use a language is chosen before the
                // series are loaded.
                settingsMenu_Click(null, null);
            }

            LoadSeries();
        }

        void LoadSeries()
        {
            // Clearing ItemsSource first makes the list rebind even when GetSeries returns the
            // same collection instance.
            seriesListBox.ItemsSource = null;
            seriesListBox.ItemsSource = bl.GetSeries();
        }
    }
}
