/*
 * Declares the COM binding for a terminal automation object: a dual command interface, a
 * dispatch-only event interface, a creatable class that forwards every call to the COM object, and
 * delegate types for the events. Code creates the object with new RealtermIntf(), which the
 * CoClass attribute maps to RealtermIntfClass, then calls commands such as PutString or
 * StartCapture on it. Subscribing to an event goes through IRealtermIntfEvents_Event, whose
 * ComEventInterface attribute hands the add and remove calls to IRealtermIntfEvents_EventProvider.
 * The GUIDs and DispId numbers must match the server's type library, so they cannot be changed
 * here alone.
 */
namespace Realterm {
    using System.Runtime.InteropServices;
    using System;

    ///IRealtermIntf
    [GuidAttribute("2130F381-39E1-11D7-BA0F-00E018852F5E")]
    [ComImport()]
    [TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IRealtermIntf {

        /// <summary>
        /// No InterfaceType is given, so as a ComImport interface this one is dual: early-bound
        /// calls go through vtable slots in declaration order, while DispId serves late binding.
        /// Reordering members, even ones with out-of-sequence ids like DiskFree (24) after
        /// SelectTabSheet (25), moves their slots.
        /// </summary>
        [DispId(10)]
        void Close();

        [DispId(11)]
        void StartCapture();

        [DispId(12)]
        void StartCaptureAppend();

        [DispId(13)]
        void StopCapture();

        [DispId(22)]
        void PutString([MarshalAs(UnmanagedType.BStr), In] string S);

        [DispId(25)]
        bool SelectTabSheet([MarshalAs(UnmanagedType.BStr), In] string TabCaption);

        [DispId(24)]
        double DiskFree([MarshalAs(UnmanagedType.I4), In] int Drive);

        /// <summary>
        /// The byte is marshalled as an unsigned 8-bit value (U1), so it covers 0 to 255 with no
        /// sign conversion.
        /// </summary>
        [DispId(27)]
        void PutChar([MarshalAs(UnmanagedType.U1), In] byte C);

        [DispId(29)]
        double DiskSize([MarshalAs(UnmanagedType.I4), In] int Drive);

        [DispId(51)]
        void ClearTerminal();

        [DispId(54)]
        void NewlineTerminal();

        /// <summary>
        /// ControlNum records a default of 1 but has no Optional flag, so the C# compiler does not
        /// treat it as optional and callers pass it explicitly.
        /// </summary>
        [DispId(58)]
        bool AddCannedSendString([MarshalAs(UnmanagedType.BStr), In] string SendString, [DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int ControlNum);

        /// <summary>
        /// Delimiter is both Optional and defaulted, so C# callers may omit it and byte 44 is
        /// passed in its place.
        /// </summary>
        [DispId(201)]
        void TimeStamp([MarshalAs(UnmanagedType.I4), In] int Style, [Optional, DefaultParameterValue(((byte)(44))), MarshalAs(UnmanagedType.U1), In] byte Delimiter);

        /// <summary>
        /// Index, when omitted, is 1 here and in DisableDataTrigger.
        /// </summary>
        [DispId(202)]
        void EnableDataTrigger([Optional, DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index);

        [DispId(203)]
        void DisableDataTrigger([Optional, DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index);

        [DispId(204)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string WaitforDataTrigger([MarshalAs(UnmanagedType.I4), In] int Timeout);

        /// <summary>
        /// All eight parameters record defaults (index 1, empty start string, end string ^J, packet
        /// size 0, timeout 110, three false flags), but none is marked Optional, so C# callers pass
        /// every argument.
        /// </summary>
        [DispId(206)]
        void DataTriggerSet([DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index, [DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr), In] string StartString, [DefaultParameterValue("^J"), MarshalAs(UnmanagedType.BStr), In] string EndString, [DefaultParameterValue(0), MarshalAs(UnmanagedType.I4), In] int PacketSIze, [DefaultParameterValue(110), MarshalAs(UnmanagedType.I4), In] int Timeout, [DefaultParameterValue(false), In] bool AutoEnable, [DefaultParameterValue(false), In] bool IgnoreCase, [DefaultParameterValue(false), In] bool IncludeStrings);
    }

    ///IRealtermIntfEvents
    [GuidAttribute("2130F382-39E1-11D7-BA0F-00E018852F5E")]
    [ComImport()]
    [TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRealtermIntfEvents {

        /// <summary>
        /// The event interface is dispatch-only, so the server raises each event through IDispatch
        /// by DispId; here the numbers, not the declaration order, must match the server.
        /// </summary>
        [PreserveSig]
        [DispId(1)]
        void OnTimer();

        [PreserveSig]
        [DispId(2)]
        void OnCaptureCount();

        [PreserveSig]
        [DispId(3)]
        void OnCaptureStop();

        /// <summary>
        /// Data is marshalled from a VARIANT (Struct) and arrives as a plain object, with Size
        /// passed alongside as a separate integer.
        /// </summary>
        [DispId(201)]
        void OnDataTrigger([MarshalAs(UnmanagedType.I4), In] int Index, [In] bool Timeout, [MarshalAs(UnmanagedType.Struct), In] object Data, [MarshalAs(UnmanagedType.I4), In] int Size, [In] bool Reenable);
    }

    ///RealtermIntf
    [GuidAttribute("2130F381-39E1-11D7-BA0F-00E018852F5E")]
    [ComImport()]
    [CoClassAttribute(typeof(RealtermIntfClass))]
    public interface RealtermIntf : IRealtermIntf, IRealtermIntfEvents_Event {
    }

    ///IRealtermIntfEvents_Event
    [ComEventInterfaceAttribute(typeof(IRealtermIntfEvents), typeof(IRealtermIntfEvents_EventProvider))]
    [ComVisible(false)]
    public interface IRealtermIntfEvents_Event {

        /// <summary>
        /// Each event here is subscribed through IRealtermIntfEvents_EventProvider, named in the
        /// ComEventInterface attribute; ComVisible(false) keeps this interface out of what COM
        /// sees.
        /// </summary>
        event IRealtermIntfEvents_OnTimerEventHandler OnTimer;

        event IRealtermIntfEvents_OnCaptureCountEventHandler OnCaptureCount;

        event IRealtermIntfEvents_OnCaptureStopEventHandler OnCaptureStop;

        event IRealtermIntfEvents_OnDataTriggerEventHandler OnDataTrigger;
    }

    ///RealtermIntfClass
    [GuidAttribute("2130F383-39E1-11D7-BA0F-00E018852F5E")]
    [TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfaces("Realterm.IRealtermIntfEvents\0\0")]
    [ComImport()]
    public class RealtermIntfClass : IRealtermIntf, RealtermIntf, IRealtermIntfEvents_Event {
        /// <summary>
        /// The class is ComImport with extern members, so it has no .NET bodies: the runtime
        /// creates the COM object from the class GUID and sends each call to the matching member of
        /// the server, using the same DispIds as IRealtermIntf.
        /// </summary>
        [DispId(10)]
        public virtual extern void Close();

        [DispId(11)]
        public virtual extern void StartCapture();

        [DispId(12)]
        public virtual extern void StartCaptureAppend();

        [DispId(13)]
        public virtual extern void StopCapture();

        [DispId(22)]
        public virtual extern void PutString([MarshalAs(UnmanagedType.BStr), In] string S);

        [DispId(25)]
        public virtual extern bool SelectTabSheet([MarshalAs(UnmanagedType.BStr), In] string TabCaption);

        [DispId(24)]
        public virtual extern double DiskFree([MarshalAs(UnmanagedType.I4), In] int Drive);

        [DispId(27)]
        public virtual extern void PutChar([MarshalAs(UnmanagedType.U1), In] byte C);

        [DispId(29)]
        public virtual extern double DiskSize([MarshalAs(UnmanagedType.I4), In] int Drive);

        [DispId(51)]
        public virtual extern void ClearTerminal();

        [DispId(54)]
        public virtual extern void NewlineTerminal();

        [DispId(58)]
        public virtual extern bool AddCannedSendString([MarshalAs(UnmanagedType.BStr), In] string SendString, [DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int ControlNum);

        [DispId(201)]
        public virtual extern void TimeStamp([MarshalAs(UnmanagedType.I4), In] int Style, [Optional, DefaultParameterValue(((byte)(44))), MarshalAs(UnmanagedType.U1), In] byte Delimiter);

        [DispId(202)]
        public virtual extern void EnableDataTrigger([Optional, DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index);

        [DispId(203)]
        public virtual extern void DisableDataTrigger([Optional, DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index);

        [DispId(204)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string WaitforDataTrigger([MarshalAs(UnmanagedType.I4), In] int Timeout);

        [DispId(206)]
        public virtual extern void DataTriggerSet([DefaultParameterValue(1), MarshalAs(UnmanagedType.I4), In] int Index, [DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr), In] string StartString, [DefaultParameterValue("^J"), MarshalAs(UnmanagedType.BStr), In] string EndString, [DefaultParameterValue(0), MarshalAs(UnmanagedType.I4), In] int PacketSIze, [DefaultParameterValue(110), MarshalAs(UnmanagedType.I4), In] int Timeout, [DefaultParameterValue(false), In] bool AutoEnable, [DefaultParameterValue(false), In] bool IgnoreCase, [DefaultParameterValue(false), In] bool IncludeStrings);

        /// <summary>
        /// ComSourceInterfaces names the event interface as a list ended by two null characters,
        /// which ties these extern events to IRealtermIntfEvents.
        /// </summary>
        public virtual extern event IRealtermIntfEvents_OnTimerEventHandler OnTimer;

        public virtual extern event IRealtermIntfEvents_OnCaptureCountEventHandler OnCaptureCount;

        public virtual extern event IRealtermIntfEvents_OnCaptureStopEventHandler OnCaptureStop;

        public virtual extern event IRealtermIntfEvents_OnDataTriggerEventHandler OnDataTrigger;
    }

    ///IRealtermIntfEvents_OnTimerEventHandler
    [ComVisible(false)]
    public delegate void IRealtermIntfEvents_OnTimerEventHandler();

    ///IRealtermIntfEvents_OnCaptureCountEventHandler
    [ComVisible(false)]
    public delegate void IRealtermIntfEvents_OnCaptureCountEventHandler();

    ///IRealtermIntfEvents_OnCaptureStopEventHandler
    [ComVisible(false)]
    public delegate void IRealtermIntfEvents_OnCaptureStopEventHandler();

    ///IRealtermIntfEvents_OnDataTriggerEventHandler
    [ComVisible(false)]
    public delegate void IRealtermIntfEvents_OnDataTriggerEventHandler([MarshalAs(UnmanagedType.I4), In] int Index, [In] bool Timeout, [MarshalAs(UnmanagedType.Struct), In] object Data, [MarshalAs(UnmanagedType.I4), In] int Size, [In] bool Reenable);
}
