using System;
using System.Globalization;

namespace Welvirel.Eaf.Core.Helpers
{
    public static class GenericHelper
    {
        /// <summary>
        /// Converts the value to the type, or to the underlying type of a nullable type; null stays
        /// null.
        /// </summary>
        public static object ChangeType(Type type, object value)
        {
            if (value == null)
            {
                return null;
            }
            Type targetType = Nullable.GetUnderlyingType(type) ?? type;
            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
