/*
 * Stand-in for Prism's logger facade (Prism is not served here): the bootstrapper's logger, which
 * writes to the trace listeners.
 */
using System.Diagnostics;

namespace Prism.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    public class TextLogger : ILoggerFacade
    {
        public void Log(string message, Category category, Priority priority)
        {
            Trace.WriteLine(string.Format("{0}: {1} ({2})", category, message, priority));
        }
    }
}
