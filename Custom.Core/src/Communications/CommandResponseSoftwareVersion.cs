/*
 * Parses a version reply into one ResponseString plus a dictionary of key/value pairs taken from
 * fixed field positions. It uses the same field-count cases as the software-type parser, and it
 * fills the dictionary only on the branch that accepts the reply.
 */
using Welvirel.Eaf.Core.Communications;
using System;
using System.Collections.Generic;

namespace Custom.Core.Communications
{
    public class CommandResponseSoftwareVersion : CommandResponseBase
    {
        /// <summary>
        /// Parse never clears this dictionary, so entries build up across calls on one instance. A
        /// repeated key makes Add throw, and the catch turns that into false.
        /// </summary>
        private Dictionary<string, string> m_responseStrings = new Dictionary<string, string>();

        // Properties
        //
        // ******** ResponseStrings ********
        public override string ResponseString
        {
            get { return m_responseString; }
        }

        // ******** ResponseStrings ********
        public Dictionary<string, string> ResponseStrings
        {
            get { return m_responseStrings; }
        }

        // ----------------------------------------------------------------------
        //
        // ***** Public CommandResponseIfc Methods **************
        public override bool Parse(string responeString)
        {
            string[] responseArray = responeString.Split(SEPARATOR, StringSplitOptions.None);

            try
            {
                if (responseArray.Length == 3)
                {
                    if (responseArray[0].Equals("00607") || responseArray[0].Equals("00608"))
                    {
                        // Records the code under the fixed key "SWC", and returns the code itself,
                        // not "SWC", as ResponseString.
                        m_responseStrings.Add("SWC", responseArray[0]);
                        m_responseString = responseArray[0];
                        return true;
                    }
                    else if (responseArray[0].Contains("BOOTLOADER") && responseArray[1].Equals("") && responseArray[2].Equals(""))
                    {
                        m_responseStrings.Add(responseArray[0], null);
                        m_responseString = responseArray[0];
                        return true;
                    }
                }
                if (responseArray.Length > 3)
                {
                    // With four or more fields, field 0 is the key and field 1 is both the value
                    // and ResponseString. For example, {"A", "1", "", "OK"} stores A mapped to 1.
                    if (responseArray[3].Equals("OK") || responseArray[1].Equals("00813") || responseArray[1].Equals("00818"))
                    {
                        m_responseStrings.Add(responseArray[0], responseArray[1]);
                        m_responseString = responseArray[1];
                        return true;
                    }
                }

                if (responseArray.Length > 6)
                {
                    if (responseArray[6].Equals("OK"))
                    {
                        // Trace with {"A","1","","B","2","","OK"}: field 3 is not "OK" and field 1
                        // is not a code, so this branch stores A mapped to 1 and B mapped to 2. If
                        // the second Add throws, the first entry stays.
                        m_responseStrings.Add(responseArray[0], responseArray[1]);
                        m_responseStrings.Add(responseArray[3], responseArray[4]);
                        m_responseString = responseArray[1];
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
