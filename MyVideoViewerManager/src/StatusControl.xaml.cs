/*
 * Shows status text and a progress bar, and lets any thread change them. Each public method posts
 * its change to the control's dispatcher with BeginInvoke at Normal priority and returns before
 * the change is applied. Changes posted at the same priority run in the order they were posted.
 */
namespace MyVideoViewerManager
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StatusControl.xaml
    /// </summary>
    public partial class StatusControl : UserControl
    {
        public StatusControl()
        {
            this.InitializeComponent();
        }

        // Sets whether to display status information
        public void SetDisplay(bool display)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(delegate
            {
                // Showing the control always switches the bar to indeterminate, so a later call
                // must clear that before a value can appear.
                if (display)
                {
                    // Start it spinning
                    this.StatusProgressBar.IsIndeterminate = true;
                     this.rootLayout.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Collapsed also removes the layout from arrangement, and the bar's
                    // indeterminate setting is left as it was.
                    this.rootLayout.Visibility = System.Windows.Visibility.Collapsed;
                }
            }));
        }

        public void Update(string statusText, bool isIndeterminate, double progressBarValue)
        {
            // All three values are set in one queued action, so they change together on screen.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(delegate
            {
                this.statusTextBlock.Text = statusText;
                this.StatusProgressBar.IsIndeterminate = isIndeterminate;
                this.StatusProgressBar.Value = progressBarValue;
            }));
        }

        /// <summary>
        /// This overload and the next two each change one property and leave the others as they
        /// were.
        /// </summary>
        public void Update(string statusText)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(delegate
            {
                this.statusTextBlock.Text = statusText;
            }));
        }

        public void Update(double progressBarValue)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(delegate
            {
                this.StatusProgressBar.Value = progressBarValue;
            }));
        }

        public void Update(bool isIndeterminate)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(delegate
            {
                this.StatusProgressBar.IsIndeterminate = isIndeterminate;
            }));
        }
    }
}
