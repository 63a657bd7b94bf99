/*
 * Request command that hands its response parser and timeout to CommandBase and fixes its text as
 * "DL;57600;\r", two semicolon-ended fields followed by a carriage return.
 */
using System;
using Welvirel.Eaf.Core.Communications;

namespace Custom.Core.Communications
{
    public class CommandChangeBaudrate : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandChangeBaudrate(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
            m_commandString = "DL;57600;\r";
        }
    }
}
