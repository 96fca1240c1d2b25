/*
 * Base page model that adds jump-in-list support to a list of content items. Typed text goes into
 * an editable text box, and clearing happens whenever that box is submitted. When JILDisplayValue
 * is written, the page's own PropertyChanged handler asks the subclass's JumpTo for a matching
 * position, subtracts the current Index and publishes the signed offset through JILindex. Index
 * must be assigned before a non-empty JILDisplayValue is written, because the handler reads
 * Index.Value.
 */
using System;
using Microsoft.MediaCenter.UI;
using IntRange = Microsoft.MediaCenter.UI.IntRangedValue;

namespace MyVideoViewerMCPlugin
{
    public abstract class ContentPage : ModelItem
    {
        private EditableText _JILtext;

        private int _JILindex = 0;

        private string _JILDisplayValue;

        /// <summary>
        /// Contract for subclasses: return the position of the item matching the typed text, or a
        /// negative value when nothing matches, in which case the handler leaves JILindex alone.
        /// </summary>
        public abstract int JumpTo(string displayValue);

        public IntRange Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        [MarkupVisible]
        internal EditableText JILtext
        {
            get
            {
                return _JILtext;
            }
            set
            {
                if (!object.ReferenceEquals(_JILtext, value))
                {
                    _JILtext = value;
                    FirePropertyChanged("JILtext");
                }
            }
        }

        [MarkupVisible]
        internal int JILindex
        {
            get
            {
                return _JILindex;
            }
            set
            {
                if (!object.Equals(_JILindex, value))
                {
                    _JILindex = value;
                    FirePropertyChanged("JILindex");
                }
            }
        }

        [MarkupVisible]
        internal string JILDisplayValue
        {
            get
            {
                return _JILDisplayValue;
            }
            set
            {
                if (!string.Equals(_JILDisplayValue, value))
                {
                    _JILDisplayValue = value;
                    FirePropertyChanged("JILDisplayValue");
                }
            }
        }

        public ContentPage()
        {
            _JILtext = new Microsoft.MediaCenter.UI.EditableText(base.Owner, "JIL");
            JILtext.Value = "";
            JILtext.Submitted += new EventHandler(JILtext_Activity);
            _JILDisplayValue = "";
            // The page listens to its own notifications, so every change to JILDisplayValue
            // through its setter triggers a jump lookup.
            this.PropertyChanged += new PropertyChangedEventHandler(Application_PropertyChanged);
        }

        private void Application_PropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "JILDisplayValue")
            {
                if (!string.IsNullOrEmpty(JILDisplayValue))
                {
                    // Worked example: JumpTo returns 5 while Index.Value is 2, so JILindex becomes
                    // 3; a match on the current item gives 0 and is ignored, and an offset equal
                    // to the previous JILindex raises no new notification.
                    var i = JumpTo(JILDisplayValue);
                    if (i < 0) return;
                    i -= Index.Value;
                    if (i != 0) JILindex = i;
                }
            }
        }

        private void JILtext_Activity(object sender, EventArgs e)
        {
            // Resets the typed text after each submit so the next entry starts empty.
            JILtext.Value = "";
        }

        private VirtualList content;

        public VirtualList Content
        {
            get
            {
                return content;
            }
            set
            {
                if (!ReferenceEquals(content, value))
                {
                    content = value;
                    FirePropertyChanged("Content");
                }
            }
        }


        private IntRange index;
    }
} // MyVideoViewerMCPlugin
