/*
 * One command for a connection to send: a command string, a file or a stream as payload, the
 * response that parses the reply, and the time to wait for it.
 */
using System;
using System.IO;

namespace Welvirel.Eaf.Core.Communications
{
    public interface CommandIfc
    {
        string CommandString { get; set; }

        string Filename { get; set; }

        MemoryStream Stream { get; set; }

        CommandResponseIfc CommandResponse { get; }

        TimeSpan TimeOut { get; }

        double Progress { get; }
    }
}
