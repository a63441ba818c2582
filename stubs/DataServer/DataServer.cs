// Stand-in for the web data library that the job downloads its archives from. It listens on
// 127.0.0.1 as an HTTP server (or as the proxy that requests are sent to) and answers a GET
// whose URL path ends in NAME.zip with a zip of the files in <data folder>/NAME/, else 404.
// Usage: mono DataServer.exe <data folder> <port>   (port 0 takes a free one; the first line
// printed names the port)
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DataServer
{
    public class DataServer
    {
        private readonly string _DataFolder;
        private readonly TcpListener _Listener;

        public DataServer(string dataFolder, int port)
        {
            _DataFolder = dataFolder;
            _Listener = new TcpListener(IPAddress.Loopback, port);
            _Listener.Start();
        }

        public int Port { get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            DataServer server = new DataServer(args[0], int.Parse(args[1]));
            Console.WriteLine("Listening on 127.0.0.1:" + server.Port);
            server.Run();
        }

        /// <summary>
        /// Answers requests, each on its own thread, until the listener is stopped.
        /// </summary>
        public void Run()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _Listener.AcceptTcpClient();
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        public void Stop()
        {
            _Listener.Stop();
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                byte[] body = requestLine.Length == 3 && requestLine[0] == "GET" ? Archive(requestLine[1]) : null;
                string head = body == null
                    ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"
                    : "HTTP/1.1 200 OK\r\nContent-Type: application/zip\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                if (body != null) { stream.Write(body, 0, body.Length); }
            }
        }

        /// <summary>
        /// The zip of the data folder that the target's path names, or null when there is none.
        /// </summary>
        private byte[] Archive(string target)
        {
            string path = target.StartsWith("/") ? target : new Uri(target).AbsolutePath;
            string name = Path.GetFileName(path);
            if (!name.EndsWith(".zip")) { return null; }
            string folder = Path.Combine(_DataFolder, name.Substring(0, name.Length - ".zip".Length));
            if (!Directory.Exists(folder)) { return null; }
            using (MemoryStream buffer = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(buffer, ZipArchiveMode.Create))
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        using (Stream entry = zip.CreateEntry(Path.GetFileName(file)).Open())
                        using (FileStream source = File.OpenRead(file))
                        {
                            source.CopyTo(entry);
                        }
                    }
                }
                return buffer.ToArray();
            }
        }
    }
}
