/*
 * Lists the image addresses of one banner type for a series, or of one season when the type is
 * "season". It raises BannerSelected with the chosen address and type and then closes. Series must
 * be set before the window loads.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Shows the series' banners of one type (and, for season images, of one season) by their
    /// address on TheTVDB's image host, and reports the chosen one's full address.
    /// </summary>
    public partial class ChooseImageWindow : Window
    {
        public event BannerSelectedEvent BannerSelected;

        public Series Series { get; set; }
        public string BannerType { get; set; }
        public int SeasonNumber { get; set; }

        public ChooseImageWindow()
        {
            InitializeComponent();
            selectButton.Click += new RoutedEventHandler(selectButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            bannersListBox.MouseDoubleClick += new MouseButtonEventHandler(bannersListBox_MouseDoubleClick);
            this.Loaded += new RoutedEventHandler(ChooseImageWindow_Loaded);
        }

        void ChooseImageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // With BannerType "season" and SeasonNumber 2, a season banner for season 2 is kept
            // and one for season 3 is dropped; for any other type the season is ignored. Each item
            // is the host address joined to the banner path.
            bannersListBox.ItemsSource = Series.Banners
                .Where(b => b.BannerType == BannerType && (BannerType != "season" || b.Season == SeasonNumber))
                .Select(b => MyVideoViewerManagerBusiness.GraphicsUrl + b.BannerPath).ToList();
        }

        void bannersListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectBanner();
        }

        void selectButton_Click(object sender, RoutedEventArgs e)
        {
            SelectBanner();
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SelectBanner()
        {
            string bannerUrl = bannersListBox.SelectedItem as string;
            // With nothing selected the window stays open, so the user can pick again.
            if (bannerUrl == null)
            {
                MessageBox.Show("Please select an image.");
                return;
            }
            if (BannerSelected != null) BannerSelected(this, bannerUrl, BannerType);
            Close();
        }
    }
}
