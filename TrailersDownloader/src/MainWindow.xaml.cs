/*
 * Runs one download session in a single window: on load it checks that a download folder is
 * configured, then either shuts the application down or starts the Downloader. The constructor
 * wires the Downloader's events to handlers. The status, progress and completion handlers queue
 * their UI updates on the window's dispatcher with BeginInvoke. The start handler records the time
 * that the progress handler uses to estimate time left. Completion closes the window, and the
 * cancel button passes through to Downloader.Cancel.
 */
namespace TrailersDownloader
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Data.Linq;

    using MyVideoViewerLibrary;
    using System.Windows.Threading;
    using System.Net;

    public partial class MainWindow : Window
    {
        Downloader downloader;
        /// <summary>
        /// Set by the DownloadStarted handler and read inside the queued progress update as the
        /// base for average speed.
        /// </summary>
        DateTime start;

        public MainWindow()
        {
            InitializeComponent();

            downloader = new Downloader();
            downloader.Complete += new DownloaderEvent(downloader_Complete);
            downloader.DownloadProgressChanged += new DownloadProgressChangedEvent(downloader_DownloadProgressChanged);
            downloader.StatusChanged += new StatusChangedEvent(downloader_StatusChanged);
            downloader.DownloadStarted += new DownloaderEvent(downloader_DownloadStarted);

            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);

            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);

        }

        void downloader_DownloadStarted()
        {
            start = DateTime.Now;
        }

        void downloader_StatusChanged(string status)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => statusTextBlock.Text = status));
        }

        void downloader_DownloadProgressChanged(DownloadProgressChangedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                currentProgressBar.Value = e.ProgressPercentage;

                TimeSpan elapsedTime = DateTime.Now - start;

                // Average bytes per second since start; for example, 5,000,000 bytes after 10 s
                // gives 500,000 B/s, so 15,000,000 bytes still to come give 30 s, shown as
                // 00:00:30.
                double speed = e.BytesReceived / elapsedTime.TotalSeconds;
                // The negated test also rejects NaN from zero bytes over zero seconds, so time
                // left keeps its last text until speed is positive.
                if (!(speed > 0))
                    return;
                double seconds = (e.TotalBytesToReceive - e.BytesReceived) / speed;

                TimeSpan remaining = TimeSpan.FromSeconds(seconds);
                timeLeft.Text = String.Format("{0:00}:{1:00}:{2:00}", remaining.Hours, remaining.Minutes, remaining.Seconds);
            }
           ));

        }

        void downloader_Complete()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => {
                    this.Close();
                }
            ));
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            downloader.Cancel();
        }

        /// <summary>
        /// Window loaded event.  This is where we check the settings and start downloading
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            statusTextBlock.Text = "Loading settings";
            // A missing settings object and an empty folder path are handled the same way, and
            // Start is reached only when both checks pass.
            if (Settings.Default == null || string.IsNullOrEmpty(Settings.Default.TrailersDownloadFolder))
            {
                MessageBox.Show("The download folder has not been set, please run the configuration tool and select a folder to download to.");
                Application.Current.Shutdown();
            }
            else
            {
                statusTextBlock.Text = "Starting";
                downloader.Start();
            }
        }
    }
}
