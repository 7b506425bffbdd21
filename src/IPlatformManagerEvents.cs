namespace TrustedPlatformManager
{
    /// <summary>
    /// Source interface that the platform manager calls on each advised sink.
    /// </summary>
    [System.Runtime.InteropServices.Guid("CD594562-3AEB-4DB6-A227-FB70BFDD35B1")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPlatformManagerEvents
    {
        /// <summary>
        /// Ownership of the platform was taken.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void OwnershipTaken();
    }

    /// <summary>
    /// Handler of the OwnershipTaken event.
    /// </summary>
    public delegate void IPlatformManagerEvents_OwnershipTakenEventHandler();

    /// <summary>
    /// Events of IPlatformManagerEvents, as .NET callers subscribe to them.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(IPlatformManagerEvents), typeof(IPlatformManagerEvents_EventProvider))]
    public interface IPlatformManagerEvents_Event
    {
        /// <summary>
        /// Raised when ownership of the platform is taken.
        /// </summary>
        event IPlatformManagerEvents_OwnershipTakenEventHandler OwnershipTaken;
    }
}
