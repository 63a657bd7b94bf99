/*
 * Carries the key of an event and whether it is now active to handlers of a changed event; both
 * values are fixed in the constructor and only read afterwards.
 */
using System;

namespace Welvirel.Eaf.Core.Model.Event
{
    /// <summary>
    /// An event observer's event went active or inactive.
    /// </summary>
    public class EventChangedEventArgs<TEventKey> : EventArgs
    {
        private readonly TEventKey m_eventKey;
        private readonly bool m_active;

        public EventChangedEventArgs(TEventKey eventKey, bool active)
        {
            m_eventKey = eventKey;
            m_active = active;
        }

        public TEventKey EventKey
        {
            get { return m_eventKey; }
        }

        public bool Active
        {
            get { return m_active; }
        }
    }
}
