/*
 * A command that carries any data object and raises a Data property change whenever a different
 * object is assigned.
 */
using System;

using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class MenuCommand : Command
    {
        #region Variables

        private Object data;
        public Object Data
        {
            get
            {
                return data;
            }
            set
            {
                // On object, != compares references, so assigning a second boxed 5 after a first
                // one still counts as a change.
                if (data != value)
                {
                    data = value;
                    FirePropertyChanged("Data");
                }
            }
        }
        #endregion

        #region Constructors

        public MenuCommand() { }

        public MenuCommand(IModelItemOwner owner)
            : base(owner) { }

        #endregion
    }
}
