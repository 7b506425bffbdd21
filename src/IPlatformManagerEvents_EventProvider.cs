/*
 * Bridges a COM object's connection-point events to .NET event handlers. Each handler added to
 * OwnershipTaken gets its own sink helper, which is advised on a connection point looked up lazily
 * on the first add. The cookie returned for each sink is kept on it so the matching remove can
 * unadvise it. When the last sink is removed, the connection point is released and the state
 * reset, so a later add looks it up again. All subscription changes run under a lock on the
 * provider.
 */
namespace TrustedPlatformManager
{
    /// <summary>
    /// Strongly-typed and parameterized provider of IPlatformManagerEvents_Event callback control.
    /// </summary>
    internal sealed partial class IPlatformManagerEvents_EventProvider : IPlatformManagerEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null before the first subscription and after the last one is removed; the add accessor
        /// checks this to decide whether to run Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;
            // Identifies the events interface whose connection point is requested from the
            // container.
            System.Guid _uuidOfTypeEvents = new System.Guid(new byte[] { 0x62, 0x45, 0x59, 0xCD, 0xEB, 0x3A, 0xB6, 0x4D, 0xA2, 0x27, 0xFB, 0x70, 0xBF, 0xDD, 0x35, 0xB1 });
            m_ConnectionPointContainer.FindConnectionPoint(ref _uuidOfTypeEvents, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public event IPlatformManagerEvents_OwnershipTakenEventHandler OwnershipTaken
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null) Init();

                    IPlatformManagerEvents_SinkHelper eventSink = new IPlatformManagerEvents_SinkHelper();
                    int cookie;

                    // Advise registers the sink with the COM source; the cookie it returns is the
                    // handle Unadvise needs later.
                    m_ConnectionPoint.Advise(eventSink, out cookie);
                    eventSink.m_dwCookie = cookie;

                    eventSink.m_OwnershipTakenDelegate = value;
                    m_aEventSinkHelpers.Add(eventSink);
                }
            }

            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int eventSinkCount = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < eventSinkCount; i++)
                        {
                            IPlatformManagerEvents_SinkHelper eventSink = (IPlatformManagerEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Each add creates its own sink, so a delegate added twice needs two
                            // removes; only the first match is removed per call.
                            if ((eventSink.m_OwnershipTakenDelegate != null) && (eventSink.m_OwnershipTakenDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);

                                // The count was read before RemoveAt, so 1 means the list is now
                                // empty.
                                if (eventSinkCount == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">Connection point container</param>
        public IPlatformManagerEvents_EventProvider(object container)
        {
            // Throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Allow clients to call Dispose to clean up the event source
        /// </summary>
        public void Dispose()
        {
            Finalize();
            // Keeps the garbage collector from running the finalizer again after Dispose.
            System.GC.SuppressFinalize(this);
        }
    }
}
