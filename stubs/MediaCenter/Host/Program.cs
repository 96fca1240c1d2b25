// Stand-in for Windows Media Center: a console host that loads the add-in, calls Initialize and
// Launch, prints the current page and its items, and takes typed commands for what a user does
// with the remote. It renders no markup, but each command that stands for an interaction of a page
// acts only where the page's markup offers it (Offers), and then does what that markup does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;

namespace MediaCenterHost
{
    public static class Program
    {
        static HistoryOrientedPageSession session;
        static AddInHost host;

        const string Help = @"commands: N (invoke item N) | focus N | back | filter N | size Small|Medium|Large|Poster
          type TEXT (jump in list) | watched on|off | previews on|off | previews N | play N (file N of the details page)
          answer N (dialog button N) | playing | pause | stop | next | position SECONDS | show | help | quit";

        public static int Main(string[] args)
        {
            // Media Center finds an add-in through its registration; here the assembly is the path
            // given as the first argument, or the DLL beside the host, and the add-in class is the
            // first non-abstract type in it that implements IAddInEntryPoint.
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyVideoViewerMCPlugin.dll");
            var assembly = Assembly.LoadFrom(path);
            var type = assembly.GetTypes().First(t => typeof(IAddInEntryPoint).IsAssignableFrom(t) && !t.IsAbstract);
            var addIn = Activator.CreateInstance(type);
            Launch(addIn);
            Console.WriteLine(Help);
            Show();
            string line;
            while ((line = Prompt()) != null && line.Trim() != "quit")
            {
                try
                {
                    // The page is printed only when a command returns true. Changes the add-in
                    // makes between commands, through events or callbacks, show only at the next
                    // print, not at the moment they happen as in Media Center.
                    if (Run(line.Trim())) Show();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            ((IAddInModule)addIn).Uninitialize();
            return 0;
        }

        /// <summary>Launches the add-in in a new host, as Media Center does.</summary>
        public static AddInHost Launch(object addIn)
        {
            HistoryOrientedPageSession.PageChanged -= PageChanged;
            HistoryOrientedPageSession.PageChanged += PageChanged;
            // Each launch gets a fresh host. Initialize is given two empty dictionaries, where
            // Media Center passes the application and entry-point information from the add-in's
            // registration.
            host = new AddInHost();
            ((IAddInModule)addIn).Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
            ((IAddInEntryPoint)addIn).Launch(host);
            return host;
        }

        /// <summary>Keeps the session, and gives a page that has none the Index that its markup's
        /// Default rule gives it.</summary>
        static void PageChanged(HistoryOrientedPageSession s)
        {
            session = s;
            if (Model.GetType().GetProperty("Index") != null && Property(Model, "Index") == null && Offers(null, "Target=\"[{0}.Index]\""))
                SetProperty(Model, "Index", new IntRangedValue());
        }

        static string Prompt()
        {
            Console.Write("> ");
            return Console.ReadLine();
        }

        static IDictionary<string, object> Data { get { return session.CurrentPage.Data; } }

        static object Model { get { return Data.Values.Last(); } }

        /// <summary>The name that the page's markup gives its model.</summary>
        static string ModelName { get { return Data.Keys.Last(); } }

        /// <summary>
        /// Whether the current page's markup offers an interaction: for each attribute given, as
        /// Name="value" with {0} for the model's name, an element that has it and that no Visible
        /// binding of its own or of a parent hides. Says so when it is not offered (what == null:
        /// silently).
        /// </summary>
        static bool Offers(string what, params string[] attributes)
        {
            var markup = XDocument.Parse(session.CurrentPage.Markup);
            foreach (var attribute in attributes)
            {
                var pair = string.Format(attribute, ModelName).Split(new[] { '=' }, 2);
                var element = markup.Descendants().FirstOrDefault(e => (string)e.Attribute(pair[0]) == pair[1].Trim('"'));
                // Visible is evaluated only as a binding into the page's data, through Resolve. A
                // literal such as Visible="true" finds no data entry, so it counts as hiding the
                // element, unlike markup in Media Center, where it shows. Rules that change
                // visibility while the page runs are not evaluated.
                if (element == null || element.AncestorsAndSelf().Any(e => e.Attribute("Visible") != null && !Equals(Resolve(e.Attribute("Visible").Value), true)))
                {
                    if (what != null) Console.WriteLine("this page does not offer " + what);
                    return false;
                }
            }
            return true;
        }

        /// <summary>The value of a binding such as [Movie.ShowWatched] from the page's data.</summary>
        static object Resolve(string binding)
        {
            var names = binding.Trim('[', ']').Split('.');
            object value;
            Data.TryGetValue(names[0], out value);
            foreach (var name in names.Skip(1))
                value = value == null ? null : Property(value, name);
            return value;
        }

        static object Property(object o, string name)
        {
            var p = o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return p == null ? null : p.GetValue(o, null);
        }

        static void SetProperty(object o, string name, object value)
        {
            o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value, null);
        }

        static VirtualList Content { get { return (VirtualList)Property(Model, "Content"); } }

        /// <summary>Runs one command; true when the page is to be shown again.</summary>
        public static bool Run(string line)
        {
            var words = line.Split(new[] { ' ' }, 2);
            string verb = words[0], rest = words.Length > 1 ? words[1] : "";
            int n;
            var env = host.MediaCenterEnvironment;
            var transport = env.MediaExperience.Transport;
            if (int.TryParse(verb, out n))
            {
                if (Content == null) { Console.WriteLine("this page has no list of items"); return false; }
                ((Command)Content.GetItemForDisplay(n)).Invoke();
                return true;
            }
            switch (verb)
            {
                case "": case "show": return true;
                case "help": Console.WriteLine(Help); return false;
                case "back": if (!session.BackPage()) Console.WriteLine("no page to go back to"); return true;
                case "focus": return Focus(int.Parse(rest));
                case "filter":
                    if (!Offers("a filter choice", "Filters=\"[{0}.Filters]\"", "Target=\"[Filters.Chosen]\"")) return false;
                    var filters = (Choice)Property(Model, "Filters");
                    filters.Chosen = filters.Options[int.Parse(rest)];
                    return true;
                case "size":
                    if (!Offers("the item size " + rest, "Page=\"[{0}]\"", "Size=\"" + rest + "\"", "Target=\"[Page.ChangeItemSize]\"")) return false;
                    Model.GetType().GetMethod("ChangeItemSize").Invoke(Model, new object[] { rest });
                    return true;
                case "type":
                    // The typing handler fills JILtext; the rules copy it to JILDisplayValue, scroll
                    // by JILindex, and submit the text when the typing stops.
                    if (!Offers("jump in list", "Source=\"[{0}.JILtext]\"", "Target=\"[{0}.JILDisplayValue]\"", "Source=\"[{0}.JILindex]\"", "Target=\"[{0}.JILtext.Submit]\"")) return false;
                    var text = (EditableText)Property(Model, "JILtext");
                    text.Value = rest;
                    SetProperty(Model, "JILDisplayValue", text.Value);
                    int offset = (int)Property(Model, "JILindex");
                    if (offset != 0) Focus(((IntRangedValue)Property(Model, "Index")).Value + offset);
                    SetProperty(Model, "JILindex", 0);
                    text.Submit();
                    return true;
                case "watched":
                    if (!Offers("the watched box", "Model=\"[Movie.CheckBoxItem]\"", "Target=\"[Model.Value]\"")) return false;
                    ((BooleanChoice)Property(Data["Movie"], "CheckBoxItem")).Value = rest == "on";
                    return true;
                case "previews":
                    if (rest == "on" || rest == "off")
                    {
                        if (!Offers("the previews box", "Model=\"[Movie.WatchTrailersCheckBoxItem]\"", "Target=\"[Model.Value]\"")) return false;
                        ((BooleanChoice)Property(Data["Movie"], "WatchTrailersCheckBoxItem")).Value = rest == "on";
                    }
                    else
                    {
                        if (!Offers("a number of previews", "Choice=\"[Movie.SpinnerItems]\"", "Target=\"[Choice.Chosen]\"")) return false;
                        var spinner = (Choice)Property(Data["Movie"], "SpinnerItems");
                        spinner.Chosen = spinner.Options.Cast<object>().First(o => o.ToString() == rest);
                    }
                    return true;
                case "play":
                    if (!Offers("files to play", "File=\"[RepeatedItem!a:MediaFile]\"", "Target=\"[Application.PlayMedia]\"")) return false;
                    Play(int.Parse(rest));
                    return true;
                // Dialogs close only through this command, oldest first. The timeout that the
                // add-in passes to Dialog is dropped by this environment, so no dialog closes on
                // its own as it would in Media Center.
                case "answer": env.AnswerDialog(int.Parse(rest)); return true;
                case "playing": transport.PlayState = PlayState.Playing; return true;
                case "pause": transport.PlayState = PlayState.Paused; return true;
                case "stop": transport.PlayState = PlayState.Stopped; return true;
                case "next": env.MediaExperience.Next(); return true;
                case "position": transport.Position = TimeSpan.FromSeconds(double.Parse(rest)); return true;
                default: Console.WriteLine("unknown command; " + Help); return false;
            }
        }

        /// <summary>Moves the focus to item n: the item's markup writes its index to the page's
        /// Index and, for a gallery item, calls its SetThumbnailFocus.</summary>
        static bool Focus(int n)
        {
            if (!Offers("focus", "FocusIndex=\"[{0}.Index]\"", "Target=\"[FocusIndex.Value]\"")) return false;
            var item = Content.GetItemForDisplay(n);
            var setFocus = item.GetType().GetMethod("SetThumbnailFocus");
            if (setFocus != null && !Offers("focus", "Target=\"[Item.SetThumbnailFocus]\"")) return false;
            ((IntRangedValue)Property(Model, "Index")).Value = n;
            if (setFocus != null) setFocus.Invoke(item, null);
            return true;
        }

        /// <summary>Plays file n of a details page through the PlayMedia whose parameters the
        /// markup's Invoke names: the file, then the page's movie or trailer.</summary>
        static void Play(int n)
        {
            var invoke = XDocument.Parse(session.CurrentPage.Markup).Descendants().First(e => (string)e.Attribute("Target") == "[Application.PlayMedia]");
            var parameters = invoke.Attributes().Where(a => a.Name != "Target").Select(a => a.Name.LocalName).ToList();
            var application = Data["Application"];
            var playMedia = application.GetType().GetMethods().First(m => m.Name == "PlayMedia" && m.GetParameters().Select(p => p.Name).SequenceEqual(parameters));
            var file = ((IList)Property(Data["Movie"], "Files"))[n];
            playMedia.Invoke(application, new[] { file, Data["Movie"] }.Take(parameters.Count).ToArray());
        }

        static void Show()
        {
            var page = session.CurrentPage;
            Console.WriteLine();
            Console.WriteLine("== page {0} ==", page.Source.Substring(page.Source.LastIndexOf('/') + 1));
            var description = Property(Model, "Description");
            if (description != null) Console.WriteLine(description);
            var filters = Property(Model, "Filters") as Choice;
            if (filters != null)
                Console.WriteLine("filters: " + string.Join(" | ", filters.Options.Cast<ModelItem>().Select((f, i) => (f == filters.Chosen ? "*" : "") + i + " " + f.Description)));
            var size = Property(Model, "ItemSize");
            if (size != null && Equals(Property(Model, "ShowChangeItemSize"), true)) Console.WriteLine("item size: " + size);
            if (Data.ContainsKey("Movie")) ShowDetails(Data["Movie"]);
            else
            {
                var content = Content;
                var index = Property(Model, "Index") as IntRangedValue;
                int focus = index == null ? -1 : index.Value;
                for (int i = 0; i < content.Count; i++)
                {
                    var item = (ModelItem)content.GetItemForDisplay(i);
                    var heading = Property(item, "ShowHeading") as bool? == true ? "[" + Property(item, "Metadata") + "] " : "";
                    var image = Property(item, "Image");
                    Console.WriteLine("{0}{1,3} {2}{3}{4}", i == focus ? ">" : " ", i, heading, item.Description, image != null ? "  <" + image + ">" : "");
                }
                foreach (var current in new[] { "CurrentMovie", "CurrentTrailer", "CurrentSeries", "CurrentSeason", "CurrentEpisode", "CurrentActor" })
                {
                    var value = Property(Model, current);
                    if (value != null) Console.WriteLine("focused: " + (Property(value, "Title") ?? Property(value, "Name") ?? Property(value, "ActorDescription") ?? Property(Property(value, "Episode") ?? Property(value, "Series") ?? value, "EpisodeNameAndNumber") ?? Property(Property(value, "Series") ?? value, "SeriesName")));
                }
            }
            var env = host.MediaCenterEnvironment;
            foreach (var dialog in env.Dialogs)
                Console.WriteLine("dialog: {0} {1} [{2}]", dialog.Caption, dialog.Text, string.Join(" | ", dialog.Buttons.Select((b, i) => i + " " + b)));
            var experience = env.MediaExperience;
            if (experience.CurrentItem != null)
                Console.WriteLine("playing: {0} ({1}, {2:hh\\:mm\\:ss}) title \"{3}\"", experience.CurrentItem, experience.Transport.PlayState, experience.Transport.Position, experience.MediaMetadata["Title"]);
        }

        static void ShowDetails(object movie)
        {
            foreach (var name in new[] { "Title", "Rating", "Runtime", "Genre", "GenreString", "Studio", "Director" })
            {
                var value = Property(movie, name);
                if (value != null && value.ToString() != "") Console.WriteLine("{0}: {1}", name, value);
            }
            foreach (var name in new[] { "CheckBoxItem", "WatchTrailersCheckBoxItem" })
            {
                var box = Property(movie, name) as BooleanChoice;
                if (box != null) Console.WriteLine("[{0}] {1}", box.Value ? "x" : " ", box.Description);
            }
            var spinner = Property(movie, "SpinnerItems") as Choice;
            if (spinner != null) Console.WriteLine("previews to play: " + spinner.Chosen);
            var files = (IList)Property(movie, "Files");
            for (int i = 0; i < files.Count; i++)
                Console.WriteLine("{0,4} {1}  ({2})", i, Property(files[i], "FileName"), Property(files[i], "Path"));
        }
    }
}
