/*
 * Wraps a Series_Person link as a model item exposing the person's name and a display line that
 * adds the role when one is set.
 */
using MyVideoViewerLibrary;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class TVActor : ModelItem
    {
		public Series_Person SeriesPerson
		{
			get; set;
		}

		public string ActorName
		{
			get
			{
				return SeriesPerson.Person.PersonName;
			}
		}

		/// <summary>
		/// Gives "Name as Role", or the name alone when the role is null or empty.
		/// </summary>
		public string ActorDescription
		{
			get
			{
				if(string.IsNullOrEmpty(SeriesPerson.Role))
					return ActorName;
				else
					return string.Format("{0} as {1}", SeriesPerson.Person.PersonName, SeriesPerson.Role);
			}
		}

		public TVActor()
		{
		}

		public TVActor(Series_Person seriesPerson)
		{
			SeriesPerson = seriesPerson;
		}
    }
}
