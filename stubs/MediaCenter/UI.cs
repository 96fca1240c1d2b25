// Stand-in for Windows Media Center's Microsoft.MediaCenter.UI: the model objects that add-in code
// builds its pages from, behaving plainly (notifications, commands, lists, choices, text, images).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.MediaCenter.UI
{
    public delegate void PropertyChangedEventHandler(IPropertyObject sender, string property);

    public interface IPropertyObject
    {
        event PropertyChangedEventHandler PropertyChanged;
    }

    public interface IModelItemOwner
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class MarkupVisibleAttribute : Attribute
    {
    }

    public class ModelItem : IPropertyObject, IModelItemOwner
    {
        string description;

        public ModelItem() { }

        public ModelItem(IModelItemOwner owner) { Owner = owner; }

        public ModelItem(IModelItemOwner owner, string description) : this(owner) { this.description = description; }

        public IModelItemOwner Owner { get; set; }

        public string Description
        {
            get { return description; }
            set { if (description != value) { description = value; FirePropertyChanged("Description"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null) PropertyChanged(this, property);
        }
    }

    public class Command : ModelItem
    {
        public Command() { }

        public Command(IModelItemOwner owner) : base(owner) { }

        public event EventHandler Invoked;

        public void Invoke()
        {
            if (Invoked != null) Invoked(this, EventArgs.Empty);
        }
    }

    public class BooleanChoice : ModelItem
    {
        bool value;

        public BooleanChoice() { }

        public bool Value
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; FirePropertyChanged("Value"); } }
        }
    }

    public class Choice : ModelItem
    {
        IList options;
        object chosen;

        public Choice() { }

        public Choice(IModelItemOwner owner, string description, IList options) : base(owner, description)
        {
            Options = options;
        }

        public IList Options
        {
            get { return options; }
            set { options = value; chosen = value != null && value.Count > 0 ? value[0] : null; FirePropertyChanged("Options"); }
        }

        public object Chosen
        {
            get { return chosen; }
            set
            {
                if (options == null || !options.Contains(value)) throw new ArgumentException("not one of the options");
                if (!Equals(chosen, value))
                {
                    chosen = value;
                    FirePropertyChanged("Chosen");
                    if (ChosenChanged != null) ChosenChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ChosenChanged;
    }

    public class EditableText : ModelItem
    {
        string value;

        public EditableText(IModelItemOwner owner, string description) : base(owner, description) { }

        public string Value
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; FirePropertyChanged("Value"); } }
        }

        public event EventHandler Submitted;

        public void Submit()
        {
            if (Submitted != null) Submitted(this, EventArgs.Empty);
        }
    }

    public class IntRangedValue : ModelItem
    {
        int value;

        public int Value
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; FirePropertyChanged("Value"); } }
        }
    }

    /// <summary>An image by its address (file://, resx:// or http://); a resx:// address must name
    /// one of the add-in's resources.</summary>
    public class Image
    {
        public Image(string source)
        {
            if (string.IsNullOrEmpty(source)) throw new ArgumentException("an image needs an address");
            if (source.StartsWith("resx://")) Microsoft.MediaCenter.Hosting.HistoryOrientedPageSession.Resource(source);
            Source = source;
        }

        public string Source { get; private set; }

        public override string ToString() { return Source; }
    }

    public class ArrayListDataSet : ArrayList
    {
        public ArrayListDataSet(IModelItemOwner owner) { Owner = owner; }

        public IModelItemOwner Owner { get; private set; }
    }

    public delegate void ItemCountHandler(VirtualList list);

    public delegate void RequestSlowDataHandler(VirtualList list, int index);

    /// <summary>
    /// A list whose items the host shows on demand: with slow data requests on, the first time the
    /// host shows an item (GetItemForDisplay) the slow-data handler is asked to complete it.
    /// </summary>
    public class VirtualList : ModelItem, IEnumerable
    {
        readonly List<object> items = new List<object>();
        readonly HashSet<int> completed = new HashSet<int>();

        public VirtualList(IModelItemOwner owner) : base(owner) { }

        public VirtualList(IModelItemOwner owner, ItemCountHandler countHandler) : base(owner) { }

        public bool EnableSlowDataRequests { get; set; }

        public RequestSlowDataHandler RequestSlowDataHandler { get; set; }

        public int Count { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } }

        public void Add(object item)
        {
            items.Add(item);
            FirePropertyChanged("Count");
        }

        public void Clear()
        {
            items.Clear();
            completed.Clear();
            FirePropertyChanged("Count");
        }

        public object GetItemForDisplay(int index)
        {
            if (EnableSlowDataRequests && RequestSlowDataHandler != null && completed.Add(index))
                RequestSlowDataHandler(this, index);
            return items[index];
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
