/*
 * Exposes each mapped table of the MyVideoViewer database as a queryable Table property on a LINQ
 * to SQL DataContext, with the column and association mapping read from the entity classes'
 * attributes. Every property simply returns GetTable for its entity type. Queries built on these
 * tables run against the database when they are enumerated, and changes made through them are
 * saved by SubmitChanges.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	/// <summary>
	/// LINQ to SQL context of the MyVideoViewer database: trailers, TV series and playback positions.
	/// The schema that it maps is MyVideoViewer.sql beside the project.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="MyVideoViewer")]
	public class VideoViewer : System.Data.Linq.DataContext
	{
		/// <summary>
		/// Static, so every context instance shares one attribute mapping source and the attribute
		/// model is built once rather than once per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// The string is passed to DataContext, which takes it as either a connection string or a
		/// database file path.
		/// </summary>
		public VideoViewer(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Entities read through any of these tables are tracked by this one context until
		/// SubmitChanges writes their changes.
		/// </summary>
		public System.Data.Linq.Table<Banner> Banners
		{
			get
			{
				return this.GetTable<Banner>();
			}
		}
		
		public System.Data.Linq.Table<Banner_Color> Banner_Colors
		{
			get
			{
				return this.GetTable<Banner_Color>();
			}
		}
		
		public System.Data.Linq.Table<Color> Colors
		{
			get
			{
				return this.GetTable<Color>();
			}
		}
		
		public System.Data.Linq.Table<Episode> Episodes
		{
			get
			{
				return this.GetTable<Episode>();
			}
		}
		
		public System.Data.Linq.Table<Episode_Person> Episode_Persons
		{
			get
			{
				return this.GetTable<Episode_Person>();
			}
		}
		
		public System.Data.Linq.Table<Genre> Genres
		{
			get
			{
				return this.GetTable<Genre>();
			}
		}
		
		public System.Data.Linq.Table<Language> Languages
		{
			get
			{
				return this.GetTable<Language>();
			}
		}
		
		public System.Data.Linq.Table<MediaPlayback> MediaPlaybacks
		{
			get
			{
				return this.GetTable<MediaPlayback>();
			}
		}
		
		public System.Data.Linq.Table<MovieTrailer> MovieTrailers
		{
			get
			{
				return this.GetTable<MovieTrailer>();
			}
		}
		
		public System.Data.Linq.Table<MovieTrailer_Genre> MovieTrailer_Genres
		{
			get
			{
				return this.GetTable<MovieTrailer_Genre>();
			}
		}
		
		public System.Data.Linq.Table<MovieTrailer_Person> MovieTrailer_Persons
		{
			get
			{
				return this.GetTable<MovieTrailer_Person>();
			}
		}
		
		public System.Data.Linq.Table<Network> Networks
		{
			get
			{
				return this.GetTable<Network>();
			}
		}
		
		public System.Data.Linq.Table<Person> Persons
		{
			get
			{
				return this.GetTable<Person>();
			}
		}
		
		public System.Data.Linq.Table<Rating> Ratings
		{
			get
			{
				return this.GetTable<Rating>();
			}
		}
		
		public System.Data.Linq.Table<Season> Seasons
		{
			get
			{
				return this.GetTable<Season>();
			}
		}
		
		public System.Data.Linq.Table<Series> Series
		{
			get
			{
				return this.GetTable<Series>();
			}
		}
		
		public System.Data.Linq.Table<Series_Genre> Series_Genres
		{
			get
			{
				return this.GetTable<Series_Genre>();
			}
		}
		
		public System.Data.Linq.Table<Series_Person> Series_Persons
		{
			get
			{
				return this.GetTable<Series_Person>();
			}
		}
		
		public System.Data.Linq.Table<Studio> Studios
		{
			get
			{
				return this.GetTable<Studio>();
			}
		}
		
		public System.Data.Linq.Table<TVContentRating> TVContentRatings
		{
			get
			{
				return this.GetTable<TVContentRating>();
			}
		}
		
		public System.Data.Linq.Table<TVStatus> TVStatus
		{
			get
			{
				return this.GetTable<TVStatus>();
			}
		}
	}
}
