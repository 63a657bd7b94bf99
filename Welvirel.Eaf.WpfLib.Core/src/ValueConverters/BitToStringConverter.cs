using System;
using System.Windows.Data;
using System.Globalization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.WpfLib.Core.ValueConverters
{
	[ValueConversion(typeof(Boolean), typeof(String))]
	public class BitToStringConverter : IValueConverter
	{
		/// <summary>
		/// Convert a boolean to one of the two strings of the parameter array
		/// </summary>
		/// <param name="value">The boolean value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			String[] values = (parameter as String).Split('|');

			if (values.Length >= 3)
			{
				Byte bit = Byte.Parse(values[0], CultureInfo.InvariantCulture);
				Int32 val = System.Convert.ToInt32(value, CultureInfo.InvariantCulture);

				Boolean bValue = BitHelper.IsSet(val, bit);

				if (!bValue)
					return values[1];
				else
					return values[2];
			}

			return String.Empty;
		}

		/// <summary>
		/// No supported
		/// </summary>
        /// <param name="value">The string value</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return false;
		}
	}
}
