/*
 * Request command that hands its response parser and timeout to CommandBase and fixes the text it
 * sends as "BL;\r", one semicolon-ended field followed by a carriage return.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandBootloaderVersion : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandBootloaderVersion(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
            m_commandString = "BL;\r";
        }
    }
}
