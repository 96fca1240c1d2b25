// Stand-in for the web hosts that the suite calls, not those hosts: an HTTP proxy on 127.0.0.1
// that answers every request from a data folder laid out by host and path
// (DATA_FOLDER/www.example.com/path/file), and 404 for anything not there. The calls of TheTVDB
// and TheMovieDB are answered by searching that folder's data (TheTvDb.cs, TheMovieDb.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebServicesStandIn
{
    public static class Program
    {
        /// <summary>WebServices.exe DATA_FOLDER [--port N]</summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: WebServices.exe DATA_FOLDER [--port N]");
                return 2;
            }
            var folder = Path.GetFullPath(args[0]);
            int port = args.Length > 2 && args[1] == "--port" ? int.Parse(args[2]) : 3128;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("web services stand-in: proxy on http://127.0.0.1:{0}/, files in {1}", port, folder);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, folder)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client, string folder)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var request = ReadLine(stream);
                    if (string.IsNullOrEmpty(request)) return;
                    // Request headers are read and dropped, and a request body is never read, so
                    // neither the method nor a body changes the answer, unlike a real web host.
                    while (ReadLine(stream).Length > 0) { } // headers
                    var parts = request.Split(' ');
                    var uri = new Uri(parts[1].StartsWith("/") ? "http://localhost" + parts[1] : parts[1]);
                    byte[] body = Answer(folder, uri);
                    string status = body != null ? "200 OK" : "404 Not Found";
                    if (body == null) body = Encoding.ASCII.GetBytes("not found: " + uri);
                    Console.WriteLine("{0} {1} {2}", parts[0], uri, status);
                    var head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0}\r\nContent-Length: {1}\r\nContent-Type: {2}\r\nConnection: close\r\n\r\n",
                        status, body.Length, ContentType(uri.AbsolutePath)));
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                    stream.Flush();
                }
            }
            catch (IOException) { }
        }

        /// <summary>The file for host and path under the data folder, or null when there is none.</summary>
        static byte[] Answer(string folder, Uri uri)
        {
            var query = new Dictionary<string, string>();
            foreach (var pair in uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                query[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            string hostFolder = Path.Combine(folder, uri.Host);
            if (uri.Host == "www.thetvdb.com" && uri.AbsolutePath.StartsWith("/api/"))
                return TheTvDb.Answer(hostFolder, uri.AbsolutePath, query);
            if (uri.Host == "api.themoviedb.org" && uri.AbsolutePath.StartsWith("/2.0/"))
                return TheMovieDb.Answer(hostFolder, uri.AbsolutePath, query);
            string path = Path.Combine(folder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            if (!Path.GetFullPath(path).StartsWith(folder)) return null;
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// Only four extensions get their own content type; every other file is sent as
        /// application/octet-stream, whatever the real host would send.
        /// </summary>
        static string ContentType(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".xml": return "text/xml";
                case ".jpg": return "image/jpeg";
                case ".zip": return "application/zip";
                case ".mov": return "video/quicktime";
                default: return "application/octet-stream";
            }
        }

        static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') line.Append((char)b);
            return line.ToString();
        }
    }
}
