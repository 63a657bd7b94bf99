using System;
using System.Globalization;
using System.Windows.Controls;

namespace Welvirel.Eaf.WpfLib.Core.Validation
{
    /// <summary>
    /// This class is a ValidationRule class to validate the range Min..Max.
    /// It stores the Default, Min and Max value as integer
    /// </summary>
    public class RangeValidationRule : ValidationRule
    {
        private int? m_default;
        private int m_min;
        private int m_max;

        // ************************************

        public RangeValidationRule()
        {}

        // ************************************

        /// <summary>
        /// Schränkt in der UI den Wert auf den Bereich definiert durch Min..Max ein.
        /// </summary>
        /// <param name="value">Der zu überprüfende Wert</param>
        /// <param name="cultureInfo">Die lokalen Einstellungen.</param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int nValue = 0;
            try
            {
                // see http://stackoverflow.com/questions/13976915/integervalidation-with-validationrule-is-not-working

                if (((String)value).Length > 0)
                    nValue = Int32.Parse((String)value, CultureInfo.CurrentCulture);
            }
            catch
            {
                return new ValidationResult(false, "Ungültiger Wert");
            }

            if ((nValue < Min) || (nValue > Max))
            {
                return new ValidationResult(false, String.Format(CultureInfo.CurrentCulture, "Der Wert muss im Bereich {0}...{1} sein",Min,Max));
            }

            return new ValidationResult(true, null);
        }

        // ************************************

        public int? Default { get { return m_default; } set { m_default = value; } }
        public int Min { get { return m_min; } set { m_min = value; } }
        public int Max { get { return m_max; } set { m_max = value; } }
    }
}
