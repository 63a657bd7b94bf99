using System;

namespace Welvirel.Eaf.Core.Diagnostics
{
    /// <summary>
    /// Marks a class whose work is written to the log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class LoggingAttribute : Attribute
    {
    }
}
