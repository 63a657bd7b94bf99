/*
 * Tracks alarms and events reported by observers and keeps an active list, a history capped at
 * 1000 entries and an overall status. Observer groups are added with AddEventObserverGroup. Each
 * observer change reaches HandleChange, marshalled onto MainModelBase's synchronization context
 * when one is set, and HandleChange opens or closes entries in the active list and records new
 * ones in the history. Ack acknowledges all active entries and drops those that are already gone.
 * Each HandleCyclicTasks call checks watchdogs, refreshes the status and calls ForwardAlarms at
 * most once per 5000 ms.
 */
namespace Welvirel.Eaf.Model.Event
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Model;
    using Welvirel.Eaf.Core.Model.Event;
    using Welvirel.Eaf.Core.Model.Notify;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Event-Model Implementierung
    /// </summary>
    /// <typeparam name="TEventKey">Event-Key-Typ</typeparam>
    [Logging]
    public abstract class EventModelBase<TEventKey> : ModelBase
    {
        /// <summary>Zeitintervall zwischen zwei Weiterleitungen von Alarmen</summary>
        private const double ALARM_FORWARD_INTERVAL_MS = 5000;

        /// <summary>Maximale Anzahl von Alarmen in der Historie</summary>
        private const int ALARM_HISTORY_COUNT_MAX = 1000;

        /// <summary>Zeige auch quittierte gegangene Alarme in der Bedienmaske</summary>
        private const bool SHOW_UNACKGONE = false;

        /// <summary>Event-Beoabachter-Gruppe</summary>
        protected List<EventObserverGroupIfc<int>> m_eventObserverGroupList;

        /// <summary>Liste aktiver Events</summary>
        protected ObservableCollection<EventIfc<TEventKey>> m_eventActiveColl;

        /// <summary>Liste historischer Events, Alarme</summary>
        protected ObservableCollection<EventIfc<TEventKey>> m_eventHistoryColl;

        /// <summary>Alarm forward time stamp in Universal time</summary>
        protected DateTime m_alarmForwardTimestampUtc;

        /// <summary>Event-Status</summary>
        protected NotifyIfc<EventStatusEnum> m_eventStatus;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public EventModelBase()
        {
            m_eventObserverGroupList = new List<EventObserverGroupIfc<int>>();
            m_eventActiveColl = new ObservableCollection<EventIfc<TEventKey>>();
            m_eventHistoryColl = new ObservableCollection<EventIfc<TEventKey>>();
            // The forward interval starts at construction, so the first ForwardAlarms call happens
            // only after more than 5000 ms.
            m_alarmForwardTimestampUtc = DateTime.UtcNow;
            m_eventStatus = new NotifyBase<EventStatusEnum>(EventStatusEnum.Ok);
        }

        /// <summary>
        /// Event-Beobachter-Gruppe hinzufügen
        /// </summary>
        /// <param name="eventObserverGroup">Event-Beobachter-Gruppe</param>
        public void AddEventObserverGroup(EventObserverGroupIfc<int> eventObserverGroup)
        {
            m_eventObserverGroupList.Add(eventObserverGroup);

            foreach (EventObserverIfc<int> eo in eventObserverGroup.EventList)
            {
                // The group exposes observers typed by int. Each observer must also implement
                // EventObserverIfc<TEventKey>, otherwise this cast throws InvalidCastException.
                var eventObserver = (EventObserverIfc<TEventKey>)eo;
                eventObserver.EventChanged += EventObserver_EventChanged;
                // The observer's current state is applied right away, so an observer that is
                // already active produces an event. This call runs on the calling thread.
                HandleChange(eventObserver.Key, eventObserver.Active);
            }

            SetEventStatus();
        }

        /// <summary>
        /// Zyklische Event-Tasks abwickeln
        /// </summary>
        public void HandleCyclicTasks()
        {
            m_eventObserverGroupList.ForEach(eo => eo.CheckWatchdog());
            SetEventStatus();

            // Forwarding needs strictly more than 5000 ms since the last forward. The timestamp is
            // reset after ForwardAlarms returns, so time spent forwarding is not counted.
            if ((DateTime.UtcNow - m_alarmForwardTimestampUtc).TotalMilliseconds > ALARM_FORWARD_INTERVAL_MS)
            {
                ForwardAlarms();
                m_alarmForwardTimestampUtc = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Quittieren
        /// </summary>
        public void Ack()
        {
            SynchronizationContext synchronizationContext = MainModelBase.SynchronizationContext;
            if (synchronizationContext != null)
            {
                // Send blocks until HandleAck has run on the context, so the acknowledgement is
                // complete when Ack returns.
                synchronizationContext
                    .Send((d) => HandleAck(), null);
                return;
            }

            HandleAck();
        }

        /// <summary>
        /// Active Alarm- und Event-Liste
        /// </summary>
        public ObservableCollection<EventIfc<TEventKey>> EventActiveColl
        {
            get { return m_eventActiveColl; }
        }

        /// <summary>
        /// Alarm- und Event-Historie
        /// </summary>
        public ObservableCollection<EventIfc<TEventKey>> EventHistoryColl
        {
            get { return m_eventHistoryColl; }
        }

        /// <summary>
        /// Event-Status
        /// </summary>
        public NotifyIfc<EventStatusEnum> EventStatus
        {
            get { return m_eventStatus; }
        }

        /// <summary>
        /// Event Beobachtereignis 'Event-Wert geändert'
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">Event-Ereignis-Argumente</param>
        void EventObserver_EventChanged(object sender, EventChangedEventArgs<TEventKey> e)
        {
            SynchronizationContext synchronizationContext = MainModelBase.SynchronizationContext;
            if (synchronizationContext != null)
            {
                // Synchronous Send keeps every update of the observable collections on the
                // context's thread and finished before SetEventStatus runs.
                synchronizationContext
                    .Send((d) => HandleChange(e.EventKey, e.Active), null);
            }
            else
            {
                HandleChange(e.EventKey, e.Active);
            }

            SetEventStatus();
        }

        /// <summary>
        /// Änderung abwickeln
        /// </summary>
        /// <param name="key">Schlüssel</param>
        /// <param name="active">True wenn aktiver Alarm</param>
        private void HandleChange(TEventKey key, bool active)
        {
            var now = DateTime.Now;

            var existing = false;
            // Walking backwards keeps the indexes of entries not yet visited valid when RemoveAt
            // shifts the items behind them.
            for (int i = m_eventActiveColl.Count - 1; i >= 0; i--)
            {
                var eventActive = m_eventActiveColl[i];
                if (eventActive.Key.Equals(key))
                {
                    // When the key turns active, an entry that has already ended is passed over.
                    // An open entry means the alarm is already shown, so no new event is created.
                    if (active)
                    {
                        if (eventActive.TimestampEnd != null)
                        {
                            continue;
                        }

                        existing = true;
                        break;
                    }

                    // When the key turns inactive, every entry with this key is marked gone if it
                    // is still open and is then removed. With SHOW_UNACKGONE false the skip below
                    // does not apply, so entries are removed whether or not they were
                    // acknowledged.
                    if (eventActive.TimestampEnd == null)
                    {
                        eventActive.SetGone(now);
                    }

                    if (SHOW_UNACKGONE && eventActive.TimestampAck != null)
                    {
                        continue;
                    }

                    m_eventActiveColl.RemoveAt(i);
                }
            }

            if (active && !existing)
            {
                var eventNew = CreateEvent(key);
                // New events go to index 0, so both lists are ordered newest first.
                m_eventActiveColl.Insert(0, eventNew);

                // The oldest entries are trimmed before the insert, so the history never exceeds
                // 1000. For example, with 1000 entries one is removed and the insert brings the
                // count back to 1000.
                while (m_eventHistoryColl.Count >= ALARM_HISTORY_COUNT_MAX)
                {
                    m_eventHistoryColl.RemoveAt(m_eventHistoryColl.Count - 1);
                }

                m_eventHistoryColl.Insert(0, eventNew);
            }

            SetEventStatus();
        }

        /// <summary>
        /// Quittieren abwickeln
        /// </summary>
        private void HandleAck()
        {
            var now = DateTime.Now;

            // All active entries get the same acknowledgement time. Entries that are still active
            // stay in the list as acknowledged entries.
            for (int i = m_eventActiveColl.Count - 1; i >= 0; i--)
            {
                var eventActive = m_eventActiveColl[i];
                eventActive.Ack(now);

                if (eventActive.TimestampEnd != null)
                {
                    m_eventActiveColl.RemoveAt(i);
                }
            }

            SetEventStatus();
        }

        /// <summary>
        /// Event-Status einstellen
        /// </summary>
        private void SetEventStatus()
        {
            // Status rule: no active entries gives Ok, any unacknowledged entry gives Error, and
            // otherwise the status is Warning. For example, two active entries with one
            // acknowledged give Error; after Ack, a still-active alarm remains acknowledged and
            // gives Warning.
            if (m_eventActiveColl.Count == 0)
            {
                m_eventStatus.Value = EventStatusEnum.Ok;
                return;
            }

            var cntUnackedEvent = m_eventActiveColl
                .Where(e => !e.TimestampAck.HasValue)
                .Count();

            m_eventStatus.Value = (cntUnackedEvent > 0) ? EventStatusEnum.Error : EventStatusEnum.Warning;
        }

        /// <summary>
        /// Event should be created by derived class
        /// </summary>
        /// <param name="key">Event-Key</param>
        /// <returns>Event</returns>
        protected abstract EventIfc<TEventKey> CreateEvent(TEventKey key);

        /// <summary>
        /// Forward alarms to an other application like HMI
        /// </summary>
        protected abstract void ForwardAlarms();
    }
}
