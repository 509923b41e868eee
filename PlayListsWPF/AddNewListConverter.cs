/*
 * Multi-binding converter that returns true only when the first value is a non-empty string and
 * the second value, an index, is below 0.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace PlayListsWPF
{
    public class AddNewListEnableConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(values[0] as string))
            {
                return false;
            }
            // An index of 0 or more counts as a selected entry: 2 gives false, and -1 passes.
            if ((int)values[1] > -1)
            {
                return false; 
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
