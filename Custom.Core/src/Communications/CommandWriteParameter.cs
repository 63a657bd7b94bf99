/*
 * Request command that forwards its response parser and timeout to CommandBase and sets the
 * outgoing text to "WS;\r", one semicolon-ended field and a carriage return.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandWriteParameter : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandWriteParameter(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
            m_commandString = "WS;\r";
        }
    }
}
