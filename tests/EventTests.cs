namespace Tests {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Realterm;
    using Stubs;
    using Xunit;

    ///EventTests
    /// <summary>
    /// Handlers go through RealtermIntf to the event provider and its sink helpers, as the runtime
    /// joins them. The last handler is never removed: that ends in Marshal.ReleaseComObject,
    /// which needs a real COM connection point, as Dispose does after its Unadvise calls.
    /// </summary>
    public class EventTests {

        private readonly ComponentStandIn standIn = new ComponentStandIn();
        private readonly List<string> calls = new List<string>();

        [Fact]
        public void CaptureRaisesCountAndStop() {
            RealtermIntf rt = standIn;
            rt.OnCaptureCount += () => calls.Add("count");
            rt.OnCaptureStop += () => calls.Add("stop");
            rt.StartCapture();
            rt.PutString("ab");
            rt.PutChar((byte)'c');
            rt.StopCapture();
            // Counts are raised per Receive call and not per character: "ab" gives one count, 'c'
            // gives another, and StopCapture adds one stop.
            Assert.Equal(new[] { "count", "count", "stop" }, calls);
        }

        [Fact]
        public void DataTriggerPassesItsFiveArgumentsAndTheTimerReachesItsHandler() {
            RealtermIntf rt = standIn;
            List<object[]> triggers = new List<object[]>();
            rt.OnDataTrigger += (index, timeout, data, size, reenable) => triggers.Add(new object[] { index, timeout, data, size, reenable });
            rt.OnTimer += () => calls.Add("timer");
            rt.DataTriggerSet(2, "", "^J", 0, 110, true, false, false);
            rt.EnableDataTrigger(2);
            rt.PutString("hello\n");
            standIn.Tick();
            // For "hello\n", the empty start string and the line-feed end string give "hello" with
            // a size of 5. The timeout argument is false, and reenable echoes AutoEnable, which is
            // true.
            Assert.Equal(new object[] { 2, false, "hello", 5, true }, Assert.Single(triggers));
            // The match also queued the packet, so the wait returns it at once.
            Assert.Equal("hello", rt.WaitforDataTrigger(110));
            Assert.Equal(new[] { "timer" }, calls);
        }

        [Fact]
        public void HandlerAddedTwiceIsCalledTwiceUntilOneIsRemoved() {
            RealtermIntf rt = standIn;
            IRealtermIntfEvents_OnCaptureStopEventHandler handler = () => calls.Add("stop");
            rt.OnCaptureStop += handler;
            rt.OnCaptureStop += handler;
            rt.StopCapture();
            rt.OnCaptureStop -= handler;
            rt.StopCapture();
            // Both registrations run on the first stop (2 calls), and one remains after the
            // removal (1 more), giving 3.
            Assert.Equal(3, calls.Count);
        }

        [Fact]
        public void RemovingWhatWasNeverAddedChangesNothing() {
            RealtermIntf rt = standIn;
            IRealtermIntfEvents_OnTimerEventHandler added = () => calls.Add("added");
            rt.OnTimer -= added;
            rt.OnTimer += added;
            rt.OnTimer -= () => calls.Add("never added");
            rt.OnCaptureStop -= () => calls.Add("never added");
            standIn.Tick();
            Assert.Equal(new[] { "added" }, calls);
        }

        [Fact]
        public void DisposingTheProviderDetachesItsHandlers() {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(IRealtermIntfEvents_Event), typeof(ComEventInterfaceAttribute));
            IRealtermIntfEvents_Event provider = (IRealtermIntfEvents_Event)Activator.CreateInstance(attribute.EventProvider, standIn);
            provider.OnTimer += () => calls.Add("timer");
            provider.OnCaptureStop += () => calls.Add("stop");
            // Record.Exception swallows whatever Dispose throws once its Unadvise calls are done.
            // The test then only checks that no handler is still attached.
            Record.Exception(() => ((IDisposable)provider).Dispose());
            standIn.Tick();
            standIn.StopCapture();
            Assert.Empty(calls);
        }
    }

}
