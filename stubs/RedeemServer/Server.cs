// Stand-in for the game's redeem server, not the server: a small HTTP server on 127.0.0.1 that
// answers GET /usecodess.php?usecode=CODE with {"state":N,"comment":"..."}: 1001 when the code is not
// made of letters and digits only, 1002 when the codes file can't be read, 1003 when the code is not
// in it (one code a line), 1004 when it was redeemed before while the server runs, 1 when it is
// redeemed now. Requests come straight or through it as an HTTP proxy (http_proxy).
// Usage: dotnet run --project stubs/RedeemServer -- PORT CODES_FILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RedeemServer
{
    public class Server
    {
        private readonly TcpListener listener;
        private readonly string codesFile;
        private readonly HashSet<string> redeemed = new HashSet<string>();

        public Server(int port, string codesFile)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.codesFile = codesFile;
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            Server server = new Server(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Redeem server stand-in on http://127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Handle(client));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        private void Handle(TcpClient client)
        {
            using (client)
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                // The target is a path, or an absolute address when the client came through a proxy.
                Uri uri = request.Length > 1 ? new Uri(new Uri("http://localhost"), request[1]) : null;
                bool found = request[0] == "GET" && uri != null && uri.AbsolutePath == "/usecodess.php";
                byte[] body = Encoding.UTF8.GetBytes(found ? Answer(QueryValue(uri.Query, "usecode")) : "not found");
                string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\n"
                    + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
            catch (IOException)
            {
                // The client closed the connection before the answer: drop it and go on serving.
            }
        }

        private static string QueryValue(string query, string key)
        {
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                if (kv[0] == key) return Uri.UnescapeDataString(kv.Length > 1 ? kv[1].Replace('+', ' ') : string.Empty);
            }
            return string.Empty;
        }

        public string Answer(string code)
        {
            if (code.Length == 0) return Json(1001, "bad code");
            foreach (char ch in code)
                if (!char.IsAsciiLetterOrDigit(ch)) return Json(1001, "bad code");
            HashSet<string> codes;
            try
            {
                codes = new HashSet<string>(File.ReadAllLines(codesFile));
            }
            catch (Exception)
            {
                return Json(1002, "server error");
            }
            if (!codes.Contains(code)) return Json(1003, "no such code");
            lock (redeemed)
            {
                if (!redeemed.Add(code)) return Json(1004, "already redeemed");
            }
            return Json(1, "redeemed");
        }

        private static string Json(int state, string comment)
        {
            return "{\"state\":" + state + ",\"comment\":\"" + comment + "\"}";
        }
    }
}
