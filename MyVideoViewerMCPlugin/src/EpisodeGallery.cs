/*
 * Shows the episodes of one season that have a file on disk as a small-item gallery, each wrapped
 * in a TVEpisode and ordered by episode number. The content is a VirtualList whose slow-data
 * callback loads each thumbnail only when the list asks for it. A four-entry filter choice drives
 * FilterContent, which clears and refills the content as all episodes, unwatched ones, or groups
 * by date added or rating. Invoking an item marks the episode watched, saves it and plays its file
 * through Application.Current; focusing an item makes it CurrentEpisode, and JumpTo maps search
 * text to a displayed index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.MediaCenter.UI;
using System.IO;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class EpisodeGallery : GalleryPage
    {
        TVEpisode currentEpisode = null;
        private Season season;
		private List<TVEpisode> episodes;

        public TVEpisode CurrentEpisode
        {
            get { return currentEpisode; }
            set 
            {
                // Raises the change notification only when the value actually changes.
                if (currentEpisode != value)
                {
                    currentEpisode = value;
                    FirePropertyChanged("CurrentEpisode");
                }
            }
        }

        /// <summary>
        /// Uses fanart.jpg from the series folder when it exists, else the clear resource; needs
        /// CurrentSeason, which only the season constructor sets.
        /// </summary>
        public Microsoft.MediaCenter.UI.Image BackgroundImage
        {
            get
            {
                string seriesBackground =
                    Path.Combine(CurrentSeason.Series.FolderLocation, "fanart.jpg");

                if (File.Exists(seriesBackground))
                {
                    return new Microsoft.MediaCenter.UI.Image("file://" + seriesBackground);
                }
                else
                {
                    return new Microsoft.MediaCenter.UI.Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/clear");
                }
            }
        }

        /// <summary>
        /// Repeats the fanart.jpg existence test of BackgroundImage, so the flag and the image stay
        /// in step.
        /// </summary>
        public bool ShowBackgroundImage
        {
            get
            {
                string seriesBackground =
                    Path.Combine(CurrentSeason.Series.FolderLocation, "fanart.jpg");

                return File.Exists(seriesBackground);
            }
        }

		public Season CurrentSeason
		{
			get { return season; }
			set { season = value; }
		}

		public List<TVEpisode> Episodes
		{
			get { return episodes; }
			set { episodes = value; }
		}

        /// <summary>
        /// Leaves season, episode list and content unset.
        /// </summary>
        public EpisodeGallery()
        {
        }

        public EpisodeGallery(Season season)
		{
			Episodes = new List<TVEpisode>();

			base.ItemSize = GalleryItemSize.Small;
			base.Description = string.Format("{0} {1}", season.Series.SeriesName, season.Name);

			CurrentSeason = season;

            // Episodes without a file location are dropped; ordering uses EpisodeNumber.Value, so
            // every remaining episode needs a number or Value throws InvalidOperationException.
            List<Episode> episodes = season.Episodes.Where(e => !string.IsNullOrEmpty(e.FileLocation))
								    .OrderBy(e => e.EpisodeNumber.Value).ToList();

			foreach (var episode in episodes)
			{
				Episodes.Add(new TVEpisode(episode));
			}

            // Slow data requests let CompleteGalleryItem load each image lazily by index.
            var gallery = new VirtualList(this, null);
            gallery.EnableSlowDataRequests = true;
            gallery.RequestSlowDataHandler = new RequestSlowDataHandler(CompleteGalleryItem);
            base.Content = gallery;

            CreateGalleryFilters();
		}

        private void CreateGalleryFilters()
        {
            var filters = new ArrayListDataSet(this);

            // Filter ids 0 to 3 are the cases FilterContent switches on; id 0 falls to the
            // default, full list.
            var filter = new Filter(this, "Episode", 0);
            filters.Add(filter);

            filter = new Filter(this, Resources.FilterBy_NotWatched, 1);
            filters.Add(filter);

            filter = new Filter(this, Resources.GroupBy_LastAdded, 2);
            filters.Add(filter);

            filter = new Filter(this, Resources.FilterBy_Rating, 3);
            filters.Add(filter);

            Choice choice = new Choice(this, null, filters);
            choice.Chosen = filters[0];

            // The handler reads the chosen filter from the sender's Filters and rebuilds content
            // for its id.
            this.ActiveFilterChanged += delegate(object sender, EventArgs e)
            {
                EpisodeGallery gallery = (EpisodeGallery)sender;

                Filter chosenFilter = (Filter)gallery.Filters.Chosen;
                FilterContent(gallery, chosenFilter.FilterId);
            };

            this.Filters = choice;
        }

        private void FilterContent(EpisodeGallery page, int filterId)
        {
            // Content is cleared first so each filter change replaces the list rather than
            // appending to it.
            Content.Clear();

            switch (filterId)
            {
                case 1:
                    var episodes = from e in Episodes
                                   where e.Episode.Watched == false
                                   select e;

                    foreach (TVEpisode episodeData in episodes)
                    {
                        Content.Add(CreateGalleryItem(episodeData, "", false));
                    }

                    break;

                case 2:
                    // Groups by date added, newest date first and by episode number within a date;
                    // the first item of each group has ShowHeading set and every item carries the
                    // date, as abbreviated month, day and year, as metadata.
                    var groups = from m in Episodes
                                 orderby m.Episode.DateAdded.Date descending, m.Episode.EpisodeNumber
                                 group m by m.Episode.DateAdded.Date into t
                                 select t;

                    foreach (var group in groups)
                    {
                        bool isHeading = true;

                        foreach (var episodeData in group)
                        {
                            page.Content.Add(CreateGalleryItem(episodeData, episodeData.Episode.DateAdded.ToString("MMM d, yyyy"), isHeading));
                            isHeading = false;
                        }
                    }
                    break;

                case 3:
                    // Same grouping by rating, highest first, with the rating text as each group's
                    // label.
                    var ratingGroups = from m in Episodes
                                  orderby m.Episode.Rating descending, m.Episode.EpisodeNumber
                                  group m by m.Episode.Rating into t
                                  select t;

                    foreach (var group in ratingGroups)
                    {
                        bool isHeading = true;

                        foreach (var episodeData in group)
                        {
                            page.Content.Add(CreateGalleryItem(episodeData, episodeData.Episode.Rating.ToString(), isHeading));
                            isHeading = false;
                        }
                    }
                    break;

                default:
                    // The default, reached by id 0, lists all episodes in the constructor's
                    // episode-number order without headings.
                    foreach (var episodeData in Episodes)
                    {
                        Content.Add(CreateGalleryItem(episodeData, "", false));
                    }

                    break;
            }
        }

        private ThumbnailCommand CreateGalleryItem(TVEpisode episodeData, string description, bool isHeading)
        {
            ThumbnailCommand item = new ThumbnailCommand(this);
            item.Description = episodeData.Episode.EpisodeNameAndNumber;
            item.Data = episodeData;
            item.ShowHeading = isHeading;
            item.Metadata = description;
				
            // Invoking builds a MediaFile from the episode's file location, marks it watched and
            // submits the change before playback starts; playback goes through
            // Application.Current, which must already be set.
            item.Invoked += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand selectedItem = (ThumbnailCommand)sender;
                TVEpisode chosenEpisode = (TVEpisode)selectedItem.Data;

                MediaFile mf = new MediaFile
                {
                    FileName = Path.GetFileName(chosenEpisode.Episode.FileLocation),
                    Path = chosenEpisode.Episode.FileLocation
                };

                chosenEpisode.Episode.Watched = true;
                MyVideoViewerLibrary.MyVideoViewerBusiness.VideoViewerContext.SubmitChanges();

                Application.Current.PlayMedia(mf);
            };

            // Focus sets the owning gallery's CurrentEpisode, which raises its change
            // notification.
            item.OnFocus += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand selectedItem = (ThumbnailCommand)sender;
                EpisodeGallery gallery = (EpisodeGallery)selectedItem.Owner;

                gallery.CurrentEpisode = (TVEpisode)selectedItem.Data;
            };
        
            return item;
        }

        /// <summary>
        /// Called by the VirtualList for the item at index; the item already holds its TVEpisode in
        /// Data.
        /// </summary>
        protected void CompleteGalleryItem(VirtualList list, int index)
        {
            ThumbnailCommand item = (ThumbnailCommand)list[index];

            CompleteGalleryItem(item, (TVEpisode)item.Data);
        }

        protected void CompleteGalleryItem(ThumbnailCommand item, TVEpisode episodeData)
        {
            string imageUri = "file://" + episodeData.Episode.ImageFileLocation;
            item.Image = LoadImage(imageUri);
        }

        /// <summary>
        /// Returns an index into the currently displayed content, so the result follows the active
        /// filter's order; -1 means no match.
        /// </summary>
        public override int JumpTo(string searchText)
        {
            searchText = searchText.ToLower();

            List<TVEpisode> episodes = Content.Cast<ThumbnailCommand>().Select(t => t.Data).Cast<TVEpisode>().ToList();
            List<TVEpisode> matchingContent = new List<TVEpisode>();

            // Check if we can parse the item to an int then use it as an episode number
            int num = 0;

            // Numeric text matches the first episode with exactly that number.
            if (int.TryParse(searchText, out num))
            {
                // Search for a show number matching the search text
                var episode = episodes.FirstOrDefault(e => e.Episode.EpisodeNumber == num);

                if (episode != null)
                {
                    return episodes.IndexOf(episode);
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // Search around for texts where the first few characters match
                while (matchingContent.Count == 0)
                {
                    // Each pass tries a prefix, then drops its last character: "pilox" finds
                    // nothing, "pilo" matches Pilot and the loop stops. A single unmatched
                    // character is trimmed to empty and breaks, giving -1, while an empty search
                    // text matches every episode on the first pass.
                    matchingContent = episodes.Where(s => s.Episode.EpisodeName.ToLower().StartsWith(searchText)).ToList();

                    if (searchText.Length > 0)
                        searchText = searchText.Substring(0, searchText.Length - 1);

                    if (matchingContent.Count == 0 && searchText.Length <= 0)
                        break;
                }

                if (matchingContent.Count > 0)
                {
                    return episodes.IndexOf(matchingContent.First());
                }
                else
                    return -1;
            }
        }
    }
}
