// Stand-in for SQL Server (part of stubs/SqlServer): TDS 7.4 packets and tokens, the part of the protocol
// that System.Data.SqlClient uses (prelogin without encryption, login, SQL batch, RPC, transaction manager).
using System.Buffers.Binary;
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Reads each client message by joining its packets up to the one marked last, and reads RPC
/// parameter values from the payload. It maps T-SQL type names to a small set of column kinds.
/// Response tokens (column metadata, browse info, rows, return values, messages, environment
/// changes, done) are buffered and sent in packets of PacketSize as the buffer fills. End must
/// close every response: it sends the rest with the last-packet bit and restarts the packet id at
/// 1.
/// </summary>
enum ColKind { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Money, Decimal, DateTime, NVarChar, VarBinary, Guid }

sealed class ColInfo
{
    public string Name = "";
    public ColKind Kind = ColKind.NVarChar;
    public int Size = 4000;            // chars (nvarchar) or bytes (varbinary); -1 = max
    public byte Prec = 18, Scale = 0;
    public bool Nullable = true, Identity, IsKey, Expression = true;
    public string BaseTable, BaseColumn;

    public ColInfo Clone() => (ColInfo)MemberwiseClone();

    // A T-SQL type name ("nvarchar(50)", "int", "decimal(18, 2)", "varbinary(-1)") as a column type.
    public static ColInfo FromTypeName(string type)
    {
        var c = new ColInfo();
        if (string.IsNullOrEmpty(type)) return null;
        string t = type.Trim().ToLowerInvariant();
        string args = "";
        int p = t.IndexOf('(');
        if (p >= 0) { args = t.Substring(p + 1).TrimEnd(')', ' '); t = t.Substring(0, p).Trim(); }
        t = t.Trim('[', ']', '"');
        string[] a = args.Length > 0 ? args.Split(',') : new string[0];
        int Arg(int i, int def) { if (i >= a.Length) return def; var s = a[i].Trim(); if (s == "max") return -1; return int.TryParse(s, out int v) ? v : def; }
        switch (t)
        {
            case "int": case "integer": case "int identity": c.Kind = ColKind.Int; break;
            case "bigint": c.Kind = ColKind.BigInt; break;
            case "smallint": c.Kind = ColKind.SmallInt; break;
            case "tinyint": c.Kind = ColKind.TinyInt; break;
            case "bit": case "boolean": c.Kind = ColKind.Bit; break;
            case "float": case "double": c.Kind = Arg(0, 53) <= 24 ? ColKind.Real : ColKind.Float; break;
            case "real": c.Kind = ColKind.Real; break;
            // smallmoney becomes money and goes out as 8 bytes, unlike SQL Server, which returns a
            // smallmoney column as a 4-byte smallmoney.
            case "money": case "smallmoney": c.Kind = ColKind.Money; break;
            case "decimal": case "numeric": c.Kind = ColKind.Decimal; c.Prec = (byte)Arg(0, 18); c.Scale = (byte)Arg(1, 0); break;
            // smalldatetime, datetime2, date and datetimeoffset all become the one DateTime kind
            // and go out as 8-byte datetime, unlike SQL Server, which returns each as its own type
            // with its own range and precision.
            case "datetime": case "smalldatetime": case "datetime2": case "date": case "datetimeoffset": c.Kind = ColKind.DateTime; break;
            // time becomes nvarchar(16), so a client reads a string instead of a TimeSpan, unlike
            // SQL Server, which returns a time column as time.
            case "time": c.Kind = ColKind.NVarChar; c.Size = 16; break;
            case "uniqueidentifier": c.Kind = ColKind.Guid; break;
            case "varbinary": case "binary": c.Kind = ColKind.VarBinary; c.Size = Arg(0, 1); if (c.Size <= 0 || c.Size > 8000) c.Size = -1; break;
            // timestamp and rowversion become varbinary(max), unlike SQL Server, which returns a
            // rowversion column as 8-byte binary.
            case "image": case "blob": case "timestamp": case "rowversion": c.Kind = ColKind.VarBinary; c.Size = -1; break;
            case "nvarchar": case "varchar": case "nchar": case "char": case "sysname":
                // varchar and char become nvarchar, so results are always sent as Unicode, unlike
                // SQL Server, which keeps non-Unicode types.
                c.Kind = ColKind.NVarChar; c.Size = Arg(0, t == "sysname" ? 128 : 1); if (c.Size <= 0 || c.Size > 4000) c.Size = -1; break;
            case "text": case "ntext": case "xml": case "clob": c.Kind = ColKind.NVarChar; c.Size = -1; break;
            default: return null;
        }
        return c;
    }
}

