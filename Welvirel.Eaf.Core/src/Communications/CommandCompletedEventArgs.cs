/*
 * Immutable result of one send: a success flag and the response object that parsed the reply.
 */
using System;

namespace Welvirel.Eaf.Core.Communications
{
    /// <summary>
    /// Generic EventArgs for CommandQueue with a connection to a Source
    /// - Simple like: - (Source)sender : Answer (ConnectionStateEventArgs: IsConnected) (CommandCompleted: CommandResponseBase)
    /// - Complex like: - (Source)sender : Answer On Progress (ConnectionStateEventArgs: IsConnected) (CommandCompleted: CommandResponseBase) (CommandCompleted: System.double)
    /// </summary>
    public class CommandCompletedEventArgs: EventArgs
    {
        private readonly bool m_isSucceeded;
        private readonly CommandResponseIfc m_response;

        public CommandCompletedEventArgs(bool isSucceeded, CommandResponseIfc response)
        {
            m_isSucceeded = isSucceeded;
            m_response = response;
        }

        /// <summary>
        /// Returns the success flag passed to the constructor. SerialConnection passes true when the
        /// command was sent, even when the wait timed out, and false when sending failed, so check
        /// the response itself for the outcome.
        /// </summary>
        public bool IsConnected
        {
            get { return m_isSucceeded; }
        }

        public CommandResponseIfc Response
        {
            get { return m_response; }
        }

    }
}
