/*
 * Event and alarm states, stored as short, with None at 0, so an unset status reads None.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.Event
{
    public enum EventStatusEnum : short
    {
        [Description("None")]
        None = 0,

        /// <summary>
        /// Values count up from None: Event is 1, Alarm is 2 and Error is 7.
        /// </summary>
        [Description("Event")]
        Event,

        [Description("Alarm")]
        Alarm,

        [Description("AlarmAck")]
        AlarmAck,

        [Description("AlarmGone")]
        AlarmGone,

        [Description("Ok")]
        Ok,

        [Description("Warning")]
        Warning,

        [Description("Error")]
        Error
    }
    
}
