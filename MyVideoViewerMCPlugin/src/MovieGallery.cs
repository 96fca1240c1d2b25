/*
 * Shows a list of movies as a Media Center gallery page whose items are rebuilt whenever the
 * chosen filter changes. The constructor restores the saved item size, installs a VirtualList
 * whose slow-data callback loads each item's folder image only when requested, and builds the
 * filter choices from the business layer. FilterContent clears the content and adds one
 * ThumbnailCommand per movie, sorted and often grouped, with the first item of each group marked
 * as a heading. Focusing an item sets CurrentMovie, invoking it opens the details page, and JumpTo
 * finds a position in the current content by sort title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class MovieGallery : GalleryPage
    {
        IMoviesBusiness movieBl;
        MyMovie currentMovie;
        /// <summary>
        /// Raises "CurrentMovie" only when the new value differs by !=, so refocusing the same item
        /// sends no notification.
        /// </summary>
        public MyMovie CurrentMovie
        {
            get
            {
                return currentMovie;
            }
            set
            {
                if (currentMovie != value)
                {
                    currentMovie = value;
                    FirePropertyChanged("CurrentMovie");
                }
            }
        }

        /// <summary>
        /// The initializer is replaced in the constructor; Movies then returns the caller's list
        /// itself, so outside changes to that list show up on the next filter rebuild.
        /// </summary>
        List<MyMovie> movies = new List<MyMovie>();
        public List<MyMovie> Movies
        {
            get
            {
                return movies;
            }
        }

        public MovieGallery(List<MyMovie> moviesList)
        {
            // Use the PropertyChanged event to save the gallery's item size when changed.
            this.PropertyChanged += new PropertyChangedEventHandler(MovieGallery_PropertyChanged);

            this.ShowChangeItemSize = true;

            // Enum.Parse ignores case here and throws if the saved setting names no
            // GalleryItemSize member.
            ItemSize = (GalleryItemSize)Enum.Parse(typeof(GalleryItemSize), MySettings.Default.MoviesItemSize, true);
            Description = "Movies";
            
            movies = moviesList;

            movieBl = MoviesBusiness.MoviesBL;

            VirtualList vl = new VirtualList(this, null);
            vl.EnableSlowDataRequests = true;
            // Item images are not set when items are created; the list calls CompleteGalleryItem
            // for an index when it needs that item's data.
            vl.RequestSlowDataHandler = new RequestSlowDataHandler(CompleteGalleryItem);
            Content = vl;

            CreateGalleryFilters();
        }

        /// <summary>
        /// Persists the new size immediately on each ItemSize change, so the next gallery opens at
        /// the same size.
        /// </summary>
        private void MovieGallery_PropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "ItemSize")
            {
                MySettings.Default.MoviesItemSize = ItemSize.ToString();
                MySettings.Default.Save();
            }
        }

        private void CreateGalleryFilters()
        {
            ArrayListDataSet filters = new ArrayListDataSet(this);

            foreach (CommandItem item in movieBl.GetFilterItems())
            {
                // Each filter keeps the command's Data as an int id, which FilterContent later
                // casts to FilterType.
                filters.Add(new Filter(this, item.Description, (int)item.Data));
            }

            Choice filterChoices = new Choice(this, null, filters);
            // Preselects the first filter; with no filter items nothing is chosen.
            if (filters.Count > 0)
                filterChoices.Chosen = filters[0];

            // Create the ActiveFilterChanged handler.
            ActiveFilterChanged += delegate(object sender, EventArgs e)
            {
                // Reads the page and chosen filter from the sender rather than the closure, then
                // rebuilds the content for that filter id.
                MovieGallery page = (MovieGallery)sender;
                Filter filter = (Filter)page.Filters.Chosen;
                FilterContent(page, filter.FilterId);
            };

            Filters = filterChoices;
        }

        private void FilterContent(MovieGallery page, int filterId)
        {
            // Clears first so each filter change replaces the items instead of appending to them.
            Content.Clear();

            // An id matching no case falls to default, which lists every movie by SortTitle with
            // no headings or metadata.
            switch ((FilterType)filterId)
            {
                case FilterType.ReleaseDate:
                    // Movies without a release date are left out. Sorting uses the full value but
                    // grouping uses only the day, and groups come out in order of first
                    // appearance, so groups run by date with titles sorted inside each day.
                    var releaseMoviesGroups = from m in page.Movies
                                              where m.ReleaseDate.HasValue
                                              orderby m.ReleaseDate, m.Title
                                              group m by m.ReleaseDate.Value.Date into releaseMovie
                                              select releaseMovie;
                    foreach (var rmg in releaseMoviesGroups)
                    {
                        // Only the first movie of each group gets ShowHeading; for a day holding
                        // titles "B" and "A", sorting yields A then B and only A shows the
                        // heading.
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            // Every movie here has a date because of the where clause; the label
                            // is abbreviated month, day and four-digit year.
                            page.Content.Add(page.CreateGalleryItem(rm, rm.ReleaseDate.HasValue ? ((DateTime)rm.ReleaseDate).ToString("MMM d, yyyy") : "", isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.MPAARating:
                    // No movies are excluded; each distinct rating, null included, forms its own
                    // group, and the rating text is the item's metadata.
                    var ratingsMoviesGroups = from m in page.Movies
                                              orderby m.Rating, m.Title
                                              group m by m.Rating into ratingsMovie
                                              select ratingsMovie;
                    foreach (var rmg in ratingsMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.Rating, isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.Genre:
                    // Same pattern as the rating case, grouped and labelled by genre.
                    var genreMoviesGroups = from m in page.Movies
                                              orderby m.Genre, m.Title
                                              group m by m.Genre into genreMovie
                                              select genreMovie;
                    foreach (var rmg in genreMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.Genre, isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.Studio:
                    // Same pattern again, grouped and labelled by studio.
                    var studiosMoviesGroups = from m in page.Movies
                                              orderby m.Studio, m.Title
                                              group m by m.Studio into studioMovie
                                              select studioMovie;
                    foreach (var rmg in studiosMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.Studio, isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.LastAdded:
                    // Newest additions first; movies with no DateAdded are dropped, and grouping
                    // by day keeps titles sorted within each day.
                    var addedMoviesGroups = from m in page.Movies
                                              where m.MovieTitle.DateAdded.HasValue
                                              orderby m.MovieTitle.DateAdded descending, m.Title
                                              group m by m.MovieTitle.DateAdded.Value.Date into addedMovie
                                              select addedMovie;
                    foreach (var rmg in addedMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.MovieTitle.DateAdded.HasValue ? ((DateTime)rm.MovieTitle.DateAdded).ToString("MMM d, yyyy") : "", isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.Watched:
                    // Watched and unwatched lists are flat: no grouping, empty metadata and no
                    // headings.
                    var watchedMovies = from m in page.Movies
                                        where m.MovieTitle.Watched == true
                                        orderby m.SortTitle
                                        select m;
                    foreach (MyMovie rm in watchedMovies)
                    {
                        page.Content.Add(page.CreateGalleryItem(rm, "", false));
                    }
                    break;

                case FilterType.NotWatched:
                    var unwatchedMovies = from m in page.Movies
                                          where m.MovieTitle.Watched == false
                                          orderby m.SortTitle
                                          select m;
                    foreach (MyMovie rm in unwatchedMovies)
                    {
                        page.Content.Add(page.CreateGalleryItem(rm, "", false));
                    }
                    break;

                case FilterType.Rating:
                    // Highest user rating first; with nullable ordering, movies with no rating
                    // sort last and share one group labelled with an empty string.
                    var URatingsMoviesGroups = from m in page.Movies
                                              orderby m.MovieTitle.Rating descending, m.Title
                                              group m by m.MovieTitle.Rating into URatingsMovie
                                              select URatingsMovie;
                    foreach (var rmg in URatingsMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.MovieTitle.Rating.HasValue ? ((decimal)rm.MovieTitle.Rating).ToString() : "", isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                case FilterType.Runtime:
                    // Shortest runtime first, labelled with the runtime's own ToString text.
                    var runtimeMoviesGroups = from m in page.Movies
                                     orderby m.MovieTitle.Runtime, m.Title
                                     group m by m.MovieTitle.Runtime into runtimeMovie
                                     select runtimeMovie;
                    foreach (var rmg in runtimeMoviesGroups)
                    {
                        bool isFirst = true;
                        foreach (MyMovie rm in rmg)
                        {
                            page.Content.Add(page.CreateGalleryItem(rm, rm.MovieTitle.Runtime.ToString(), isFirst));
                            isFirst = false;
                        }
                    }
                    break;

                default:
                    var AllMovies = from m in page.Movies
                                    orderby m.SortTitle
                                    select m;
                    foreach (MyMovie rm in AllMovies)
                    {
                        page.Content.Add(page.CreateGalleryItem(rm, "", false));
                    }
                    break;
            }
                        
        }

        /// <summary>
        /// Builds one gallery item: the title is its caption, the movie is kept in Data for the
        /// handlers, JumpTo and image loading, and description becomes the group label shown as
        /// metadata.
        /// </summary>
        internal ThumbnailCommand CreateGalleryItem(MyMovie movieData, string description, bool isHeading)
        {
            ThumbnailCommand item = new ThumbnailCommand(this);
            item.Description = movieData.Title;
            item.Data = movieData;
            item.ShowHeading = isHeading;
            item.Metadata = description;
            
            // Create the Item's Invoked handler.
            item.Invoked += delegate(object sender, EventArgs args)
            {
                // Uses the sender's Data so each handler opens the movie of the item actually
                // invoked.
                ThumbnailCommand i = (ThumbnailCommand)sender;
                Application.Current.GoToDetailsPage((MyMovie)i.Data);
            };

            // Create the Item's focus handler.
            item.OnFocus += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand i = (ThumbnailCommand)sender;
                // The item's owner is this gallery, so focus moving across items keeps
                // CurrentMovie on the focused movie.
                MovieGallery curPage = (MovieGallery)i.Owner;
                curPage.CurrentMovie = (MyMovie)i.Data;
            };
            return item;
        }


        /// <summary>
        /// Returns the content index of the first movie whose lowercased SortTitle starts with the
        /// text, dropping one trailing character per failed try. For "zx" against "Zoo", "zx"
        /// fails, "z" matches, and Zoo's index is returned; if even the first character fails the
        /// result is -1. The empty string is tried only when it is the input, and then matches
        /// index 0 of any non-empty gallery.
        /// </summary>
        public override int JumpTo(string searchText)
        {
            searchText = searchText.ToLower();
            // Snapshot of movies in current content order, so indexes match positions in the
            // filtered gallery.
            List<MyMovie> gallery = Content.Cast<ThumbnailCommand>().Select(t => t.Data).Cast<MyMovie>().ToList();

            List<MyMovie> curResults = new List<MyMovie>();
            do
            {
                curResults = (from m in gallery
                              where m.SortTitle.ToLower().StartsWith(searchText)
                              select m).ToList();
                if (searchText.Length > 0)
                    searchText = searchText.Substring(0, searchText.Length - 1);
            } while (curResults.Count == 0 && searchText.Length > 0);

            if (curResults.Count > 0)
            {
                // The query keeps content order, so this is the earliest match in the gallery.
                return gallery.IndexOf(curResults.First());
            }
            else
                return -1;
        }

        /// <summary>
        /// VirtualList callback: looks up the item at the requested index and loads its image from
        /// its movie.
        /// </summary>
        protected void CompleteGalleryItem(VirtualList list, int index)
        {
            ThumbnailCommand curItem = (ThumbnailCommand)list[index];
            CompleteGalleryItem(curItem, (MyMovie)curItem.Data);
        }

        protected void CompleteGalleryItem(ThumbnailCommand item, MyMovie myMovieData)
        {
            // FolderImage is a file path, turned into a file URI for LoadImage.
            string pathOfImage = "file://" + myMovieData.FolderImage;
            item.Image = GalleryPage.LoadImage(pathOfImage);
        }
    }
}
