/*
 * Describes a keyed event record with start, end and acknowledge timestamps, where SetGone and Ack
 * take the time to record and Status is read-only.
 */
using System;

namespace Welvirel.Eaf.Core.Model.Event
{
    public interface EventIfc<TEventKey>
    {
        void SetGone(DateTime timestamp);
        void Ack(DateTime timestamp);

        TEventKey Key { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        DateTime TimestampStart { get; set; }
        DateTime? TimestampEnd { get; set; }
        DateTime? TimestampAck { get; set; }
        EventStatusEnum Status { get; }
    }
}
