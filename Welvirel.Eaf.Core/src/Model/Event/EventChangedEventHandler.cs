/*
 * Handler signature for events that carry EventChangedEventArgs keyed by TEventKey.
 */
namespace Welvirel.Eaf.Core.Model.Event
{
    public delegate void EventChangedEventHandler<TEventKey>(object sender, EventChangedEventArgs<TEventKey> e);
}
