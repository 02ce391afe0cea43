// Stand-in for Microsoft SQL Server used by the dashboard: a small TDS 7.4 server on 127.0.0.1 that answers
// System.Data.SqlClient (PRELOGIN without encryption, LOGIN7, SQL batches, RPC sp_executesql and stored
// procedures by name) and hands the storing and querying to SQLite (Engine.cs).
// Usage: dotnet SqlServer.dll [--port 14330] --db <file.sqlite> [--schema db/schema.sql] [--seed db/seed.sql]
// (env SQL_PORT sets the port too); the database file is made fresh, from the schema and seed scripts.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int port = int.TryParse(Environment.GetEnvironmentVariable("SQL_PORT"), out var p) ? p : 14330;
        string dbFile = "dashboard.sqlite", schema = null, seed = null;
        for (int i = 0; i < args.Length; i++)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i]); break;
                case "--db": dbFile = args[++i]; break;
                case "--schema": schema = args[++i]; break;
                case "--seed": seed = args[++i]; break;
                default: port = int.TryParse(args[i], out p) ? p : throw new ArgumentException("unknown argument " + args[i]); break;
            }
        var db = new Engine(dbFile);
        int failed = (schema != null ? db.Load(schema) : 0) + (seed != null ? db.Load(seed) : 0);
        if (failed > 0) { Console.Error.WriteLine($"{failed} statement(s) failed to load"); return 1; }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, database {dbFile}");
        while (true)
        {
            var c = listener.AcceptTcpClient();
            new Thread(() => { try { using (c) new Session(c.GetStream(), db).Run(); } catch (Exception) { } }) { IsBackground = true }.Start();
        }
    }
}

// Token stream writer (little-endian) with TDS string forms.
sealed class TokenWriter : BinaryWriter
{
    public TokenWriter() : base(new MemoryStream()) { }
    public byte[] Bytes => ((MemoryStream)BaseStream).ToArray();
    public void WriteBVarChar(string s) { Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void WriteUsVarChar(string s) { Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void Done(byte token, int status, int cmd, long count) { Write(token); Write((ushort)status); Write((ushort)cmd); Write(count); }
}

sealed class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly Encoding Windows1252 = Encoding.GetEncoding(1252);
    readonly Stream s;
    readonly Engine db;
    byte[] message; int pos; // request being parsed

    public Session(Stream s, Engine db) { this.s = s; this.db = db; }

    bool Fill(byte[] b, int n) { for (int o = 0, k; o < n; o += k) if ((k = s.Read(b, o, n - o)) <= 0) return false; return true; }

    // Reads one message (all its packets up to the one with the EOM status bit).
    int ReadMessage()
    {
        var ms = new MemoryStream(); var h = new byte[8];
        while (true)
        {
            if (!Fill(h, 8)) return -1;
            var b = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(b, b.Length)) return -1;
            ms.Write(b);
            if ((h[1] & 1) != 0) { message = ms.ToArray(); pos = 0; return h[0]; }
        }
    }

