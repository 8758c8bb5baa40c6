// Stand-in for SQL Server (part of stubs/SqlServer): one client connection. Reads TDS requests, keeps the
// session state (database, transaction, SET options) and hands each batch or RPC to the interpreter.
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed partial class Session : ITranslateContext
{
    public readonly int Spid;
    readonly TcpClient client;
    readonly NetworkStream ns;
    public TdsWriter W;
    public string Database = "master", LoginDatabase = "master", Login = "", Host = "", App = "";
    public SqliteConnection Conn;
    public sqlite3 Db;
    public bool NoCount, FmtOnly, Browse;
    public int TranCount;
    public long Identity, RowCount;
    public int LastErrorNo;
    public DateTime LoginTime = DateTime.Now;
    public volatile bool Killed;

    public Session(int spid, TcpClient c)
    {
        Spid = spid; client = c; ns = c?.GetStream(); W = new TdsWriter(ns);
    }

    public void Kill()
    {
        Killed = true;
        try { client.Close(); } catch { }
    }

    public void Run()
    {
        var rd = new TdsPacketReader(ns);
        try
        {
            while (!Killed && rd.Read(out byte type, out byte status, out byte[] payload))
            {
                // Status 0x10 asks for a reset that leaves the transaction alone, but it is
                // handled here exactly like 0x08, so an open transaction is rolled back, whereas
                // SQL Server keeps it.
                if ((status & 0x08) != 0 || (status & 0x10) != 0) ResetSession();
                // SQLite ends a transaction by itself on some errors
                if (TranCount > 0 && Db != null && raw.sqlite3_get_autocommit(Db) != 0) { TranCount = 0; Forget(); }
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login7(payload); break;
                    case 0x01: Batch(payload); break;
                    case 0x03:
                        try { Rpc(payload); }
                        catch (Exception e) when (e is NotSupportedException || e is ArgumentException || e is IndexOutOfRangeException)
                        {
                            Log.Write("spid " + Spid + ": RPC not read: " + e.Message);
                            W.Message(true, 8009, 1, 16, "SQL Server stand-in: " + e.Message, "", 1);
                            W.Done(0xFD, 0x02, 0, 0);
                            W.End();
                        }
                        break;
                    case 0x0E: TransMgr(payload); break;
                    case 0x06: W.Done(0xFD, 0x20, 0, 0); W.End(); break;
                    default: Log.Write("spid " + Spid + ": packet type " + type + " not served"); break;
                }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (Exception ex) { Log.Write("spid " + Spid + ": " + ex); }
        finally
        {
            try { if (TranCount > 0) Exec("ROLLBACK"); } catch { }
            Conn?.Dispose();
            Server.Sessions.TryRemove(Spid, out _);
            client.Close();
        }
    }

    void ResetSession()
    {
        if (TranCount > 0) { try { Exec("ROLLBACK"); } catch { } TranCount = 0; Forget(); }
        NoCount = FmtOnly = Browse = false;
        if (!string.Equals(Database, LoginDatabase, StringComparison.OrdinalIgnoreCase)) UseDatabase(LoginDatabase);
        try
        {
            foreach (var t in QueryStrings("SELECT name FROM sqlite_temp_master WHERE type='table' AND name LIKE '#%'")) Exec("DROP TABLE temp." + Lexer.QuoteName(t));
        }
        catch { }
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS
        var data = new List<byte[]>
        {
            new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
            new byte[] { 2 },
            new byte[] { 0 },
            new byte[0],
            new byte[] { 0 },
        };
        byte[] ids = { 0, 1, 2, 3, 4 };
        int off = ids.Length * 5 + 1;
        var ms = new MemoryStream();
        for (int k = 0; k < ids.Length; k++)
        {
            ms.WriteByte(ids[k]); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off);
            ms.WriteByte((byte)(data[k].Length >> 8)); ms.WriteByte((byte)data[k].Length);
            off += data[k].Length;
        }
        ms.WriteByte(0xFF);
        foreach (var d in data) ms.Write(d);
        W.Bytes(ms.ToArray());
        W.End();
    }

    void Login7(byte[] p)
    {
        int packetSize = BitConverter.ToInt32(p, 8);
        string Field(int offPos)
        {
            int o = BitConverter.ToUInt16(p, offPos), n = BitConverter.ToUInt16(p, offPos + 2);
            return n == 0 ? "" : Encoding.Unicode.GetString(p, o, n * 2);
        }
        // Only the login name is stored: no password is read or checked, so any login succeeds
        // when the requested database exists, whereas SQL Server authenticates it.
        Host = Field(36); Login = Field(40); App = Field(48);
        string db = Field(68);
        if (string.IsNullOrEmpty(db)) db = "master";
        if (!Server.DatabaseExists(db))
        {
            W.Message(true, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.", "", 1);
            W.Message(true, 18456, 1, 14, "Login failed for user '" + Login + "'.", "", 1);
            W.Done(0xFD, 0x02, 0, 0);
            W.End();
            Kill();
            return;
        }
        UseDatabase(db);
        LoginDatabase = Database;
        W.EnvChange(1, Database, "master");
        W.Message(false, 5701, 2, 0, "Changed database context to '" + Database + "'.", "", 1);
        W.EnvChangeBytes(7, TdsWriter.Collation, null);
        W.EnvChange(2, "us_english", "");
        W.LoginAck();
        if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
        W.EnvChange(4, packetSize.ToString(), "4096");
        W.Done(0xFD, 0, 0, 0);
        W.End();
        W.PacketSize = packetSize;
    }

    public void UseDatabase(string name)
    {
        string path = Server.DbPath(name);
        if (!File.Exists(path)) throw new SqlError(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
        Conn?.Dispose();
        Conn = Server.Open(path, this);
        Db = Conn.Handle;
        Database = Server.CanonicalName(name);
        capVersion = -1;
        schemaCache.Clear();
    }

    // ---------- requests ----------
    void Batch(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(p, r.Pos, p.Length - r.Pos);
        RunBatch(sql, new Scope(), false);
        W.Done(0xFD, 0, 0, 0);
        W.End();
    }

    void TransMgr(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        int req = r.U16();
        try
        {
            switch (req)
            {
                case 5: BeginTran(); break;
                case 7: CommitTran(true); break;
                // Any savepoint name that the rollback request carries is not read, so this
                // request always rolls back the whole transaction.
                case 8: RollbackTran(null); break;
                // A save-transaction request is answered without creating any savepoint, unlike
                // SQL Server, which records it.
                case 9: break;
                default: throw new SqlError(3903, 16, "Transaction request " + req + " is not served.");
            }
        }
        catch (SqlError e) { SendError(e, null); }
        catch (SqliteException e) { SendError(MapError(e), null); }
        W.Done(0xFD, 0, 0, 0);
        W.End();
    }

    static readonly byte[] TranId = { 1, 0, 0, 0, 0, 0, 0, 0 };

    public void BeginTran()
    {
        if (TranCount == 0) Exec("BEGIN IMMEDIATE");
        TranCount++;
        if (TranCount == 1) W.EnvChangeBytes(8, TranId, null);
    }

    public void CommitTran(bool all)
    {
        if (TranCount == 0) throw new SqlError(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = all ? 0 : TranCount - 1;
        if (TranCount == 0) { Exec("COMMIT"); W.EnvChangeBytes(9, null, TranId); }
    }

    // A rollback also undoes temp tables and schema made in the transaction: set them up again when needed.
    void Forget()
    {
        capVersion = -1;
        schemaCache.Clear();
        nameKinds = null;
    }

    public void RollbackTran(string savepoint)
    {
        Forget();
        // A savepoint name that was never saved falls through to a rollback of the whole
        // transaction. SQL Server instead raises error 6401 and leaves the transaction open.
        if (savepoint != null && TranCount > 0 && savepoints.Contains(savepoint)) { Exec("ROLLBACK TO " + Lexer.QuoteName(savepoint)); return; }
        if (TranCount == 0) throw new SqlError(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = 0;
        savepoints.Clear();
        if (raw.sqlite3_get_autocommit(Db) == 0) Exec("ROLLBACK");
        W.EnvChangeBytes(10, null, TranId);
    }

    readonly HashSet<string> savepoints = new(StringComparer.OrdinalIgnoreCase);
    public void SaveTran(string name)
    {
        if (TranCount == 0) throw new SqlError(628, 16, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
        Exec("SAVEPOINT " + Lexer.QuoteName(name));
        savepoints.Add(name);
    }

    void Rpc(byte[] p)
    {
        var r = new TdsReader(p);
        r.SkipAllHeaders();
        while (!r.Eof)
        {
            string name;
            int nameLen = r.U16();
            int procId = 0;
            if (nameLen == 0xFFFF) { procId = r.U16(); name = null; }
            else name = r.Str(nameLen);
            r.U16(); // option flags
            var prms = new List<RpcParam>();
            while (!r.Eof && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF)
            {
                var rp = new RpcParam { Name = r.BVarChar() };
                rp.Output = (r.U8() & 1) != 0;
                rp.Value = r.TypedValue(out rp.Type);
                if (rp.Value is string s && rp.Type.Kind == ColKind.NVarChar && Conv.NormalizeDateText(s, false) is string nd) { rp.Value = nd; rp.Type.Size = -1; }
                if (rp.Name.Length > 0 && !rp.Name.StartsWith("@")) rp.Name = "@" + rp.Name;
                prms.Add(rp);
            }
            bool more = !r.Eof;
            if (more) r.U8();
            RunRpc(name, procId, prms);
            W.Done(0xFE, more ? 1 : 0, 0, 0);
        }
        W.End();
    }

    sealed class RpcParam { public string Name; public bool Output; public object Value; public ColInfo Type; }

    void RunRpc(string name, int procId, List<RpcParam> prms)
    {
        if (procId == 10 || name != null && name.Trim('[', ']').Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var sql = Conv.ToText(prms.Count > 0 ? prms[0].Value : "");
            var scope = new Scope();
            foreach (var rp in prms.Skip(2)) scope.Declare(rp.Name, rp.Type, rp.Value);
            RunBatch(sql ?? "", scope, true);
            int ord = 0;
            foreach (var rp in prms)
            {
                if (rp.Output && ord >= 2) W.ReturnValue(ord, rp.Name, rp.Type, scope.Get(rp.Name));
                ord++;
            }
            return;
        }
        if (name == null) { SendError(new SqlError(2812, 16, "Procedure id " + procId + " is not served."), null); return; }
        var toks = Lexer.Lex(name);
        int i = 0;
        string proc = ProcName(toks, ref i);
        var args = new List<ProcArg>();
        foreach (var rp in prms) args.Add(new ProcArg { Name = rp.Name.Length > 0 ? rp.Name : null, Value = rp.Value, Type = rp.Type, Output = rp.Output });
        try
        {
            int rc = CallProcedure(proc, args, new ExecCtx { Scope = new Scope(), InProc = true });
            W.ReturnStatus(rc);
            int ord = 0;
            foreach (var a in args)
            {
                if (a.Output) W.ReturnValue(ord, a.Name ?? "", a.Type, a.Value);
                ord++;
            }
        }
        catch (SqlError e) { SendError(e, proc); }
        catch (SqliteException e) { SendError(MapError(e), proc); }
        catch (Exception e) when (e is not IOException)
        {
            Log.Write("spid " + Spid + ": " + e);
            SendError(new SqlError(50002, 16, "SQL Server stand-in: " + e.Message), proc);
        }
    }

    public static string ProcName(List<Tok> toks, ref int i)
    {
        var parts = new List<string>();
        while (toks[i].IsName)
        {
            parts.Add(toks[i].T); i++;
            if (toks[i].K == TK.Op && toks[i].T == ".") { i++; while (toks[i].K == TK.Op && toks[i].T == ".") i++; continue; }
            break;
        }
        return parts.Count == 0 ? "" : parts[parts.Count - 1];
    }

    public readonly List<string> ScriptErrors = new();

    public void SendError(SqlError e, string proc)
    {
        LastErrorNo = e.Number;
        if (client == null) { if (e.Severity > 10) ScriptErrors.Add(e.Number + ": " + e.Message); return; }
        if (e.Severity > 10) Log.Write("spid " + Spid + " error " + e.Number + ": " + e.Message + (LastSql != null ? "\n    in: " + LastSql : ""));
        W.Message(e.Severity > 10, e.Number, e.State, e.Severity, e.Message, proc ?? "", 1);
        if (e.Severity > 10) W.Done(0xFD, 0x03, 0, 0);
    }

    public static SqlError MapError(SqliteException e)
    {
        string m = e.Message;
        int ext = e.SqliteExtendedErrorCode;
        switch (ext)
        {
            case 1555: case 2067: return new SqlError(2627, 14, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (" + m + ")");
            case 787: return new SqlError(547, 16, "The statement conflicted with the FOREIGN KEY constraint. (" + m + ")");
            case 275: return new SqlError(547, 16, "The statement conflicted with the CHECK constraint. (" + m + ")");
            case 1299: return new SqlError(515, 16, "Cannot insert the value NULL into a column; column does not allow nulls. (" + m + ")");
        }
        if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) return new SqlError(1222, 16, "Lock request time out period exceeded. (" + m + ")");
        if (m.Contains("no such table")) return new SqlError(208, 16, "Invalid object name. (" + m + ")");
        if (m.Contains("no such column")) return new SqlError(207, 16, "Invalid column name. (" + m + ")");
        if (m.Contains("syntax error")) return new SqlError(102, 15, "Incorrect syntax. (" + m + ")");
        return new SqlError(50001, 16, m);
    }
}
