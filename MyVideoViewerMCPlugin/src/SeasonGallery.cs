using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
	/// <summary>
	/// Page for listing the seasons in a series.
	/// </summary>
	public class SeasonGallery : GalleryPage
	{
		public SeasonGallery()
		{
		}

		/// <summary>
		/// Creates a <see cref="SeasonGallery"/> for the specified series.
		/// </summary>
		/// <param name="series">Series data object.</param>
		public SeasonGallery(Series series)
		{
			ItemSize = GalleryItemSize.Large;

			this.Description = series.SeriesName;
			CurrentSeries = series;

			// Keeps only seasons with at least one episode whose FileLocation is non-empty, in
			// ascending SeasonNumber order; for example, seasons 2, 1 and 3, where season 3 has no
			// located files, become [1, 2].
			Seasons = CurrentSeries.Seasons
				.Where(s => s.Episodes.Where(e => !string.IsNullOrEmpty(e.FileLocation)).Count() > 0)
				.OrderBy(s => s.SeasonNumber).ToList();

			// Slow data requests make the list call CompleteGalleryItem per item, so images are
			// loaded after the items are created rather than up front.
			VirtualList vlist = new VirtualList(this, null);
			vlist.EnableSlowDataRequests = true;

			vlist.RequestSlowDataHandler = new RequestSlowDataHandler(this.CompleteGalleryItem);

			Content = vlist;
			// Must run after Seasons and Content are set, because it appends one item per season
			// to Content.
			CreateGalleryFilters();
		}

		void CreateGalleryFilters()
		{
			ArrayListDataSet al = new ArrayListDataSet(this);

			ModelItem title = new Filter(this, Resources.GroupBy_Title, 0);

			// Items are added in the same order as Seasons, so an index into Seasons is also an
			// index into Content, which JumpTo relies on.
			foreach (Season season in Seasons)
			{
				Content.Add(CreateGalleryItem(season, "", false));
			}

			// A season numbered -1 is appended after the real seasons only when the series has
			// persons; the invoke handler and image loading both treat -1 as the actors entry.
			if (CurrentSeries.Series_Persons.Count > 0)
			{
				Season actors = new Season();
				actors.SeasonNumber = -1;
				Content.Add(CreateGalleryItem(actors, "", false));
			}
		}

		private ThumbnailCommand CreateGalleryItem(Season seasonData, string description, bool isHeading)
		{
			ThumbnailCommand item = new ThumbnailCommand(this);
			item.Description = seasonData.Name;
			item.Data = seasonData;
			item.ShowHeading = isHeading;
			item.Metadata = description;

			item.Invoked += new EventHandler(delegate(object sender, EventArgs args)
			{
				ThumbnailCommand tc = (ThumbnailCommand) sender;
				Season season = (Season)tc.Data;

				// The -1 entry opens the actors page for the whole series; any other season opens
				// its episode list.
				if (season.SeasonNumber != -1)
					Application.Current.GoToGalleryPage(new EpisodeGallery(season));
				else
					Application.Current.GoToGalleryPage(new ActorsGallery(CurrentSeries));
			});

			item.OnFocus += new EventHandler(delegate(object sender, EventArgs args)
			{
				ThumbnailCommand tc = (ThumbnailCommand)sender;
				SeasonGallery owner = (SeasonGallery)tc.Owner;
				// Focus changes update the owner's CurrentSeason, which raises a property change
				// only when the season differs.
				owner.CurrentSeason = (Season)tc.Data;
			});

			return item;
		}

		public override int JumpTo(string searchText)
		{
			searchText = searchText.ToLower();

			int seasonNumber;
			// Only whole numbers are accepted; for seasons [1, 3, 5], "3" returns 1, while "4" or
			// "x" returns -1.
			if (!int.TryParse(searchText, out seasonNumber))
				return -1;

			Season selected = Seasons.SingleOrDefault(s => s.SeasonNumber == seasonNumber);

			if (selected == null)
				return -1;

			return Seasons.IndexOf(selected);
		}

		/// <summary>
		/// Completes the loading for a slow virtual list item.
		/// </summary>
		protected void CompleteGalleryItem(VirtualList list, int index)
		{
			ThumbnailCommand item = (ThumbnailCommand)list[index];
			CompleteGalleryItem(item, (Season)item.Data);
		}

		/// <summary>
		/// Completes the loading for a slow virtual list item.
		/// </summary>
		protected void CompleteGalleryItem(ThumbnailCommand item, Season seasonData)
		{
			// Real seasons use their own image file; the -1 entry switches to the embedded actors
			// image.
			string image = "file://" + seasonData.ImageLocation;

			if (seasonData.SeasonNumber == -1)
				image = "resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/actors";

			item.Image = LoadImage(image);
		}

		public Season CurrentSeason
		{
			get { return currentSeason; }
			set { if (currentSeason != value) { currentSeason = value; FirePropertyChanged("CurrentSeason"); } }
		}
		private Season currentSeason;


		public Image BackgroundImage
		{
			get
			{
				// The image is looked up on each read, falling back to a clear resource image when
				// the series folder has no fanart.jpg.
				string imageFile = System.IO.Path.Combine(CurrentSeries.FolderLocation, "fanart.jpg");
				if (File.Exists(imageFile))
					return new Image("file://" + imageFile);
				else
					return new Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/clear");
			}
		}

		public bool ShowBackgroundImage
		{
			get
			{
				string imageFile = System.IO.Path.Combine(CurrentSeries.FolderLocation, "fanart.jpg");
				return File.Exists(imageFile);
			}
		}

		public Series CurrentSeries { get; set; }
		public List<Season> Seasons { get; set; }
	}
}
