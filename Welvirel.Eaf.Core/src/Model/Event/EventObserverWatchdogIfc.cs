/*
 * Extends the event observer contract with a CheckWatchdog operation for watchdog observers.
 */
namespace Welvirel.Eaf.Core.Model.Event
{
    public interface EventObserverWatchdogIfc<TEventKey>: EventObserverIfc<TEventKey>
    {
        void CheckWatchdog();
    }
}
