/*
 * Display states for a button, stored as short, with Description text on every member except
 * Standard.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model
{
    public enum ButtonStatusEnum : short
    {
        /// <summary>
        /// Standard is set to 1, so Inactive is 2 and the rest count up to Ok at 8; no member has
        /// the default value 0.
        /// </summary>
        Standard = 1,
        [Description("Inactive")]
        Inactive,
        [Description("Active")]
        Active,
        [Description("Warning")]
        Warning,
        [Description("Error")]
        Error,
        [Description("Neutral")]
        Neutral,
        [Description("Transition")]
        Transition,
        [Description("Ok")]
        Ok
    }
}
