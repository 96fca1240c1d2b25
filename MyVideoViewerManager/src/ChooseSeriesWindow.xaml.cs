using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MyVideoViewerLibrary;


namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for ChooseSeriesWindow.xaml
    /// </summary>
    public partial class ChooseSeriesWindow : Window
    {
        /// <summary>
        /// Raised with 0 on cancel; otherwise raised with the SeriesId of the chosen series.
        /// Closing the window without either also raises it with 0, with no sender, since the
        /// window is already closed.
        /// </summary>
        public event SeriesSelectedEvent SeriesSelected;
        private bool answered;
        private List<Series> _Series;
        public List<Series> Series { get { return _Series; } set { _Series = value; } }

        public ChooseSeriesWindow()
        {
            InitializeComponent();
            selectButton.Click += new RoutedEventHandler(selectButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            listingsListBox.MouseDoubleClick += new MouseButtonEventHandler(listingsListBox_MouseDoubleClick);
            this.Loaded += new RoutedEventHandler(ChooseSeriesWindow_Loaded);
            this.Closed += new System.EventHandler(ChooseSeriesWindow_Closed);
        }

        void ChooseSeriesWindow_Closed(object sender, System.EventArgs e)
        {
            if (!answered && SeriesSelected != null) SeriesSelected(null, 0);
        }

        void listingsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectSeries();
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Zero signals that no series was chosen.
            answered = true;
            if (SeriesSelected != null) SeriesSelected(this, 0);
        }

        void selectButton_Click(object sender, RoutedEventArgs e)
        {
            SelectSeries();
        }

        private void SelectSeries()
        {
            Series s = listingsListBox.SelectedItem as Series;
            // With nothing selected, Select and double-click do nothing.
            if (s == null) return;

            answered = true;
            if (SeriesSelected != null) SeriesSelected(this, s.SeriesId);
        }

        void ChooseSeriesWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Series must be set before the window loads. With no candidates, the window closes,
            // which raises SeriesSelected with 0.
            if (Series.Count == 0) Close();
            else if (Series.Count == 1)
            {
                // A single candidate is reported at once, without showing the list.
                answered = true;
                if (SeriesSelected != null) SeriesSelected(this, Series.First().SeriesId);
            }
            else
            {
                listingsListBox.ItemsSource = Series;
            }
        }

    }
}
