/*
 * General status, stored as short: None is 0 and the default, then Ok is 1, Warning 2 and Error 3.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model
{
    public enum StatusEnum : short
    {
        [Description("None")]
        None = 0,

        [Description("Ok")]
        Ok,

        [Description("Warning detected")]
        Warning,

        [Description("Error detected")]
        Error
    }
}