sealed class TdsPacketReader
{
    readonly NetworkStream s;
    public TdsPacketReader(NetworkStream s) { this.s = s; }

    // Reads one message (all packets up to EOM). Returns false at end of stream.
    public bool Read(out byte type, out byte status, out byte[] payload)
    {
        var ms = new MemoryStream();
        type = 0; status = 0; payload = null;
        var hdr = new byte[8];
        while (true)
        {
            if (!ReadFull(hdr, 8)) return false;
            type = hdr[0];
            byte st = hdr[1];
            if (ms.Length == 0) status = st;
            int len = BinaryPrimitives.ReadUInt16BigEndian(hdr.AsSpan(2));
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return false;
            ms.Write(body, 0, body.Length);
            if ((st & 1) != 0) break;
        }
        payload = ms.ToArray();
        return true;
    }

    bool ReadFull(byte[] b, int n)
    {
        int off = 0;
        while (off < n)
        {
            int r = s.Read(b, off, n - off);
            if (r <= 0) return false;
            off += r;
        }
        return true;
    }
}

// Builds a response message and sends it as packets of the negotiated size.
sealed class TdsWriter
{
    readonly NetworkStream s;
    readonly MemoryStream buf = new MemoryStream();
    public int PacketSize = 4096;
    static readonly bool Trace = Environment.GetEnvironmentVariable("LIS_SQL_TRACE") == "1";
    byte packetId = 1;
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public TdsWriter(NetworkStream s) { this.s = s; }

