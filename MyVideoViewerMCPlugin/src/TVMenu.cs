/*
 * Builds a two-level TV series menu page. With no option it lists six categories; with an option
 * it lists that category's values, each labelled with how many series it covers. Every entry is a
 * MenuCommand wired to one handler, which either opens a gallery of matching series sorted by
 * SortName or opens a new menu for the chosen category. The option stored by the constructor
 * decides how the handler reads each command's Data, so the constructor and the handler must stay
 * in step.
 */
using System;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Linq;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class TVMenu : ContentPage
    {
        /// <summary>
        /// Null on the top-level menu; otherwise the category number 1 to 5 that tells
        /// command_Invoked what type each command's Data holds.
        /// </summary>
        int? chosenOption;
        VideoViewer ctx;

        /// <summary>
        /// Leaves ctx and Content unset, so this page has no entries.
        /// </summary>
        public TVMenu()
        {

        }

        /// <summary>
        /// A null option builds the top-level category list; a value builds the list of that
        /// category's values.
        /// </summary>
        public TVMenu(int? menuOption)
        {
            ctx = MyVideoViewerBusiness.VideoViewerContext;
            this.Content = new VirtualList(this, null);
            if (!menuOption.HasValue)
            {
                // These numbers become Data and come back as the chosen option: 0 opens every
                // series at once, and 1 to 5 open a submenu.
                AddCommand("All Titles", 0);
                AddCommand("Genres", 1);
                AddCommand("Ratings", 2);
                AddCommand("TV Ratings", 3);
                AddCommand("Network", 4);
                AddCommand("Day Airs", 5);
            }
            else
            {
                this.chosenOption = menuOption;
                switch (menuOption)
                {
                    case 1:
                        // Only genres linked to at least one series are listed, with labels such
                        // as "Drama (3)".
                        List<Genre> gs = ctx.Genres.Where(g => g.Series_Genres.Count() > 0).OrderBy(g => g.GenreDesc).ToList();
                        foreach (Genre g in gs)
                            AddCommand(String.Format("{0} ({1})", g.GenreDesc, g.Series_Genres.Count()), g);
                        break;
                    case 2:
                        // Distinct non-null ratings, highest first; two series rated 8.5 give the
                        // label "8.5 (2)".
                        List<decimal?> rs = ctx.Series.Where(s => s.Rating.HasValue).Select(s => s.Rating).Distinct().OrderByDescending(r => r).ToList();
                        foreach (decimal? r in rs)
                        {
                            int seriesCount = ctx.Series.Where(s => s.Rating == r).Count();
                            AddCommand(String.Format("{0} ({1})", r, seriesCount), r);
                        }
                        break;
                    case 3:
                        List<TVContentRating> ts = ctx.TVContentRatings.Where(t => t.Series.Count() > 0).OrderBy(t => t.Description).ToList();
                        foreach (TVContentRating t in ts)
                            AddCommand(String.Format("{0} ({1})", t.Description, t.Series.Count()), t);
                        break;
                    case 4:
                        List<Network> ns = ctx.Networks.Where(n => n.Series.Count() > 0).OrderBy(n => n.Name).ToList();
                        foreach (Network n in ns)
                            AddCommand(String.Format("{0} ({1})", n.Name, n.Series.Count), n);
                        break;
                    case 5:
                        // Groups by the AirsDayOfWeek string, then walks DayOfWeek 0 (Sunday) to 6
                        // and matches the key against the enum name, so a series whose day string
                        // differs from those names gets no entry. GroupBy keys are unique, so
                        // SingleOrDefault finds at most one group. Data is the already sorted
                        // list, which the handler passes straight to the gallery.
                        var dayGroups = ctx.Series.GroupBy(s => s.AirsDayOfWeek);
                        for (int i = 0; i < 7; i++)
                        {
                            DayOfWeek d = (DayOfWeek)i;
                            var dayGroup = dayGroups.SingleOrDefault(da => da.Key == d.ToString());
                            if (dayGroup != null)
                                AddCommand(String.Format("{0} ({1})", dayGroup.Key, dayGroup.Count()), dayGroup.OrderBy(s => s.SortName).ToList());
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// In a submenu, Data holds the item the constructor added for that option and is turned
        /// into a series list; on the top menu, Data is the category number.
        /// </summary>
        void command_Invoked(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            if (this.chosenOption.HasValue)
            {
                List<Series> titles = new List<Series>();
                switch (this.chosenOption.Value)
                {
                    case 1:
                        Genre g = command.Data as Genre;
                        // A genre or TV rating command whose Data is not of the expected type
                        // returns without navigating.
                        if (g == null) return;
                        titles = g.Series_Genres.Select(sg => sg.Series).OrderBy(s => s.SortName).ToList();
                        break;
                    case 2:
                        decimal? ratingValue = (decimal?)command.Data;
                        titles = ctx.Series.Where(s => s.Rating == ratingValue).OrderBy(s => s.SortName).ToList();
                        break;
                    case 3:
                        TVContentRating t = command.Data as TVContentRating;
                        if (t == null) return;
                        titles = t.Series.OrderBy(s => s.SortName).ToList();
                        break;
                    case 4:
                        Network n = command.Data as Network;
                        titles = n.Series.OrderBy(s => s.SortName).ToList();
                        break;
                    case 5:
                        titles = command.Data as List<Series>;
                        break;
                    // Any other option opens a gallery with an empty list.
                    default:
                        break;
                }
                Application.Current.GoToGalleryPage(new SeriesGallery(titles));
            }
            else
            {
                int? chosenType = (int?)command.Data;
                switch (chosenType)
                {
                    case 0:
                        Application.Current.GoToGalleryPage(new SeriesGallery(ctx.Series.OrderBy(s => s.SortName).ToList()));
                        break;
                    default:
                        // Every non-zero category opens a fresh TVMenu built for that option.
                        Application.Current.GoToTVMenu(new TVMenu(chosenType));
                        break;
                }
            }
        }

        void AddCommand(String desc, object data)
        {
            MenuCommand c = new MenuCommand { Description = desc, Owner = this, Data = data };

            c.Invoked += new EventHandler(command_Invoked);

            this.Content.Add(c);
        }

        /// <summary>
        /// Returns the index of the first entry whose description starts with the typed text,
        /// ignoring case. If none matches, it drops the last character and tries again: "drx"
        /// fails, then "dr" matches "Drama (3)". Empty input matches the first entry, if there is
        /// one.
        /// </summary>
        public override int JumpTo(string displayValue)
        {
            displayValue = displayValue.ToLower();
            
            List<string> contentList = Content.Cast<MenuCommand>().Select(c => c.Description).ToList();
            int foundIndex = -1;
            do
            {
                for (int i = 0; i < contentList.Count; i++)
                {
                    if (contentList[i].ToLower().StartsWith(displayValue))
                    {
                        foundIndex = i;
                        break;
                    }
                }
                // Shortening the text ends the loop once nothing is left to match.
                if (displayValue.Length > 0)
                    displayValue = displayValue.Substring(0, displayValue.Length - 1);
            } while (foundIndex < 0 && displayValue.Length > 0);

            // foundIndex is still -1 when nothing matched, so both branches return it unchanged.
            return foundIndex >= 0 ? foundIndex : -1;
        }
    }
}
