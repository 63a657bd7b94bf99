/*
 * Covers three parts: the board parameter filters, which pick their keys out of a parsed
 * read-parameter reply; EventModelBase, driven here through small hand-made event, observer and
 * group classes; and IoClientModel's per-type provider cache, which here hands out the OPC UA stub
 * provider. In the event test the observer raises EventChanged, the model creates events through
 * CreateEvent, and the assertions follow the active list, the history and the overall status
 * through a whole alarm cycle.
 */
using System;
using System.Collections.Generic;
using Custom.Core.Communications;
using Custom.Model.Filter;
using Welvirel.Eaf.Core.Model.Event;
using Welvirel.Eaf.Core.Model.IoClient;
using Welvirel.Eaf.Model.Event;
using Welvirel.Eaf.Model.IoClient;
using Welvirel.Eaf.Model.IoClient.OpcUa;
using Xunit;

namespace Mimeto.Tests
{
    public class FilterAndEventTests
    {
        /// <summary>
        /// Parses a complete reply and hands back its fields; the assertion stops the test if the
        /// reply is malformed, so the filters always get a full field list.
        /// </summary>
        private static string[] DataFields(string reply)
        {
            CommandResponseReadParameter response = new CommandResponseReadParameter();
            Assert.True(response.Parse(reply));
            return response.DataFields;
        }

        [Fact]
        public void FiltersKeepOnlyTheirKeysInReplyOrder()
        {
            // The reply splits into VCL02, 3, XYZ01, 5, R17, 8, VMV01, 10, VIC00, 2 and OK.
            string[] fields = DataFields("VCL02;3;\rXYZ01;5;\rR17;8;\rVMV01;10;\rVIC00;2;\rOK;\r");

            // Each filter keeps only its own keys, with their values, in the order they came and
            // closes with an OK line: VCL02 and VMV01 go to the control board, R17 and VIC00 to
            // the display board, and XYZ01 to neither.
            Assert.Equal("VCL02;3;\rVMV01;10;\rOK;\r", new ParameterFilterControlBoard().DoFilter(fields));
            Assert.Equal("R17;8;\rVIC00;2;\rOK;\r", new ParameterFilterDisplayBoard().DoFilter(fields));
        }

        private class TestEvent : EventIfc<int>
        {
            public void SetGone(DateTime timestamp) { TimestampEnd = timestamp; }
            public void Ack(DateTime timestamp) { TimestampAck = timestamp; }
            public int Key { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DateTime TimestampStart { get; set; }
            public DateTime? TimestampEnd { get; set; }
            public DateTime? TimestampAck { get; set; }
            /// <summary>
            /// The status is fixed at Alarm, so every event this test creates counts as an alarm.
            /// </summary>
            public EventStatusEnum Status { get { return EventStatusEnum.Alarm; } }
        }

        private class TestObserver : EventObserverIfc<int>
        {
            public event EventChangedEventHandler<int> EventChanged;
            public int Key { get; set; }
            public bool IsValid { get { return true; } }
            public bool Active { get; private set; }

            public void Set(bool active)
            {
                Active = active;
                // The handler is called without a null check, so Set must come only after the
                // model has subscribed, which happens once the group is added to the model.
                EventChanged(this, new EventChangedEventArgs<int>(Key, active));
            }
        }

        private class TestObserverGroup : EventObserverGroupIfc<int>
        {
            public TestObserverGroup() { EventList = new List<EventObserverIfc<int>>(); }
            /// <summary>
            /// Watchdog handling does nothing here, and WatchdogEvent stays null.
            /// </summary>
            public void SetWatchdogEvent(EventObserverWatchdogIfc<int> watchdogEventObserver) { }
            public void AddEvent(EventObserverIfc<int> eventObserver) { EventList.Add(eventObserver); }
            public void CheckWatchdog() { }
            public EventObserverWatchdogIfc<int> WatchdogEvent { get { return null; } }
            public List<EventObserverIfc<int>> EventList { get; private set; }
        }

        private class AlarmModel : EventModelBase<int>
        {
            /// <summary>
            /// The model's factory for new events; the key is passed through, so the active event
            /// takes the observer's key 7.
            /// </summary>
            protected override EventIfc<int> CreateEvent(int key) { return new TestEvent { Key = key, TimestampStart = DateTime.Now }; }
            /// <summary>
            /// Forwarding is left empty so that the test sees only the model's own collections.
            /// </summary>
            protected override void ForwardAlarms() { }
        }

        [Fact]
        public void EventGoesActiveIsAckedAndGoes()
        {
            TestObserver observer = new TestObserver { Key = 7 };
            TestObserverGroup group = new TestObserverGroup();
            group.AddEvent(observer);
            AlarmModel model = new AlarmModel();
            model.AddEventObserverGroup(group);
            Assert.Empty(model.EventActiveColl);
            // With no active event the overall status starts at Ok.
            Assert.Equal(EventStatusEnum.Ok, model.EventStatus.Value);

            observer.Set(true);
            // Going active adds one event to the active list and one entry to the history, and an
            // active alarm that has not been acknowledged sets the status to Error.
            Assert.Equal(7, Assert.Single(model.EventActiveColl).Key);
            Assert.Single(model.EventHistoryColl);
            Assert.Equal(EventStatusEnum.Error, model.EventStatus.Value);

            // Acknowledging stamps the active event, and the status drops from Error to Warning
            // while the event is still active.
            model.Ack();
            Assert.NotNull(Assert.Single(model.EventActiveColl).TimestampAck);
            Assert.Equal(EventStatusEnum.Warning, model.EventStatus.Value);

            // When the observer clears, the event leaves the active list, its history entry gets
            // an end time, and the status goes back to Ok.
            observer.Set(false);
            Assert.Empty(model.EventActiveColl);
            Assert.NotNull(Assert.Single(model.EventHistoryColl).TimestampEnd);
            Assert.Equal(EventStatusEnum.Ok, model.EventStatus.Value);
        }

        [Fact]
        public void IoClientModelKeepsOneProviderPerTypeUntilTerminate()
        {
            IoClientModel model = new IoClientModel();

            // The first request for a server type creates the provider and initializes it, so the
            // stub reports IsInitialized straight away.
            IoClientProvider provider = Assert.IsType<IoClientProvider>(model.GetIoClientProvider(IoServerItemConfig.IoServerTypeEnum.OpcUa));
            Assert.True(provider.IsInitialized);
            // Later requests for the same type get the cached instance, before and after refresh
            // is switched on.
            Assert.Same(provider, model.GetIoClientProvider(IoServerItemConfig.IoServerTypeEnum.OpcUa));

            model.ActivateRefresh();
            Assert.True(provider.IsRefreshActive);
            Assert.Same(provider, model.GetIoClientProvider(IoServerItemConfig.IoServerTypeEnum.OpcUa));

            // Terminate shuts the provider down and drops it from the cache, so the next request
            // builds a new instance.
            model.Terminate();
            Assert.False(provider.IsInitialized);
            Assert.NotSame(provider, model.GetIoClientProvider(IoServerItemConfig.IoServerTypeEnum.OpcUa));
        }
    }
}
