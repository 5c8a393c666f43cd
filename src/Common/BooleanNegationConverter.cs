/*
 * Binding converter that inverts a boolean in both directions.
 */
using Microsoft.UI.Xaml.Data;
using System;

namespace WelbeTix.Common
{
    public sealed class BooleanNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Anything that is not a bool, null included, converts to true.
            return !(value is bool) || !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return !(value is bool) || !(bool)value;
        }
    }
}
