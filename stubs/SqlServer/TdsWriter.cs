// Stand-in for SQL Server: writes the TDS tokens of an answer (login, result sets, counts, errors).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>The TDS type that a result column is sent as.</summary>
    enum ColumnKind { Int, BigInt, Bit, Float, DateTime, Decimal, NVarChar, VarBinary }

    class Column
    {
        public string Name;
        public ColumnKind Kind;
        public int Scale;
    }

    class TdsWriter
    {
        public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        // SQL_Latin1_General_CP1_CI_AS
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly MemoryStream s = new MemoryStream();

        public byte[] ToArray() { return s.ToArray(); }

        void Byte(int b) { s.WriteByte((byte)b); }
        void UShort(int v) { Byte(v & 0xff); Byte((v >> 8) & 0xff); }
        void Int(int v) { Raw(BitConverter.GetBytes(v)); }
        void Long(long v) { Raw(BitConverter.GetBytes(v)); }
        void Raw(byte[] b) { s.Write(b, 0, b.Length); }
        void BVarChar(string v) { Byte(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }
        void UsVarChar(string v) { UShort(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }

        public TdsWriter EnvChange(int type, string value, string old)
        {
            Byte(0xE3);
            UShort(1 + 1 + value.Length * 2 + 1 + old.Length * 2);
            Byte(type);
            BVarChar(value);
            BVarChar(old);
            return this;
        }

        public TdsWriter EnvChangeCollation()
        {
            Byte(0xE3);
            UShort(1 + 1 + Collation.Length + 1);
            Byte(7);
            Byte(Collation.Length);
            Raw(Collation);
            Byte(0);
            return this;
        }

        /// <summary>Type 8 begins a transaction (new id), 9 commits and 10 rolls back (old id).</summary>
        public TdsWriter EnvChangeTransaction(int type, long newId, long oldId)
        {
            Byte(0xE3);
            UShort(1 + (type == 8 ? 9 : 1) + (type == 8 ? 1 : 9));
            Byte(type);
            if (type == 8) { Byte(8); Long(newId); Byte(0); }
            else { Byte(0); Byte(8); Long(oldId); }
            return this;
        }

        /// <summary>
        /// The acknowledgement carries the same fixed interface and version bytes on every login,
        /// where SQL Server reports its own.
        /// </summary>
        public TdsWriter LoginAck()
        {
            const string program = "Microsoft SQL Server";
            Byte(0xAD);
            UShort(1 + 4 + 1 + program.Length * 2 + 4);
            Byte(1);
            Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(program);
            Raw(new byte[] { 11, 0, 0, 0 });
            return this;
        }

        public TdsWriter Done(int status, long count, int token = 0xFD)
        {
            Byte(token);
            UShort(status);
            UShort(0xC1);
            Long(count);
            return this;
        }

        public TdsWriter ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
            return this;
        }

        public TdsWriter Error(string message)
        {
            const string server = "SqlServerStandIn";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(50000);
            Byte(1);
            Byte(16);
            UsVarChar(message);
            BVarChar(server);
            BVarChar("");
            Int(1);
            return this;
        }

        public TdsWriter ColumnMetadata(IList<Column> columns)
        {
            Byte(0x81);
            UShort(columns.Count);
            foreach (var c in columns)
            {
                Int(0);       // user type
                UShort(0x09); // nullable, updatable unknown
                switch (c.Kind)
                {
                    case ColumnKind.Int: Byte(0x26); Byte(4); break;
                    case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
                    case ColumnKind.Bit: Byte(0x68); Byte(1); break;
                    case ColumnKind.Float: Byte(0x6D); Byte(8); break;
                    case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                    // Every decimal column is declared with precision 38, and only the scale comes
                    // from the column, where SQL Server declares the column's own precision.
                    case ColumnKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(c.Scale); break;
                    case ColumnKind.NVarChar: Byte(0xE7); UShort(0xFFFF); Raw(Collation); break;
                    case ColumnKind.VarBinary: Byte(0xA5); UShort(0xFFFF); break;
                }
                BVarChar(c.Name);
            }
            return this;
        }

        public TdsWriter Row(IList<Column> columns, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                var v = values[i];
                bool isNull = v == null || v is DBNull;
                switch (columns[i].Kind)
                {
                    case ColumnKind.Int:
                        if (isNull) Byte(0); else { Byte(4); Int(Convert.ToInt32(v)); }
                        break;
                    case ColumnKind.BigInt:
                        if (isNull) Byte(0); else { Byte(8); Long(Convert.ToInt64(v)); }
                        break;
                    case ColumnKind.Bit:
                        if (isNull) Byte(0); else { Byte(1); Byte(Convert.ToBoolean(v) ? 1 : 0); }
                        break;
                    case ColumnKind.Float:
                        if (isNull) Byte(0); else { Byte(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); }
                        break;
                    case ColumnKind.DateTime:
                        if (isNull) Byte(0);
                        else
                        {
                            var d = v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            var since = d - new DateTime(1900, 1, 1);
                            Byte(8);
                            Int(since.Days);
                            Int((int)Math.Round((since - TimeSpan.FromDays(since.Days)).TotalMilliseconds * 0.3));
                        }
                        break;
                    case ColumnKind.Decimal:
                        if (isNull) Byte(0);
                        else
                        {
                            var d = Convert.ToDecimal(v);
                            var unscaled = new System.Numerics.BigInteger(Math.Round(Math.Abs(d) * (decimal)Math.Pow(10, columns[i].Scale)));
                            var bytes = new byte[16];
                            var magnitude = unscaled.ToByteArray();
                            Array.Copy(magnitude, bytes, Math.Min(magnitude.Length, 16));
                            Byte(17);
                            Byte(d < 0 ? 0 : 1);
                            Raw(bytes);
                        }
                        break;
                    case ColumnKind.NVarChar:
                        Plp(isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                    case ColumnKind.VarBinary:
                        Plp(isNull ? null : (byte[])v);
                        break;
                }
            }
            return this;
        }

        void Plp(byte[] value)
        {
            if (value == null) { Long(-1); return; }
            Long(value.Length);
            if (value.Length > 0) { Int(value.Length); Raw(value); }
            Int(0);
        }
    }
}
