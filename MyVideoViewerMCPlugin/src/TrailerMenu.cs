/*
 * Builds the trailer browsing menus from the shared VideoViewer data context and turns selections
 * into a deeper menu, a trailer gallery or playback of one random trailer. At the root, five fixed
 * entries carry Data 0 to 4: 0 lists all trailers, 1 to 3 open a TrailerMenu for genres, ratings
 * or studios, and 4 plays a random trailer. A submenu lists category values with their trailer
 * counts and stores its option in chosenOption, so command_Invoked can filter trailers by the
 * picked value's id. AddCommand wires every entry to command_Invoked, and JumpTo maps typed text
 * to a list index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyVideoViewerLibrary;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class TrailerMenu : ContentPage
    {
        /// <summary>
        /// Null at the root; otherwise it holds the category option passed to the constructor,
        /// which decides the id column command_Invoked filters on.
        /// </summary>
        private int? chosenOption = null;
        private VideoViewer ctx;

        /// <summary>
        /// Leaves the list empty; only the menuOption constructor adds entries.
        /// </summary>
        public TrailerMenu()
        {
            ctx = MyVideoViewerBusiness.VideoViewerContext;
            // build root menu
            this.Content = new VirtualList(this, null);
        }

        // ctor for menu selection
        public TrailerMenu(int? menuOption)
        {
            ctx = MyVideoViewerBusiness.VideoViewerContext;
            // build root menu
            this.Content = new VirtualList(this, null);

            // A value other than 1, 2 or 3 matches no case and leaves the menu empty.
            if (menuOption != null)
            {
                chosenOption = menuOption;
                int trailerItems = 0;
                // build root menu

                switch (menuOption)
                {
                    case 1:
                        // These are link rows between trailers and genres. Each genre is listed
                        // once through Distinct, and its count is the number of link rows with its
                        // GenreId, so three trailers tagged Comedy give the label "Comedy (3)".
                        IOrderedQueryable<MovieTrailer_Genre> genreLinks = from g in ctx.MovieTrailer_Genres
                                                                        orderby g.Genre.GenreDesc select g;
                        foreach (Genre genre in (from g in genreLinks select g.Genre).Distinct().OrderBy(g => g.GenreDesc))
                        {
                            // Count on the queryable runs a separate query for each listed genre.
                            trailerItems = genreLinks.Count(g => g.GenreId == genre.GenreId);
                            AddCommand(string.Format("{0} ({1})", genre.GenreDesc, trailerItems), genre.GenreId);
                        }
                        break;
                    case 2:
                        IOrderedQueryable<Rating> ratings = from r in ctx.Ratings
                                                            orderby r.RatingDesc select r;
                        foreach (Rating rating in ratings)
                        {
                            // The label shows the rating and how many trailers reference it. Data
                            // holds RatingId, which is later matched against
                            // MovieTrailers.RatingId.
                            AddCommand(
                                string.Format("{0} ({1})", rating.RatingDesc, 
                                    rating.MovieTrailers.Count()), rating.RatingId);
                        }
                        break;
                    case 3:
                        IOrderedQueryable<Studio> studios = from s in ctx.Studios
                                                            orderby s.Name select s;
                        foreach (Studio studio in studios)
                        {
                            // Same pattern for studios; Data holds StudioId, which is matched
                            // against MovieTrailers.StudioId when the entry is chosen.
                            AddCommand(
                                string.Format("{0} ({1})", studio.Name, 
                                studio.MovieTrailers.Count()), studio.StudioId);
                        }

                        break;
                }

            }
            else
            {
                // These Data values are what command_Invoked tests, and 1 to 3 also become the
                // menuOption of the submenu they open.
                AddCommand("All Titles", 0);
                AddCommand("Genres", 1);
                AddCommand("MPAA Ratings", 2);
                AddCommand("Studios", 3);
                AddCommand("Play Random", 4);
            }

        }

        private void command_Invoked(object sender, EventArgs e)
        {
            MenuCommand c = sender as MenuCommand;
            // The random branch below needs chosenOption to be null, so a submenu entry whose id
            // happens to be 4 still opens a filtered gallery.
            int? id = (int?)c.Data;

            // Play random trailer
            if (chosenOption == null && id == 4)
            {
                // fetch the trailers
                List<MovieTrailer> trailers = ctx.MovieTrailers.ToList();
                // With no trailers there is nothing to play.
                if (trailers.Count == 0) return;
                Random rnd = new Random();
                // Next excludes its upper bound, so loc falls between 0 and Count - 1; with three
                // trailers it is 0, 1 or 2.
                int loc = rnd.Next(0, trailers.Count);
                Trailer trailer = new Trailer(trailers[loc], null, null);
                // Files is read only after GetFiles has run on the new Trailer.
                trailer.GetFiles();
                // A second draw picks one of the chosen trailer's files, so a trailer with several
                // files plays one of them at random; a trailer without files plays nothing.
                loc = rnd.Next(0, trailer.Files.Count);
                if (trailer.Files.Count > 0)
                    Application.Current.PlayMedia(trailer.Files[loc], trailer);
            }
            else
            {
                if (chosenOption != null)
                {
                    // If chosenOption matches none of the cases below, this list stays empty and
                    // an empty gallery opens.
                    List<Trailer> trailers = new List<Trailer>();
                    // The rows are read first and the Trailer objects built in memory: under Mono,
                    // LINQ to SQL hands a constructor taking an entity and its sets the wrong arguments.
                    switch ((int)chosenOption)
                    {
                        case 1:
                            // Filters the genre link rows by GenreId and builds each Trailer from
                            // the linked MovieTrailer, ordered by that trailer's SortTitle.
                            trailers = (from m in ctx.MovieTrailer_Genres.AsEnumerable()
                                        where m.GenreId == id
                                        orderby m.MovieTrailer.SortTitle
                                        select new Trailer(m.MovieTrailer, 
                                        m.MovieTrailer.MovieTrailer_Genres,
                                        m.MovieTrailer.MovieTrailer_Persons)).ToList();
                            break;
                        case 2:
                            // Ratings and studios filter the trailers directly by RatingId or
                            // StudioId, ordered by SortTitle.
                            trailers = (from m in ctx.MovieTrailers.AsEnumerable()
                                        where m.RatingId == id
                                        orderby m.SortTitle
                                        select new Trailer(m,
                                        m.MovieTrailer_Genres,
                                        m.MovieTrailer_Persons)).ToList();
                            break;
                        case 3:
                            trailers = (from m in ctx.MovieTrailers.AsEnumerable()
                                        where m.StudioId == id
                                        orderby m.SortTitle
                                        select new Trailer(m,
                                        m.MovieTrailer_Genres,
                                        m.MovieTrailer_Persons)).ToList();
                            break;
                    }
                    Application.Current.GoToGalleryPage(new TrailerGallery(trailers));
                }
                else
                {
                    if (id == 0)
                    {
                        // Id 0 lists every trailer ordered by SortTitle, loaded into memory as in
                        // the filtered cases.
                        var query = from m in ctx.MovieTrailers.AsEnumerable()
                                    orderby m.SortTitle
                                    select new Trailer(m, m.MovieTrailer_Genres, m.MovieTrailer_Persons);
                        Application.Current.GoToGalleryPage(new TrailerGallery(query.ToList()));
                    }
                    else
                    {
                        // Only ids 1 to 3 reach here from the root entries, and each opens the
                        // matching category submenu.
                        Application.Current.GoToTrailerMenu(new TrailerMenu(id));
                    }
                }
            }
        }

        private void AddCommand(string desc, object data)
        {
            // Instantiate a command item and add to our content
            MenuCommand mc = new MenuCommand();
            mc.Description = desc;
            mc.Owner = this;
            mc.Data = data;
            mc.Invoked += new EventHandler(command_Invoked);
            this.Content.Add(mc);
        }

        /// <summary>
        /// Returns the first entry whose description starts with the lowercased input, shortening
        /// the input by one character until something matches. It returns -1 if nothing matches
        /// before one character is left, and 0 for empty input when entries exist.
        /// </summary>
        public override int JumpTo(string displayValue)
        {
            displayValue = displayValue.ToLower();
            //convert the commands into a List<string>
            List<string> displayNames = Content.Cast<MenuCommand>().Select(c => c.Description).ToList();

            int index = -1;

            do
            {
                //find the corresponding item
                for (int i = 0; i < displayNames.Count; i++)
                {
                    if (displayNames[i].ToLower().StartsWith(displayValue))
                    {
                        index = i;
                        break;
                    }
                }
                if (displayValue.Length > 0)
                    displayValue = displayValue.Substring(0, displayValue.Length - 1);
            } while (index < 0 && displayValue.Length > 0);

            if (index >= 0)
                return index;
            else
                return -1;
        }
    }
}
