/*
 * Formats a log item as one text record and appends it to a per-day log file. The record holds the
 * timestamp, severity, category and message separated by semicolons, then one "key:<tab>value"
 * line per property, and ends in CRLF. The file path is cached together with its date and is
 * rebuilt only when the current date changes, which also creates the configured log directory if
 * needed. Each call opens the file, writes and flushes the record, and closes the file again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Welvirel.Eaf.Core.Diagnostics
{
    public class LogFileWriter : LogWriterIfc
    {
        /// <summary>
        /// Date that the cached path belongs to; its default value never equals today, so the first
        /// write always builds the path.
        /// </summary>
        private DateTime m_fileDate;
        private String m_filePath;


        public void WriteItem(LogItemIfc logItem)
        {
            if (logItem != null)
            {
                System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
                strbuilder.Append(logItem.Timestamp.ToString());
                strbuilder.Append(";");
                strbuilder.Append(logItem.Severity);
                strbuilder.Append(";");
                strbuilder.Append(logItem.Category);
                strbuilder.Append(";");
                strbuilder.Append(logItem.Message);
                if (logItem.Properties != null)
                {
                    foreach (KeyValuePair<String, Object> prop in logItem.Properties)
                    {
                        // AppendLine comes before each property, so the message and every property
                        // get their own line, and no line break follows the last one until the
                        // CRLF below.
                        strbuilder.AppendLine().Append(String.Format(CultureInfo.CurrentCulture, "{0}:\t{1}", prop.Key, prop.Value));
                    }
                }
                strbuilder.Append("\r\n");

                if (m_fileDate != DateTime.Now.Date)
                {
                    this.m_fileDate = DateTime.Now.Date;

                    String logDirPath = Logger.LoggerConfig.LogPath;

                    if (!Directory.Exists(logDirPath))
                    {
                        Directory.CreateDirectory(logDirPath);
                    }

                    // The date, machine name and process id together keep processes on one machine
                    // from writing to the same file.
                    String fileName = m_fileDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture) + " " + Environment.MachineName + " " + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + ".log";
                    m_filePath = Path.Combine(logDirPath, fileName);
                }

                // Append keeps the earlier records of the same day; Create is used only when the
                // day's file does not exist yet.
                FileMode fmode = File.Exists(m_filePath) ? FileMode.Append : FileMode.Create;

                using (FileStream fstream = new FileStream(m_filePath, fmode, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fstream))
                    {
                        sw.Write(strbuilder.ToString());
                        sw.Flush();
                        fstream.Flush();
                    }
                }
            }
        }
    }
}
