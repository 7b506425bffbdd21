namespace TrustedPlatformManager
{
    /// <summary>
    /// Sink advised on the connection point; hands each call of the server to a subscriber's handler.
    /// </summary>
    internal sealed class IPlatformManagerEvents_SinkHelper : IPlatformManagerEvents
    {
        /// <summary>
        /// Cookie that Advise returned for this sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Handler of the subscriber.
        /// </summary>
        public IPlatformManagerEvents_OwnershipTakenEventHandler m_OwnershipTakenDelegate;

        /// <summary>
        /// Calls the handler, when one is set.
        /// </summary>
        public void OwnershipTaken()
        {
            if (m_OwnershipTakenDelegate != null)
            {
                m_OwnershipTakenDelegate();
            }
        }
    }
}
