/*
 * Converts a bound index into an enabled flag: true for 0 or more, false for -1. It works one way
 * only; converting back throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace PlayListsWPF
{
    public class SelectedItemToEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value > -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }   
}
