// Stand-in for SQL Server (part of stubs/SqlServer): DDL (CREATE/ALTER/DROP TABLE, VIEW, INDEX, PROCEDURE,
// TRIGGER), stored procedure calls, AFTER triggers, and the maintenance commands (CREATE/DROP DATABASE, BACKUP,
// RESTORE, DBCC CHECKDB, KILL, logins and users, which are accepted since sign-in is not rebuilt).
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed partial class Session
{
    // ---------- triggers ----------
    readonly HashSet<string> captured = new(StringComparer.OrdinalIgnoreCase);

    void EnsureCapture()
    {
        int v = Server.Version(Database);
        if (capVersion == v) return;
        foreach (var r in Query("SELECT type, name FROM sqlite_temp_master WHERE name LIKE '\\_\\_c%' ESCAPE '\\' AND type IN ('trigger','table')").OrderBy(r => (string)r[0] == "trigger" ? 0 : 1))
            Exec("DROP " + ((string)r[0]).ToUpperInvariant() + " IF EXISTS temp." + Lexer.QuoteName((string)r[1]));
        captured.Clear();
        foreach (var t in QueryStrings("SELECT DISTINCT parent FROM __tsql_modules WHERE type='TR'"))
        {
            var cols = Columns(t);
            if (cols == null) continue;
            string defs = string.Join(", ", cols.Select(c => Lexer.QuoteName(c.Name) + " " + (c.Type.Contains('(') ? c.Type.Replace("(", "__").Replace(")", "").Replace(",", "_").Replace("-", "m") : c.Type)));
            string qt = Lexer.QuoteName(t);
            string ci = "temp." + Lexer.QuoteName("__ci_" + t), cd = "temp." + Lexer.QuoteName("__cd_" + t);
            string nw = string.Join(", ", cols.Select(c => "NEW." + Lexer.QuoteName(c.Name)));
            string od = string.Join(", ", cols.Select(c => "OLD." + Lexer.QuoteName(c.Name)));
            Exec("CREATE TEMP TABLE " + ci + " (" + defs + ")");
            Exec("CREATE TEMP TABLE " + cd + " (" + defs + ")");
            ci = Lexer.QuoteName("__ci_" + t); cd = Lexer.QuoteName("__cd_" + t);
            Exec("CREATE TEMP TRIGGER " + Lexer.QuoteName("__cap_i_" + t) + " AFTER INSERT ON main." + qt + " BEGIN INSERT INTO " + ci + " VALUES (" + nw + "); END");
            Exec("CREATE TEMP TRIGGER " + Lexer.QuoteName("__cap_u_" + t) + " AFTER UPDATE ON main." + qt + " BEGIN INSERT INTO " + ci + " VALUES (" + nw + "); INSERT INTO " + cd + " VALUES (" + od + "); END");
            Exec("CREATE TEMP TRIGGER " + Lexer.QuoteName("__cap_d_" + t) + " AFTER DELETE ON main." + qt + " BEGIN INSERT INTO " + cd + " VALUES (" + od + "); END");
            captured.Add(t);
        }
        capVersion = v;
    }

    bool HasTriggers(string table)
    {
        EnsureCapture();
        return captured.Contains(table);
    }

    void ClearCapture(string t)
    {
        Exec("DELETE FROM temp." + Lexer.QuoteName("__ci_" + t) + "; DELETE FROM temp." + Lexer.QuoteName("__cd_" + t));
    }

    void FireTriggers(string table, string verb, ExecCtx cx)
    {
        var trigs = Query("SELECT name, events, definition FROM __tsql_modules WHERE type='TR' AND parent=" + Lexer.Quote(table) + " COLLATE NOCASE ORDER BY rowid")
            .Where(r => ((string)r[1]).Split(',').Any(x => x.Trim().Equals(verb, StringComparison.OrdinalIgnoreCase))).ToList();
        if (trigs.Count == 0 || firing.Contains(table)) { ClearCapture(table); return; }
        int depth = cx.Depth + 1;
        if (depth > 32) throw new SqlError(217, 16, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
        bool savedI = Query("SELECT 1 FROM sqlite_temp_master WHERE type='table' AND name='inserted'").Count > 0;
        if (savedI)
        {
            Exec("ALTER TABLE temp.inserted RENAME TO __save_i_" + depth);
            Exec("ALTER TABLE temp.deleted RENAME TO __save_d_" + depth);
        }
        Exec("CREATE TEMP TABLE inserted AS SELECT * FROM temp." + Lexer.QuoteName("__ci_" + table));
        Exec("CREATE TEMP TABLE deleted AS SELECT * FROM temp." + Lexer.QuoteName("__cd_" + table));
        ClearCapture(table);
        schemaCache.Remove("inserted"); schemaCache.Remove("deleted");
        firing.Add(table);
        var saveT = T; var saveProc = currentProc; long rc = RowCount; var saveText = BatchText; bool nc = NoCount;
        try
        {
            foreach (var tr in trigs)
            {
                BatchText = (string)tr[2];
                var toks = Lexer.Lex((string)tr[2]);
                int asI = toks.FindIndex(t => t.Is("AS"));
                T = toks.GetRange(asI + 1, toks.Count - asI - 1);
                currentProc = (string)tr[0];
                RowCount = rc;
                // Triggers run with Silent set, so a SELECT inside a trigger sends no rows to the
                // client, whereas SQL Server by default returns such result sets.
                RunList(new Parser(T).ParseAll(), new ExecCtx { Scope = new Scope(), InProc = true, Silent = true, Depth = depth, Trigger = (string)tr[0] });
            }
        }
        finally
        {
            T = saveT; currentProc = saveProc; BatchText = saveText; NoCount = nc;
            firing.Remove(table);
            Exec("DROP TABLE IF EXISTS temp.inserted; DROP TABLE IF EXISTS temp.deleted");
            if (savedI)
            {
                Exec("ALTER TABLE temp.__save_i_" + depth + " RENAME TO inserted");
                Exec("ALTER TABLE temp.__save_d_" + depth + " RENAME TO deleted");
            }
            schemaCache.Remove("inserted"); schemaCache.Remove("deleted");
        }
    }

    // ---------- procedures ----------
    sealed class ProcParam { public string Name; public ColInfo Type; public int DefS = -1, DefE; public bool Output; }

    public int CallProcedure(string name, List<ProcArg> args, ExecCtx outer)
    {
        // Every sp_ or xp_ name goes to the built-in list, and an unknown one fails with 2812 even
        // when a procedure of that name was created. SQL Server also looks in the current database
        // for user procedures named sp_.
        if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) || name.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
            return SystemProc(name, args, outer);
        var def = QueryStrings("SELECT definition FROM __tsql_modules WHERE type='P' AND name=" + Lexer.Quote(name) + " COLLATE NOCASE").FirstOrDefault();
        if (def == null) throw new SqlError(2812, 16, "Could not find stored procedure '" + name + "'.");
        var toks = Lexer.Lex(def);
        int i = 0;
        while (!toks[i].Is("PROC") && !toks[i].Is("PROCEDURE")) i++;
        i++;
        ProcName(toks, ref i);
        if (toks[i].K == TK.Op && toks[i].T == ";") i += 2;
        var prms = new List<ProcParam>();
        int d = 0;
        ProcParam cur = null;
        while (toks[i].K != TK.End)
        {
            var t = toks[i];
            if (d == 0 && t.Is("AS")) break;
            if (t.K == TK.Op && t.T == "(") { d++; i++; continue; }
            if (t.K == TK.Op && t.T == ")") { d--; i++; continue; }
            if (t.K == TK.Var && (d == 0 || d == 1))
            {
                cur = new ProcParam { Name = t.T };
                prms.Add(cur);
                i++;
                if (toks[i].Is("AS")) i++;
                var sb = new StringBuilder(toks[i].T);
                i++;
                if (toks[i].K == TK.Op && toks[i].T == "(") { while (toks[i].T != ")") sb.Append(toks[i++].T); sb.Append(')'); i++; }
                cur.Type = ColInfo.FromTypeName(sb.ToString());
                continue;
            }
            if (cur != null && t.K == TK.Op && t.T == "=")
            {
                cur.DefS = i + 1; int k = i + 1;
                int dd = 0;
                for (; toks[k].K != TK.End; k++)
                {
                    if (toks[k].T == "(") dd++;
                    else if (toks[k].T == ")") { if (dd == 0) break; dd--; }
                    else if (dd == 0 && (toks[k].T == "," && toks[k].K == TK.Op || toks[k].Is("OUTPUT") || toks[k].Is("OUT") || toks[k].Is("AS") || toks[k].Is("READONLY"))) break;
                }
                cur.DefE = k; i = k; continue;
            }
            if (cur != null && (t.Is("OUTPUT") || t.Is("OUT"))) cur.Output = true;
            i++;
        }
        int bodyS = i + 1;
        // SET NOCOUNT in a procedure lasts until it returns
        var saveT = T; var saveProc = currentProc; var saveText = BatchText; bool nc = NoCount;
        T = toks; BatchText = def;
        var scope = new Scope();
        var cx = new ExecCtx { Scope = scope, InProc = true, Depth = outer.Depth + 1, Silent = outer.Silent };
        if (cx.Depth > 32) throw new SqlError(217, 16, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
        try
        {
            int pos = 0;
            var used = new HashSet<ProcArg>();
            foreach (var p in prms)
            {
                var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (a == null) { while (pos < args.Count && args[pos].Name != null) pos++; if (pos < args.Count) a = args[pos++]; }
                if (a != null && a.Value is DefaultMarker) a = null;
                object v;
                if (a != null) { v = a.Value; used.Add(a); }
                else if (p.DefS >= 0) v = Eval(p.DefS, p.DefE, new ExecCtx { Scope = scope });
                else throw new SqlError(201, 16, "Procedure or function '" + name + "' expects parameter '" + p.Name + "', which was not supplied.");
                scope.Declare(p.Name, p.Type, v);
            }
            foreach (var a in args)
                if (a.Name != null && !prms.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(8145, 16, a.Name + " is not a parameter for procedure " + name + ".");
            currentProc = name;
            RunList(new Parser(Sub(toks, bodyS)).ParseAll().Select(s => Shift(s, bodyS)).ToList(), cx);
            foreach (var p in prms)
            {
                var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (a != null && a.Output) { a.Value = scope.Get(p.Name); a.Type = p.Type ?? a.Type; }
            }
            return cx.Return ?? 0;
        }
        finally { T = saveT; currentProc = saveProc; BatchText = saveText; NoCount = nc; }
    }

    sealed class DefaultMarker { }

    static List<Tok> Sub(List<Tok> toks, int from) => toks.GetRange(from, toks.Count - from);

    static Stmt Shift(Stmt s, int by)
    {
        if (s == null) return null;
        s.S += by; s.E += by; s.CondS += by; s.CondE += by;
        Shift(s.Then, by); Shift(s.Else, by);
        if (s.Body != null) foreach (var b in s.Body) Shift(b, by);
        return s;
    }

    void ExecStmt(Stmt s, ExecCtx cx)
    {
        int i = s.Kind == "EXECIMPLIED" ? s.S : s.S + 1;
        if (T[i].K == TK.Op && T[i].T == "(")
        {
            var sql = Conv.ToText(Eval(i, s.E, cx)) ?? "";
            RunBatchInner(sql, new ExecCtx { Scope = new Scope(), InProc = cx.InProc, Silent = cx.Silent, Depth = cx.Depth });
            return;
        }
        string retVar = null;
        if (T[i].K == TK.Var && T[i + 1].T == "=") { retVar = T[i].T; i += 2; }
        string name = ProcName(T, ref i);
        var args = new List<ProcArg>();
        var outVars = new Dictionary<ProcArg, string>();
        int d = 0, st = i;
        for (int k = i; k <= s.E; k++)
        {
            if (k < s.E && T[k].T == "(" && T[k].K == TK.Op) d++;
            else if (k < s.E && T[k].T == ")" && T[k].K == TK.Op) d--;
            else if (k == s.E || d == 0 && T[k].K == TK.Op && T[k].T == ",")
            {
                if (k > st)
                {
                    int a = st, b = k;
                    var pa = new ProcArg();
                    if (T[a].K == TK.Var && T[a + 1].K == TK.Op && T[a + 1].T == "=") { pa.Name = T[a].T; a += 2; }
                    if (T[b - 1].Is("OUTPUT") || T[b - 1].Is("OUT")) { pa.Output = true; b--; if (T[a].K == TK.Var) outVars[pa] = T[a].T; }
                    if (b - a == 1 && T[a].Is("DEFAULT")) pa.Value = new DefaultMarker();
                    else pa.Value = Eval(a, b, cx);
                    pa.Type = pa.Output && T[a].K == TK.Var ? cx.Scope.Type(T[a].T) : null;
                    args.Add(pa);
                }
                st = k + 1;
            }
        }
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var scope = new Scope();
            string defs = args.Count > 1 ? Conv.ToText(args[1].Value) : "";
            var types = new Dictionary<string, ColInfo>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(defs))
            {
                var dt = Lexer.Lex(defs);
                for (int k = 0; k < dt.Count; k++)
                    if (dt[k].K == TK.Var)
                    {
                        var sb = new StringBuilder(dt[k + 1].T);
                        if (dt[k + 2].T == "(") for (int q = k + 2; q < dt.Count && dt[q - 1].T != ")"; q++) sb.Append(dt[q].T);
                        types[dt[k].T] = ColInfo.FromTypeName(sb.ToString());
                    }
            }
            int pos = 0;
            var names = types.Keys.ToList();
            foreach (var a in args.Skip(2)) { string n = a.Name ?? (pos < names.Count ? names[pos] : "@p" + pos); pos++; scope.Declare(n, types.GetValueOrDefault(n), a.Value); }
            foreach (var n in names) if (!scope.Has(n)) scope.Declare(n, types[n], null);
            RunBatchInner(Conv.ToText(args[0].Value), new ExecCtx { Scope = scope, InProc = cx.InProc, Silent = cx.Silent, Depth = cx.Depth });
            foreach (var kv in outVars) cx.Scope.Set(kv.Value, scope.Get(kv.Key.Name));
            return;
        }
        int rc = CallProcedure(name, args, cx);
        foreach (var kv in outVars) cx.Scope.Set(kv.Value, kv.Key.Value);
        if (retVar != null) cx.Scope.Set(retVar, (long)rc);
    }

    int SystemProc(string name, List<ProcArg> args, ExecCtx cx)
    {
        switch (name.ToLowerInvariant())
        {
            case "sp_spaceused":
                {
                    // Reports the whole file size as both reserved and data, with unallocated
                    // space, index_size and unused fixed at zero, where SQL Server computes each
                    // from the pages in use.
                    long bytes = new FileInfo(Server.DbPath(Database)).Length;
                    var cols = new[] { new ColInfo { Name = "database_name", Size = 128 }, new ColInfo { Name = "database_size", Size = 18 }, new ColInfo { Name = "unallocated space", Size = 18 } };
                    SendRows(cols, new List<object[]> { new object[] { Database, (bytes / 1048576.0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " MB", "0.00 MB" } }, cx);
                    var c2 = new[] { new ColInfo { Name = "reserved", Size = 18 }, new ColInfo { Name = "data", Size = 18 }, new ColInfo { Name = "index_size", Size = 18 }, new ColInfo { Name = "unused", Size = 18 } };
                    string kb = (bytes / 1024) + " KB";
                    SendRows(c2, new List<object[]> { new object[] { kb, kb, "0 KB", "0 KB" } }, cx);
                    return 0;
                }
            case "sp_who":
            case "sp_who2":
                {
                    // Both names return the same six columns, with every session shown as sleeping
                    // and awaiting command, the caller included. SQL Server's sp_who has more
                    // columns, such as ecid and blk, sp_who2 has a different set, and the calling
                    // session shows as runnable.
                    var cols = new[] { new ColInfo { Name = "spid", Kind = ColKind.SmallInt }, new ColInfo { Name = "status", Size = 30 }, new ColInfo { Name = "loginame", Size = 128 }, new ColInfo { Name = "hostname", Size = 128 }, new ColInfo { Name = "dbname", Size = 128 }, new ColInfo { Name = "cmd", Size = 16 } };
                    SendRows(cols, Server.Sessions.Values.Select(x => new object[] { (long)x.Spid, "sleeping", x.Login, x.Host, x.Database, "AWAITING COMMAND" }).ToList(), cx);
                    return 0;
                }
            // These return 0 with no effect and no rows, while in SQL Server they change logins,
            // users, roles or settings, and sp_helpdb or sp_configure without arguments return
            // result sets.
            case "sp_addlogin": case "sp_droplogin": case "sp_grantdbaccess": case "sp_revokedbaccess": case "sp_adduser": case "sp_dropuser":
            case "sp_addrolemember": case "sp_droprolemember": case "sp_addsrvrolemember": case "sp_changedbowner": case "sp_defaultdb":
            case "sp_password": case "sp_configure": case "sp_dboption": case "sp_change_users_login": case "sp_grantlogin": case "sp_setnetname":
            case "sp_helpdb": case "sp_msforeachtable": case "sp_updatestats": case "sp_recompile": case "sp_refreshview":
                return 0;
            // Any third argument other than column is treated as a table rename, and no caution
            // message about breaking scripts is sent as SQL Server does.
            case "sp_rename":
                {
                    string oldName = Conv.ToText(args[0].Value), newName = Conv.ToText(args[1].Value);
                    if (args.Count > 2 && "column".Equals(Conv.ToText(args[2].Value), StringComparison.OrdinalIgnoreCase))
                    {
                        var parts = oldName.Split('.');
                        Exec("ALTER TABLE " + Lexer.QuoteName(parts[^2].Trim('[', ']')) + " RENAME COLUMN " + Lexer.QuoteName(parts[^1].Trim('[', ']')) + " TO " + Lexer.QuoteName(newName));
                    }
                    else Exec("ALTER TABLE " + Lexer.QuoteName(oldName.Split('.')[^1].Trim('[', ']')) + " RENAME TO " + Lexer.QuoteName(newName));
                    SchemaChanged();
                    return 0;
                }
            // Leaves the database attached and in place, whereas SQL Server detaches it from the
            // server.
            case "sp_detach_db": return 0;
        }
        throw new SqlError(2812, 16, "Could not find stored procedure '" + name + "'.");
    }

    void SendRows(IList<ColInfo> cols, List<object[]> rows, ExecCtx cx)
    {
        if (cx.Silent) return;
        W.ColMetadata(cols);
        foreach (var r in rows) W.Row(cols, r);
        W.Done(cx.InProc ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, rows.Count);
    }

    // One message per DONE, so that SqlClient raises InfoMessage for each as it comes (backup progress).
    void Info(string msg, int number = 0, int cls = 0)
    {
        W.Message(false, number, 1, cls, msg, "", 1);
        W.Done(0xFF, 0x01, 0, 0);
    }

    // ---------- DDL and maintenance ----------
    void Maintenance(Stmt s, ExecCtx cx)
    {
        int i = s.S + 1;
        string w = s.Kind;
        string next = T[i].K == TK.Ident ? T[i].Upper : "";
        switch (w)
        {
            case "CREATE":
            case "ALTER":
                {
                    bool orAlter = next == "OR";
                    if (orAlter) { i += 2; next = T[i].Upper; }
                    switch (next)
                    {
                        case "TABLE":
                            if (w == "CREATE") Ddl.CreateTable(this, T, i + 1, s.E);
                            else Ddl.AlterTable(this, T, i + 1, s.E);
                            SchemaChanged();
                            return;
                        case "VIEW":
                            {
                                int k = i + 1;
                                string name = ProcName(T, ref k);
                                var sb = new StringBuilder("CREATE VIEW ").Append(Lexer.QuoteName(name));
                                if (T[k].T == "(")
                                {
                                    var cols = new List<string>();
                                    k++;
                                    while (T[k].T != ")") { if (T[k].IsName) cols.Add(Lexer.QuoteName(T[k].T)); k++; }
                                    k++;
                                    sb.Append(" (").Append(string.Join(", ", cols)).Append(')');
                                }
                                while (!T[k].Is("AS")) k++;
                                var tr = new Translator(T, this);
                                sb.Append(" AS ").Append(tr.Select(k + 1, s.E, false));
                                if (w == "ALTER" || orAlter) Exec("DROP VIEW IF EXISTS " + Lexer.QuoteName(name));
                                Exec(sb.ToString());
                                SchemaChanged();
                                return;
                            }
                        case "PROC": case "PROCEDURE": case "TRIGGER": case "FUNCTION":
                            {
                                int k = i + 1;
                                string name = ProcName(T, ref k);
                                string type = next == "TRIGGER" ? "TR" : next == "FUNCTION" ? "FN" : "P";
                                string parent = null, events = null;
                                if (type == "TR")
                                {
                                    if (!T[k].Is("ON")) throw new SqlError(102, 15, "Incorrect syntax near '" + T[k].T + "'.");
                                    k++;
                                    parent = ProcName(T, ref k);
                                    var ev = new List<string>();
                                    bool instead = false;
                                    while (!T[k].Is("AS") && T[k].K != TK.End)
                                    {
                                        // The INSTEAD flag is only logged and is not stored with
                                        // the module, so the triggering statement is not replaced
                                        // as it would be in SQL Server.
                                        if (T[k].Is("INSTEAD")) instead = true;
                                        if (T[k].Is("INSERT") || T[k].Is("UPDATE") || T[k].Is("DELETE")) ev.Add(T[k].Upper);
                                        if (T[k].Is("REPLICATION")) ev.Clear();
                                        k++;
                                    }
                                    if (instead) Log.Write("INSTEAD OF trigger " + name + " runs as an AFTER trigger");
                                    events = string.Join(",", ev);
                                }
                                string def = "CREATE " + BatchText.Substring(T[i].Pos, T[s.E].Pos - T[i].Pos);
                                bool exists = Query("SELECT 1 FROM __tsql_modules WHERE name=" + Lexer.Quote(name) + " COLLATE NOCASE").Count > 0;
                                if (exists && w == "CREATE" && !orAlter) throw new SqlError(2714, 16, "There is already an object named '" + name + "' in the database.");
                                Run("INSERT OR REPLACE INTO __tsql_modules (name, type, parent, events, definition) VALUES (@n, @t, @p, @e, @d)",
                                    n => n switch { "@n" => name, "@t" => type, "@p" => parent, "@e" => events, _ => def }, null, out _, out _);
                                SchemaChanged();
                                return;
                            }
                        // ALTER INDEX is accepted without doing anything, where SQL Server would
                        // rebuild, reorganize or disable the index.
                        case "INDEX": case "UNIQUE": case "CLUSTERED": case "NONCLUSTERED":
                            if (w == "CREATE") Ddl.CreateIndex(this, T, i, s.E);
                            return;
                        case "DATABASE":
                            {
                                int k = i + 1;
                                string name = ProcName(T, ref k);
                                // ALTER DATABASE only checks that the database exists; options
                                // such as SET or MODIFY are not applied, unlike SQL Server.
                                if (w == "ALTER")
                                {
                                    if (!Server.DatabaseExists(name)) throw new SqlError(5011, 14, "User does not have permission to alter database '" + name + "', the database does not exist, or the database is not in a state that allows access checks.");
                                    return;
                                }
                                if (Server.DatabaseExists(name)) throw new SqlError(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                                Server.CreateDatabase(name);
                                return;
                            }
                        default:
                            return;   // LOGIN, USER, ROLE, SCHEMA, ...: sign-in is not rebuilt
                    }
                }
            case "DROP":
                {
                    int k = i + 1;
                    bool ifExists = T[k].Is("IF") && T[k + 1].Is("EXISTS");
                    if (ifExists) k += 2;
                    while (k < s.E)
                    {
                        string name = ProcName(T, ref k);
                        switch (next)
                        {
                            case "TABLE":
                                if (Columns(name) == null) { if (!ifExists) throw new SqlError(3701, 11, "Cannot drop the table '" + name + "', because it does not exist or you do not have permission."); break; }
                                Exec("DROP TABLE " + (name.StartsWith("#") ? "temp." : "") + Lexer.QuoteName(name));
                                Exec("DELETE FROM __tsql_modules WHERE parent=" + Lexer.Quote(name) + " COLLATE NOCASE");
                                break;
                            case "VIEW": Exec("DROP VIEW " + (ifExists ? "IF EXISTS " : "") + Lexer.QuoteName(name)); break;
                            case "INDEX":
                                {
                                    string tbl = null;
                                    if (T[k].Is("ON")) { k++; tbl = ProcName(T, ref k); }
                                    // IF EXISTS is always added, so dropping a missing index
                                    // succeeds silently, where SQL Server without IF EXISTS raises
                                    // error 3701.
                                    Exec("DROP INDEX IF EXISTS " + Lexer.QuoteName(tbl != null ? tbl + "_" + name : name));
                                    if (tbl == null) Exec("DROP INDEX IF EXISTS " + Lexer.QuoteName(name));
                                    break;
                                }
                            case "PROC": case "PROCEDURE": case "TRIGGER": case "FUNCTION":
                                {
                                    var n = Run("DELETE FROM __tsql_modules WHERE name=@n COLLATE NOCASE", x => name, null, out _, out long ch);
                                    if (ch == 0 && !ifExists) throw new SqlError(3701, 11, "Cannot drop the " + next.ToLowerInvariant() + " '" + name + "', because it does not exist or you do not have permission.");
                                    break;
                                }
                            case "DATABASE":
                                if (!Server.DatabaseExists(name)) { if (!ifExists) throw new SqlError(3701, 11, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission."); break; }
                                if (name.Equals(Database, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3702, 16, "Cannot drop database \"" + name + "\" because it is currently in use.");
                                Server.DropDatabase(name);
                                break;
                        }
                        if (T[k].T == ",") k++; else break;
                    }
                    SchemaChanged();
                    return;
                }
            case "TRUNCATE":
                {
                    int k = i + 1;
                    string name = ProcName(T, ref k);
                    Exec("DELETE FROM " + Lexer.QuoteName(name));
                    try { Exec("DELETE FROM sqlite_sequence WHERE name=" + Lexer.Quote(name)); } catch (SqliteException) { }
                    return;
                }
            case "BACKUP": Backup(s, cx); return;
            case "RESTORE": Restore(s, cx); return;
            case "DBCC":
                {
                    if (next == "CHECKDB")
                    {
                        string db = Database;
                        // A numeric argument is read as the current database rather than as the
                        // database with that ID, which is what SQL Server would use.
                        if (T[i + 1].T == "(" && T[i + 2].K != TK.Op) db = T[i + 2].K == TK.Num ? Database : T[i + 2].T;
                        if (!Server.DatabaseExists(db)) throw new SqlError(2520, 16, "Could not find database '" + db + "'. The database either does not exist, or was dropped before a statement tried to use it.");
                        using (var c = Server.Open(Server.DbPath(db), null))
                        {
                            var cmd = c.CreateCommand();
                            cmd.CommandText = "PRAGMA integrity_check";
                            var problems = new List<string>();
                            using (var r = cmd.ExecuteReader()) while (r.Read()) if (r.GetString(0) != "ok") problems.Add(r.GetString(0));
                            Info("DBCC results for '" + db + "'.", 2536, 0);
                            // The tables and counts of the database named, not of the session's own
                            var tables = new List<string>();
                            cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'";
                            using (var r = cmd.ExecuteReader()) while (r.Read()) tables.Add(r.GetString(0));
                            foreach (var t in tables)
                            {
                                long n = 0;
                                cmd.CommandText = "SELECT count(*) FROM " + Lexer.QuoteName(t);
                                try { n = Conv.ToLong(cmd.ExecuteScalar()); } catch (SqliteException) { }
                                // The page count is fixed at 1 per table and, below, allocation
                                // errors at 0, where SQL Server reports the real figures.
                                Info("There are " + n + " rows in 1 pages for object \"" + t + "\".", 2593, 0);
                            }
                            foreach (var p in problems) Info(p, 8939, 16);
                            Info("CHECKDB found 0 allocation errors and " + problems.Count + " consistency errors in database '" + db + "'.", 8989, 0);
                        }
                    }
                    // DBCC commands other than CHECKDB do nothing but send this completion
                    // message, unlike SQL Server, where each performs its own check or action.
                    Info("DBCC execution completed. If DBCC printed error messages, contact your system administrator.", 2528, 0);
                    return;
                }
            case "KILL":
                {
                    long id = Conv.ToLong(Eval(i, s.E, cx));
                    if (id == Spid) throw new SqlError(6104, 16, "Cannot use KILL to kill your own process.");
                    if (!Server.Sessions.TryGetValue((int)id, out var other)) throw new SqlError(6106, 16, "Process ID " + id + " is not an active process ID.");
                    other.Kill();
                    return;
                }
            default:
                return;   // GRANT, DENY, REVOKE, CHECKPOINT, RECONFIGURE, WAITFOR, MERGE: accepted
        }
    }

    public string BatchText = "";

    static string WinPath(string p) => p.Replace('\\', '/');

    string DiskFile(int s, int e)
    {
        for (int k = s; k < e; k++)
            if (T[k].Is("DISK") && T[k + 1].T == "=") return WinPath(Conv.ToText(Eval(k + 2, k + 3, new ExecCtx { Scope = curScope ?? new Scope() })));
        throw new SqlError(102, 15, "Incorrect syntax: DISK = 'file' expected.");
    }

    void Backup(Stmt s, ExecCtx cx)
    {
        int k = s.S + 2;
        string db = ProcName(T, ref k);
        if (T[k].K == TK.Var) db = Conv.ToText(cx.Scope.Get(T[k].T));
        if (!Server.DatabaseExists(db)) throw new SqlError(911, 16, "Database '" + db + "' does not exist.");
        string file = DiskFile(s.S, s.E);
        string dir = Path.GetDirectoryName(Path.GetFullPath(file));
        if (!Directory.Exists(dir)) throw new SqlError(3201, 16, "Cannot open backup device '" + file + "'. Operating system error 3(The system cannot find the path specified.).");
        // An existing backup file is replaced, whereas SQL Server by default appends a new backup
        // set to it unless WITH INIT or FORMAT is given.
        if (File.Exists(file)) File.Delete(file);
        using (var src = Server.Open(Server.DbPath(db), null))
        using (var dst = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
        {
            dst.Open();
            src.BackupDatabase(dst);
        }
        // The page count and the progress messages are produced only after the copy ends, and the
        // elapsed time and rate are fixed text. SQL Server sends progress while it works and
        // measures both.
        long pages = new FileInfo(file).Length / 8192 + 1;
        for (int p = 10; p <= 100; p += 10) Info(p + " percent processed.", 3211, 0);
        Info("Processed " + pages + " pages for database '" + db + "', file '" + db + "' on file 1.", 4035, 0);
        Info("BACKUP DATABASE successfully processed " + pages + " pages in 0.010 seconds (1.000 MB/sec).", 3014, 0);
    }

    void Restore(Stmt s, ExecCtx cx)
    {
        string what = T[s.S + 1].Upper;
        string file = DiskFile(s.S, s.E);
        if (!File.Exists(file)) throw new SqlError(3201, 16, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
        var head = new byte[16];
        using (var f = File.OpenRead(file)) f.ReadExactly(head, 0, Math.Min(16, (int)f.Length));
        // Only a SQLite database header is accepted, so real SQL Server backup files are rejected
        // as incorrectly formed.
        if (Encoding.ASCII.GetString(head) != "SQLite format 3\0") throw new SqlError(3241, 16, "The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family.");
        // Both options return the same two fixed rows of four columns built from the file name.
        // SQL Server returns many more columns, file list rows from the backup and, for
        // HEADERONLY, one row per backup set.
        if (what == "FILELISTONLY" || what == "HEADERONLY")
        {
            var cols = new[] { new ColInfo { Name = "LogicalName", Size = 128 }, new ColInfo { Name = "PhysicalName", Size = 260 }, new ColInfo { Name = "Type", Size = 1 }, new ColInfo { Name = "DatabaseName", Size = 128 } };
            string n = Path.GetFileNameWithoutExtension(file);
            SendRows(cols, new List<object[]> { new object[] { n, file, "D", n }, new object[] { n + "_log", file, "L", n } }, cx);
            return;
        }
        // Only the header check above is done; SQL Server reads the whole backup set to verify it.
        if (what == "VERIFYONLY") { Info("The backup set on file 1 is valid.", 3262, 0); return; }
        int k = s.S + 2;
        string db = ProcName(T, ref k);
        if (T[k].K == TK.Var) db = Conv.ToText(cx.Scope.Get(T[k].T));
        if (db.Equals(Database, StringComparison.OrdinalIgnoreCase))
            throw new SqlError(3101, 16, "Exclusive access could not be obtained because the database is in use.");
        if (!Server.DatabaseExists(db)) Server.CreateDatabase(db);
        using (var src = new SqliteConnection("Data Source=" + file + ";Mode=ReadOnly;Pooling=False"))
        using (var dst = Server.Open(Server.DbPath(db), null))
        {
            src.Open();
            src.BackupDatabase(dst);
        }
        Server.BumpVersion(db);
        long pages = new FileInfo(file).Length / 8192 + 1;
        for (int p = 10; p <= 100; p += 10) Info(p + " percent processed.", 3211, 0);
        Info("Processed " + pages + " pages for database '" + db + "', file '" + db + "' on file 1.", 4035, 0);
        Info("RESTORE DATABASE successfully processed " + pages + " pages in 0.010 seconds (1.000 MB/sec).", 3014, 0);
    }
}
