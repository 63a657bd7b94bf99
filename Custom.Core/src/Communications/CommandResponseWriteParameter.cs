/*
 * Response handler that accepts any reply. Parse blocks the calling thread for one second, then
 * returns true without reading the text or assigning m_responseString.
 */
using Welvirel.Eaf.Core.Communications;
using System.Threading;

namespace Custom.Core.Communications
{
    public class CommandResponseWriteParameter : CommandResponseBase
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
            Thread.Sleep(1000);
            return true;
        }
    }
}
