/*
 * Observes one keyed event, raising EventChanged and exposing read-only validity and active flags.
 */
namespace Welvirel.Eaf.Core.Model.Event
{
    public interface EventObserverIfc<TEventKey>
    {
        event EventChangedEventHandler<TEventKey> EventChanged;

        TEventKey Key { get; }

        bool IsValid { get; }

        bool Active { get; }
    }
}
