/*
 * Top menu page whose content list holds three commands: Movies, Trailers and TV Shows. The three
 * submenu pages are built once in the constructor and reused. Invoking a command switches on its
 * description to hand the matching page to Application.Current. JumpTo matches typed text as a
 * prefix of the descriptions and drops one trailing character at a time until something matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.MediaCenter.UI;
using IntRange = Microsoft.MediaCenter.UI.IntRangedValue;

namespace MyVideoViewerMCPlugin
{
    public class MainMenu : ContentPage
    {
        MovieMenu movieMenu;
        TrailerMenu trailerMenu;
        TVMenu tVMenu;

        public MainMenu()
        {
            base.Content = new VirtualList(this, null);
            AddCommand("Movies", null);
            AddCommand("Trailers", null);
            AddCommand("TV Shows", null);

            movieMenu = new MovieMenu(null);
            trailerMenu = new TrailerMenu(null);
            tVMenu = new TVMenu(null);
        }

        private void command_Invoked(object sender, EventArgs e)
        {
            MenuCommand c = sender as MenuCommand;
            // The case labels must match the texts passed to AddCommand exactly; any other
            // description does nothing.
            switch (c.Description)
            {
                case "Movies":
                    Application.Current.GoToMovieMenu(movieMenu);
                    break;
                case "Trailers":
                    Application.Current.GoToTrailerMenu(trailerMenu);
                    break;
                case "TV Shows":
                    Application.Current.GoToTVMenu(tVMenu);
                    break;
            }
        }

        private void AddCommand(String desc, Object data)
        {
            MenuCommand c = new MenuCommand();
            c.Description = desc;
            c.Owner = (IModelItemOwner)this;
            c.Data = data;
            c.Invoked += new EventHandler(command_Invoked);
            // The order of the AddCommand calls fixes the positions that JumpTo returns.
            Content.Add(c);
        }

        public override int JumpTo(string displayValue)
        {
            // Matching ignores case, and null input throws here.
            displayValue = displayValue.ToLower();
            
            IEnumerable<MenuCommand> commands = Content.Cast<MenuCommand>();
            List<string> descriptions = (from a in commands select a.Description).ToList();
            int index = -1;
            // Example: for "tz" nothing matches, so the text shrinks to "t"; "Trailers" at
            // position 1 is found before "TV Shows" at 2, giving 1. If even one character fails,
            // the loop ends with -1.
            do
            {
                for (int i = 0; i < descriptions.Count; i++)
                {
                    if (descriptions[i].ToLower().StartsWith(displayValue))
                    {
                        index = i;
                        break;
                    }
                }
                if (displayValue.Length > 0)
                    displayValue = displayValue.Substring(0, displayValue.Length -1);

            } while (index < 0 && displayValue.Length>0);

            if (index >= 0) return index;
            return -1;
        }
    }
} // MyVideoViewerMCPlugin
