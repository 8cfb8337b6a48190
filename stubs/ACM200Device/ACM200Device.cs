// A plain stand-in for the matrix controller that BelraTro.ACM200 drives. It takes each HTTP
// command on port 80 and echoes each guest session on port 23 as a loopback serial port would,
// printing and keeping what it received. See README.md.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
    public class ACM200Device : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly TcpListener guest;
        readonly List<TcpClient> sessions = new List<TcpClient>();

        /// <summary>The decoded commands received over HTTP, in order.</summary>
        public readonly List<string> Commands = new List<string>();
        /// <summary>All that arrived on port 23, in order.</summary>
        public readonly StringBuilder Serial = new StringBuilder();

        public ACM200Device(string address)
        {
            http.Prefixes.Add("http://" + address + ":80/");
            guest = new TcpListener(IPAddress.Parse(address), 23);
        }

        public void Start()
        {
            http.Start();
            guest.Start();
            Task.Run(ServeHttp);
            Task.Run(ServeGuest);
        }

        async Task ServeHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await http.GetContextAsync(); }
                catch (Exception) { return; }
                string cmd = context.Request.QueryString["cmd"];
                if (context.Request.Url.AbsolutePath != "/cgi-bin/submit" || cmd == null)
                    context.Response.StatusCode = 404;
                else
                {
                    lock (Commands) Commands.Add(cmd);
                    Console.WriteLine(cmd);
                    byte[] body = Encoding.ASCII.GetBytes(cmd);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        async Task ServeGuest()
        {
            while (true)
            {
                TcpClient session;
                try { session = await guest.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                lock (sessions) sessions.Add(session);
                _ = Task.Run(() => Echo(session));
            }
        }

        async Task Echo(TcpClient session)
        {
            byte[] buffer = new byte[1024];
            NetworkStream stream = session.GetStream();
            try
            {
                int length;
                while ((length = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    string text = Encoding.ASCII.GetString(buffer, 0, length);
                    lock (Serial) Serial.Append(text);
                    Console.WriteLine("TCP 23: {0}", text);
                    await stream.WriteAsync(buffer, 0, length);
                }
            }
            catch (Exception) { }
            session.Close();
        }

        public void Dispose()
        {
            http.Close();
            guest.Stop();
            lock (sessions) sessions.ForEach(s => s.Close());
        }

        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            new ACM200Device(address).Start();
            Console.WriteLine("Controller stand-in on {0}, ports 80 and 23", address);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
