// A plain stand-in for the control system's TCP client, over System.Net.Sockets: only what
// ACM200 calls. See README.md.
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Crestron.SimplSharp.CrestronSockets
{
    public enum SocketErrorCodes
    {
        SOCKET_OK,
        SOCKET_NOT_CONNECTED,
        SOCKET_OPERATION_PENDING
    }

    public delegate void TCPClientConnectCallback(TCPClient client);

    public delegate void TCPClientReceiveCallback(TCPClient client, int length);

    public class TCPClient
    {
        readonly string address;
        readonly int port;
        Socket socket;
        int receiving;

        public TCPClient(string addressToConnectTo, int portNumber, int bufferSize)
        {
            address = addressToConnectTo;
            port = portNumber;
            IncomingDataBuffer = new byte[bufferSize];
        }

        public byte[] IncomingDataBuffer { get; private set; }

        /// <summary>
        /// Connects unless already connected, then calls back on another thread, whether or not
        /// the connection was made.
        /// </summary>
        public void ConnectToServerAsync(TCPClientConnectCallback callback)
        {
            Task.Run(() =>
            {
                lock (this)
                {
                    if (socket == null)
                    {
                        Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
                        try { s.Connect(address, port); socket = s; }
                        catch (SocketException) { s.Dispose(); }
                    }
                }
                callback(this);
            });
        }

        /// <summary>
        /// Starts one read into IncomingDataBuffer and calls back with its length. Once the peer
        /// has closed, the client is disconnected and there is no call back.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(TCPClientReceiveCallback callback)
        {
            Socket s = socket;
            if (s == null)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            if (Interlocked.Exchange(ref receiving, 1) == 1)
                return SocketErrorCodes.SOCKET_OPERATION_PENDING;
            s.ReceiveAsync(new ArraySegment<byte>(IncomingDataBuffer), SocketFlags.None).ContinueWith(t =>
            {
                receiving = 0;
                if (t.IsFaulted || t.Result == 0)
                {
                    lock (this) { if (socket == s) socket = null; }
                    s.Dispose();
                    return;
                }
                callback(this, t.Result);
            });
            return SocketErrorCodes.SOCKET_OK;
        }

        public SocketErrorCodes SendData(byte[] data, int length)
        {
            Socket s = socket;
            if (s == null)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            try { s.Send(data, length, SocketFlags.None); }
            catch (SocketException) { return SocketErrorCodes.SOCKET_NOT_CONNECTED; }
            return SocketErrorCodes.SOCKET_OK;
        }
    }
}
