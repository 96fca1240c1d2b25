using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public abstract class FilteredContentPage : ContentPage
    {
        private EventHandler activeFilterChanged;

        public event EventHandler ActiveFilterChanged
        {
            // Synchronized locks the instance, so concurrent add and remove cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                activeFilterChanged = (EventHandler)Delegate.Combine(activeFilterChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                activeFilterChanged = (EventHandler)Delegate.Remove(activeFilterChanged, value);
            }
        }

        private Choice filters;

        public virtual Choice Filters
        {
            get
            {
                return filters;
            }
            set
            {
                if (!object.ReferenceEquals(filters, value))
                {
                    // Unhooking the old Choice first stops a replaced Choice from still raising
                    // this page's event.
                    if (filters != null)
                        filters.ChosenChanged -= new System.EventHandler(OnActiveFilterChanged);
                    filters = value;
                    if (filters != null)
                        filters.ChosenChanged += new System.EventHandler(OnActiveFilterChanged);
                    // Raised on every replacement, including to null, so listeners refresh even
                    // though no ChosenChanged occurred.
                    OnActiveFilterChanged(filters, EventArgs.Empty);
                    FirePropertyChanged("Filters");
                }
            }
        }

        /// <summary>
        /// Handler been set to whatever the current filter is in the Filters choice.
        /// I've set up this function to respond when a new filter is chosen, as well as when
        /// the Filters itself is changed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void OnActiveFilterChanged(object sender, EventArgs args)
        {
            // Always reports this page as sender with empty args, whatever triggered it, so
            // handlers must read the current state from the page.
            if (activeFilterChanged != null)
                activeFilterChanged(this, EventArgs.Empty);
        }
    }
}
