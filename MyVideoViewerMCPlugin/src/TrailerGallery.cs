/*
 * Presents a list of trailers as a gallery page whose contents are rebuilt by the chosen filter.
 * The filters sort by title, group by post date, release date, rating, genre or studio, limit the
 * list to unwatched trailers, or play a random trailer. The constructor restores the saved item
 * size, keeps the caller's trailer list, installs a virtual list and then creates the filter
 * choice, whose change handler calls FilterContent. Item images load only when the virtual list
 * asks for an item's slow data. Focusing an item sets CurrentTrailer, invoking it opens the
 * details page, and ItemSize changes are saved to settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Data;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class TrailerGallery : GalleryPage
    {
        #region Variables

        private Trailer currentTrailer;
        /// <summary>
        /// Change notification fires only when a different trailer reference is assigned.
        /// </summary>
        public Trailer CurrentTrailer
        {
            get
            {
                return currentTrailer;
            }
            set
            {
                if (currentTrailer != value)
                {
                    currentTrailer = value;
                    FirePropertyChanged("CurrentTrailer");
                }
            }
        }
        /// <summary>
        /// Holds the last list filter, so the random-play entry, which does not rebuild the
        /// content, can set the choice back to it.
        /// </summary>
        private ModelItem currentFilter = null;
        /// <summary>
        /// The constructor replaces this initial list with the caller's list itself, not a copy, so
        /// later changes to that list show on the next filtering.
        /// </summary>
        private List<Trailer> Trailers = new List<Trailer>();
        #endregion

        #region Constructors

        public TrailerGallery(List<Trailer> movieTrailersList)
        {
            this.PropertyChanged += new PropertyChangedEventHandler(TrailerGallery_PropertyChanged);
            ShowChangeItemSize = true;
            // The stored name is parsed without regard to case; Enum.Parse throws if it matches no
            // GalleryItemSize member.
            ItemSize = (GalleryItemSize)Enum.Parse(typeof(GalleryItemSize), MySettings.Default.TrailersItemsSize, true);
            Description = "Trailers";

            //Setup data
            Trailers = movieTrailersList;

            //Setup UI
            VirtualList virtualList = new VirtualList(this);
            virtualList.EnableSlowDataRequests = true;
            virtualList.RequestSlowDataHandler = CompleteGalleryItem;

            Content = virtualList;
            CreateGalleryFilters();
        }

        private void TrailerGallery_PropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "ItemSize")
            {
                // Each size change is written to settings and saved at once, so the next
                // TrailerGallery opens with that size.
                MySettings.Default.TrailersItemsSize = ItemSize.ToString();
                MySettings.Default.Save();
            }
        }

        /// <summary>
        /// FilterContent switches on filter ids, not list positions. The release-date entry has id
        /// 3 but sits after studio, and play-random is last with id 7. Id 0 (title) and any
        /// unmatched id fall to the sort-title default.
        /// </summary>
        private void CreateGalleryFilters()
        {
            ArrayListDataSet filterArray = new ArrayListDataSet(this);
            ModelItem item = new Filter(this, Resources.GroupBy_Title, 0);
            filterArray.Add(item);

            item = new Filter(this, Resources.GroupBy_Newest, 1);
            filterArray.Add(item);

            item = new Filter(this, Resources.FilterBy_NotWatched, 2);
            filterArray.Add(item);

            item = new Filter(this, Resources.GroupBy_MPAARating, 4);
            filterArray.Add(item);

            item = new Filter(this, Resources.GroupBy_Genre, 5);
            filterArray.Add(item);

            item = new Filter(this, Resources.GroupBy_Studio, 6);
            filterArray.Add(item);

            item = new Filter(this, Resources.GroupBy_Release_Date, 3);
            filterArray.Add(item);

            item = new Filter(this, Resources.PlayRandom, 7);
            filterArray.Add(item);

            Choice choice = new Choice(this, null, filterArray);
            // Position 1 in the list is the newest entry (id 1), which becomes the initial choice.
            choice.Chosen = filterArray[1];
            // The handler reads the chosen filter back from the page and rebuilds the content for
            // its id.
            ActiveFilterChanged += delegate(object sender, EventArgs e)
            {
                TrailerGallery page = (TrailerGallery)sender;
                Filter filter = (Filter)page.Filters.Chosen;
                FilterContent(page, filter.FilterId);
            };

            Filters = choice;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each id except 7 records the chosen filter and empties Content before refilling it. The
        /// grouped cases mark only the first item of each group as a heading and use the group key
        /// or the formatted date as its metadata.
        /// </summary>
        private void FilterContent(TrailerGallery page, int filterId)
        {
            if (filterId != 7)
            {
                currentFilter = (ModelItem)Filters.Chosen;
                Content.Clear();
            }
            switch (filterId)
            {
                case 1:
                    // Trailers without a PostDate come last, in a group without a date heading.
                    foreach (var group in from m in Trailers orderby m.MovieTrailer.PostDate.GetValueOrDefault().Date descending, m.MovieTrailer.Title ascending group m by m.MovieTrailer.PostDate.GetValueOrDefault().Date)
                    {
                        // Reset for each group, so only the group's first item shows the heading.
                        bool isHeadingDisplayed = true;
                        foreach (var item in group)
                        {
                            // Only the date part is grouped on, so trailers posted on the same day
                            // share one group, and the "MMM d, yyyy" text becomes that group's
                            // metadata.
                            page.Content.Add(CreateGalleryItem(item, item.MovieTrailer.PostDate.HasValue?item.MovieTrailer.PostDate.Value.ToString("MMM d, yyyy"):"", isHeadingDisplayed));
                            isHeadingDisplayed = false;
                        }
                    }
                    break;
                case 2:
                    foreach (var item in from m in Trailers where !m.MovieTrailer.Watched orderby m.MovieTrailer.Title ascending select m)
                    {
                        page.Content.Add(CreateGalleryItem(item, "", false));
                    }
                    break;

                case 3:
                    // Trailers without a release date come first, with no heading, ahead of the
                    // dated groups, which run from earliest to latest.
                    foreach (var item in from m in Trailers where !m.MovieTrailer.ReleaseDate.HasValue orderby m.MovieTrailer.Title ascending select m)
                    {
                        page.Content.Add(CreateGalleryItem(item, "", false));
                    }

                    foreach (var group in from m in Trailers where m.MovieTrailer.ReleaseDate.HasValue orderby m.MovieTrailer.ReleaseDate.Value.Date, m.MovieTrailer.Title ascending group m by m.MovieTrailer.ReleaseDate.Value.Date)
                    {
                        bool isHeadingDisplayed = true;
                        foreach (var item in group)
                        {
                            page.Content.Add(CreateGalleryItem(item, item.MovieTrailer.ReleaseDate.HasValue ? item.MovieTrailer.ReleaseDate.Value.ToString("MMM d, yyyy") : "", isHeadingDisplayed));
                            isHeadingDisplayed = false;
                        }
                    }
                    break;
                case 4:
                    // A trailer without a Rating, or in the studio grouping without a Studio, falls
                    // under an empty heading.
                    foreach (var group in from t in Trailers orderby t.Rating, t.MovieTrailer.Title ascending group t by t.Rating)
                    {
                        bool isHeadingDisplayed = true;
                        foreach (var item in group)
                        {
                            page.Content.Add(CreateGalleryItem(item, group.Key, isHeadingDisplayed));
                            isHeadingDisplayed = false;
                        }
                    }
                    break;

                case 5:
                    foreach (var group in from t in Trailers orderby t.GenreString, t.MovieTrailer.Title ascending group t by t.GenreString)
                    {
                        bool isHeadingDisplayed = true;
                        foreach (var item in group)
                        {
                            page.Content.Add(CreateGalleryItem(item, group.Key, isHeadingDisplayed));
                            isHeadingDisplayed = false;
                        }
                    }
                    break;

                case 6:
                    foreach (var group in from t in Trailers orderby t.Studio, t.MovieTrailer.Title ascending group t by t.Studio)
                    {
                        bool isHeadingDisplayed = true;
                        foreach (var item in group)
                        {
                            page.Content.Add(CreateGalleryItem(item, group.Key, isHeadingDisplayed));
                            isHeadingDisplayed = false;
                        }
                    }
                    break;
                case 7:
                    // An empty list plays nothing and leaves the chosen entry as it is.
                    if (Trailers.Count > 0)
                    {
                        // Sets the choice back to the last list filter. Content was not cleared
                        // for id 7, so the gallery keeps that filter's items.
                        if (currentFilter != null)
                            Filters.Chosen = currentFilter;
                        // Next(0, Count) returns an index from 0 to Count-1; with three trailers
                        // it gives 0, 1 or 2.
                        Random rand = new Random();
                        int randNum = rand.Next(0, Trailers.Count);
                        Trailer trailerToPlay = Trailers[randNum];
                        trailerToPlay.GetFiles();

                        // Picks one of the trailer's files after GetFiles fills them; a trailer
                        // without files plays nothing.
                        randNum = rand.Next(0, trailerToPlay.Files.Count);
                        if (trailerToPlay.Files.Count > 0)
                            Application.Current.PlayMedia(trailerToPlay.Files[randNum], trailerToPlay);
                    }
                    break;
                default:
                    // This default view is ordered by SortTitle, not Title, which is the same
                    // field JumpTo searches.
                    foreach (var item in from m in Trailers orderby m.MovieTrailer.SortTitle ascending select m)
                    {
                        page.Content.Add(CreateGalleryItem(item, "", false));
                    }
                    break;
            }
        }

        private ThumbnailCommand CreateGalleryItem(Trailer trailerData, string description, bool isHeading)
        {
            ThumbnailCommand item = new ThumbnailCommand(this);
            item.Description = trailerData.MovieTrailer.Title;
            item.Data = trailerData;
            item.ShowHeading = isHeading;
            item.Metadata = description;

            // Invoking a thumbnail opens the details page for its trailer.
            item.Invoked += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand command = (ThumbnailCommand)sender;

                Trailer menuData = (Trailer)command.Data;

                Application.Current.GoToDetailsPage(menuData);

            };

            item.OnFocus += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand command = (ThumbnailCommand)sender;
                TrailerGallery page = (TrailerGallery)command.Owner;
                page.CurrentTrailer = (Trailer)command.Data;
            };

            return item;
        }

        /// <summary>
        /// Searches the items in their current Content order, so the index returned is a gallery
        /// position under whichever filter is active. Under the unwatched filter, only those
        /// trailers are searched. The prefix loses one character per pass: "matrx" tries "matrx",
        /// then "matr", which matches "matrix".
        /// </summary>
        public override int JumpTo(string searchText)
        {
            searchText = searchText.ToLower();
            var query = Content.Cast<ThumbnailCommand>().Select(t => t.Data).Cast<Trailer>().ToList();
            List<Trailer> results = null;
            do
            {
                results = query.Where(m => m.MovieTrailer.SortTitle.ToLower().StartsWith(searchText)).ToList();
                if (searchText.Length > 0)
                    searchText = searchText.Substring(0, searchText.Length - 1);
            }
            while (results.Count == 0 && searchText.Length > 0);

            if (results.Count > 0)
            {
                return query.IndexOf(results.First());
            }
            else
                return -1;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called by the virtual list for an item's slow data; the item's Data is cast back to
        /// Trailer to find its poster.
        /// </summary>
        protected void CompleteGalleryItem(VirtualList list, int index)
        {
            ThumbnailCommand item = (ThumbnailCommand)list[index];
            CompleteGalleryItem(item, ((Trailer)item.Data));
        }

        protected void CompleteGalleryItem(ThumbnailCommand item, Trailer trailerData)
        {
            string imageLocation = "file://" + trailerData.MovieTrailer.PosterLocation;
            item.Image = GalleryPage.LoadImage(imageLocation);
        }

        #endregion
    }

}
