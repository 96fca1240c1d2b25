// Stand-in for Windows Media Center's Microsoft.MediaCenter and Microsoft.MediaCenter.Hosting: the
// environment that an add-in is launched in. Pages are resolved and kept with their data, and
// dialogs and playback are recorded, so that a host program can show and drive them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Microsoft.MediaCenter.UI;

namespace Microsoft.MediaCenter
{
    public enum MediaType { Video, Dvd }

    public enum PlayState { Undefined, Stopped, Paused, Playing, Finished, Buffering }

    /// <summary>The n-th custom button of a dialog answers 100 + n.</summary>
    public enum DialogResult { }

    public delegate void DialogClosedCallback(DialogResult result);

    public class Dialog
    {
        public string Text, Caption;
        public object[] Buttons;
        public DialogClosedCallback Callback;
    }

    public class MediaTransport : IPropertyObject
    {
        PlayState playState = PlayState.Undefined;
        TimeSpan position;

        public PlayState PlayState
        {
            get { return playState; }
            set { if (playState != value) { playState = value; Fire("PlayState"); } }
        }

        public TimeSpan Position
        {
            get { return position; }
            set { position = value; Fire("Position"); }
        }

        /// <summary>A new item starts from its beginning: buffering, then playing.</summary>
        internal void Start()
        {
            position = TimeSpan.Zero;
            PlayState = PlayState.Buffering;
            PlayState = PlayState.Playing;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void Fire(string property)
        {
            if (PropertyChanged != null) PropertyChanged(this, property);
        }
    }

    /// <summary>
    /// What is playing: a file, or the items of a .wpl playlist one after another. Title is the
    /// playing file's name, with " (playlist)" behind it while a playlist plays.
    /// </summary>
    public class MediaExperience
    {
        readonly MediaTransport transport = new MediaTransport();
        List<string> items = new List<string>();
        int current;
        bool playlist;

        public MediaTransport Transport { get { return transport; } }

        public IDictionary<string, object> MediaMetadata { get; private set; }

        public string CurrentItem { get { return current < items.Count ? items[current] : null; } }

        public void GoToFullScreen() { }

        internal void Play(string media)
        {
            playlist = media.EndsWith(".wpl", StringComparison.OrdinalIgnoreCase) && File.Exists(media);
            items = playlist
                ? Regex.Matches(File.ReadAllText(media), "<media src=\"([^\"]*)\"").Cast<Match>().Select(m => System.Security.SecurityElement.FromString("<a>" + m.Groups[1].Value + "</a>").Text).ToList()
                : new List<string> { media };
            current = 0;
            StartItem();
        }

        /// <summary>Moves to the next item of a playlist; after the last one playback is finished.</summary>
        public void Next()
        {
            if (++current < items.Count) StartItem();
            else transport.PlayState = PlayState.Finished;
        }

        void StartItem()
        {
            MediaMetadata = new Dictionary<string, object> { { "Title", Path.GetFileNameWithoutExtension(CurrentItem) + (playlist ? " (playlist)" : "") } };
            transport.Start();
        }
    }

    public class MediaCenterEnvironment
    {
        readonly MediaExperience experience = new MediaExperience();

        public MediaCenterEnvironment()
        {
            Dialogs = new List<Dialog>();
            Played = new List<string>();
        }

        public List<Dialog> Dialogs { get; private set; }

        public List<string> Played { get; private set; }

        public MediaExperience MediaExperience { get { return experience; } }

        public void Dialog(string text, string caption, object[] buttons, int timeout, bool isModal, string imagePath, DialogClosedCallback callback)
        {
            Dialogs.Add(new Dialog { Text = text, Caption = caption, Buttons = buttons, Callback = callback });
        }

        /// <summary>Answers the oldest open dialog with its button number (0 = first button).</summary>
        public void AnswerDialog(int button)
        {
            var dialog = Dialogs[0];
            Dialogs.RemoveAt(0);
            if (dialog.Callback != null) dialog.Callback((DialogResult)(100 + button));
        }

        public bool PlayMedia(MediaType mediaType, object media, bool addToQueue)
        {
            Played.Add(mediaType + " " + media);
            experience.Play(media.ToString());
            return true;
        }
    }
}

namespace Microsoft.MediaCenter.Hosting
{
    public interface IAddInModule
    {
        void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo);
        void Uninitialize();
    }

    public interface IAddInEntryPoint
    {
        void Launch(AddInHost host);
    }

    public class AddInHost
    {
        readonly MediaCenterEnvironment environment = new MediaCenterEnvironment();

        public MediaCenterEnvironment MediaCenterEnvironment { get { return environment; } }
    }

    public class Page
    {
        public string Source, Markup;
        public IDictionary<string, object> Data;
    }

    /// <summary>
    /// Page navigation with a history: GoToPage finds the resx:// page in the resources of the
    /// named assembly (resx://Assembly/ResourceSet/Name) and keeps it with its data.
    /// </summary>
    public class HistoryOrientedPageSession
    {
        readonly Stack<Page> back = new Stack<Page>();

        public static event Action<HistoryOrientedPageSession> PageChanged;

        public Page CurrentPage { get; private set; }

        public void GoToPage(string source, IDictionary<string, object> uiProperties)
        {
            var page = new Page { Source = source, Markup = Markup(source), Data = uiProperties };
            if (CurrentPage != null) back.Push(CurrentPage);
            CurrentPage = page;
            if (PageChanged != null) PageChanged(this);
        }

        public bool BackPage()
        {
            if (back.Count == 0) return false;
            CurrentPage = back.Pop();
            if (PageChanged != null) PageChanged(this);
            return true;
        }

        static string Markup(string source)
        {
            var value = Resource(source);
            return value as string ?? System.Text.Encoding.UTF8.GetString((byte[])value);
        }

        /// <summary>The resource that a resx://Assembly/ResourceSet/Name address names (a page or
        /// an image); throws when there is none.</summary>
        internal static object Resource(string source)
        {
            var m = Regex.Match(source ?? "", "^resx://([^/]+)/([^/]+)/(.+)$");
            if (!m.Success) throw new ArgumentException("not a resx:// address: " + source);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == m.Groups[1].Value)
                ?? Assembly.Load(m.Groups[1].Value);
            var value = new ResourceManager(m.Groups[2].Value, assembly).GetObject(m.Groups[3].Value);
            if (value == null) throw new InvalidOperationException("no resource " + m.Groups[3].Value + " in " + m.Groups[2].Value);
            return value;
        }
    }
}
