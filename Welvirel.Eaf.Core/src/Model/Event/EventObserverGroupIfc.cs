/*
 * Groups event observers with one watchdog observer, which SetWatchdogEvent stores apart from the
 * EventList that AddEvent extends, with CheckWatchdog offered at group level.
 */
using System.Collections.Generic;

namespace Welvirel.Eaf.Core.Model.Event
{
    public interface EventObserverGroupIfc<TEventKey>
    {
        void SetWatchdogEvent(EventObserverWatchdogIfc<TEventKey> watchdogEventObserver);

        void AddEvent(EventObserverIfc<TEventKey> eventObserver);

        void CheckWatchdog();

        EventObserverWatchdogIfc<TEventKey> WatchdogEvent { get; }
        List<EventObserverIfc<TEventKey>> EventList { get; }

    }
}
