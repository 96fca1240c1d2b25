// Stand-in for SQL Server: one client connection, read and answered as TDS 7.4 messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    class TdsSession
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, TransactionManager = 0x0E, PreLogin = 0x12;

        readonly TcpClient client;
        readonly Stream stream;
        readonly string folder;
        Database database;
        int packetSize = 4096;

        public TdsSession(TcpClient client, string folder)
        {
            this.client = client;
            this.folder = folder;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginAnswer()); break;
                        case Login7: Send(LoginAnswer(message)); break;
                        case SqlBatch: Send(BatchAnswer(message)); break;
                        case Rpc: Send(RpcAnswer(message)); break;
                        case TransactionManager: Send(TransactionAnswer(message)); break;
                        case Attention: Send(new TdsWriter().Done(TdsWriter.DoneAttention, 0).ToArray()); break;
                        default: throw new InvalidDataException("TDS message type " + type + " is not handled");
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine("session ended: " + e); }
            finally
            {
                if (database != null) database.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                if (!ReadFully(payload, payload.Length)) return null;
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        void Send(byte[] payload)
        {
            int chunk = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(chunk, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)((n + 8) & 0xff);
                packet[6] = id++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            stream.Flush();
        }

        static byte[] PreLoginAnswer()
        {
            // VERSION 11.0, ENCRYPTION not supported (so the login goes without TLS), INSTOPT
            // "this instance", MARS off.
            var options = new List<KeyValuePair<byte, byte[]>>
            {
                new KeyValuePair<byte, byte[]>(0, new byte[] { 11, 0, 0, 0, 0, 0 }),
                new KeyValuePair<byte, byte[]>(1, new byte[] { 2 }),
                new KeyValuePair<byte, byte[]>(2, new byte[] { 0 }),
                new KeyValuePair<byte, byte[]>(4, new byte[] { 0 }),
            };
            var answer = new MemoryStream();
            int offset = options.Count * 5 + 1;
            foreach (var o in options)
            {
                answer.WriteByte(o.Key);
                answer.WriteByte((byte)(offset >> 8)); answer.WriteByte((byte)offset);
                answer.WriteByte((byte)(o.Value.Length >> 8)); answer.WriteByte((byte)o.Value.Length);
                offset += o.Value.Length;
            }
            answer.WriteByte(0xFF);
            foreach (var o in options) answer.Write(o.Value, 0, o.Value.Length);
            return answer.ToArray();
        }

        byte[] LoginAnswer(byte[] login)
        {
            // The user name and password in the login are never read, so every login succeeds,
            // unlike SQL Server, which checks them.
            int requested = BitConverter.ToInt32(login, 8);
            string name = LoginString(login, 68);
            var w = new TdsWriter();
            if (string.IsNullOrEmpty(name)) name = "master";
            database = new Database(folder);
            database.Use(name);
            w.EnvChange(1, name, "master");
            w.EnvChangeCollation();
            w.LoginAck();
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.Done(0, 0);
            return w.ToArray();
        }

        static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            return Encoding.Unicode.GetString(login, offset, length * 2);
        }

        static int SkipHeaders(byte[] message)
        {
            // ALL_HEADERS starts with its own total length; a message without it starts with text.
            if (message.Length >= 4)
            {
                int total = BitConverter.ToInt32(message, 0);
                if (total >= 4 && total <= message.Length && total < 1024) return total;
            }
            return 0;
        }

        byte[] BatchAnswer(byte[] message)
        {
            int start = SkipHeaders(message);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            return database.Execute(sql, new Dictionary<string, object>(), false);
        }

        byte[] RpcAnswer(byte[] message)
        {
            var r = new TdsReader(message, SkipHeaders(message));
            int nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? "#" + r.UShort() : r.Unicode(nameLength);
            r.UShort(); // option flags
            var values = new List<KeyValuePair<string, object>>();
            while (!r.AtEnd)
            {
                string name = r.Unicode(r.Byte());
                r.Byte(); // status flags
                values.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            // Only sp_executesql, by name or as procedure id 10, is run; SQL Server would also run
            // other system procedures, such as sp_prepare and sp_execute, and the database's own
            // stored procedures.
            if (procedure != "#10" && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                return new TdsWriter().Error("Could not find stored procedure '" + procedure + "'.").Done(TdsWriter.DoneError, 0).ToArray();
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The statement text is the first value and its parameter declarations the second; the
            // declarations are passed over, so the types they give are not checked or applied as
            // SQL Server would.
            for (int i = 2; i < values.Count; i++) parameters[values[i].Key] = values[i].Value;
            return database.Execute((string)values[0].Value, parameters, true);
        }

        byte[] TransactionAnswer(byte[] message)
        {
            var r = new TdsReader(message, SkipHeaders(message));
            int request = r.UShort();
            var w = new TdsWriter();
            try
            {
                switch (request)
                {
                    case 5: // begin
                        database.Begin();
                        w.EnvChangeTransaction(8, database.TransactionId, 0);
                        break;
                    case 7: // commit
                        database.Commit();
                        w.EnvChangeTransaction(9, 0, database.TransactionId);
                        break;
                    case 8: // rollback
                        database.Rollback();
                        w.EnvChangeTransaction(10, 0, database.TransactionId);
                        break;
                    // Transaction requests other than begin, commit and rollback, such as a save
                    // point, end in an error message here, which SQL Server would carry out.
                    default:
                        throw new InvalidOperationException("transaction request " + request + " is not handled");
                }
                w.Done(0, 0);
            }
            catch (Exception e)
            {
                w.Error(e.Message).Done(TdsWriter.DoneError, 0);
            }
            return w.ToArray();
        }
    }
}
