/*
 * Lets the user pick one image for a movie from online search results and passes the chosen
 * image's URL back to whoever subscribed to ImageSelected. When the window loads it searches by
 * IMDB id, and falls back to a title search when the id is empty or finds nothing. A single match
 * goes straight to the image lookup, while several matches are listed so the user can pick one
 * with the select button or a double click. The image lookup fills the images list, and choosing
 * from it raises ImageSelected with the window's image type and closes the window. Every search
 * and lookup goes through the one business object made in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using MyVideoViewerLibrary;
using System.Collections.Generic;

namespace MyVideoViewerManager
{

    /// <summary>
    /// Interaction logic for ChooseMovieImageWindow.xaml
    /// </summary>
    public partial class ChooseMovieImageWindow : Window
    {
        #region Vars

        /// <summary>
        /// Raised at most once, from SelectImage, with the chosen image's URL and the image type
        /// given to the constructor; MoviesFanartControl subscribes before calling ShowDialog.
        /// </summary>
        public event ImageSelectedEvent ImageSelected;

        /// <summary>
        /// Search inputs: imdb is tried first and movieTitle is the fallback; a null or empty title
        /// ends the search with a message.
        /// </summary>
        private string movieTitle;
        private string imdb;
        /// <summary>
        /// Passed through to the business lookup and handed back unchanged in ImageSelected, so the
        /// subscriber knows which picture to replace.
        /// </summary>
        private ImageType imageType;

        MyVideoViewerManagerBusiness bl;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Create the window
        /// </summary>
        /// <param name="movieTitle">Movie Title to search for</param>
        /// <param name="imageType">Type of image we are looking for</param>
        public ChooseMovieImageWindow(string movieTitle, string imdb, ImageType imageType)
        {
            InitializeComponent();

            this.movieTitle = movieTitle;
            this.imageType = imageType;
            this.imdb = imdb;

            // One business object serves the IMDB search, the title search and the image lookup
            // for the life of the window.
            bl = new MyVideoViewerManagerBusiness();

            //attach events
            selectButton.Click += new RoutedEventHandler(selectButton_Click);
            moviesListBox.MouseDoubleClick += new MouseButtonEventHandler(moviesListBox_MouseDoubleClick);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            // Both cancel buttons share one handler that only closes the window, so ImageSelected
            // is not raised.
            cancelButton2.Click += new RoutedEventHandler(cancelButton_Click);
            selectButton2.Click += new RoutedEventHandler(selectButton2_Click);
            imagesListBox.MouseDoubleClick += new MouseButtonEventHandler(imagesListBox_MouseDoubleClick);
            // The search runs when the window has loaded, not in the constructor, and the business
            // calls are synchronous, so the window's thread waits on each one.
            this.Loaded += new RoutedEventHandler(ChooseMovieImageWindow_Loaded);
        }

        #endregion

        #region Events

        private void imagesListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectImage();
        }

        private void selectButton2_Click(object sender, RoutedEventArgs e)
        {
            SelectImage();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void moviesListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectMovie();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            SelectMovie();
        }

        private void ChooseMovieImageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SearchByIMDB();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Select a movie from the list and display it
        /// </summary>
        private void SelectMovie()
        {
            // The list holds Movie items from a search, so SelectedValue is cast back; with
            // nothing selected the cast yields null and the user is asked to pick one.
            Movie movie = moviesListBox.SelectedValue as Movie;
            if (movie == null)
            {
                MessageBox.Show("Please select a movie.");
            }
            else
                GetMovieInfo(movie);
        }

        /// <summary>
        /// Assign the selected image to the form
        /// </summary>
        private void SelectImage()
        {
            // Image results are also Movie objects, and only their ImageUrl is passed on.
            Movie selectedImage = imagesListBox.SelectedValue as Movie;
            if (selectedImage == null)
                MessageBox.Show("Please select an image.");
            else
            {
                // The null check lets the window run with no subscriber; it closes either way.
                if (ImageSelected != null)
                    ImageSelected(this, selectedImage.ImageUrl, imageType);

                this.Close();
            }
        }
        /// <summary>
        /// Search on imdb id only
        /// </summary>
        private void SearchByIMDB()
        {
            if (string.IsNullOrEmpty(imdb))
            {
                SearchByTitle();
                return;
            }

            // The count decides the path: 0 falls back to the title search, 1 skips the list and
            // fetches images at once, and 2 or more are listed for the user to choose from.
            List<Movie> movies = bl.SearchByIMDB(this.imdb);
            if (movies.Count == 0)
                SearchByTitle();
            //if tmdb provided 1 result, start to download images
            else if (movies.Count == 1)
            {
                GetMovieInfo(movies[0]);
            }
            else
            {
                moviesListBox.ItemsSource = movies;
                ((Storyboard)this.Resources["ShowMovieListStoryBoard"]).Begin();
            }        
        }
        /// <summary>
        /// Search on Movie title only
        /// </summary>
        private void SearchByTitle()
        {
            // This point is reached only when the IMDB route had no id or no results, so a blank
            // title leaves nothing to search and the window closes.
            if (string.IsNullOrEmpty(movieTitle))
            {
                MessageBox.Show("The movie title was blank, cannot search on a blank title");
                this.Close();
                return;
            }

            // Same three-way split as SearchByIMDB, except that zero results close the window
            // instead of falling back further.
            List<Movie> movies = bl.SearchByTitle(this.movieTitle);
            if (movies.Count == 0)
            {
                MessageBox.Show("No images found for title.");
                this.Close();
            }
            //if tmdb provided 1 result, start to download images
            else if (movies.Count == 1)
            {
                GetMovieInfo(movies[0]);
            }
            else
            {
                moviesListBox.ItemsSource = movies;
                ((Storyboard)this.Resources["ShowMovieListStoryBoard"]).Begin();
            }        
        }

        /// <summary>
        /// Use the selected movie to find images
        /// </summary>
        /// <param name="movie"></param>
        void GetMovieInfo(Movie movie)
        {
            ((Storyboard)this.Resources["ShowLoadingStoryBoard"]).Begin();
            // Called either straight from a search with one match or from SelectMovie; the
            // returned items are read later through their ImageUrl when one is chosen.
            List<Movie> images = bl.GetMovieInfo(movie, this.imageType);
            if (images.Count == 0)
            {
                MessageBox.Show("Search returned no results");
                this.Close();
            }

            imagesListBox.ItemsSource = images;
            ((Storyboard)this.Resources["ShowImagesStoryboard"]).Begin();
        }
        #endregion
    }
}
