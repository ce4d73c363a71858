using System;
using System.Globalization;
using Xamarin.Forms;

namespace birthData.Converter
{
    /// <summary>
    /// The "converter" resource of DatePkr: a selected year (clsyears.isselected) shows
    /// LightGreen like the picked date and month buttons, the others Transparent.
    /// </summary>
    public class SelectedColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? Color.LightGreen : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color color && color == Color.LightGreen;
        }
    }
}
