/*
 * A one-way converter that picks a brush for a bool. It uses element 0 of a Brush[] parameter for
 * true and element 1 for false, or the standard and inactive line brushes when no array of at
 * least two is given.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Welvirel.Eaf.WpfLib.Core.Themes;

namespace Welvirel.Eaf.WpfLib.Core.ValueConverters
{
    #region ValueConversion
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BoolToBrushConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            try
            {
                // Any value that is not a bool, including null, counts as false.
                Boolean bValue = (value is bool && (bool)value);

                Brush[] brushes = parameter as Brush[];
                if (brushes != null && brushes.Length >= 2)
                    return (bValue) ? brushes[0] : brushes[1];
                else
                    return (bValue) ? ThemeConstants.BRUSH_LINE_STANDARD : ThemeConstants.BRUSH_LINE_INACTIVE;
            }
            catch
            {
                return ThemeConstants.BRUSH_BACKGROUND_ERROR;
            }
        }

        public Object ConvertBack(Object value, Type targetTypes, Object parameter, CultureInfo culture)
        {
            // Conversion back is refused, so bindings using this converter must be OneWay.
            throw new NotSupportedException();
        }
    }
    #endregion
}
