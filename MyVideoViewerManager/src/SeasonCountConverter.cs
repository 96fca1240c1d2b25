/*
 * Marks a season that has no files: " *" when every episode in the set lacks a file location,
 * including an empty set, and an empty string when at least one has a file or the value is not an
 * episode entity set.
 */
using System;
using System.Linq;
using System.Windows.Data;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    [ValueConversion(typeof(object), typeof(string))]
    public class SeasonCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var episodes = value as System.Data.Linq.EntitySet<Episode>;
            if (episodes == null)
                return "";

            if (episodes.Where(e => !string.IsNullOrEmpty(e.FileLocation)).Count() > 0)
                return "";

            return " *";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
