// A stand-in for the COM component that these interfaces drive, which needs Windows and is not
// rebuilt here. It takes the place of `new RealtermIntf()`: what is sent comes straight back as
// received, and its events reach the event provider through its own connection point.
namespace Stubs {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text.RegularExpressions;
    using Realterm;

    ///ComponentStandIn
    public class ComponentStandIn : RealtermIntf, IConnectionPointContainer, IConnectionPoint {

        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private static readonly string[] Sheets = { "Terminal", "Capture", "Send", "Data Trigger" };

        private IRealtermIntfEvents_Event provider;
        private readonly Dictionary<int, IRealtermIntfEvents> sinks = new Dictionary<int, IRealtermIntfEvents>();
        private int lastCookie;
        private readonly Dictionary<int, DataTrigger> triggers = new Dictionary<int, DataTrigger>();
        private readonly Queue<string> packets = new Queue<string>();

        public EnumCaptureMode CaptureMode { get; private set; }
        public string TerminalText { get; private set; } = "";
        public string CapturedText { get; private set; } = "";
        public string CurrentSheet { get; private set; } = "Terminal";
        public List<string>[] CannedSendStrings { get; } = { new List<string>(), new List<string>() };
        public int TimeStampStyle { get; private set; }
        public byte TimeStampDelimiter { get; private set; }
        public bool Closed { get; private set; }

        ///DataTrigger
        private class DataTrigger {
            public string Start, End, Buffer = "";
            public int PacketSize, Timeout;
            public bool AutoEnable, IgnoreCase, IncludeStrings, Enabled;
        }

        /// <summary>
        /// Made on the first add or remove, as the runtime makes it for a COM object.
        /// </summary>
        private IRealtermIntfEvents_Event Provider {
            get {
                if (provider == null) {
                    ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(IRealtermIntfEvents_Event), typeof(ComEventInterfaceAttribute));
                    provider = (IRealtermIntfEvents_Event)Activator.CreateInstance(attribute.EventProvider, this);
                }
                return provider;
            }
        }

        public event IRealtermIntfEvents_OnTimerEventHandler OnTimer {
            add { Provider.OnTimer += value; }
            remove { Provider.OnTimer -= value; }
        }

        public event IRealtermIntfEvents_OnCaptureCountEventHandler OnCaptureCount {
            add { Provider.OnCaptureCount += value; }
            remove { Provider.OnCaptureCount -= value; }
        }

        public event IRealtermIntfEvents_OnCaptureStopEventHandler OnCaptureStop {
            add { Provider.OnCaptureStop += value; }
            remove { Provider.OnCaptureStop -= value; }
        }

        public event IRealtermIntfEvents_OnDataTriggerEventHandler OnDataTrigger {
            add { Provider.OnDataTrigger += value; }
            remove { Provider.OnDataTrigger -= value; }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) {
            if (riid != typeof(IRealtermIntfEvents).GUID) {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }

        /// <summary>
        /// This throws NotSupportedException, whereas a COM connection point container hands back
        /// an enumerator over its connection points.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) {
            throw new NotSupportedException();
        }

