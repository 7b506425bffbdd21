// Stand-in for the platform manager COM server, which only Windows has: a plain managed class with
// one connection point, for IPlatformManagerEvents, that calls the sinks advised on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace TrustedPlatformManager.Stubs
{
    public class PlatformManager : IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, IPlatformManagerEvents> m_sinks = new();
        private int m_lastCookie;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) =>
            ppCP = riid == typeof(IPlatformManagerEvents).GUID ? this : null;

        public void Advise(object pUnkSink, out int pdwCookie) =>
            m_sinks.Add(pdwCookie = ++m_lastCookie, (IPlatformManagerEvents)pUnkSink);

        /// <summary>
        /// An unknown cookie is silently ignored here, unlike a COM connection point, which fails
        /// with CONNECT_E_NOCONNECTION.
        /// </summary>
        public void Unadvise(int dwCookie) => m_sinks.Remove(dwCookie);

        public void TakeOwnership()
        {
            foreach (IPlatformManagerEvents sink in new List<IPlatformManagerEvents>(m_sinks.Values))
            {
                sink.OwnershipTaken();
            }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }
}
