/*
 * These tests drive the static Logger through its LoggerConfig property. Each config points at a
 * fresh temp folder, and the tests read back every .log file written there. One test checks that
 * formatted activity lines are written only while LogActivities is on, and that an error written
 * while LogErrors is unset is dropped. The other checks that a write with no config, or after
 * StopLogger, leaves no folder at all.
 */
using System;
using System.IO;
using System.Linq;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.Core.Model;
using Xunit;

namespace Mimeto.Tests
{
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form is 32 hex digits with no hyphens. xUnit builds a new class instance
        /// for each test, so each test gets its own folder.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "MimetoTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // LoggerConfig is static, so it is cleared here so that later tests do not log into a
            // deleted folder.
            Logger.LoggerConfig = null;
            if (Directory.Exists(m_folder))
            {
                Directory.Delete(m_folder, true);
            }
        }

        private string LogText()
        {
            // All .log files are joined, so the tests do not depend on the file name Logger picks.
            return string.Concat(Directory.GetFiles(m_folder, "*.log").Select(File.ReadAllText));
        }

        [Fact]
        public void ActivityIsWrittenOnlyWhenSwitchedOn()
        {
            Logger.LoggerConfig = new LoggerConfig { LogActivities = true, LogPath = m_folder };
            Logger.WriteActivity("Board {0} found", "COM3");
            // This call has no format arguments, and the braces must survive unchanged.
            Logger.WriteActivity("Set {braces} alone");
            Logger.WriteError("Error is off");

            Logger.LoggerConfig = new LoggerConfig { LogActivities = false, LogErrors = true, LogPath = m_folder };
            Logger.WriteActivity("Activity is off");

            string text = LogText();
            Assert.Contains("Board COM3 found", text);
            Assert.Contains("Set {braces} alone", text);
            // "is off" matches both the error and the activity written while their switch was off.
            Assert.DoesNotContain("is off", text);
        }

        [Fact]
        public void WritesWithoutConfigOrAfterStopAreDropped()
        {
            Logger.LoggerConfig = null;
            Logger.WriteError("dropped");

            Logger.LoggerConfig = new LoggerConfig { LogErrors = true, LogPath = m_folder };
            Logger.StopLogger();
            Logger.WriteError("dropped");

            // No folder means nothing was written, and the logger did not even create its
            // directory.
            Assert.False(Directory.Exists(m_folder));
        }
    }
}
