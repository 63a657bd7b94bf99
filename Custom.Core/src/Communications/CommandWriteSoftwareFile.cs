/*
 * Request command that only forwards its response parser and timeout to CommandBase. Unlike its
 * sibling commands, it assigns no m_commandString in this class.
 */
using Welvirel.Eaf.Core.Communications;
using System;

namespace Custom.Core.Communications
{
    public class CommandWriteSoftwareFile : CommandBase
    {
        // ----------------------------------------------------------------------
        //
        // ***** Constructors and Destructor **************
        public CommandWriteSoftwareFile(CommandResponseIfc response, TimeSpan timeout) :
            base(response, timeout)
        {
        }
    }
}
