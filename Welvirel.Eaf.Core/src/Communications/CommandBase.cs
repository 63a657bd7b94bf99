/*
 * Holds one command for a connection to send: a payload that is a command string, a file name or
 * an in-memory stream, plus the response object that parses the reply and the timeout for waiting
 * on it. Response and timeout are fixed at construction, while the three payload sources are
 * settable. SerialConnection checks Filename first, then Stream, and falls back to CommandString,
 * so only one source is used per send.
 */
using System;
using System.IO;

namespace Welvirel.Eaf.Core.Communications
{
    public abstract class CommandBase : CommandIfc    
    {
        protected const string DATA_CR_SEPARATOR = "\r";

        protected string m_commandString;
        protected string m_filename;
        protected MemoryStream m_stream;
        protected CommandResponseIfc m_commandResponse;
        protected TimeSpan m_timeout;
        protected int m_progress;

        public CommandBase(CommandResponseIfc response, TimeSpan timeout)
        {
            m_commandResponse = response;
            m_timeout = timeout;
        }

        #region CommandBase Members

        public string CommandString
        {
            set
            {
                m_commandString = value;
            }

            get
            {
                return m_commandString;
            }
        }

        public string Filename
        {
            set
            {
                m_filename = value;
            }

            get
            {
                return m_filename;
            }
        }

        /// <summary>
        /// When SerialConnection sends this stream, it reads from the stream's current position and
        /// closes it afterwards, so one stream serves a single send.
        /// </summary>
        public MemoryStream Stream
        {
            set
            {
                m_stream = value;
            }

            get
            {
                return m_stream;
            }
        }

        public CommandResponseIfc CommandResponse
        {
            get
            {
                return m_commandResponse;
            }
        }

        /// <summary>
        /// Exposes the integer m_progress as a double, so it only ever holds whole-number values.
        /// </summary>
        public double Progress { get { return m_progress; } }

        public TimeSpan TimeOut
        {
            get
            {
                return m_timeout;
            }
        }

        #endregion
    }
}
