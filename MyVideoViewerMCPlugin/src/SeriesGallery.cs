/*
 * Shows the TV series library as a gallery of thumbnails in a virtual list, with each library
 * series wrapped once in a TVSeries. Item images are loaded only when the list asks for slow data.
 * The chosen filter drives FilterContent, which clears Content and refills it sorted and grouped
 * by one field, marking the first item of each group as a heading. Focusing an item sets
 * CurrentSeries, and invoking it opens a season gallery for that series. Item size changes are
 * saved to settings, and JumpTo searches in the order currently shown.
 */
using System;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;
using System.Linq;
using System.Drawing;
using MyVideoViewerLibrary;


namespace MyVideoViewerMCPlugin
{

    public class SeriesGallery : GalleryPage
    {
        TVSeries currentSeries;
        public TVSeries CurrentSeries
        {
            get
            {
                return currentSeries;
            }
            set
            {
                // Notifies only on a real change, so setting the same series again raises no
                // event.
                if (currentSeries != value)
                {
                    currentSeries = value;
                    FirePropertyChanged("CurrentSeries");
                }
            }
        }

        /// <summary>
        /// Filled once in the constructor and never changed afterwards; every filter builds Content
        /// from this list in a new order.
        /// </summary>
        List<TVSeries> series = new List<TVSeries>();

        public SeriesGallery(List<MyVideoViewerLibrary.Series> seriesList)
        {
            PropertyChanged += new PropertyChangedEventHandler(SeriesGallery_PropertyChanged);
            
            ShowChangeItemSize = true;
            // The stored size name is parsed ignoring case; a value that names no GalleryItemSize
            // member makes Enum.Parse throw here.
            ItemSize = (GalleryItemSize)Enum.Parse(typeof(GalleryItemSize), MySettings.Default.SeriesItemSize, true);

            this.Description = "TV Series";

            // Add all of the series in the library into our series List
            foreach (MyVideoViewerLibrary.Series serie in seriesList)
                series.Add(new TVSeries(serie));

            // With slow data requests on, the list calls CompleteGalleryItem for an item later, so
            // building items stays cheap and images load as needed.
            VirtualList virtualList = new VirtualList(this, null);
            virtualList.EnableSlowDataRequests = true;
            virtualList.RequestSlowDataHandler = new RequestSlowDataHandler(CompleteGalleryItem);
            this.Content = virtualList;
            
            // Content has no items yet; it is filled only when ActiveFilterChanged runs
            // FilterContent.
            this.CreateGalleryFilters();
        }