    // Sends a tabular response, split into packets of at most 4096 bytes.
    void Send(byte[] p)
    {
        int o = 0; byte id = 1;
        do
        {
            int n = Math.Min(4096 - 8, p.Length - o);
            s.Write(new byte[] { 4, (byte)(o + n >= p.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
            s.Write(p, o, n); o += n;
        } while (o < p.Length);
        s.Flush();
    }

    public void Run()
    {
        int type;
        while ((type = ReadMessage()) >= 0)
        {
            var w = new TokenWriter();
            try
            {
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10: Login(w); break;
                    case 0x01: pos = BitConverter.ToInt32(message, 0); Results(w, db.Batch(Encoding.Unicode.GetString(message, pos, message.Length - pos), new()), false); break;
                    case 0x03: Rpc(w); break;
                    case 0x06: w.Done(0xFD, 0x20, 0, 0); break; // attention
                    default: w.Done(0xFD, 0, 0, 0); break;
                }
            }
            catch (Exception e) when (e is not IOException) { w = new TokenWriter(); Results(w, new() { new Result { Error = e.Message } }, type == 3); }
            Send(w.Bytes);
        }
    }

    /// <summary>
    /// This stub never offers encryption, unlike SQL Server, which can negotiate TLS during
    /// PRELOGIN.
    /// </summary>
    static void PreLogin(TokenWriter w)
    {
        // VERSION 15.0.2000, ENCRYPTION = NOT_SUP, INSTOPT, THREADID (empty), MARS off
        byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++) { w.Write((byte)i); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)opts[i].Length); off += opts[i].Length; }
        w.Write((byte)0xFF);
        foreach (var o in opts) w.Write(o);
    }

    /// <summary>
    /// Any login is accepted. The LOGIN7 credentials are never read and the requested database is
    /// not checked, whereas SQL Server rejects bad credentials or an unknown database with a login
    /// error.
    /// </summary>
    void Login(TokenWriter w)
    {
        int off = BitConverter.ToUInt16(message, 68), len = BitConverter.ToUInt16(message, 70);
        var dbName = len > 0 ? Encoding.Unicode.GetString(message, off, len * 2) : "master";
        EnvChange(w, 1, dbName, "master");
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        EnvChange(w, 2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        // The reply always claims TDS 7.4 whatever version the client sent, while SQL Server
        // answers with the version it agrees on with the client.
        w.Write((byte)0xAD); w.Write((ushort)(10 + prog.Length * 2)); w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); w.WriteBVarChar(prog); w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        // Packet size is fixed at 4096 here and the size requested in LOGIN7 is ignored, while SQL
        // Server grants the client's requested size within its limits.
        EnvChange(w, 4, "4096", "4096");
        w.Done(0xFD, 0, 0, 0);
    }

    static void EnvChange(TokenWriter w, byte type, string nv, string ov)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (nv.Length + ov.Length))); w.Write(type); w.WriteBVarChar(nv); w.WriteBVarChar(ov);
    }

    byte ReadByte() => message[pos++];
    int ReadUInt16() { pos += 2; return BitConverter.ToUInt16(message, pos - 2); }
    string ReadUnicode(int chars) { pos += chars * 2; return Encoding.Unicode.GetString(message, pos - chars * 2, chars * 2); }
    byte[] Take(int n) { pos += n; return message[(pos - n)..pos]; }

    void Rpc(TokenWriter w)
    {
        pos = BitConverter.ToInt32(message, 0);
        int n = ReadUInt16();
        // Of the well-known procedure IDs only 10 (sp_executesql) is recognized and any other
        // becomes "?". SQL Server also runs sp_prepare, sp_execute and the others by ID.
        string name = n == 0xFFFF ? (ReadUInt16() == 10 ? "sp_executesql" : "?") : ReadUnicode(n);
        ReadUInt16(); // option flags
        var vals = new List<(string Name, object Value)>();
        while (pos < message.Length && message[pos] != 0x80 && message[pos] != 0xFF)
        {
            var pn = ReadUnicode(ReadByte()).ToLowerInvariant();
            ReadByte(); // status flags
            vals.Add((pn, Value()));
        }
        List<Result> rs;
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            rs = db.Batch((string)vals[0].Value, vals.Skip(2).ToDictionary(v => v.Name, v => v.Value));
        else
            rs = db.Call(name, vals.ToDictionary(v => v.Name, v => v.Value));
        Results(w, rs, true);
    }

    // Reads a parameter's TYPE_INFO and value; returns a value for SQLite (long, double, string, ISO date text or null).
    object Value()
    {
        byte t = ReadByte();
        switch (t)
        {
            case 0x30: return (long)ReadByte();
            case 0x32: return (long)ReadByte();
            case 0x34: return (long)BitConverter.ToInt16(Take(2));
            case 0x38: return (long)BitConverter.ToInt32(Take(4));
            case 0x7F: return BitConverter.ToInt64(Take(8));
            case 0x3E: return BitConverter.ToDouble(Take(8));
            case 0x3D: case 0x3A: return Date(Take(t == 0x3D ? 8 : 4));
            case 0x26: case 0x68: case 0x6D: case 0x6F:
                {
                    ReadByte(); int len = ReadByte();
                    if (len == 0) return null;
                    var b = Take(len);
                    return t == 0x6F ? Date(b) : t == 0x6D ? (len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b)) : (object)(len switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) });
                }
            case 0x6A: case 0x6C:
                {
                    ReadByte(); ReadByte(); int scale = ReadByte(), len = ReadByte();
                    if (len == 0) return null;
                    var m = new BigInteger(Take(len)[1..], isUnsigned: true);
                    var v = (double)m / Math.Pow(10, scale);
                    return message[pos - len] == 0 ? -v : v;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = ReadUInt16();
                    if (t is 0xA7 or 0xAF or 0xE7 or 0xEF) pos += 5; // collation
                    byte[] b;
                    if (max == 0xFFFF) // PLP
                    {
                        if (BitConverter.ToInt64(Take(8)) == -1) return null;
                        var ms = new MemoryStream();
                        for (int k; (k = BitConverter.ToInt32(Take(4))) != 0;) ms.Write(Take(k));
                        b = ms.ToArray();
                    }
                    else { int len = ReadUInt16(); if (len == 0xFFFF) return null; b = Take(len); }
                    return t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(b) : t is 0xA5 or 0xAD ? b : Windows1252.GetString(b);
                }
            default: throw new NotSupportedException($"parameter type 0x{t:X2}");
        }
    }

    static readonly DateTime Base = new(1900, 1, 1);

    static string Date(byte[] b) => Engine.FormatDate(b.Length == 8
        ? Base.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0))
        : Base.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2)));

    void Results(TokenWriter w, List<Result> rs, bool rpc)
    {
        bool err = false;
        for (int k = 0; k < rs.Count; k++)
        {
            var r = rs[k];
            if (r.Error != null)
            {
                err = true;
                w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + r.Error.Length * 2 + 1 + 1 + 4));
                // Every failure is sent as error 50000, state 1, severity 16 with the engine's
                // message. SQL Server reports the specific error number and state.
                w.Write(50000); w.Write((byte)1); w.Write((byte)16); w.WriteUsVarChar(r.Error); w.WriteBVarChar(""); w.WriteBVarChar(""); w.Write(0);
                w.Done(rpc ? (byte)0xFF : (byte)0xFD, rpc ? 0x03 : 0x02, r.Command, 0);
                break;
            }
            if (r.Columns != null) Rows(w, r);
            w.Done(rpc ? (byte)0xFF : (byte)0xFD, (r.Command != 0 ? 0x10 : 0) | (rpc || k < rs.Count - 1 ? 1 : 0), r.Command, r.Count);
        }
        if (rpc) { w.Write((byte)0x79); w.Write(err ? 1 : 0); w.Done(0xFE, err ? 2 : 0, 0xE0, 0); }
        else if (rs.Count == 0) w.Done(0xFD, 0, 0, 0);
    }

    static void Rows(TokenWriter w, Result r)
    {
        w.Write((byte)0x81); w.Write((ushort)r.Columns.Count);
        foreach (var (name, t) in r.Columns)
        {
            w.Write(0); w.Write((ushort)1); // user type, flags: nullable
            switch (t.Kind)
            {
                case Kind.Int: w.Write((byte)0x26); w.Write((byte)t.Size); break;
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case Kind.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)Math.Clamp(t.Precision, 1, 38)); w.Write((byte)t.Scale); break;
                case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)t.Size); break;
                default: w.Write((byte)(t.Kind == Kind.Char ? 0xAF : 0xA7)); w.Write((ushort)Math.Clamp(t.Size, 1, 8000)); w.Write(Collation); break;
            }
            w.WriteBVarChar(name);
        }
        foreach (var row in r.Rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                var (_, t) = r.Columns[i]; var v = row[i];
                if (v == null) { if (t.IsText) w.Write((ushort)0xFFFF); else w.Write((byte)0); continue; }
                switch (t.Kind)
                {
                    case Kind.Int:
                        w.Write((byte)t.Size);
                        if (t.Size == 2) w.Write((short)(long)v); else w.Write((int)(long)v);
                        break;
                    case Kind.Bit: w.Write((byte)1); w.Write((byte)((long)v != 0 ? 1 : 0)); break;
                    case Kind.Float: w.Write((byte)8); w.Write((double)v); break;
                    case Kind.Decimal:
                        {
                            var n = (BigInteger)((decimal)v * (decimal)Math.Pow(10, t.Scale));
                            var b = new byte[16]; BigInteger.Abs(n).TryWriteBytes(b, out _, isUnsigned: true);
                            w.Write((byte)17); w.Write((byte)(n.Sign < 0 ? 0 : 1)); w.Write(b);
                            break;
                        }
                    case Kind.DateTime:
                        {
                            var dt = (DateTime)v;
                            if (t.Size == 8) { w.Write((byte)8); w.Write((dt.Date - Base).Days); w.Write((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3)); }
                            else { dt = Engine.RoundToMinute(dt); w.Write((byte)4); w.Write((ushort)(dt.Date - Base).Days); w.Write((ushort)dt.TimeOfDay.TotalMinutes); }
                            break;
                        }
                    default:
                        {
                            var str = (string)v;
                            if (t.Kind == Kind.Char && str.Length < t.Size) str = str.PadRight(t.Size);
                            var b = Windows1252.GetBytes(str); if (b.Length > 8000) b = b[..8000];
                            w.Write((ushort)b.Length); w.Write(b);
                            break;
                        }
                }
            }
        }
    }
}
