/*
 * Holds a network address and TCP port pair and checks whether a plain TCP connection to it can be
 * opened. MainWindow builds one for the local device and one for the SSH server. It then reads the
 * stored address and port back, both for the reachability probe and for setting up the tunnel.
 */
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;


namespace MTunnel
{
    public class Host
    {
        System.Net.IPAddress _ip;
        int _port;

        public System.Net.IPAddress IP
        {
            get{return this._ip;}
        }
        public int PORT
        {
            get { return this._port; }
        }
        public Host(System.Net.IPAddress ip, int port)
        {
            _ip = ip;
            _port = port;
        }
        /// <summary>
        /// Metoda sprawdza dostepność hosta na porcie
        /// </summary>
        /// <returns></returns>
        public bool IsAvailable()
        {
            Socket sock = null;
            try
            {
                // The socket is IPv4-only and Connect blocks until it succeeds or fails; any
                // failure, including a refused connection, a timeout or an address of another
                // family, lands in the catch and yields false.
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                sock.Connect(this._ip, this._port);
                if (sock.Connected == true)
                {
                    sock.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                if (sock != null)
                    sock.Close();
                return false;
            }
        }
    }
}