        void SeriesGallery_PropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "ItemSize")
            {
                // Saved so that the next SeriesGallery reads the same size back in the
                // constructor.
                MySettings.Default.SeriesItemSize = ItemSize.ToString();
                MySettings.Default.Save();
            }
        }

        /// <summary>
        /// Each FilterId is a FilterType cast to int, which FilterContent casts back to pick its
        /// case.
        /// </summary>
        private void CreateGalleryFilters()
       {
           ArrayListDataSet dataSet = new ArrayListDataSet(this);
           
           dataSet.Add(new Filter(this, "Series", (int)FilterType.Title));
           dataSet.Add(new Filter(this, "Rating", (int)FilterType.Rating));
           dataSet.Add(new Filter(this, "TV Rating", (int)FilterType.MPAARating));
           dataSet.Add(new Filter(this, "Genre", (int)FilterType.Genre));
           dataSet.Add(new Filter(this, "Runtime", (int)FilterType.Runtime));
           dataSet.Add(new Filter(this, "Day Airs", (int)FilterType.DayAirs));
           dataSet.Add(new Filter(this, "Network", (int)FilterType.Network));
           dataSet.Add(new Filter(this, "First Aired Date", (int)FilterType.ReleaseDate));
           
           Choice choice = new Choice(this, null, dataSet);
           // Preselects "Series" (Title). Title has no case of its own in FilterContent, so it
           // uses the default case: library order, no headings.
           choice.Chosen = dataSet[0];

           ActiveFilterChanged += delegate(object sender, EventArgs e)
           {
               // The page and the chosen filter are read from the sender rather than from captured
               // locals.
               SeriesGallery page = (SeriesGallery)sender;
               Filter active = (Filter)page.Filters.Chosen;
               FilterContent(page, active.FilterId);
           };

           Filters = choice;

       }

        private void FilterContent(SeriesGallery page, int filterId)
        {
            Content.Clear();
            FilterType f = (FilterType)filterId;
            // Reset to true at the start of each group, so only the first item of a group shows a
            // heading.
            bool firstItemInGroup = true;

            switch (f)
            {
               
                case FilterType.Rating:
                    // Highest rating first, with names in SortName order inside each rating. For
                    // example, ratings 9, 9 and 7 give a heading on the first 9 and on the 7.
                    var seriesByRating = from s in series
                                         where s.Series.Rating != null
                                         orderby s.Series.Rating descending, s.Series.SortName
                                         group s by s.Series.Rating;
                    
                    foreach (var rating in seriesByRating)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in rating)
                        {
                            page.Content.Add(CreateGalleryItem(s, s.Series.Rating.Value.ToString(), firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    // Now show the series without a Rating
                    firstItemInGroup = true;
                    // Series without a rating come after all rated ones, under their own "None"
                    // heading.
                    foreach (TVSeries s in from s in series where s.Series.Rating == null orderby s.Series.SortName select s)
                    {
                        page.Content.Add(CreateGalleryItem(s, "None", firstItemInGroup));
                        firstItemInGroup = false;
                    }
                    break;

                case FilterType.MPAARating:

                    // Series without a TV rating go first, with empty metadata and no heading.
                    foreach (TVSeries s in from s in series where s.Series.TVContentRating == null orderby s.Series.SortName select s)
                    {
                        page.Content.Add(CreateGalleryItem(s, "", false));

                    }
                    // Groups sort alphabetically by the rating's Description text.
                    var seriesByTVRating = from s in series
                                         where s.Series.TVContentRating != null
                                         orderby s.Series.TVContentRating.Description, s.Series.SortName
                                         group s by s.Series.TVContentRating.Description;

                    foreach (var rating in seriesByTVRating)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in rating)
                        {
                            page.Content.Add(CreateGalleryItem(s, s.Series.TVContentRating != null ? s.Series.TVContentRating.Description: "", firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                case FilterType.Genre:
                    // Grouping uses the whole GenresToString value, so two series share a group
                    // only when that value matches exactly.
                    var seriesByGenre = from s in series orderby s.GenresToString, s.Series.SortName group s by s.GenresToString;

                    foreach (var genre in seriesByGenre)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in genre)
                        {
                            page.Content.Add(CreateGalleryItem(s, s.GenresToString, firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                case FilterType.ReleaseDate:
                    foreach (TVSeries s in from s in series where s.Series.FirstAired == null orderby s.Series.SortName select s)
                    {
                        page.Content.Add(CreateGalleryItem(s, "", false));
                    }

                    // Groups by the full FirstAired date, not by year, so series share a heading
                    // only on the same date. Undated series were already added first without
                    // headings.
                    var seriesByYear = from s in series where s.Series.FirstAired != null orderby s.Series.FirstAired.Value, s.Series.SortName group s by s.Series.FirstAired.Value;

                    foreach (var year in seriesByYear)
                    {
                        firstItemInGroup = true;
                        foreach ( TVSeries s in year)
                        {
                            // ToShortDateString formats using the current culture.
                            page.Content.Add  (CreateGalleryItem(s, s.Series.FirstAired.Value.ToShortDateString() + "", firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                case FilterType.Runtime:
                    // Series without a runtime come first, with no heading and empty metadata.
                    foreach (TVSeries s in from s in series where s.Series.Runtime == null orderby s.Series.SortName select s)
                    {
                        page.Content.Add(CreateGalleryItem(s, "", false));
                    }

                    var seriesByRuntime = from s in series 
                                          where s.Series.Runtime != null 
                                          orderby s.Series.Runtime.Value, s.Series.SortName 
                                          group s by s.Series.Runtime.Value;

                    foreach (var time in seriesByRuntime)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in time)
                        {
                            // The metadata is the bare runtime number, with no unit added.
                            page.Content.Add(CreateGalleryItem(s, s.Series.Runtime.Value.ToString(), firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                case FilterType.Network:
                    // Get all the series without a network
                    foreach (TVSeries s in from s in series where s.Series.Network == null orderby s.Series.SortName select s)
                    {
                        page.Content.Add(CreateGalleryItem(s, "", false));
                    }

                    var seriesByNetwork = from s in series 
                                          where s.Series.Network != null
                                          orderby s.Series.Network.Name, s.Series.SortName 
                                          group s by s.Series.Network.Name;
                    foreach (var network in seriesByNetwork)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in network)
                        {
                            page.Content.Add(CreateGalleryItem(s,s.Series.Network.Name, firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                case FilterType.DayAirs:
                    // AirsDayOfWeek is used as text here, so days sort alphabetically, not in
                    // weekday order: "Friday" comes before "Monday".
                    var seriesByDay = from s in series orderby s.Series.AirsDayOfWeek, s.Series.SortName group s by s.Series.AirsDayOfWeek;

                    foreach (var day in seriesByDay)
                    {
                        firstItemInGroup = true;
                        foreach (TVSeries s in day)
                        {
                            // Add the item sorted... 
                            page.Content.Add(CreateGalleryItem(s, s.Series.AirsDayOfWeek, firstItemInGroup));
                            firstItemInGroup = false;
                        }
                    }
                    break;

                default: 
                    // Library order, with no metadata and no headings.
                    foreach (TVSeries s in series)
                    {
                        Content.Add(CreateGalleryItem(s, "", false));
                    }
                    break;
            }

        }

        /// <summary>
        /// The image is left unset here; CompleteGalleryItem fills it in when the virtual list
        /// requests slow data for the item.
        /// </summary>
        private ThumbnailCommand CreateGalleryItem(TVSeries seriesData, string description, bool isHeading)
        {
            ThumbnailCommand item = new ThumbnailCommand(this);
            item.Description = seriesData.Series.SeriesName;
            item.Data = seriesData;
            item.ShowHeading = isHeading;
            // Metadata carries the group value. Headings read it from the first item of each
            // group.
            item.Metadata = description;

            item.Invoked += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand itemInvoked = (ThumbnailCommand)sender;
                // The new page gets the underlying library Series, not the TVSeries wrapper.
                Application.Current.GoToGalleryPage(new SeasonGallery(((TVSeries)itemInvoked.Data).Series));
            };

            item.OnFocus += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand itemFocused = (ThumbnailCommand)sender;
                // Owner is cast to SeriesGallery; this works because CreateGalleryItem passes this
                // as the owner.
                SeriesGallery galleryPage = (SeriesGallery)itemFocused.Owner;
                galleryPage.CurrentSeries = (TVSeries)itemFocused.Data;
            };
            
            return item;
        }

        /// <summary>
        /// Returns the index of the first series whose SortName starts with the typed text,
        /// ignoring case. If nothing matches, the text is shortened one character at a time. For
        /// example, "frx" tries "frx" and then "fr". The index is a position in Content, in the
        /// order of the active filter.
        /// </summary>
        public override int JumpTo(string searchText)
        {
            List<TVSeries> results=null;
            // A snapshot of the current Content order, so the index returned matches Content under
            // the active filter.
            List<TVSeries> shown = Content.Cast<ThumbnailCommand>().Select(t => t.Data).Cast<TVSeries>().ToList();

            // Search for exact matches
            searchText = searchText.ToLower();
            // The text is shortened after each failed test, and the loop stops once it is empty.
            // So "x" with no match tests only "x" and returns -1, while an empty search matches
            // every series and returns 0 when Content has items.
            do
            {
                results = shown.Where(s => s.Series.SortName.ToLower().StartsWith(searchText)).ToList();
                if (searchText.Length > 0) 
                    searchText = searchText.Substring(0, searchText.Length - 1);

            } while (results.Count == 0 && searchText.Length > 0);
            
            if (results.Count > 0)
            {
                // Where keeps the shown order, so this is the earliest match on screen.
                return shown.IndexOf(results.First());
            }
            else
                return -1;

        }

        /// <summary>
        /// Matches RequestSlowDataHandler. It gets the item at the requested index and loads its
        /// image.
        /// </summary>
        protected void CompleteGalleryItem(VirtualList list, int index)
        {
            ThumbnailCommand item = (ThumbnailCommand)list[index];
            CompleteGalleryItem(item, (TVSeries)item.Data);
        }

        protected void CompleteGalleryItem(ThumbnailCommand item, TVSeries seriesData)
        {
            // The folder image path is turned into a file URL before it is passed to LoadImage.
            string filename = "file://" + seriesData.Series.FolderImage;
            item.Image = GalleryPage.LoadImage(filename);
        }
    }
}
