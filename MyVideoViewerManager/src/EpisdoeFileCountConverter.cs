/*
 * Marks an episode that has no file: a null value or a value whose text is empty becomes " *", and
 * any other value becomes an empty string.
 */
using System;
using System.Windows.Data;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EpisdoeFileCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return " *";

            var fileName = value.ToString();
            if (!string.IsNullOrEmpty(fileName))
                return "";

            return " *";
        }

        /// <summary>
        /// One-way converter; nothing is converted back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
