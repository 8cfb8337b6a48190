/*
 * Drives a video-distribution device over two channels. Most public methods format a text command
 * and pass it to SendCommand, which sends it as an HTTP GET to the device's cgi-bin submit
 * endpoint. RS232 instead opens a TCP session on port 23 and passes serial data through it. init
 * must run first, because it sets the address used by both paths and creates the TCP client that
 * RS232 relies on. RS232 leaves its arguments in fields, and Connected reads them once the
 * asynchronous connect completes.
 */
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronSockets;
using Crestron.SimplSharp.Net.Http;
using Crestron.SimplSharp.Net.Https;
using System;
using System.Collections;

namespace BelraTro
{
    public class ACM200
    {
        /// <summary>
        /// Stays null until init runs, so calling RS232 before init throws a
        /// NullReferenceException.
        /// </summary>
        private TCPClient client = default(TCPClient);
        /// <summary>
        /// RS232 writes these three fields and Connected reads them. A second RS232 call before the
        /// first connect completes overwrites them.
        /// </summary>
        private string CurrentRS232 = "";
        private ushort Device = 0;
        private string Direction = "";
        /// <summary>
        /// Loopback address until init replaces it; SendCommand builds its URL from this value.
        /// </summary>
        private string ip = "127.0.0.1";
        private Queue queue = new Queue();

        public ACM200()
        {
        }

        /// <summary>
        /// called once from simpl to set the address and create the tcp client
        /// </summary>
        /// <param name="addr"></param>
        public void init(string addr)
        {
            ip = addr;
            client = new TCPClient(ip, 23, 1024);
        }

        /// <summary>
        /// set directly by adding event to simpl+
        /// </summary>
        public ConnectedFunction OnConnected { get; set; }

        /// <summary>
        /// set directly by adding event to simpl+
        /// </summary>
        public GetDataFunction GetSerialData { get; set; }

        /// <summary>
        /// The receiver comes before the transmitter in the command: Join(3, 5, "V") sends "OUT 5 V
        /// 3".
        /// </summary>
        public void Join(ushort transmitter, ushort receiver, string mode)
        {
            SendCommand(string.Format("OUT {0} {1} {2}", receiver, mode, transmitter));
        }

        /// <summary>
        /// type supplies the prefix, so CEC("OUT", 2, 1) sends "OUT 2 CEC ON".
        /// </summary>
        public void CEC(string type, ushort recv, ushort state)
        {
            SendCommand(string.Format("{0} {1} CEC {2}", type, recv, GetState(state)));
        }

        public void FastSwitching(ushort recv, ushort state)
        {
            SendCommand(string.Format("OUT {0} FAST {1}", recv, GetState(state)));
        }

        public void HDR(ushort recv, ushort state)
        {
            SendCommand(string.Format("OUT {0} HDR {1}", recv, GetState(state)));
        }

        public void Stretch(ushort recv, ushort state)
        {
            SendCommand(string.Format("OUT {0} STRETCH {1}", recv, GetState(state)));
        }

        public void HDCP_Manage(ushort recv, ushort state)
        {
            SendCommand(string.Format("OUT {0} DGB {1}", recv, GetState(state)));
        }

        public void SetMode(ushort recv, string mode)
        {
            SendCommand(string.Format("OUT {0} MODE {1}", recv, mode));
        }

        public void SetAudio(ushort recv, string mode)
        {
            SendCommand(string.Format("IN {0} {1}", recv, mode));
        }

        public void Rotate(ushort recv, ushort deg)
        {
            SendCommand(string.Format("OUT {0} ROTATE {1}", recv, deg));
        }

        public void Scaler(ushort recv, ushort res)
        {
            SendCommand(string.Format("OUT {0} RES {1}", recv, res));
        }

        public void EDID(ushort trans, ushort res)
        {
            SendCommand(string.Format("EDID {0} DF {1}", trans, res));
        }

        public void VideoWall(ushort wall, ushort config)
        {
            SendCommand(string.Format("VW {0} C {1} APPLY", wall, config));
        }

        public void VideoWallGroup(ushort wall, ushort config, string group, ushort recv)
        {
            SendCommand(string.Format("VW {0} C {1} G {2} FR {3}", wall, config, group, recv));
        }

        public void Reboot(ushort type, ushort dev)
        {
            // No space separates the prefix from the device number: Reboot(1, 4) gives "IN4 RB",
            // and any other type gives "OUT4 RB".
            SendCommand(string.Format("{0}{1} RB", type == 1 ? "IN" : "OUT", dev));
        }

