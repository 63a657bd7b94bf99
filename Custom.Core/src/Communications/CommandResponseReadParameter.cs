/*
 * Parses a parameter read-out whose last non-empty field must be "OK". The split fields are kept
 * in DataFields and the untouched reply in Data, so callers can pick out the values.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandResponseReadParameter : CommandResponseBase
    {
        /// <summary>
        /// Starts as an empty array rather than null, so DataFields can be read before any Parse.
        /// </summary>
        private string[] m_dataFields = new string[0];

        private string m_data;

        // Properties
        //
        // ******** ResponseStrings ********
        public override string ResponseString
        {
            get { return m_responseString; }
        }

        // ******** DataFields ********
        public string[] DataFields
        {
            get { return m_dataFields; }
            set { m_dataFields = value; }
        }

        // ******** Data ********
        public string Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        // ----------------------------------------------------------------------
        //
        // ***** Public CommandResponseIfc Methods **************
        public override bool Parse(string responeString)
        {
            // Empty fields are dropped, so trailing separators do not hide the closing "OK". An
            // all-empty reply gives a zero-length array, and its index -1 throws and is caught, so
            // Parse returns false.
            string[] responseArray = responeString.Split(SEPARATOR, StringSplitOptions.RemoveEmptyEntries);

            try
            {
                if (responseArray[responseArray.Length - 1].Equals("OK"))
                {
                    m_responseString = responseArray[responseArray.Length - 1];
                    DataFields = responseArray;
                    Data = responeString;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
