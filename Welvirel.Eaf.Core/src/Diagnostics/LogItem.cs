/*
 * Holds one log entry's message, category, severity, optional property dictionary and timestamp
 * behind settable properties, and the file writer reads these properties. Both constructors stamp
 * the entry with the local time at construction. The four-argument constructor chains to the
 * parameterless one for that, then stores its arguments, keeping the dictionary reference as
 * passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Welvirel.Eaf.Core.Diagnostics
{
    public class LogItem : LogItemIfc
    {
        private String m_message;
        private String m_category;
        private TraceEventType m_severity;
        private IDictionary<String, Object> m_properties;
        private DateTime m_timeStamp;

        public LogItem()
        {
            m_timeStamp = DateTime.Now;
        }

        public LogItem(string message, string category, TraceEventType severity, IDictionary<string, object> properties) : this()
        {
            m_message = message;
            m_category = category;
            m_severity = severity;
            m_properties = properties;
        }

        #region Implementation of LogItemIfc

        /// <summary>
        /// Message consisting of the messagetext and parameters added to the message.
        /// </summary>
        public string Message { get { return m_message; } set { m_message = value; } }

        /// <summary>
        /// The message details
        /// </summary>
        public string Category { get { return m_category; } set { m_category = value; } }

        /// <summary>
        /// The file writer appends this enum to a StringBuilder, so it appears in the file as its
        /// name, such as Information.
        /// </summary>
        public TraceEventType Severity { get { return m_severity; } set { m_severity = value; } }

        /// <summary>
        /// May be null; the file writer then writes no property lines.
        /// </summary>
        public IDictionary<string, Object> Properties { get { return m_properties; } set { m_properties = value; } }

        /// <summary>
        /// The time and date message created
        /// </summary>
        public DateTime Timestamp { get { return m_timeStamp; } set { m_timeStamp = value; } }
        #endregion
    }
}
