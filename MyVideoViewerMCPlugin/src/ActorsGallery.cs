/*
 * Shows one series' people as a gallery page of large thumbnails. The constructor builds a TVActor
 * for each person in the series, sorted by person name. It then fills a virtual list with one
 * thumbnail command per actor. The list calls back for each item's slow data, and that is when the
 * actor's image gets loaded. Focusing an item sets CurrentActor, and JumpTo maps typed text to a
 * position in the order the items were added.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Data;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class ActorsGallery : GalleryPage
    {
        private TVActor currentActor;

        #region Variables

        /// <summary>
        /// Change notification fires only when a different reference is assigned, so focusing the
        /// same actor again raises nothing.
        /// </summary>
        public TVActor CurrentActor
        {
            get
            {
                return currentActor;
            }
            set
            {
                if (currentActor != value)
                {
                    currentActor = value;
                    FirePropertyChanged("CurrentActor");
                }
            }
        }

        Series series;
        public Series Series { get { return series; } set { series = value; } }
        List<TVActor> actors;
        public List<TVActor> Actors { get { return actors; } set { actors = value; } }


        #endregion

        #region Properties

        /// <summary>
        /// Needs Series to be set, which the parameterless constructor does not do. When the series
        /// folder has no fanart.jpg, a bundled clear image is returned instead.
        /// </summary>
        public Image FanartImage
        {
            get
            {
                var fanartFile = Path.Combine(Series.FolderLocation, "fanart.jpg");
                if (File.Exists(fanartFile))
                    return new Image("file://" + fanartFile);
                else
                    return new Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/clear");
            }
        }

        #endregion

        #region Constructors

        public ActorsGallery()
        {
        }

        public ActorsGallery(Series series)
        {
            ItemSize = GalleryItemSize.Large;
            Description = series.SeriesName + " Actors";

            Actors = new List<TVActor>();
            Series = series;

            // This sort fixes the order of both Actors and the gallery items, and JumpTo relies on
            // that to turn an index in Actors into an item position.
            var seriesPersons = series.Series_Persons.OrderBy(s => s.Person.PersonName).ToList();
            foreach (var seriesPerson in seriesPersons)
            {
                Actors.Add(new TVActor(seriesPerson));
            }

            VirtualList virtualList = new VirtualList(this);
            virtualList.EnableSlowDataRequests = true;
            // Images are not loaded while the items are built; the virtual list calls
            // CompleteGalleryItem when it asks for an item's slow data.
            virtualList.RequestSlowDataHandler = CompleteGalleryItem;

            Content = virtualList;
            CreateGalleryFilters();
        }

        private void CreateGalleryFilters()
        {
            ArrayListDataSet filterArray = new ArrayListDataSet(this);
            ModelItem item = new Filter(this, Resources.GroupBy_Title, 0);

            foreach (var actor in Actors)
            {
                // Each actor gets a plain item with no heading or metadata, added in Actors order.
                Content.Add(CreateGalleryItem(actor, "", false));
            }
        }


        #endregion

        #region Methods

        private ThumbnailCommand CreateGalleryItem(TVActor actorData, string description, bool isHeading)
        {
            ThumbnailCommand item = new ThumbnailCommand(this);
            item.Description = actorData.ActorName;
            item.Data = actorData;
            item.ShowHeading = isHeading;
            item.Metadata = description;

            item.Invoked += delegate(object sender, EventArgs args)
            {                
            };

            // The focused item's TVActor becomes the owning page's CurrentActor.
            item.OnFocus += delegate(object sender, EventArgs args)
            {
                ThumbnailCommand command = (ThumbnailCommand)sender;
                ActorsGallery page = (ActorsGallery)command.Owner;
                page.CurrentActor = (TVActor)command.Data;
            };

            return item;
        }

        /// <summary>
        /// Tries the whole lowercased text as a name prefix, then drops one trailing character per
        /// pass until a name matches. For "tomz" it tests "tomz", then "tom". A lone "z" with no
        /// match is cut to empty and the loop stops, so the result is -1. An empty input matches
        /// every name and returns 0 when any actor exists.
        /// </summary>
        public override int JumpTo(string searchText)
        {            
            searchText = searchText.ToLower();
            List<TVActor> results = null;
            do
            {
                results = Actors.Where(m => m.ActorName.ToLower().StartsWith(searchText)).ToList();
                if (searchText.Length > 0)
                    searchText = searchText.Substring(0, searchText.Length - 1);
            }
            while (results.Count == 0 && searchText.Length > 0);

            if (results.Count > 0)
            {
                return Actors.IndexOf(results.First());
            }
            else
                return -1;
        }

        #endregion

        #region Events

        protected void CompleteGalleryItem(VirtualList list, int index)
        {
            ThumbnailCommand item = (ThumbnailCommand)list[index];
            CompleteGalleryItem(item, ((TVActor)item.Data));
        }

        protected void CompleteGalleryItem(ThumbnailCommand item, TVActor actorData)
        {
            string imageLocation = "file://" + actorData.SeriesPerson.ImageLocation;
            item.Image = GalleryPage.LoadImage(imageLocation);
        }

        #endregion
    }

}
