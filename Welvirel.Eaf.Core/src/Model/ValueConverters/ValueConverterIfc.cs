/*
 * Two-way value conversion that takes the same parameters as the WPF IValueConverter: value,
 * target type, parameter and culture.
 */
using System;
using System.Globalization;

namespace Welvirel.Eaf.Core.Model.ValueConverters
{
    public interface ValueConverterIfc
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

}