        public void GetConnectionInterface(out Guid pIID) {
            pIID = typeof(IRealtermIntfEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie) {
            pdwCookie = ++lastCookie;
            // A sink that lacks IRealtermIntfEvents makes this cast throw InvalidCastException,
            // whereas COM's Advise returns CONNECT_E_CANNOTCONNECT for such a sink.
            sinks.Add(pdwCookie, (IRealtermIntfEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie) {
            if (!sinks.Remove(dwCookie)) {
                throw new COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }
        }

        public void EnumConnections(out IEnumConnections ppEnum) {
            throw new NotSupportedException();
        }

        private void Raise(Action<IRealtermIntfEvents> call) {
            foreach (IRealtermIntfEvents sink in new List<IRealtermIntfEvents>(sinks.Values)) {
                call(sink);
            }
        }

        /// <summary>
        /// The component's timer raises OnTimer each period; here the caller says when.
        /// </summary>
        public void Tick() {
            Raise(sink => sink.OnTimer());
        }

        public void Close() {
            Closed = true;
        }

        public void StartCapture() {
            CaptureMode = EnumCaptureMode.cmOn;
            CapturedText = "";
        }

        public void StartCaptureAppend() {
            CaptureMode = EnumCaptureMode.cmAppend;
        }

        public void StopCapture() {
            CaptureMode = EnumCaptureMode.cmOff;
            Raise(sink => sink.OnCaptureStop());
        }

        public void PutString(string S) {
            Receive(S);
        }

        public void PutChar(byte C) {
            Receive(((char)C).ToString());
        }

        /// <summary>
        /// No serial port here: what is sent is received at once, as through a loopback plug.
        /// </summary>
        private void Receive(string text) {
            TerminalText += text;
            if (CaptureMode != EnumCaptureMode.cmOff) {
                CapturedText += text;
                Raise(sink => sink.OnCaptureCount());
            }
            foreach (KeyValuePair<int, DataTrigger> trigger in triggers) {
                foreach (char c in text) {
                    if (trigger.Value.Enabled) {
                        trigger.Value.Buffer += c;
                        Match(trigger.Key, trigger.Value);
                    }
                }
            }
        }

        private void Match(int index, DataTrigger trigger) {
            StringComparison comparison = trigger.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int start = trigger.Buffer.IndexOf(trigger.Start, comparison);
            if (start < 0) {
                return;
            }
            int end = trigger.Buffer.IndexOf(trigger.End, start + trigger.Start.Length, comparison);
            if (end < 0) {
                return;
            }
            string packet = trigger.IncludeStrings
                ? trigger.Buffer.Substring(start, end + trigger.End.Length - start)
                : trigger.Buffer.Substring(start + trigger.Start.Length, end - start - trigger.Start.Length);
            trigger.Buffer = trigger.Buffer.Substring(end + trigger.End.Length);
            trigger.Enabled = trigger.AutoEnable;
            packets.Enqueue(packet);
            Raise(sink => sink.OnDataTrigger(index, false, packet, packet.Length, trigger.AutoEnable));
        }

        public bool SelectTabSheet(string TabCaption) {
            if (Array.IndexOf(Sheets, TabCaption) < 0) {
                return false;
            }
            CurrentSheet = TabCaption;
            return true;
        }

        /// <summary>
        /// Drive 0 is the drive of the current directory; this machine has no other.
        /// </summary>
        public double DiskFree(int Drive) {
            return Drive == 0 ? new DriveInfo(Directory.GetCurrentDirectory()).AvailableFreeSpace : -1;
        }

        public double DiskSize(int Drive) {
            return Drive == 0 ? new DriveInfo(Directory.GetCurrentDirectory()).TotalSize : -1;
        }

        public void ClearTerminal() {
            TerminalText = "";
        }

        public void NewlineTerminal() {
            TerminalText += Environment.NewLine;
        }

        public bool AddCannedSendString(string SendString, int ControlNum) {
            if (string.IsNullOrEmpty(SendString) || ControlNum < 1 || ControlNum > 2) {
                return false;
            }
            CannedSendStrings[ControlNum - 1].Add(SendString);
            return true;
        }

        public void TimeStamp(int Style, byte Delimiter) {
            TimeStampStyle = Style;
            TimeStampDelimiter = Delimiter;
        }

        public void EnableDataTrigger(int Index) {
            triggers[Index].Enabled = true;
        }

        public void DisableDataTrigger(int Index) {
            triggers[Index].Enabled = false;
        }

        public string WaitforDataTrigger(int Timeout) {
            return packets.Count > 0 ? packets.Dequeue() : "";
        }

        /// <summary>
        /// StartString and EndString are written in caret notation: ^J is a line feed, ^M a
        /// carriage return.
        /// </summary>
        public void DataTriggerSet(int Index, string StartString, string EndString, int PacketSIze, int Timeout, bool AutoEnable, bool IgnoreCase, bool IncludeStrings) {
            triggers[Index] = new DataTrigger {
                Start = Caret(StartString), End = Caret(EndString), PacketSize = PacketSIze, Timeout = Timeout,
                AutoEnable = AutoEnable, IgnoreCase = IgnoreCase, IncludeStrings = IncludeStrings, Enabled = AutoEnable };
        }

        private static string Caret(string text) {
            return Regex.Replace(text, @"\^(.)", m => ((char)(char.ToUpperInvariant(m.Groups[1].Value[0]) ^ 0x40)).ToString());
        }
    }

}
