/*
 * Shows one episode and lets the user attach a video file to it, either by dropping files on the
 * grid or by picking one in a file dialog. Assigning the Episode property rebinds the control,
 * hides the grid when no episode is set, and watches the episode so a change to its watched flag
 * is saved at once through the shared library context. Each chosen file goes to the business
 * layer's asynchronous add, with the status control shown first. The business layer's events then
 * update that status text, report errors in a message box and hide the status when the add
 * completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MyVideoViewerLibrary;
using Microsoft.Win32;
using System.IO.Compression;
using System.IO;
using System.ComponentModel;
using System.Windows.Threading;

namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for EpisodeControl.xaml
    /// </summary>
    public partial class EpisodeControl : UserControl
    {
        private Episode episode;
        private MyVideoViewerManagerBusiness bl = new MyVideoViewerManagerBusiness();

        public Episode Episode
        {
            get { return episode; }
            set 
            { 
                // Detach from the previous episode first, so edits to an episode no longer shown
                // do not trigger saves.
                if (episode != null) episode.PropertyChanged -= value_PropertyChanged;
                episode = value;

                this.DataContext = episode;

                if (episode == null)
                {
                    mainGrid.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mainGrid.Visibility = Visibility.Visible;

                    // Formats as full month, day and year, for example "March 5, 2010"; with no
                    // air date the text is cleared.
                    if (value.FirstAired.HasValue)
                        firstAiredTextBlock.Text = episode.FirstAired.Value.ToString("MMMM d, yyyy");
                    else
                        firstAiredTextBlock.Text = "";

                    value.PropertyChanged += new PropertyChangedEventHandler(value_PropertyChanged);
                }
            }
        }

        void value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the watched flag is saved immediately; other property changes are not submitted
            // from here.
            if (e.PropertyName == "Watched")
                MyVideoViewerLibrary.MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();
        }

        public EpisodeControl()
        {
            InitializeComponent();

            chooseFileButton.Click += new RoutedEventHandler(chooseFileButton_Click);
            mainGrid.Drop += new DragEventHandler(mainGrid_Drop);

            // These handlers raise no exception of their own: errors reach the user as a message
            // box, and progress text goes to the status control.
            bl.AddFileToSeriesCompleted += new EventHandler(bl_AddFileToSeriesCompleted);

            bl.DataUpdated += new UpdateEvent(bl_DataUpdated);
            bl.DataError += new UpdateEvent(bl_DataError);
        }       

        void bl_DataError(string updateText)
        {
            MessageBox.Show(updateText);
        }

        void bl_DataUpdated(string updateText)
        {
            statusControl.Update(updateText);
        }

        void bl_AddFileToSeriesCompleted(object sender, EventArgs e)
        {
            statusControl.SetDisplay(false);
        }

        private void mainGrid_Drop(object sender, DragEventArgs e)
        {
            // Only file-list drops are handled; any other dragged data is left unhandled.
            if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList()) 
            {
                foreach (String filename in ((DataObject)e.Data).GetFileDropList()) 
                {
                    AddFile(filename);
                }
                // Handled here, so the season window's drop does not import the same files again.
                e.Handled = true;
            }
        }

        private void chooseFileButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "Videos"; // Default file name

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true) 
            {
                AddFile(dlg.FileName);
            }
        }

        private void AddFile(string filename)
        {
            statusControl.Update("Adding File", true, 0d);
            statusControl.SetDisplay(true);

            // The field is passed by reference, so if the call reassigns it, the Episode setter
            // does not run: there is no rebinding and no event resubscription.
            bl.AddFileToSeriesAsync(ref episode, filename);
        }
    }
}