    public void Byte(int b) { buf.WriteByte((byte)b); FlushFull(); }
    public void Bytes(byte[] b) { Bytes(b, 0, b.Length); }
    public void Bytes(byte[] b, int off, int n) { buf.Write(b, off, n); FlushFull(); }
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); buf.Write(b); FlushFull(); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); buf.Write(b); FlushFull(); }
    public void U32(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); buf.Write(b); FlushFull(); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); buf.Write(b); FlushFull(); }
    public void BVarChar(string v) { v ??= ""; Byte(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }
    public void USVarChar(string v) { v ??= ""; U16(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }

    bool hold;
    void FlushFull()
    {
        if (hold) return;
        while (buf.Length >= PacketSize - 8 + 1) SendPacket(false, PacketSize - 8);
    }

    void SendPacket(bool last, int n)
    {
        var all = buf.GetBuffer();
        var pkt = new byte[n + 8];
        pkt[0] = 0x04; pkt[1] = (byte)(last ? 1 : 0);
        BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(2), (ushort)(n + 8));
        pkt[4] = 0; pkt[5] = 0; pkt[6] = packetId++; pkt[7] = 0;
        Array.Copy(all, 0, pkt, 8, n);
        if (Trace) Log.Write("sent " + Convert.ToHexString(pkt));
        s?.Write(pkt, 0, pkt.Length);
        int rest = (int)buf.Length - n;
        Array.Copy(all, n, all, 0, rest);
        buf.SetLength(rest);
    }

    public void End()
    {
        while (buf.Length > PacketSize - 8) SendPacket(false, PacketSize - 8);
        SendPacket(true, (int)buf.Length);
        s?.Flush();
        packetId = 1;
    }

    // Writes a token whose body is built first (tokens with a 2-byte length).
    public void Token(byte tok, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        var bw = new BinaryWriter(ms, Encoding.Unicode);
        body(bw);
        bw.Flush();
        Byte(tok); U16((int)ms.Length); Bytes(ms.ToArray());
    }

    public static void WBVar(BinaryWriter w, string v) { v ??= ""; w.Write((byte)v.Length); w.Write(Encoding.Unicode.GetBytes(v)); }
    public static void WUSVar(BinaryWriter w, string v) { v ??= ""; w.Write((ushort)v.Length); w.Write(Encoding.Unicode.GetBytes(v)); }

    public void EnvChange(byte type, string nv, string ov) => Token(0xE3, w => { w.Write(type); WBVar(w, nv); WBVar(w, ov); });
    public void EnvChangeBytes(byte type, byte[] nv, byte[] ov) => Token(0xE3, w =>
    {
        w.Write(type);
        w.Write((byte)(nv?.Length ?? 0)); if (nv != null) w.Write(nv);
        w.Write((byte)(ov?.Length ?? 0)); if (ov != null) w.Write(ov);
    });

    public void Message(bool error, int number, int state, int cls, string msg, string proc, int line) => Token(error ? (byte)0xAA : (byte)0xAB, w =>
    {
        w.Write(number); w.Write((byte)state); w.Write((byte)cls);
        // Every message names the same fixed server, unlike SQL Server, which sends its own server
        // name.
        WUSVar(w, msg); WBVar(w, "LIS-SQLSTANDIN"); WBVar(w, proc ?? ""); w.Write(line);
    });

    public void LoginAck() => Token(0xAD, w =>
    {
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        WBVar(w, "Microsoft SQL Server");
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
    });

    public void Done(byte tok, int status, int curCmd, long count)
    {
        Byte(tok); U16(status); U16(curCmd); I64(count);
    }

    public void ReturnStatus(int v) { Byte(0x79); I32(v); }

    public void ColMetadata(IList<ColInfo> cols)
    {
        Byte(0x81); U16(cols.Count);
        foreach (var c in cols)
        {
            U32(0);
            int flags = (c.Nullable ? 1 : 0) | (c.Expression ? 0 : 0x08) | (c.Identity ? 0x10 : 0);
            U16(flags);
            TypeInfo(c);
            BVarChar(c.Name);
        }
    }

    // TABNAME and COLINFO, sent in browse mode (SET NO_BROWSETABLE ON) so that GetSchemaTable has the base
    // table, base column and key columns.
    public void BrowseInfo(IList<ColInfo> cols)
    {
        var tables = new List<string>();
        foreach (var c in cols)
            if (!c.Expression && c.BaseTable != null && !tables.Contains(c.BaseTable, StringComparer.OrdinalIgnoreCase)) tables.Add(c.BaseTable);
        Token(0xA4, w => { foreach (var t in tables) { w.Write((byte)1); WUSVar(w, t); } });
        Token(0xA5, w =>
        {
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                int tn = c.Expression || c.BaseTable == null ? 0 : tables.FindIndex(t => string.Equals(t, c.BaseTable, StringComparison.OrdinalIgnoreCase)) + 1;
                bool diff = tn > 0 && c.BaseColumn != null && c.BaseColumn != c.Name;
                int st = (tn == 0 ? 0x04 : 0) | (c.IsKey && tn > 0 ? 0x08 : 0) | (diff ? 0x20 : 0);
                w.Write((byte)(i + 1)); w.Write((byte)tn); w.Write((byte)st);
                if (diff) WBVar(w, c.BaseColumn);
            }
        });
    }

    // NOT NULL columns of fixed-length types go as the fixed types (no length byte), as SQL Server sends them;
    // SqlClient reads a NOT NULL column that way.
    static byte FixedType(ColInfo c)
    {
        if (c.Nullable) return 0;
        switch (c.Kind)
        {
            case ColKind.Int: return 0x38;
            case ColKind.BigInt: return 0x7F;
            case ColKind.SmallInt: return 0x34;
            case ColKind.TinyInt: return 0x30;
            case ColKind.Bit: return 0x32;
            case ColKind.Float: return 0x3E;
            case ColKind.Real: return 0x3B;
            case ColKind.Money: return 0x3C;
            case ColKind.DateTime: return 0x3D;
            default: return 0;
        }
    }

    public void TypeInfo(ColInfo c)
    {
        byte fx = FixedType(c);
        if (fx != 0) { Byte(fx); return; }
        switch (c.Kind)
        {
            case ColKind.Int: Byte(0x26); Byte(4); break;
            case ColKind.BigInt: Byte(0x26); Byte(8); break;
            case ColKind.SmallInt: Byte(0x26); Byte(2); break;
            case ColKind.TinyInt: Byte(0x26); Byte(1); break;
            case ColKind.Bit: Byte(0x68); Byte(1); break;
            case ColKind.Float: Byte(0x6D); Byte(8); break;
            case ColKind.Real: Byte(0x6D); Byte(4); break;
            case ColKind.Money: Byte(0x6E); Byte(8); break;
            case ColKind.Decimal: Byte(0x6A); Byte(17); Byte(c.Prec == 0 ? 18 : c.Prec); Byte(c.Scale); break;
            case ColKind.DateTime: Byte(0x6F); Byte(8); break;
            case ColKind.Guid: Byte(0x24); Byte(16); break;
            case ColKind.VarBinary: Byte(0xA5); U16(c.Size < 0 ? 0xFFFF : c.Size); break;
            default: Byte(0xE7); U16(c.Size < 0 ? 0xFFFF : c.Size * 2); Bytes(Collation); break;
        }
    }

    public void Row(IList<ColInfo> cols, object[] vals)
    {
        Byte(0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i], vals[i]);
    }

    public void ReturnValue(int ordinal, string name, ColInfo c, object v)
    {
        Byte(0xAC); U16(ordinal); BVarChar(name); Byte(1); U32(0); U16(1);
        TypeInfo(c); Value(c, v);
    }

    public void Value(ColInfo c, object v)
    {
        if (v is DBNull) v = null;
        if (FixedType(c) != 0)
        {
            // no length byte: write the value (0 for a NULL that should not be there) without it
            hold = true;
            var saved = buf.Length;
            // A NULL in a NOT NULL fixed-type column goes out as 0, or as 1900-01-01 for DateTime.
            Value(new ColInfo { Kind = c.Kind }, v ?? (c.Kind == ColKind.DateTime ? "1900-01-01 00:00:00" : (object)0L));
            var all = buf.GetBuffer();
            // drop the length byte that the nullable form wrote at position 'saved'
            int n = (int)(buf.Length - saved);
            Array.Copy(all, saved + 1, all, saved, n - 1);
            buf.SetLength(buf.Length - 1);
            hold = false;
            FlushFull();
            return;
        }
        try
        {
            switch (c.Kind)
            {
                case ColKind.Int: if (v == null) Byte(0); else { Byte(4); I32((int)Conv.ToLong(v)); } return;
                case ColKind.BigInt: if (v == null) Byte(0); else { Byte(8); I64(Conv.ToLong(v)); } return;
                case ColKind.SmallInt: if (v == null) Byte(0); else { Byte(2); U16((short)Conv.ToLong(v)); } return;
                case ColKind.TinyInt: if (v == null) Byte(0); else { Byte(1); Byte((byte)Conv.ToLong(v)); } return;
                case ColKind.Bit: if (v == null) Byte(0); else { Byte(1); Byte(Conv.ToBool(v) ? 1 : 0); } return;
                case ColKind.Float: if (v == null) Byte(0); else { Byte(8); I64(BitConverter.DoubleToInt64Bits(Conv.ToDouble(v))); } return;
                case ColKind.Real: if (v == null) Byte(0); else { Byte(4); I32(BitConverter.SingleToInt32Bits((float)Conv.ToDouble(v))); } return;
                case ColKind.Money:
                    if (v == null) Byte(0);
                    else { long m = (long)Math.Round(Conv.ToDouble(v) * 10000); Byte(8); I32((int)(m >> 32)); I32((int)(m & 0xFFFFFFFF)); }
                    return;
                case ColKind.Decimal:
                    if (v == null) { Byte(0); return; }
                    {
                        decimal d = Conv.ToDecimal(v);
                        var bi = new BigInteger(Math.Round(Math.Abs(d) * Pow10(c.Scale)));
                        var bytes = new byte[16];
                        bi.TryWriteBytes(bytes, out _, true, false);
                        Byte(17); Byte(d < 0 ? 0 : 1); Bytes(bytes);
                    }
                    return;
                case ColKind.DateTime:
                    if (v == null) { Byte(0); return; }
                    {
                        DateTime? dt = Conv.ToDateTime(v);
                        if (dt == null) { Byte(0); return; }
                        var (days, ticks) = Conv.SqlDateTime(dt.Value);
                        Byte(8); I32(days); U32(ticks);
                    }
                    return;
                case ColKind.Guid:
                    if (v == null) { Byte(0); return; }
                    Guid g = v is byte[] gb && gb.Length == 16 ? new Guid(gb) : Guid.TryParse(Conv.ToText(v), out var gg) ? gg : Guid.Empty;
                    Byte(16); Bytes(g.ToByteArray()); return;
                case ColKind.VarBinary:
                    Var(c.Size < 0, v == null ? null : v is byte[] b ? b : Encoding.UTF8.GetBytes(Conv.ToText(v)));
                    return;
                default:
                    Var(c.Size < 0, v == null ? null : Encoding.Unicode.GetBytes(Conv.ToText(v)));
                    return;
            }
        }
        catch (OverflowException)
        {
            Byte(0);
        }
    }

    void Var(bool plp, byte[] b)
    {
        if (!plp)
        {
            if (b == null) { U16(0xFFFF); return; }
            U16(b.Length); Bytes(b); return;
        }
        if (b == null) { I64(-1); return; }
        I64(b.Length);
        if (b.Length > 0) { U32((uint)b.Length); Bytes(b); }
        U32(0);
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
}

