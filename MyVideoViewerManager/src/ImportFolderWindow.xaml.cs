/*
 * Imports TV series from a folder, or from each new subfolder of a root folder, one folder at a
 * time. The import button fills folderQueue, and ProcessQueue takes the next folder or closes the
 * window when none is left. Each folder's name is searched: no match skips it, one match is added
 * directly, and several open ChooseSeriesWindow whose answer either adds a series or moves on.
 * Adding runs on the BackgroundWorker using currentFolder, and its completion calls ProcessQueue
 * again, so only one folder is in work at a time.
 */
using MyVideoViewerLibrary;
using MyVideoViewerManager.Properties;
using Settings = MyVideoViewerManager.Properties.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;


namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for ImportFolderWindow.xaml
    /// </summary>
    public partial class ImportFolderWindow : Window
    {
        /// <summary>
        /// Set by ImportFolder and read by worker_DoWork on the background thread. It stays
        /// unchanged during a run because the next folder is taken only after the worker completes.
        /// </summary>
        private DirectoryInfo currentFolder = null;
        private Queue<DirectoryInfo> folderQueue = null;
        private MyVideoViewerManagerBusiness bl = new MyVideoViewerManagerBusiness();
        private BackgroundWorker worker = null;

        public ImportFolderWindow()
        {
            InitializeComponent();
            folderQueue = new Queue<DirectoryInfo>();
            browseButton.Click += new RoutedEventHandler(browseButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            importButton.Click += new RoutedEventHandler(importButton_Click);
            worker = new BackgroundWorker();
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);

            bl.DataUpdated += new UpdateEvent(bl_DataUpdated);
            worker.WorkerReportsProgress = true;
        }

        /// <summary>
        /// Status text may come from the worker thread, so the append and scroll are queued onto
        /// the UI thread.
        /// </summary>
        void bl_DataUpdated(string updateText)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    statusTextBox.Text += updateText + Environment.NewLine;
                    statusTextBox.ScrollToEnd();
                }));
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The boxed series id passed to RunWorkerAsync by AddSeries.
            int seriesId = (int)e.Argument;
            var series = bl.AddSeries(seriesId, currentFolder.FullName);
            // Episode files are matched only when the series was added; the call may replace the
            // series through ref.
            if (series != null) bl.UpdateEpisodeFiles(ref series);
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // ProcessQueue touches UI and starts the worker again, so it is queued through the
            // Dispatcher to run on the UI thread.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                // A folder whose import failed is reported before the next one starts.
                if (e.Error != null) System.Windows.MessageBox.Show(e.Error.Message);
                ProcessQueue();
            }));
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        void importButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel stays disabled for the whole import and is turned back on only where an error
            // stops the chain.
            cancelButton.IsEnabled = false;

            try
            {
                var directory = new DirectoryInfo(folderTextBox.Text);
                if (!directory.Exists)
                {
                    System.Windows.MessageBox.Show("The entered folder does not exist. Please choose another folder.");
                    cancelButton.IsEnabled = true;
                    return;
                }

                // IsChecked is a nullable bool, so only an explicit true imports subfolders.
                if (rootCheckBox.IsChecked.HasValue && rootCheckBox.IsChecked.Value)
                {
                    // Exact string comparison with stored locations; for example, with subfolders
                    // A and B where B's full path is already stored, only A is queued.
                    List<String> knownDirectories = bl.Ctx.Series.Select(s => s.FolderLocation).ToList();
                    var subdirectories = directory.GetDirectories();
                    foreach (DirectoryInfo d in subdirectories)
                    {
                        if (!knownDirectories.Contains(d.FullName))
                        {
                            folderQueue.Enqueue(d);
                        }
                    }
                }
                else folderQueue.Enqueue(directory);

                ProcessQueue();
            }
            catch (Exception ex)
            {
                // The import stops; the user is told why and can close the window.
                System.Windows.MessageBox.Show(ex.Message);
                cancelButton.IsEnabled = true;
            }
        }

        private void ProcessQueue()
        {
            // With an empty queue, including a root whose subfolders are all known, the window
            // closes.
            if (folderQueue.Count > 0)
            {
                ImportFolder(folderQueue.Dequeue());
            }
            else Close();
        }

        private void ImportFolder(DirectoryInfo folder)
        {
            currentFolder = folder;
            List<Series> s;
            try
            {
                s = bl.SearchForSeries(folder.Name);
            }
            catch (Exception ex)
            {
                // A failed search stops the import; the user is told why and can close the window.
                System.Windows.MessageBox.Show(ex.Message);
                cancelButton.IsEnabled = true;
                return;
            }
            // Going straight to ProcessQueue means a run of unmatched folders is handled through
            // nested calls.
            if (s.Count == 0)
            {
                // No match, let the user do it themselves; go on with the next folder
                ProcessQueue();
            }
            else if (s.Count == 1)
            {
                AddSeries(s.First().SeriesId);
            }
            else
            {
                ChooseSeriesWindow chooseSeries = new ChooseSeriesWindow();
                chooseSeries.Series = s;
                chooseSeries.SeriesSelected += new SeriesSelectedEvent(chooseSeries_SeriesSelected);
                // Modal, so the choice handler runs while the dialog is still open.
                chooseSeries.ShowDialog();
            }
        }

        void chooseSeries_SeriesSelected(object sender, int seriesId)
        {
            ChooseSeriesWindow c = sender as ChooseSeriesWindow;
            // A real sender means the user answered, so the dialog is closed here; its own Closed
            // handler then raises nothing more since it has been answered. A null sender comes
            // from a dialog already closed without an answer.
            if (c != null) c.Close();
            if (seriesId != 0) AddSeries(seriesId);
            else ProcessQueue(); 
        }

        private void AddSeries(int seriesId)
        {
            // RunWorkerAsync throws if the worker is busy; the one-folder-at-a-time chain keeps it
            // idle here.
            worker.RunWorkerAsync(seriesId);
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void browseButton_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            
            // With no saved folder the dialog opens at its default location.
            if (!String.IsNullOrEmpty(Settings.Default.SavedRootFolder)) folderBrowserDialog.SelectedPath = Settings.Default.SavedRootFolder;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                folderTextBox.Text = folderBrowserDialog.SelectedPath;

                // The chosen folder is remembered as the starting point for the next browse.
                Settings.Default.SavedRootFolder = folderBrowserDialog.SelectedPath;
                Settings.Default.Save();
            }
        }
    }
}
