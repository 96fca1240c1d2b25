// Stand-in for SQL Server (instances SQLEXPRESS and MYMOVIES), not the real server: it answers the
// SQL Browser query and speaks enough TDS 7.4 for System.Data.SqlClient and LINQ to SQL, and runs
// the statements on SQLite, one database file per database name.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// SqlServer.exe DATA_FOLDER [--port N] [--load SCRIPT.sql]...
        /// Each script is run batch by batch (GO lines) before the server starts listening; its
        /// CREATE DATABASE and USE statements choose the database file.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: SqlServer.exe DATA_FOLDER [--port N] [--load SCRIPT.sql]...");
                return 2;
            }
            var folder = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(folder);
            int port = 1433;
            for (int i = 1; i < args.Length - 1; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--load")
                    new Database(folder).RunScript(File.ReadAllText(args[i + 1]));
                else
                {
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
                }
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() => Browser.Serve(port)) { IsBackground = true }.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, databases in {1}", port, folder);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, folder).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// The SQL Browser part: a client asks on UDP 1434 where an instance listens, and every
    /// instance name gets this server's TCP port.
    /// </summary>
    static class Browser
    {
        public static void Serve(int tcpPort)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)))
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var request = udp.Receive(ref from);
                    // 0x04 asks for one instance, 0x02/0x03 for all of them.
                    if (request.Length == 0 || request[0] < 0x02 || request[0] > 0x04) continue;
                    string instance = request[0] == 0x04 ? System.Text.Encoding.ASCII.GetString(request, 1, request.Length - 1).TrimEnd('\0') : "MSSQLSERVER";
                    string text = string.Format("ServerName;{0};InstanceName;{1};IsClustered;No;Version;11.0.0.0;tcp;{2};;", Dns.GetHostName(), instance, tcpPort);
                    var body = System.Text.Encoding.ASCII.GetBytes(text);
                    var answer = new byte[body.Length + 3];
                    answer[0] = 0x05;
                    answer[1] = (byte)(body.Length & 0xff);
                    answer[2] = (byte)(body.Length >> 8);
                    body.CopyTo(answer, 3);
                    udp.Send(answer, answer.Length, from);
                }
            }
        }
    }
}
