// Stand-in for Windows Media Center: a console host that loads the add-in, calls Initialize and
// Launch, prints the current page and its items, and takes typed commands for what a user does
// with the remote. It also does what the pages' markup does at run time: it gives a page its
// Index, tells an item when it has the focus, and changes a gallery's item size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyVideoViewerMCPlugin.dll");
            var assembly = Assembly.LoadFrom(path);
            var type = assembly.GetTypes().First(t => typeof(IAddInEntryPoint).IsAssignableFrom(t) && !t.IsAbstract);
            var addIn = Activator.CreateInstance(type);
            HistoryOrientedPageSession.PageChanged += s => session = s;
            host = new AddInHost();
            ((IAddInModule)addIn).Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
            ((IAddInEntryPoint)addIn).Launch(host);
            Console.WriteLine(Help);
            Show();
            string line;
            while ((line = Prompt()) != null && line.Trim() != "quit")
            {
                try
                {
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

        static string Prompt()
        {
            Console.Write("> ");
            return Console.ReadLine();
        }

        static IDictionary<string, object> Data { get { return session.CurrentPage.Data; } }

        static object Model { get { return Data.Values.Last(); } }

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

        static bool Run(string line)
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
                case "focus": Focus(int.Parse(rest)); return true;
                case "filter":
                    var filters = (Choice)Property(Model, "Filters");
                    filters.Chosen = filters.Options[int.Parse(rest)];
                    return true;
                case "size": Model.GetType().GetMethod("ChangeItemSize").Invoke(Model, new object[] { rest }); return true;
                case "type":
                    SetProperty(Model, "JILDisplayValue", rest);
                    int offset = (int)Property(Model, "JILindex");
                    Focus(((IntRangedValue)Property(Model, "Index")).Value + offset);
                    SetProperty(Model, "JILindex", 0);
                    return true;
                case "watched": ((BooleanChoice)Property(Data["Movie"], "CheckBoxItem")).Value = rest == "on"; return true;
                case "previews":
                    if (rest == "on" || rest == "off") ((BooleanChoice)Property(Data["Movie"], "WatchTrailersCheckBoxItem")).Value = rest == "on";
                    else { var spinner = (Choice)Property(Data["Movie"], "SpinnerItems"); spinner.Chosen = spinner.Options.Cast<object>().First(o => o.ToString() == rest); }
                    return true;
                case "play":
                    var movie = Data["Movie"];
                    var file = ((IList)Property(movie, "Files"))[int.Parse(rest)];
                    Data["Application"].GetType().GetMethod("PlayMedia", new[] { file.GetType(), movie.GetType() }).Invoke(Data["Application"], new[] { file, movie });
                    return true;
                case "answer": env.AnswerDialog(int.Parse(rest)); return true;
                case "playing": transport.PlayState = PlayState.Playing; return true;
                case "pause": transport.PlayState = PlayState.Paused; return true;
                case "stop": transport.PlayState = PlayState.Stopped; return true;
                case "next": env.MediaExperience.Next(); return true;
                case "position": transport.Position = TimeSpan.FromSeconds(double.Parse(rest)); return true;
                default: Console.WriteLine("unknown command; " + Help); return false;
            }
        }

        /// <summary>Moves the focus to item n, as the gallery markup does when an item is focused.</summary>
        static void Focus(int n)
        {
            ((IntRangedValue)Property(Model, "Index")).Value = n;
            var item = Content.GetItemForDisplay(n);
            var setFocus = item.GetType().GetMethod("SetThumbnailFocus");
            if (setFocus != null) setFocus.Invoke(item, null);
        }

        static void Show()
        {
            var page = session.CurrentPage;
            Console.WriteLine();
            Console.WriteLine("== page {0} ==", page.Source.Substring(page.Source.LastIndexOf('/') + 1));
            if (Property(Model, "Index") == null && Model.GetType().GetProperty("Index") != null)
                SetProperty(Model, "Index", new IntRangedValue());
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
                int focus = ((IntRangedValue)Property(Model, "Index")).Value;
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
