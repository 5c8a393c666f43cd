/*
 * Binding converter that maps true to Visible and anything else to Collapsed, and maps back the
 * other way.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;

namespace WelbeTix.Common
{
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only Visible converts back to true; Collapsed or any non-Visibility value gives
            // false.
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
