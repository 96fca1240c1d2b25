// Stand-in for SQL Server: reads the typed parameter values of an RPC request.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    class TdsReader
    {
        readonly byte[] data;
        int at;

        public TdsReader(byte[] data, int start)
        {
            this.data = data;
            at = start;
        }

        public bool AtEnd { get { return at >= data.Length; } }

        public byte Byte() { return data[at++]; }
        public int UShort() { int v = BitConverter.ToUInt16(data, at); at += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, at); at += 4; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(data, at, b, 0, n); at += n; return b; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(data, at, chars * 2); at += chars * 2; return s; }

        /// <summary>
        /// One TYPE_INFO and its value, as SqlClient writes the parameters it sends. Returns null
        /// for NULL, else a long, double, decimal, string, byte[] or DateTime.
        /// </summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: // INTN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        var b = Bytes(n);
                        return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                    }
                case 0x68: // BITN
                    {
                        Byte();
                        int n = Byte();
                        return n == 0 ? null : (object)(long)Byte();
                    }
                case 0x6D: // FLTN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        var b = Bytes(n);
                        return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        Byte();
                        Byte();
                        int scale = Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        bool positive = Byte() == 1;
                        var magnitude = new System.Numerics.BigInteger(Concat(Bytes(n - 1), new byte[] { 0 }));
                        var value = (decimal)magnitude / (decimal)System.Numerics.BigInteger.Pow(10, scale);
                        return positive ? value : -value;
                    }
                case 0x6F: // DATETIMN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        if (n == 4)
                            return new DateTime(1900, 1, 1).AddDays(UShort()).AddMinutes(UShort());
                        int days = Int();
                        uint ticks = (uint)Int();
                        return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                    {
                        int max = UShort();
                        Bytes(5);
                        var b = max == 0xFFFF ? Plp() : ShortBytes();
                        return b == null ? null : Encoding.Unicode.GetString(b);
                    }
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                    {
                        int max = UShort();
                        // The five collation bytes are skipped and the text is read in the
                        // machine's default code page, while SQL Server decodes it by the
                        // collation that the TYPE_INFO names.
                        Bytes(5);
                        var b = max == 0xFFFF ? Plp() : ShortBytes();
                        return b == null ? null : Encoding.Default.GetString(b);
                    }
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                    {
                        int max = UShort();
                        return max == 0xFFFF ? Plp() : ShortBytes();
                    }
                case 0x63: // NTEXT
                case 0x23: // TEXT
                case 0x22: // IMAGE
                    {
                        Int();
                        if (type != 0x22) Bytes(5);
                        int n = Int();
                        if (n == -1) return null;
                        var b = Bytes(n);
                        return type == 0x63 ? Encoding.Unicode.GetString(b) : type == 0x23 ? Encoding.Default.GetString(b) : (object)b;
                    }
                // Types such as uniqueidentifier, date or datetime2 are not read here, and the
                // exception ends the session, while SQL Server accepts them as parameters.
                default:
                    throw new InvalidDataException(string.Format("parameter type 0x{0:X2} is not handled", type));
            }
        }

        byte[] ShortBytes()
        {
            int n = UShort();
            return n == 0xFFFF ? null : Bytes(n);
        }

        byte[] Plp()
        {
            long total = BitConverter.ToInt64(data, at);
            at += 8;
            if (total == -1) return null;
            var all = new MemoryStream();
            int chunk;
            while ((chunk = Int()) > 0) all.Write(Bytes(chunk), 0, chunk);
            return all.ToArray();
        }

        static byte[] Concat(byte[] a, byte[] b)
        {
            var c = new byte[a.Length + b.Length];
            a.CopyTo(c, 0);
            b.CopyTo(c, a.Length);
            return c;
        }
    }
}
