/*
 * Request command that forwards its response parser and timeout to CommandBase and sets the
 * outgoing text to "SW;\r", one semicolon-ended field and a carriage return.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandSoftwareVersion : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandSoftwareVersion(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
            m_commandString = "SW;\r";
        }
    }
}
