/*
 * Picks the episodes still needing a file: those with no file location that have already aired by
 * today, or that have no air date at all.
 */
using System;
using System.Linq;
using System.Windows.Data;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EpisdoeListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // Any value that is not an entity set of episodes yields null, the same as a null
            // value.
            var episodes = value as System.Data.Linq.EntitySet<Episode>;
            if (episodes == null)
                return null;

            return episodes.Where(e => string.IsNullOrEmpty(e.FileLocation) &&
                                  (!e.FirstAired.HasValue || e.FirstAired.Value.Date <= DateTime.Now.Date)).ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
