/*
 * Accepts a reply only when its first field is "OK" and its second is empty, and then stores "OK"
 * as ResponseString. Any other reply makes Parse return false.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandResponseChangeBaudrate : CommandResponseBase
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
                // A single-field reply such as {"OK"} throws on the second index. The catch
                // swallows that, so Parse returns false.
                if (responseArray[0].Equals("OK") && responseArray[1].Equals(""))
                {
                    m_responseString = responseArray[0];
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
