// Stand-in for the maker's mailslot messaging: a mailslot name is a UDP port on 127.0.0.1, a message one datagram "sender\ntext".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Console.Shared
{
    public class MailslotHelper
    {
        Socket _socket;

        public MailslotHelper(string sName, int iMaxMessages)
        {
            Name = sName;
        }

        public string Name { get; private set; }

        // Fails while another holder has bound the name's port.
        public bool Open()
        {
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                s.Bind(Mailbox.EndPoint(Name));
                _socket = s;
                return true;
            }
            catch (SocketException)
            {
                s.Close();
                return false;
            }
        }

        public bool Send(string sTarget, string sText)
        {
            return Mailbox.Send(Name, sTarget, sText);
        }

        // False at once when no message waits.
        public bool Check(ref string sSender, ref string sText)
        {
            if (_socket == null || _socket.Available == 0) return false;
            var buf = new byte[65536];
            EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
            string s = Encoding.UTF8.GetString(buf, 0, _socket.ReceiveFrom(buf, ref ep));
            int i = s.IndexOf('\n');
            sSender = i < 0 ? "" : s.Substring(0, i);
            sText = s.Substring(i + 1);
            return true;
        }
    }

    public static class Mailbox
    {
        // Port 20000 + FNV-1a 32-bit hash of the lower-case name's UTF-8 bytes % 40000.
        internal static IPEndPoint EndPoint(string sName)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(sName.ToLowerInvariant()))
                h = unchecked((h ^ b) * 16777619);
            return new IPEndPoint(IPAddress.Loopback, (int)(20000 + h % 40000));
        }

        // Sending to a name nobody holds does nothing.
        public static bool Send(string sSender, string sTarget, string sText)
        {
            try
            {
                using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                    s.SendTo(Encoding.UTF8.GetBytes(sSender + "\n" + sText), EndPoint(sTarget));
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
