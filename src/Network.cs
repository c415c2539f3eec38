/*
 * Binds one UDP socket to port 9501 when the type first loads and returns each datagram it
 * receives; any receive failure yields a 16-byte zero array instead of an exception.
 */
using System.Net.Sockets;
using System.Net;

namespace PadServer
{
    static class Network
    {
        public static UdpClient udp;
        private static IPEndPoint ipep;

        static Network()
        {
            udp = new UdpClient(9501);
            ipep = new IPEndPoint(IPAddress.Any, 9501);
            udp.EnableBroadcast = true;
        }

        public static byte[] PadReceive()
        {
            try
            {
                return udp.Receive(ref ipep);
            }
            catch { return new byte[16]; }
            
            
        }
    }
}
