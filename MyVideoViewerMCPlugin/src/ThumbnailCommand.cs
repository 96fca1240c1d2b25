/*
 * Menu command carrying a thumbnail image, a metadata string and a heading flag for display, plus
 * an OnFocus event that SetThumbnailFocus raises.
 */
using Microsoft.MediaCenter.UI;
using System;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class ThumbnailCommand : MenuCommand
    {
        #region Properties
        private Image image;
        public Image Image
        {
            get { return this.image; }
            set
            {
                // Change notification is sent only when the value really changes, so assigning the
                // same image again does not make bound views refresh. Metadata and ShowHeading
                // follow the same rule.
                if (this.image != value)
                {
                    this.image = value;
                    this.FirePropertyChanged("Image");
                }
            }
        }

        private string metadata;
        public string Metadata
        {
            get { return this.metadata; }
            set
            {
                if (this.metadata != value)
                {
                    this.metadata = value;
                    this.FirePropertyChanged("Metadata");
                }
            }
        }

        private bool showHeading;
        public bool ShowHeading
        {
            get { return this.showHeading; }
            set
            {
                if (this.showHeading != value)
                {
                    this.showHeading = value;
                    this.FirePropertyChanged("ShowHeading");
                }
            }
        }
        #endregion

        public event EventHandler OnFocus;


        public ThumbnailCommand()
            : base()
        { }

        public ThumbnailCommand(IModelItemOwner owner)
            : base(owner)
        { }


        public void SetThumbnailFocus()
        {
            // Raised with null EventArgs; with no subscribers, nothing happens.
            if (OnFocus != null)
                OnFocus(this, null);
        }
    }
}
