/*
 * Static log front: each write makes a LogItem and hands it to the LogFileWriter when the flag of
 * its severity is on in LoggerConfig. Without a LoggerConfig, and after StopLogger, writes are
 * dropped. A message is formatted only when arguments are given, so a single message may hold
 * braces.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Welvirel.Eaf.Core.Model;

namespace Welvirel.Eaf.Core.Diagnostics
{
    public static class Logger
    {
        #region Fields

        private static readonly object s_lock = new object();
        private static LoggerConfig s_loggerConfig;
        private static LogWriterIfc s_logWriter;

        #endregion

        #region Properties

        /// <summary>
        /// Setting a config starts a new log file writer for its LogPath.
        /// </summary>
        public static LoggerConfig LoggerConfig
        {
            get { return s_loggerConfig; }
            set
            {
                lock (s_lock)
                {
                    s_loggerConfig = value;
                    s_logWriter = value == null ? null : new LogFileWriter();
                }
            }
        }

        #endregion

        #region Write methods

        public static void WriteActivity(string message, params object[] args)
        {
            LoggerConfig config = s_loggerConfig;
            Write(config != null && config.LogActivities, "Activity", TraceEventType.Information, message, args);
        }

        public static void WriteError(string message, params object[] args)
        {
            LoggerConfig config = s_loggerConfig;
            Write(config != null && config.LogErrors, "Error", TraceEventType.Error, message, args);
        }

        public static void WriteWarning(string message, params object[] args)
        {
            LoggerConfig config = s_loggerConfig;
            Write(config != null && config.LogWarnings, "Warning", TraceEventType.Warning, message, args);
        }

        public static void WriteDebug(string message, params object[] args)
        {
            LoggerConfig config = s_loggerConfig;
            Write(config != null && config.LogDebugMessages, "Debug", TraceEventType.Verbose, message, args);
        }

        /// <summary>
        /// Ends logging: later writes are dropped until a LoggerConfig is set again.
        /// </summary>
        public static void StopLogger()
        {
            lock (s_lock)
            {
                s_logWriter = null;
            }
        }

        #endregion

        #region Private methods

        private static void Write(bool isEnabled, string category, TraceEventType severity, string message, object[] args)
        {
            if (!isEnabled)
            {
                return;
            }
            if (args != null && args.Length > 0)
            {
                message = string.Format(CultureInfo.CurrentCulture, message, args);
            }
            lock (s_lock)
            {
                if (s_logWriter != null)
                {
                    s_logWriter.WriteItem(new LogItem(message, category, severity, null));
                }
            }
        }

        #endregion
    }
}
