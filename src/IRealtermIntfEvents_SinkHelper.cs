/*
 * Receives event calls from the COM server as a registered sink and passes each one on to the .NET
 * handler stored for that event, doing nothing for events with no stored handler.
 */
#pragma warning disable 0108
namespace Realterm {
    using System.Runtime.InteropServices;


    ///IRealtermIntfEvents_SinkHelper
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IRealtermIntfEvents_SinkHelper : IRealtermIntfEvents {
        
        /// <summary>
        /// The provider sets exactly one of these on each new helper, so a helper answers only one
        /// event.
        /// </summary>
        public IRealtermIntfEvents_OnTimerEventHandler m_OnTimerDelegate;
        public IRealtermIntfEvents_OnCaptureCountEventHandler m_OnCaptureCountDelegate;
        public IRealtermIntfEvents_OnCaptureStopEventHandler m_OnCaptureStopDelegate;
        public IRealtermIntfEvents_OnDataTriggerEventHandler m_OnDataTriggerDelegate;
        /// <summary>
        /// Cookie returned by Advise, kept so the provider can Unadvise this helper.
        /// </summary>
        public int m_dwCookie;
        public void OnTimer() {
            if ((m_OnTimerDelegate != null)) {
                m_OnTimerDelegate();
            }
        }

        public void OnCaptureCount() {
            if ((m_OnCaptureCountDelegate != null)) {
                m_OnCaptureCountDelegate();
            }
        }

        public void OnCaptureStop() {
            if ((m_OnCaptureStopDelegate != null)) {
                m_OnCaptureStopDelegate();
            }
        }

        /// <summary>
        /// The arguments reach the handler unchanged, including the object built from the VARIANT.
        /// </summary>
        public void OnDataTrigger(int index, bool timeout, object data, int size, bool reenable) {
            if ((m_OnDataTriggerDelegate != null)) {
                m_OnDataTriggerDelegate(index, timeout, data, size, reenable);
            }
        }

        internal IRealtermIntfEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnTimerDelegate = null;
            m_OnCaptureCountDelegate = null;
            m_OnCaptureStopDelegate = null;
            m_OnDataTriggerDelegate = null;
        }
    }

}
#pragma warning restore 0108
