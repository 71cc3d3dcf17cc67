using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Alririo.Net
{
    public static class TcpHelpers
    {
        /// <summary>
        /// The <see cref="PickFreeTcpPort()"/> method finds an unused (and valid) IP
        /// end-point and returns its port number.
        /// </summary>
        /// <remarks>
        /// Avoid using this method when the data might not be used immediately because
        /// the port may have been grabbed by the time this method returns.
        /// </remarks>
        public static int PickFreeTcpPort()
        {
            return PickFreeTcpEndpoint().Port;
        }

        /// <summary>
        /// The <see cref="PickFreeTcpEndpoint()"/> method finds an unused (and valid) IP
        /// end-point and returns the full <see cref="IPEndPoint"/> instance.
        /// </summary>
        /// <remarks>
        /// Avoid using this method when the data might not be used immediately because
        /// the port may have been grabbed by the time this method returns.
        /// </remarks>
        public static IPEndPoint PickFreeTcpEndpoint()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            try
            {
                listener.Start();

                return (IPEndPoint)listener.LocalEndpoint;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The <see cref="IsPortInUse(Int32)"/> method checks if the specified port on this machine is in use.
        /// </summary>
        /// <remarks>
        /// Avoid exclusively using this method as the port I/O being tested should be the same protocol
        /// being used for the test query. For example, if you were to test a given port with a false 
        /// negative/positive result, could manifest itself if testing TCP and the associated I/O task, 
        /// uses UDP (note the discrepancy).
        /// </remarks>
        public static bool IsPortInUse(int port)
        {
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().FirstOrDefault(endPoint => endPoint.Port == port) != null;
        }
    }
}