        public void IR(ushort state)
        {
            SendCommand(string.Format("IR {0}", GetState(state)));
        }

        public void RS232(string type, ushort dev, string data)
        {
            CurrentRS232 = data;
            Direction = type;
            Device = dev;
            client.ConnectToServerAsync(Connected);
        }

        public void RS232Settings(string type, ushort dev, string state, string bits)
        {
            // state and bits are joined with no space between them, so the caller must supply any
            // separator they need.
            SendCommand(string.Format("{0} {1} SG {2}{3}", type , dev, state, bits));
        }

        private string GetState(ushort state)
        {
            // Only 1 maps to "ON"; every other value, including 2, maps to "OFF".
            return string.Format("{0}", state == 1 ? "ON" : "OFF");
        }

        /// <summary>
        /// Callback for the asynchronous connect started by RS232.
        /// </summary>
        void Connected(TCPClient client)
        {
            CrestronConsole.PrintLine("Direct TCP session initiated");
            // Receiving is armed before anything is sent, so replies to the writes below reach
            // recv.
            client.ReceiveDataAsync(recv);
            if (OnConnected != null)
                OnConnected();
            else
                CrestronConsole.PrintLine("OnConnect not defined in simpl+, no RS232 connection feedback will be available");
            // Three separate writes follow: a "{Direction} {Device} GUEST" header, the raw
            // payload, then "CLOSEACMGUEST". No delimiters are added between them. The socket
            // result code is printed after each write.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(string.Format("{0} {1} GUEST", Direction, Device));
            SocketErrorCodes res = client.SendData(bytes, bytes.Length);
            CrestronConsole.PrintLine("ERR: {0}", res);
            bytes = System.Text.Encoding.ASCII.GetBytes(CurrentRS232);
            res = client.SendData(bytes, bytes.Length);
            CrestronConsole.PrintLine("ERR: {0}", res);
            bytes = System.Text.Encoding.ASCII.GetBytes("CLOSEACMGUEST");
            res = client.SendData(bytes, bytes.Length);
            CrestronConsole.PrintLine("ERR: {0}", res);
        }

        void recv(TCPClient client, int DataLength)
        {
            // Decodes with Encoding.Default, while Connected encodes outgoing data as ASCII.
            string ResponseString = System.Text.Encoding.Default.GetString(client.IncomingDataBuffer, 0, DataLength);
            string[] split = ResponseString.Split('\n');
            foreach (string data in split)
            {
                // Print adds no newline, and Split has already removed each '\n', so consecutive
                // pieces appear joined in the console.
                CrestronConsole.Print(data);
            }
            // Re-arming after every chunk keeps reception going for the life of the connection.
            client.ReceiveDataAsync(recv);
        }

        void SendCommand(string cmd)
        {
            CrestronConsole.PrintLine("CMD: {0}", cmd);
            try
            {                
                // The command is escaped for the query string, so its spaces reach the device.
                string url = string.Format("http://{0}/cgi-bin/submit?cmd={1}",ip,Uri.EscapeDataString(cmd));
                CrestronConsole.PrintLine("URL: {0}",url);
                // A new client is created for each command and keep-alive is off, so no connection
                // is reused between calls.
                HttpClient client = new HttpClient();
                HttpClientRequest request = new HttpClientRequest();
                request.Header.ContentType = "application/json";
                request.Header.SetHeaderValue("Accept", "application/json");
                request.RequestType = RequestType.Get;
                request.Url.Parse(url);
                client.TimeoutEnabled = true;
                client.Timeout = 5;
                client.KeepAlive = false;
                // Dispatch blocks until the device replies or the timeout set above expires.
                HttpClientResponse response = client.Dispatch(request);
                CrestronConsole.PrintLine("Response: {0}",response.Code);
                CrestronConsole.PrintLine("Response: {0}", response.ContentString);


            }
            catch (Exception e)
            {
                CrestronConsole.PrintLine("Error : {0}", e.Message);
                ErrorLog.Error("Error : {0}", e.Message);
                // Any failure, including a timeout, surfaces to the caller as an ArgumentException
                // with this fixed message. The original message appears only in the console and
                // error log.
                throw new ArgumentException("Incorrect username or password");
            }
        }


    }

    /// <summary>
    /// Signature of OnConnected, which Connected invokes after arming the receive.
    /// </summary>
    public delegate void ConnectedFunction();
    public delegate string GetDataFunction();
}
