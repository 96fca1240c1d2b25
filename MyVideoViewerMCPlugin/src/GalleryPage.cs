/*
 * Gallery-style filtered page that keeps an item size and a flag for offering a size change, both
 * published through change notifications. ChangeItemSize parses a size name and, only when it
 * differs, stores it and re-raises the active-filter-changed event. LoadImage returns null instead
 * of throwing when an image cannot be created.
 */
using System;
using Microsoft.MediaCenter.UI;
using System.Diagnostics;

namespace MyVideoViewerMCPlugin
{
    public abstract class GalleryPage : FilteredContentPage
    {
        private GalleryItemSize itemSize;
        private bool showChangeItemSize;

        public GalleryItemSize ItemSize
        {
            get
            {
                return itemSize;
            }
            set
            {
                if (itemSize != value)
                {
                    itemSize = value;
                    FirePropertyChanged("ItemSize");
                }
            }
        }
        public bool ShowChangeItemSize
        {
            get
            {
                return showChangeItemSize;
            }
            set
            {
                showChangeItemSize = value;
                // Notifies on every assignment, even when the value is unchanged, unlike ItemSize.
                FirePropertyChanged("ShowChangeItemSize");
            }
        }

        public void ChangeItemSize(String size)
        {
            GalleryItemSize newItemSize =
                (GalleryItemSize)Enum.Parse(typeof(GalleryItemSize), size, true);
            if (itemSize != newItemSize)
            {
                ItemSize = newItemSize;
                OnActiveFilterChanged(Filters, EventArgs.Empty);
            }
        }

        protected static Image LoadImage(string imageName)
        {
            Image img;
            try
            {
                img = new Image(imageName);
            }
            catch (Exception)
            {
                // The failure is only written to debug output, so callers must handle a null
                // image.
                Debug.WriteLine("Error loading image: " + imageName);
                img = null;
            }

            return img;
        }
    }
}
