/*
 * Classifies a reply by how many fields it splits into. A three-field reply starting with one of
 * two fixed codes maps to "SWC", and every other accepted reply keeps its first field as
 * ResponseString.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandResponseSoftwareType : CommandResponseBase
    {
        // Properties
        //
        // ******** ResponseStrings ********
        public override string ResponseString
        {
            get { return m_responseString; }
        }

        // ----------------------------------------------------------------------
        //
        // ***** Public CommandResponseIfc Methods **************
        public override bool Parse(string responeString)
        {
            string[] responseArray = responeString.Split(SEPARATOR, StringSplitOptions.None);

            try
            {
                // For three fields, a first field of "00607" or "00608" maps to "SWC", and one
                // containing "BOOTLOADER" is kept as it is. Any other three-field reply fails both
                // later length tests and returns false.
                if (responseArray.Length == 3)
                {
                    if (responseArray[0].Equals("00607") || responseArray[0].Equals("00608"))
                    {
                        m_responseString = "SWC";
                        return true;
                    }
                    else if (responseArray[0].Contains("BOOTLOADER"))
                    {
                        m_responseString = responseArray[0];
                        return true;
                    }
                }
                if (responseArray.Length > 3)
                {
                    if (responseArray[3].Equals("OK") || responseArray[1].Equals("00813") || responseArray[1].Equals("00818"))
                    {
                        m_responseString = responseArray[0];
                        return true;
                    }
                }

                // This test is reached only when a reply of four or more fields failed the test
                // above, meaning field 3 was not "OK" and field 1 was neither code. Seven or more
                // fields then need "OK" at index 6.
                if (responseArray.Length > 6)
                {
                    if (responseArray[6].Equals("OK"))
                    {
                        m_responseString = responseArray[0];
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
