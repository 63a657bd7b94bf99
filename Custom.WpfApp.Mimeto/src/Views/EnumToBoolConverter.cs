using System;
using System.Globalization;
using System.Windows.Data;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Checks a radio button when the enum value is the one named by the converter parameter, and
    /// writes that value back when the button gets checked.
    /// </summary>
    public class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }
}
