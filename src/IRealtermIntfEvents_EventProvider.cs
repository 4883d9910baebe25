/*
 * Connects .NET handlers to the COM object's event source through the standard connection-point
 * mechanism. The constructor keeps the object's connection-point container; the first add of any
 * event looks up the connection point, and each add then registers a new sink helper with Advise
 * and lists it with its cookie. Each remove finds the first helper holding an equal delegate,
 * unregisters it with Unadvise, and releases the connection point once the list would become
 * empty; Dispose does the same for all remaining helpers. Every method that touches the shared
 * fields locks on the provider, so add, remove and Dispose never interleave.
 */
#pragma warning disable 0108
namespace Realterm {
    using System.Runtime.InteropServices;

    using System;

    ///IRealtermIntfEvents_EventProvider
    internal sealed class IRealtermIntfEvents_EventProvider : IRealtermIntfEvents_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor and never cleared; Init queries it again each time the
        /// connection point has been released.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Set and cleared together with m_ConnectionPoint by Init, the last remove and Dispose;
        /// one entry per registered handler, in subscription order.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add and again after the last remove or Dispose; the add_ methods
        /// test it to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for IRealtermIntfEvents and starts an empty helper list.
        /// Runs only while no helper is connected.
        /// </summary>
        private void Init() {
            // The lookup is keyed by the event interface's GUID taken from its attribute; if the
            // object has no such connection point the call throws and neither field changes.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            System.Guid g = typeof(IRealtermIntfEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Every handler gets its own helper and its own Advise call, so three handlers mean three
        /// sinks and three cookies; the server then calls every sink for every event, and each
        /// helper forwards only the event whose delegate it holds.
        /// </summary>
        public void add_OnTimer(IRealtermIntfEvents_OnTimerEventHandler eventHandler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IRealtermIntfEvents_SinkHelper helper = new IRealtermIntfEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie is the only key Unadvise accepts, so it is stored on the helper
                // before the helper is listed; if Advise throws, the helper is never listed.
                helper.m_dwCookie = cookie;
                helper.m_OnTimerDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// Worked example: handlers A, B, C added in that order give helpers [hA, hB, hC]; removing
        /// B scans index 0, matches at 1, removes it and unadvises its cookie, and since cnt was 3
        /// it stops, leaving [hA, hC]. Removing a handler never added changes nothing, and removing
        /// once after adding twice drops only the first copy.
        /// </summary>
        public void remove_OnTimer(IRealtermIntfEvents_OnTimerEventHandler eventHandler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    // cnt is read before any removal and the loop leaves right after RemoveAt, so
                    // the stale count never indexes past the shortened list.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt)) {
                        do {
                            IRealtermIntfEvents_SinkHelper helper = ((IRealtermIntfEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate equality compares target and method, so a separately
                            // created delegate for the same method on the same object still
                            // matches; helpers for other events have this field null and are
                            // skipped.
                            if (((helper.m_OnTimerDelegate != null) 
                                        && helper.m_OnTimerDelegate.Equals(eventHandler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // cnt counts the list before removal, so 1 < cnt means other
                                // helpers remain; when cnt is 1 the list is now empty and the
                                // connection point is released.
                                if ((1 < cnt)) {
                                    break;
                                }
                                // Releasing and clearing both fields returns the provider to its
                                // starting state, so the next add runs Init and fetches a fresh
                                // connection point.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
        }
        
        /// <summary>
        /// Same registration as add_OnTimer; only the helper field that receives the handler
        /// differs, and the same holds for the other add_ and remove_ pairs below.
        /// </summary>
        public void add_OnCaptureCount(IRealtermIntfEvents_OnCaptureCountEventHandler eventHandler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IRealtermIntfEvents_SinkHelper helper = new IRealtermIntfEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCaptureCountDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OnCaptureCount(IRealtermIntfEvents_OnCaptureCountEventHandler eventHandler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt)) {
                        do {
                            IRealtermIntfEvents_SinkHelper helper = ((IRealtermIntfEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnCaptureCountDelegate != null) 
                                        && helper.m_OnCaptureCountDelegate.Equals(eventHandler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
        }
        
        public void add_OnCaptureStop(IRealtermIntfEvents_OnCaptureStopEventHandler eventHandler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IRealtermIntfEvents_SinkHelper helper = new IRealtermIntfEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCaptureStopDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OnCaptureStop(IRealtermIntfEvents_OnCaptureStopEventHandler eventHandler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt)) {
                        do {
                            IRealtermIntfEvents_SinkHelper helper = ((IRealtermIntfEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnCaptureStopDelegate != null) 
                                        && helper.m_OnCaptureStopDelegate.Equals(eventHandler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
        }
        
        public void add_OnDataTrigger(IRealtermIntfEvents_OnDataTriggerEventHandler eventHandler) {
            lock(this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IRealtermIntfEvents_SinkHelper helper = new IRealtermIntfEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDataTriggerDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OnDataTrigger(IRealtermIntfEvents_OnDataTriggerEventHandler eventHandler) {
            lock(this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt)) {
                        do {
                            IRealtermIntfEvents_SinkHelper helper = ((IRealtermIntfEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnDataTriggerDelegate != null) 
                                        && helper.m_OnDataTriggerDelegate.Equals(eventHandler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
        }

        /// <summary>
        /// The explicit event implementations only forward to the public add_ and remove_ methods,
        /// so subscribing through the interface and calling those methods directly share the same
        /// lock and list.
        /// </summary>
        event IRealtermIntfEvents_OnTimerEventHandler IRealtermIntfEvents_Event.OnTimer {
            add { this.add_OnTimer(value); }
            remove { this.remove_OnTimer(value); }
        }

        event IRealtermIntfEvents_OnCaptureCountEventHandler IRealtermIntfEvents_Event.OnCaptureCount {
            add { this.add_OnCaptureCount(value); }
            remove { this.remove_OnCaptureCount(value); }
        }

        event IRealtermIntfEvents_OnCaptureStopEventHandler IRealtermIntfEvents_Event.OnCaptureStop {
            add { this.add_OnCaptureStop(value); }
            remove { this.remove_OnCaptureStop(value); }
        }

        event IRealtermIntfEvents_OnDataTriggerEventHandler IRealtermIntfEvents_Event.OnDataTrigger {
            add { this.add_OnDataTrigger(value); }
            remove { this.remove_OnDataTrigger(value); }
        }

        /// <summary>
        /// Casting to IConnectionPointContainer queries the COM object for that interface; an
        /// object without it fails here with InvalidCastException, before any handler is added.
        /// </summary>
        public IRealtermIntfEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Detaches every helper still listed and releases the connection point, as the last
        /// remove_ does, so the next add looks it up again.
        /// </summary>
        public void Dispose() {
            lock(this) {
                if ((this.m_ConnectionPoint != null)) {
                    // Every listed helper is unadvised by its cookie, whichever event it serves;
                    // if nothing was ever added or all were removed, m_ConnectionPoint is null and
                    // only SuppressFinalize runs.
                    foreach (IRealtermIntfEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            System.GC.SuppressFinalize(this);
        }
    }

}
#pragma warning restore 0108
