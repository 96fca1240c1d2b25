/*
 * Manages the poster and background image files of the movie library. It lists the movies,
 * previews the two images of the selected movie from their file locations, and replaces them
 * either with a file the user browses to or from a URL chosen in ChooseMovieImageWindow. A bulk
 * run finds each movie whose image file is missing, gathers default image URLs into the queue on a
 * background thread, then downloads them one at a time on the window's thread, each finished
 * download starting the next. Single downloads and the bulk run share
 * client_DownloadFileCompleted, and with it the queue and the status control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Windows.Media.Imaging;
using MyVideoViewerLibrary;
using static MyVideoViewerLibrary.MoviesBusiness;
using System.ComponentModel;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for MoviesFanartControl.xaml
    /// </summary>
    public partial class MoviesFanartControl : UserControl
    {
        /// <summary>
        /// The movie whose images are shown and replaced; it is set only by
        /// movieListBox_SelectionChanged and is null when the list has no selection.
        /// </summary>
        MyVideoViewerLibrary.Movie selectedTitle;

        /// <summary>
        /// Maps a target file path to its source URL, so a movie's poster and background are
        /// separate entries; Dictionary.Add throws if two missing images share the same path.
        /// </summary>
        Dictionary<string, string> queue; // string = image location, string = image url


        public MoviesFanartControl()
        {
            InitializeComponent();
            queue = new Dictionary<string, string>();
            //attach events
            downloadPosterButton.Click += new RoutedEventHandler(downloadPosterButton_Click);
            selectPosterButton.Click += new RoutedEventHandler(selectPosterButton_Click);
            downloadBackgroundButton.Click += new RoutedEventHandler(downloadBackgroundButton_Click);
            selectBackgroundButton.Click += new RoutedEventHandler(selectBackgroundButton_Click);
            downloadButton.Click += new RoutedEventHandler(downloadButton_Click);
            movieListBox.SelectionChanged += new SelectionChangedEventHandler(movieListBox_SelectionChanged);
            // Loaded fills the movie list, and the bulk run later reads its movies back from that
            // list.
            this.Loaded += new RoutedEventHandler(MoviesFanartControl_Loaded);
        }

        //finds missing images and downloads them
        private void downloadButton_Click(object sender, RoutedEventArgs e)
        {
            DownloadImagesAsync();
        }

        #region download all images

        //update the status control
        private void UpdateStatus(string updateText)
        {
            // Also called from the bulk run's thread, so the control is updated on its own.
            Dispatcher.Invoke(() => statusControl.Update(updateText));
        }

        #region Asyn

        /// <summary>
        /// Signature for running DownloadImages on a thread-pool thread through BeginInvoke and
        /// EndInvoke.
        /// </summary>
        delegate void DownloadImagesDelegate();

        //downloads all images async
        private void DownloadImages()
        {
            // Created for each run; GetDefaultImages is called through it on the background thread
            // for every movie that lacks an image.
            MyVideoViewerManagerBusiness business = new MyVideoViewerManagerBusiness();

            // The list belongs to the window's thread, so it is read there.
            List<MyVideoViewerLibrary.Movie> movies = Dispatcher.Invoke(() => movieListBox.ItemsSource.Cast<MyVideoViewerLibrary.Movie>().ToList());
                
            Dispatcher.Invoke(() => statusControl.SetDisplay(true));

            // Cleared before refilling, so entries left over from an earlier run are dropped
            // rather than fetched twice.
            queue.Clear();

            foreach (MyVideoViewerLibrary.Movie movie in movies)
            {
                UpdateStatus(string.Format("Checking images for '{0}'", movie.Title));

                //check for missing images
                // A movie with no location for an image has nowhere to save it.
                bool needPoster = !string.IsNullOrEmpty(movie.PosterImageLocation) && !File.Exists(movie.PosterImageLocation);

                bool needBackground = !string.IsNullOrEmpty(movie.BackgroundImageLocation) && !File.Exists(movie.BackgroundImageLocation);

                // For example, a movie whose poster file is absent but whose background file
                // exists gives needPoster true and needBackground false, so only the poster is
                // queued, and only if the defaults supply a non-empty URL.
                if (needPoster || needBackground)
                {
                    UpdateStatus(string.Format("Fetching image data for '{0}'", movie.Title));
                    //get defaults
                    Movie defaults = business.GetDefaultImages(movie.Title, movie.IMDBId);
                    // With no defaults the movie is skipped and its missing files stay missing.
                    if (defaults != null)
                    {
                        if (needPoster && defaults.PosterUrl != null && defaults.PosterUrl != string.Empty)
                            queue.Add(movie.PosterImageLocation, defaults.PosterUrl);
                        if (needBackground && defaults.BackgroundUrl != null && defaults.BackgroundUrl != string.Empty)
                            queue.Add(movie.BackgroundImageLocation, defaults.BackgroundUrl);
                    }
                }

              
            }

            // Starts the chain on the window's thread: each finished download calls DownloadQueue
            // again until the queue is empty.
            Dispatcher.Invoke(DownloadQueue);
        }
        public void DownloadImagesAsync()
        {
            DownloadImagesDelegate del = new DownloadImagesDelegate(DownloadImages);

            AsyncCallback callback = new AsyncCallback(DownloadImagesCallback);

            AsyncOperation async = AsyncOperationManager.CreateOperation(null);

            // Returns at once; DownloadImagesCallback runs on the pool thread once DownloadImages
            // ends, whether it returned or threw.
            del.BeginInvoke(callback, async);
        }
        /// <summary>
        /// EndInvoke is called to finish the BeginInvoke call; an exception thrown in
        /// DownloadImages is rethrown here and shown on the window's thread.
        /// </summary>
        private void DownloadImagesCallback(IAsyncResult ar)
        {
            // Delegate BeginInvoke produces an AsyncResult, which is how the delegate is recovered
            // here in order to call EndInvoke.
            DownloadImagesDelegate del = (DownloadImagesDelegate) ((AsyncResult)ar).AsyncDelegate;

            AsyncOperation async = (AsyncOperation)ar.AsyncState;

            try
            {
                del.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                // The callback runs on a pool thread, so the error display is posted to the
                // dispatcher; the status control is hidden there because the queue chain that
                // would hide it was cut short.
                Dispatcher.BeginInvoke(new Action(() => { statusControl.SetDisplay(false); MessageBox.Show(ex.Message); }));
            }
        }
        #endregion

        //rescursively download all images
        private void DownloadQueue()
        {
            //if no items left, hid the control
            if (queue.Count == 0)
            {
                statusControl.SetDisplay(false);
                return;
            }

            // Takes whichever key the dictionary enumerates first and removes it before
            // downloading, so each entry is fetched once and the count shows what remains: with 3
            // entries queued, the first message reads "2 left".
            string filename = queue.Keys.First(); //string is the base path which would equal the image path on the movie
            string url = queue[filename];

            queue.Remove(filename);

            statusControl.SetDisplay(true);
            UpdateStatus(string.Format("Downloading image ({0} left)", queue.Count));

            // A new WebClient for each file; its completion handler calls DownloadQueue again,
            // which is what moves the chain on one file at a time.
            WebClient client = new WebClient();
            client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            statusControl.Update(0);
            statusControl.Update(false);
            // No user state is passed, so client_DownloadFileCompleted reloads no preview after a
            // bulk download.
            client.DownloadFileAsync(new Uri(url), filename);
        }
        #endregion

        #region single movie download

        //select background withchooser window
        private void selectBackgroundButton_Click(object sender, RoutedEventArgs e)
        {
            BrowseForImage(ImageType.background);
            // Reloads the preview from the movie's location, showing the copied file, or the old
            // file again if the dialog was cancelled.
            LoadImage(backgroundImage, this.selectedTitle.BackgroundImageLocation);
        }

        //select background
        private void downloadBackgroundButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedTitle == null)
                return;
            ChooseMovieImageWindow window = new ChooseMovieImageWindow(this.selectedTitle.Title, this.selectedTitle.IMDBId, ImageType.background);
            window.ImageSelected += new ImageSelectedEvent(window_ImageSelected);
            window.ShowDialog();
        }

        /// <summary>
        /// Handles ChooseMovieImageWindow.ImageSelected; the image type decides which of the
        /// selected movie's locations is overwritten and which preview is cleared.
        /// </summary>
        void window_ImageSelected(object sender, string imageUrl, ImageType imageType)
        {
            if (this.selectedTitle == null)
                return;

            statusControl.Update("Downloading Image");
            statusControl.SetDisplay(true);
            string imageLocation = "";
            if (imageType == ImageType.background)
            {
                backgroundImage.Source = null;
                imageLocation = this.selectedTitle.BackgroundImageLocation;
            }
            else if (imageType == ImageType.poster)
            {
                posterImage.Source = null;
                imageLocation = this.selectedTitle.PosterImageLocation;
            }
            

            WebClient client = new WebClient();
            client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            statusControl.Update(false);
            statusControl.Update(0);

            // The status control is already showing, so it is hidden again before giving up when
            // the movie has no location for this image type.
            if (string.IsNullOrEmpty(imageLocation))
            {
                MessageBox.Show("There is no where to save the image to");
                statusControl.SetDisplay(false);
                return;
            }

            // imageType goes along as the user state so that the completion handler knows which
            // preview to reload.
            client.DownloadFileAsync(new Uri(imageUrl), imageLocation, imageType);
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // WebClient reports progress as a percentage from 0 to 100.
            statusControl.Update(e.ProgressPercentage);
        }

        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show("There was an error downloading image.");
            else
            {
                // Only single downloads set UserState; the reload reads the location from
                // whichever movie is selected when the download finishes.
                if (e.UserState != null)
                {
                    ImageType imageType = (ImageType)e.UserState;
                    if (imageType == ImageType.poster)
                        LoadImage(posterImage, this.selectedTitle.PosterImageLocation);
                    else if (imageType == ImageType.background)
                        LoadImage(backgroundImage, this.selectedTitle.BackgroundImageLocation);
                }
            }

            //if we have a queue, call this again, else turn the status control off
            statusControl.SetDisplay(false);
            // Runs on both paths: after a bulk file it starts the next queued one, after a single
            // download it starts any entries still queued, and a failed download still moves on to
            // the next.
            DownloadQueue();
        }

        //select poster with image chooser
        private void selectPosterButton_Click(object sender, RoutedEventArgs e)
        {
            BrowseForImage(ImageType.poster);
            LoadImage(posterImage, this.selectedTitle.PosterImageLocation);
        }

        //select poster new window
        private void downloadPosterButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedTitle == null)
                return;

            ChooseMovieImageWindow window = new ChooseMovieImageWindow(this.selectedTitle.Title, this.selectedTitle.IMDBId, ImageType.poster);
            window.ImageSelected += new ImageSelectedEvent(window_ImageSelected);
            window.ShowDialog();
        }

        //Brwose for file manually using windows image chooser
        private void BrowseForImage(ImageType imageType)
        {
            if (this.selectedTitle == null)
                return;

            OpenFileDialog op = new OpenFileDialog();
            // Limits the dialog to .jpg and .png files.
            op.Filter = "Images|*.jpg;*.png;";
            if (op.ShowDialog() == true)
            {
                string selectedPath = op.FileName;

                FileInfo file = new FileInfo(selectedPath);
                if (file.Exists)
                {
                    string path = "";
                    if (imageType == ImageType.background)
                    {
                        path = this.selectedTitle.BackgroundImageLocation;
                        backgroundImage.Source = null;
                    }
                    else if (imageType == ImageType.poster)
                    {
                        path = this.selectedTitle.PosterImageLocation;
                        posterImage.Source = null;
                    }
                    // Overwrites the movie's image file with a copy of the chosen one and leaves
                    // the chosen file in place.
                    file.CopyTo(path, true);
                }
            }
        }

        #endregion
        //set the selected movie to be the list selected item
        
        void movieListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is a Movie from the sorted list, or null when the selection is
            // cleared, which hides the detail grid.
            selectedTitle = movieListBox.SelectedValue as MyVideoViewerLibrary.Movie;

            if (selectedTitle == null)
                movieGrid.Visibility = Visibility.Hidden;
            else
            {
                movieGrid.Visibility = Visibility.Visible;
                LoadImage(posterImage, selectedTitle.PosterImageLocation);
                LoadImage(backgroundImage, selectedTitle.BackgroundImageLocation);
            }
        }

        //on control loaded, load movies list
        private void MoviesFanartControl_Loaded(object sender, RoutedEventArgs e)
        {
            List<MyVideoViewerLibrary.Movie> movies = MoviesBL.GetMovies();
            // The sorted sequence itself becomes ItemsSource, and DownloadImages casts it back to
            // Movie items for the bulk run.
            movieListBox.ItemsSource = movies.OrderBy(m => m.SortTitle);
        }

        //load image into a image control
        private void LoadImage(Image image, string imageFile)
        {
            // File.Exists returns false for a null or empty path as well as for a missing file, so
            // any of these clears the image.
            if (File.Exists(imageFile))
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                // The whole file is read into memory first, so the bitmap keeps no handle on the
                // file and the same path can later be overwritten by a copy or a download.
                img.StreamSource = new MemoryStream(File.ReadAllBytes(imageFile));
                img.EndInit();

                image.Source = img;
            }
            else
                image.Source = null;
        }
    }
}
