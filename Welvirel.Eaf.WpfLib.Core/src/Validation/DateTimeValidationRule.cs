/*
 * A WPF ValidationRule that accepts a date/time string if it parses and, when the optional limits
 * are set, falls within MaxDaysInPast days before today and MaxDaysInFuture days after today. A
 * null limit disables that check, and error messages are German text.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Welvirel.Eaf.WpfLib.Core.Validation
{
    /// <summary>
    /// This class is a ValidationRule class to validate a DateTime as string.
    /// </summary>
    public class DateTimeValidationRule : ValidationRule
    {
        private int? m_maxDaysInPast;
        private int? m_maxDaysInFuture;

        // ************************************

        public DateTimeValidationRule()
        { }

        // ************************************

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            DateTime testDateTimeValue = DateTime.Now;
            // The value must be a string or null; null fails the parse. TryParse uses the current
            // culture rather than the cultureInfo argument, and it overwrites the initial
            // DateTime.Now.
            if (!DateTime.TryParse((String)value, out testDateTimeValue))
                return new ValidationResult(false, "Ungültiger Wert");

            // Both limits count from today's midnight. With MaxDaysInPast = 3, any time on the day
            // three days back passes. With MaxDaysInFuture = 3, midnight three days ahead passes,
            // but 00:01 on that day fails.
            if (MaxDaysInPast != null && DateTime.Compare(testDateTimeValue, DateTime.Today.AddDays(-MaxDaysInPast.Value)) < 0)
                return new ValidationResult(false, String.Format(CultureInfo.CurrentCulture, "Der Wert darf nicht mehr als {0} Tage in der Vergangenheit liegen", MaxDaysInPast.Value));

            if (MaxDaysInFuture != null && DateTime.Compare(testDateTimeValue, DateTime.Today.AddDays(MaxDaysInFuture.Value)) > 0)
                return new ValidationResult(false, String.Format(CultureInfo.CurrentCulture, "Der Wert darf nicht mehr als {0} Tage in der Zukunft liegen", MaxDaysInFuture.Value));

            return new ValidationResult(true, null);
        }

        // ************************************

        public int? MaxDaysInPast { get { return m_maxDaysInPast; } set { m_maxDaysInPast = value; } }
        public int? MaxDaysInFuture { get { return m_maxDaysInFuture; } set { m_maxDaysInFuture = value; } }
    }
}
