/*
 * Builds a Media Center menu page of movie categories from the business tier and turns each
 * selection into either a deeper menu or a movie gallery. The menuOption constructor fills the
 * list through AddCommand, which wires every entry to command_Invoked. chosenOption is set only
 * for submenus, and it tells that handler which level it is on. At the root, Data 0 lists all
 * movies and any other value opens a MovieMenu for that value; in a submenu, chosenOption and the
 * entry's Data together select the movies.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using MyVideoViewerLibrary;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class MovieMenu : ContentPage
    {
        // Get access to business tier functionality
        private MyVideoViewerLibrary.IMoviesBusiness movieBL;
        /// <summary>
        /// Null marks the root menu. A submenu keeps the option it was opened with, and
        /// command_Invoked passes that option back to GetMoviesFromCommand.
        /// </summary>
        internal int? chosenOption = null;
        #region ctors

        /// <summary>
        /// Sets neither movieBL nor Content; only the menuOption constructor assigns them.
        /// </summary>
        public MovieMenu()
        {
        }

        public MovieMenu(int? menuOption)
        {
            movieBL = MyVideoViewerLibrary.MoviesBusiness.MoviesBL;
            // build root menu
            this.Content = new VirtualList(this, null);


            if (menuOption == null)
            {
                foreach (CommandItem item in movieBL.GetCommandItems())
                {
                    AddCommand(item.Description, item.Data);
                }
            }
            else
            {
                chosenOption = menuOption;
                foreach (CommandItem item in movieBL.GetCommandItems((int)menuOption))
                {
                    AddCommand(item.Description, item.Data);
                }
            }
        }
        #endregion

        private void command_Invoked(object sender, EventArgs e)
        {
            MenuCommand c = sender as MenuCommand;
            List<MyMovie> movies = new List<MyMovie>();
            // if level of submenu, populate the Movie Gallery
            if (chosenOption != null)
            {
                List<Movie> movieList = movieBL.GetMoviesFromCommand((int)chosenOption, c.Data);
                foreach (Movie movie in movieList)
                {
                    movies.Add(new MyMovie(movie));
                }
                Application.Current.GoToGalleryPage(new MovieGallery(movies));
            }
            else
            {
                // Root entries must carry a boxed int or null as Data, or this cast throws.
                int? id = (int?)c.Data;
                if (id == 0)
                {
                    List<Movie> movieList = movieBL.GetMoviesFromCommand((int)id, null);
                    foreach (Movie movie in movieList)
                    {
                        movies.Add(new MyMovie(movie));
                    }
                    Application.Current.GoToGalleryPage(new MovieGallery(movies));
                }
                else
                    Application.Current.GoToMovieMenu(new MovieMenu(id));
            }
        }

        /// <summary>
        /// Each entry is owned by this page and invokes command_Invoked, which reads Data back as
        /// the category or submenu id.
        /// </summary>
        internal void AddCommand(string desc, object data)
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
        /// Returns the index of the first entry whose description starts with the typed text,
        /// ignoring case, and drops the last typed character until some entry matches. Example:
        /// with entries Action and Comedy, input "cx" finds nothing, then "c" matches Comedy,
        /// giving 1. Input "x" gives -1 because the empty remainder is never tried. Empty input
        /// matches the first entry.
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