// Reads the values in RPC requests.
sealed class TdsReader
{
    readonly byte[] b;
    public int Pos;
    public TdsReader(byte[] b, int pos = 0) { this.b = b; Pos = pos; }
    public bool Eof => Pos >= b.Length;
    public byte U8() => b[Pos++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(Pos)); Pos += 4; return v; }
    public uint U32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(b.AsSpan(Pos)); Pos += 4; return v; }
    public long I64() { var v = BinaryPrimitives.ReadInt64LittleEndian(b.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Take(int n) { var r = b.AsSpan(Pos, n).ToArray(); Pos += n; return r; }
    public string Str(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Str(U8());
    public string USVarChar() => Str(U16());

    public void SkipAllHeaders()
    {
        if (b.Length - Pos < 4) return;
        int total = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(Pos));
        if (total >= 4 && total <= b.Length - Pos) Pos += total;
    }

    // One parameter: TYPE_INFO then value. The value comes back as long, double, string, byte[] or null,
    // with the column type it was sent as.
    public object TypedValue(out ColInfo type)
    {
        byte t = U8();
        type = new ColInfo();
        int len;
        switch (t)
        {
            case 0x1F: type.Kind = ColKind.Int; return null;
            case 0x30: type.Kind = ColKind.TinyInt; return (long)U8();
            case 0x32: type.Kind = ColKind.Bit; return (long)U8();
            case 0x34: type.Kind = ColKind.SmallInt; return (long)(short)U16();
            case 0x38: type.Kind = ColKind.Int; return (long)I32();
            case 0x7F: type.Kind = ColKind.BigInt; return I64();
            case 0x3B: type.Kind = ColKind.Real; return (double)BitConverter.Int32BitsToSingle(I32());
            case 0x3E: type.Kind = ColKind.Float; return BitConverter.Int64BitsToDouble(I64());
            case 0x3C: type.Kind = ColKind.Money; { long hi = I32(); long lo = U32(); return ((hi << 32) | lo) / 10000.0; }
            case 0x7A: type.Kind = ColKind.Money; return I32() / 10000.0;
            case 0x3D: type.Kind = ColKind.DateTime; { int d = I32(); uint tk = U32(); return Conv.FormatDateTime(Conv.FromSqlDateTime(d, tk)); }
            case 0x3A: type.Kind = ColKind.DateTime; { int d = U16(); int m = U16(); return Conv.FormatDateTime(new DateTime(1900, 1, 1).AddDays(d).AddMinutes(m)); }
            case 0x26: // INTN
                U8(); len = U8();
                type.Kind = len == 8 ? ColKind.BigInt : len == 2 ? ColKind.SmallInt : len == 1 ? ColKind.TinyInt : ColKind.Int;
                switch (len) { case 0: return null; case 1: return (long)U8(); case 2: return (long)(short)U16(); case 4: return (long)I32(); default: return I64(); }
            case 0x68: U8(); type.Kind = ColKind.Bit; len = U8(); return len == 0 ? null : (long)(U8() != 0 ? 1 : 0);
            case 0x6D:
                U8(); len = U8(); type.Kind = ColKind.Float;
                if (len == 0) return null;
                return len == 4 ? (double)BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble(I64());
            case 0x6E:
                U8(); len = U8(); type.Kind = ColKind.Money;
                if (len == 0) return null;
                if (len == 4) return I32() / 10000.0;
                { long hi = I32(); long lo = U32(); return ((hi << 32) | lo) / 10000.0; }
            case 0x6F:
                U8(); len = U8(); type.Kind = ColKind.DateTime;
                if (len == 0) return null;
                if (len == 4) { int d = U16(); int m = U16(); return Conv.FormatDateTime(new DateTime(1900, 1, 1).AddDays(d).AddMinutes(m)); }
                { int d = I32(); uint tk = U32(); return Conv.FormatDateTime(Conv.FromSqlDateTime(d, tk)); }
            case 0x24:
                U8(); len = U8(); type.Kind = ColKind.Guid;
                if (len == 0) return null;
                return new Guid(Take(16)).ToString().ToUpperInvariant();
            case 0x6A: case 0x6C: case 0x37: case 0x3F:
                {
                    U8(); byte prec = U8(); byte scale = U8();
                    type.Kind = ColKind.Decimal; type.Prec = prec; type.Scale = scale;
                    len = U8();
                    if (len == 0) return null;
                    int sign = U8();
                    var mag = new BigInteger(Take(len - 1), true, false);
                    // A decimal parameter is turned into a double, so digits beyond what a double
                    // holds are lost, unlike SQL Server, which keeps the exact decimal value.
                    double v = (double)mag / Math.Pow(10, scale);
                    return sign == 0 ? -v : v;
                }
            case 0x28: // DATEN
                type.Kind = ColKind.DateTime; len = U8();
                if (len == 0) return null;
                { var bb = Take(3); int days = bb[0] | (bb[1] << 8) | (bb[2] << 16); return Conv.FormatDateTime(new DateTime(1, 1, 1).AddDays(days)); }
            case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
                {
                    byte scale = U8(); len = U8();
                    type.Kind = t == 0x29 ? ColKind.NVarChar : ColKind.DateTime;
                    if (len == 0) return null;
                    int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var tb = Take(tlen);
                    long units = 0; for (int i = tlen - 1; i >= 0; i--) units = (units << 8) | tb[i];
                    long ticks = units * (long)Math.Pow(10, 7 - scale);
                    // A time parameter comes back as hh:mm:ss text with fractional seconds
                    // dropped, unlike SQL Server, which keeps the fraction.
                    if (t == 0x29) return new TimeSpan(ticks).ToString("hh\\:mm\\:ss");
                    var db = Take(3); int days = db[0] | (db[1] << 8) | (db[2] << 16);
                    // The offset of a datetimeoffset parameter is read past and dropped, so only
                    // the date and time are kept, unlike SQL Server, which keeps the offset.
                    if (t == 0x2B) U16();
                    return Conv.FormatDateTime(new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks));
                }
            case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
                {
                    int max = U16(); type.Kind = ColKind.VarBinary; type.Size = max == 0xFFFF ? -1 : max;
                    return max == 0xFFFF ? Plp() : ShortBytes();
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: // varchar, char, nvarchar, nchar
                {
                    int max = U16(); Take(5);
                    bool uni = t == 0xE7 || t == 0xEF;
                    type.Kind = ColKind.NVarChar; type.Size = max == 0xFFFF ? -1 : uni ? max / 2 : max;
                    var bytes = max == 0xFFFF ? Plp() : ShortBytes();
                    if (bytes == null) return null;
                    return uni ? Encoding.Unicode.GetString(bytes) : Conv.Ansi.GetString(bytes);
                }
            case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                {
                    I32();
                    if (t != 0x22) Take(5);
                    type.Kind = t == 0x22 ? ColKind.VarBinary : ColKind.NVarChar; type.Size = -1;
                    // Parameters of these types carry a table name part count in some clients; SqlClient sends none.
                    int n = I32();
                    if (n == -1) return null;
                    var bytes = Take(n);
                    return t == 0x22 ? bytes : t == 0x63 ? Encoding.Unicode.GetString(bytes) : Conv.Ansi.GetString(bytes);
                }
            default:
                // Parameter types missing from the cases above throw here, unlike SQL Server,
                // which accepts types such as xml, sql_variant and table-valued parameters.
                throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }
    }

    byte[] ShortBytes()
    {
        int n = U16();
        return n == 0xFFFF ? null : Take(n);
    }

    byte[] Plp()
    {
        long total = I64();
        if (total == -1) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int n = I32();
            if (n == 0) break;
            ms.Write(b, Pos, n); Pos += n;
        }
        return ms.ToArray();
    }
}
