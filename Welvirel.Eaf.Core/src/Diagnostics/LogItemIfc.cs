/*
 * One log entry: its text, category, severity, extra named properties and the time it was written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Welvirel.Eaf.Core.Diagnostics
{
    public interface LogItemIfc
    {
        string Message { get; set; }
        string Category { get; set; }
        TraceEventType Severity { get; set; }
        IDictionary<string, Object> Properties { get; set; }
        DateTime Timestamp { get; set; }
    }
}
