/*
 * Tears down event delivery for the provider: under a lock on the instance, it unadvises each sink
 * helper by the cookie stored in it, then releases the connection point's COM reference.
 */
namespace TrustedPlatformManager
{
    internal sealed partial class IPlatformManagerEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink and releases the connection point; lets no exception out.
        /// </summary>
        private void Finalize()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        foreach (IPlatformManagerEvents_SinkHelper eventSink in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                        // Clearing both fields makes any later call skip the teardown at the null
                        // check.
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
