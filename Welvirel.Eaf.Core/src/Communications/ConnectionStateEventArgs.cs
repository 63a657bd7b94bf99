/*
 * Immutable connected or disconnected flag for a connection change, with display text derived from
 * it.
 */
using System;

namespace Welvirel.Eaf.Core.Communications
{
    /// <summary>
    /// Generic EventArgs for a connection to a Source
    /// - Simple like: - (Source)sender : Answer (Port Opened)
    /// - Complex like: - (Source)sender : Answer on Request (Port opened) (5 of 10)
    /// </summary>
    public class ConnectionStateEventArgs : EventArgs
    {
        private readonly bool m_isConnected;

        public ConnectionStateEventArgs(bool isConnected)
        {
            m_isConnected = isConnected;
        }

        public bool IsConnected
        {
            get { return m_isConnected; }
        }

        /// <summary>
        /// Maps the flag to a fixed English label: false gives Disconnected and true gives
        /// Connected, whatever the current culture.
        /// </summary>
        public string StateText
        {
            get
            {
                if (!m_isConnected)
                {
                    return "Disconnected";
                }

                else return "Connected";
          
            }
        }
    }
}
