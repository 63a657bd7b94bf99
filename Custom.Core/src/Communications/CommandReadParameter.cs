/*
 * Request command that passes its response parser and timeout to CommandBase and sets the text
 * sent as "RS;\r", a single semicolon-ended field and a carriage return.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandReadParameter : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandReadParameter(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
            m_commandString = "RS;\r";
        }
    }
}
