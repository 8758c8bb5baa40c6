// Stand-in for SQL Server (part of stubs/SqlServer): runs T-SQL statements on the session's SQLite database:
// variables, control flow, procedures (T-SQL bodies kept in the __tsql_modules table), AFTER triggers with the
// inserted/deleted tables, result sets with SQL Server column types, and the maintenance commands.
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed class Scope
{
    sealed class V { public ColInfo Type; public object Value; }
    readonly Dictionary<string, V> vars = new(StringComparer.OrdinalIgnoreCase);
    public void Declare(string name, ColInfo type, object value) => vars[name] = new V { Type = type, Value = Coerce(type, value) };
    public bool Has(string name) => vars.ContainsKey(name);
    public object Get(string name) => vars.TryGetValue(name, out var v) ? v.Value : null;
    public ColInfo Type(string name) => vars.TryGetValue(name, out var v) ? v.Type : null;
    public void Set(string name, object value)
    {
        if (!vars.TryGetValue(name, out var v)) throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
        v.Value = Coerce(v.Type, value);
    }

    public static object Coerce(ColInfo t, object v)
    {
        if (v == null || v is DBNull || t == null) return v is DBNull ? null : v;
        switch (t.Kind)
        {
            // Integer kinds are all stored as a long with no range check here, so a value outside
            // the declared int, smallint or tinyint range is kept, whereas SQL Server raises an
            // arithmetic overflow error.
            case ColKind.Int: case ColKind.BigInt: case ColKind.SmallInt: case ColKind.TinyInt: return Conv.ToLong(v);
            case ColKind.Bit: return Conv.ToBool(v) ? 1L : 0L;
            // Decimal and money variables hold a double here, so they lose the exact scale and
            // precision that SQL Server keeps for these exact numeric types.
            case ColKind.Float: case ColKind.Real: case ColKind.Money: case ColKind.Decimal: return Conv.ToDouble(v);
            case ColKind.DateTime: { var d = Conv.ToDateTime(v); return d == null ? null : Conv.FormatDateTime(d.Value); }
            case ColKind.NVarChar: { var s = Conv.ToText(v); return t.Size > 0 && s.Length > t.Size ? s.Substring(0, t.Size) : s; }
            default: return v;
        }
    }
}

sealed class ExecCtx
{
    public Scope Scope;
    public bool InProc, Silent;
    public int Depth;
    public int? Return;
    public string Trigger;
}

sealed class ProcArg { public string Name; public object Value; public ColInfo Type; public bool Output; }

enum Flow { Normal, Return, Break, Continue }

sealed partial class Session
{
    readonly Dictionary<string, List<TableCol>> schemaCache = new(StringComparer.OrdinalIgnoreCase);
    int capVersion = -1;
    List<Tok> T;   // tokens of the text being run
    readonly HashSet<string> firing = new(StringComparer.OrdinalIgnoreCase);

    // ---------- ITranslateContext ----------
    public List<TableCol> Columns(string table)
    {
        if (string.IsNullOrEmpty(table)) return null;
        if (schemaCache.TryGetValue(table, out var c)) return c;
        var list = new List<TableCol>();
        string schema = table.StartsWith("#") || table.Equals("inserted", StringComparison.OrdinalIgnoreCase) || table.Equals("deleted", StringComparison.OrdinalIgnoreCase) ? "temp" : "main";
        var idents = IdentityCols(table);
        foreach (var row in Query("PRAGMA " + schema + ".table_info(" + Lexer.QuoteName(table) + ")"))
        {
            var tc = new TableCol { Name = (string)row[1], Type = row[2] as string ?? "", NotNull = Conv.ToLong(row[3]) != 0, Pk = Conv.ToLong(row[5]) != 0 };
            list.Add(tc);
        }
        if (list.Count == 0) { schemaCache[table] = null; return null; }
        string ddl = QueryStrings("SELECT sql FROM " + schema + ".sqlite_master WHERE type='table' AND name=" + Lexer.Quote(table) + " COLLATE NOCASE").FirstOrDefault() ?? "";
        foreach (var tc in list)
            if (tc.Pk && ddl.Contains("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) && tc.Type.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) || idents.Contains(tc.Name)) tc.Identity = true;
        if (!list.Any(x => x.Pk))
        {
            // no primary key: the first unique index serves as the key
            foreach (var ix in Query("PRAGMA " + schema + ".index_list(" + Lexer.QuoteName(table) + ")"))
            {
                if (Conv.ToLong(ix[2]) == 0) continue;
                foreach (var ic in Query("PRAGMA " + schema + ".index_info(" + Lexer.QuoteName((string)ix[1]) + ")"))
                {
                    var tc = list.FirstOrDefault(x => x.Name.Equals(ic[2] as string, StringComparison.OrdinalIgnoreCase));
                    if (tc != null) tc.Pk = true;
                }
                break;
            }
        }
        schemaCache[table] = list;
        return list;
    }

    HashSet<string> IdentityCols(string table)
    {
        var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            foreach (var n in QueryStrings("SELECT name FROM __tsql_modules WHERE type='IDENT' AND parent=" + Lexer.Quote(table))) set.Add(n.Substring(n.IndexOf('.') + 1));
        }
        catch (SqliteException) { }
        return set;
    }

    Dictionary<string, ColKind?> nameKinds;
    public ColKind? ColumnKind(string col)
    {
        if (nameKinds == null)
        {
            nameKinds = new Dictionary<string, ColKind?>(StringComparer.OrdinalIgnoreCase);
            foreach (var t in QueryStrings("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'"))
                foreach (var row in Query("PRAGMA table_info(" + Lexer.QuoteName(t) + ")"))
                {
                    var k = ColInfo.FromTypeName(row[2] as string ?? "")?.Kind;
                    string n = (string)row[1];
                    nameKinds[n] = nameKinds.TryGetValue(n, out var old) && old != k ? null : k;
                }
        }
        return nameKinds.TryGetValue(col, out var r) ? r : null;
    }

    Scope curScope;
    public ColInfo VarType(string v) => curScope?.Type(v);

    public void SchemaChanged()
    {
        schemaCache.Clear();
        nameKinds = null;
        Server.BumpVersion(Database);
    }

    // ---------- raw SQLite ----------
    public void Exec(string sql)
    {
        int rc = raw.sqlite3_exec(Db, sql);
        if (rc != 0) SqliteException.ThrowExceptionForRC(rc, Db);
    }

    public List<object[]> Query(string sql) => Run(sql, null, null, out _, out _);

    public List<string> QueryStrings(string sql) => Query(sql).Select(r => Conv.ToText(r[0])).ToList();

    // Prepares, binds and steps one statement. Returns its rows (null when it has no columns).
    public List<object[]> Run(string sql, Func<string, object> bind, Translated tr, out ColInfo[] cols, out long changes, bool fmtOnly = false)
    {
        cols = null; changes = 0;
        int rc = raw.sqlite3_prepare_v2(Db, sql, out sqlite3_stmt st);
        if (rc != 0) SqliteException.ThrowExceptionForRC(rc, Db);
        if (st == null || st.IsInvalid) return null;
        using (st)
        {
            int np = raw.sqlite3_bind_parameter_count(st);
            for (int k = 1; k <= np; k++)
            {
                string name = raw.sqlite3_bind_parameter_name(st, k).utf8_to_string();
                if (name == null) continue;
                object v = bind == null ? throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".") : bind(name);
                if (tr != null && v is string bs && tr.BitParams.Contains(name))
                {
                    if (bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase)) v = 1L;
                    else if (bs.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) v = 0L;
                }
                switch (v)
                {
                    case null: raw.sqlite3_bind_null(st, k); break;
                    case long l: raw.sqlite3_bind_int64(st, k, l); break;
                    case int i: raw.sqlite3_bind_int64(st, k, i); break;
                    case double d: raw.sqlite3_bind_double(st, k, d); break;
                    case byte[] b: raw.sqlite3_bind_blob(st, k, b); break;
                    default: raw.sqlite3_bind_text(st, k, Conv.ToText(v)); break;
                }
            }
            int n = raw.sqlite3_column_count(st);
            List<object[]> rows = null;
            if (n > 0)
            {
                cols = new ColInfo[n];
                for (int k = 0; k < n; k++) cols[k] = Describe(st, k, tr);
                rows = new List<object[]>();
            }
            if (fmtOnly && n > 0) return rows;
            while (true)
            {
                rc = raw.sqlite3_step(st);
                if (rc == raw.SQLITE_ROW)
                {
                    if (rows == null) continue;
                    var row = new object[n];
                    for (int k = 0; k < n; k++)
                    {
                        switch (raw.sqlite3_column_type(st, k))
                        {
                            case raw.SQLITE_INTEGER: row[k] = raw.sqlite3_column_int64(st, k); break;
                            case raw.SQLITE_FLOAT: row[k] = raw.sqlite3_column_double(st, k); break;
                            case raw.SQLITE_TEXT: row[k] = raw.sqlite3_column_text(st, k).utf8_to_string(); break;
                            case raw.SQLITE_BLOB: row[k] = raw.sqlite3_column_blob(st, k).ToArray(); break;
                            default: row[k] = null; break;
                        }
                    }
                    rows.Add(row);
                }
                else if (rc == raw.SQLITE_DONE) break;
                else SqliteException.ThrowExceptionForRC(rc, Db);
            }
            changes = raw.sqlite3_changes(Db);
            return rows;
        }
    }

    ColInfo Describe(sqlite3_stmt st, int k, Translated tr)
    {
        string name = raw.sqlite3_column_name(st, k).utf8_to_string() ?? "";
        string decl = raw.sqlite3_column_decltype(st, k).utf8_to_string();
        string table = raw.sqlite3_column_table_name(st, k).utf8_to_string();
        string origin = raw.sqlite3_column_origin_name(st, k).utf8_to_string();
        ColInfo c = null;
        if (tr != null && (tr.NameTypes.TryGetValue(name, out var o1) || tr.PosTypes.TryGetValue(k, out o1))) c = o1.Clone();
        c ??= ColInfo.FromTypeName(decl) ?? new ColInfo { Kind = (ColKind)(-1) };
        c.Name = name.StartsWith("__noname") ? "" : name;
        if (tr != null && table != null && origin != null && !table.StartsWith("__"))
        {
            var tc = Columns(table)?.FirstOrDefault(x => x.Name.Equals(origin, StringComparison.OrdinalIgnoreCase));
            c.BaseTable = table; c.BaseColumn = origin; c.Expression = false;
            if (tc != null) { c.IsKey = tc.Pk; c.Identity = tc.Identity; c.Nullable = !tc.NotNull && !tc.Pk; }
        }
        return c;
    }

    // Types of expression columns, from their values.
    static void InferTypes(ColInfo[] cols, List<object[]> rows)
    {
        for (int k = 0; k < cols.Length; k++)
        {
            // a NOT NULL column read through an outer join can still be NULL
            if (!cols[k].Nullable && rows.Any(r => r[k] == null)) cols[k].Nullable = true;
            if ((int)cols[k].Kind != -1) continue;
            bool anyInt = false, anyReal = false, anyText = false, anyBlob = false, allDates = true, big = false, longText = false;
            foreach (var r in rows)
            {
                switch (r[k])
                {
                    case long l: anyInt = true; if (l > int.MaxValue || l < int.MinValue) big = true; break;
                    case double: anyReal = true; break;
                    case string s: anyText = true; if (!Conv.StoredDate.IsMatch(s)) allDates = false; if (s.Length > 4000) longText = true; break;
                    case byte[]: anyBlob = true; break;
                }
            }
            var c = cols[k];
            if (anyBlob) { c.Kind = ColKind.VarBinary; c.Size = -1; }
            else if (anyText && allDates && !anyInt && !anyReal) c.Kind = ColKind.DateTime;
            else if (anyText) { c.Kind = ColKind.NVarChar; c.Size = longText ? -1 : 4000; }
            else if (anyReal) c.Kind = ColKind.Float;
            else if (anyInt) c.Kind = big ? ColKind.BigInt : ColKind.Int;
            else c.Kind = ColKind.Int;
        }
    }

    // ---------- batches ----------
    public void RunBatch(string sql, Scope scope, bool inProc)
    {
        schemaCache.Clear();
        var saveT = T; var saveText = BatchText;
        try
        {
            BatchText = sql;
            T = Lexer.Lex(sql);
            var stmts = new Parser(T).ParseAll();
            var cx = new ExecCtx { Scope = scope, InProc = inProc };
            RunList(stmts, cx);
        }
        catch (SqlError e) { SendError(e, null); }
        catch (SqliteException e) { SendError(MapError(e), null); }
        catch (BatchAbort) { }
        catch (Exception e) when (e is not IOException)
        {
            // a fault of the stand-in itself: reported to the client, the connection stays
            Log.Write("spid " + Spid + ": " + e);
            SendError(new SqlError(50002, 16, "SQL Server stand-in: " + e.Message), null);
        }
        finally { T = saveT; BatchText = saveText; }
    }

    sealed class BatchAbort : Exception { }

    Flow RunList(List<Stmt> list, ExecCtx cx)
    {
        foreach (var s in list)
        {
            var f = RunStmt(s, cx);
            if (f != Flow.Normal) return f;
        }
        return Flow.Normal;
    }

    Flow RunStmt(Stmt s, ExecCtx cx)
    {
        try
        {
            return RunStmtInner(s, cx);
        }
        catch (SqliteException e)
        {
            var err = MapError(e);
            return StmtError(err, cx);
        }
        catch (SqlError e) when (e.Number == 2627 || e.Number == 547 || e.Number == 515 || e.Number == 8152 || e.Number == 245 || e.Number == 50000 && e.Severity < 20)
        {
            return StmtError(e, cx);
        }
    }

    Flow StmtError(SqlError e, ExecCtx cx)
    {
        LastErrorNo = e.Number;
        if (tryDepth > 0) throw e;
        SendError(e, cx.InProc ? currentProc : null);
        if (e.Number == 1205 || e.Severity >= 20) throw new BatchAbort();
        return Flow.Normal;
    }

    int tryDepth;
    public string LastSql;
    string currentProc;
    public SqlError lastCaught;

    Flow RunStmtInner(Stmt s, ExecCtx cx)
    {
        curScope = cx.Scope;
        LastErrorNo = 0;
        LastSql = s.E > s.S && s.E < T.Count && s.Kind != "BLOCK" && s.Kind != "IF" && s.Kind != "TRY" ? BatchText.Substring(T[s.S].Pos, Math.Max(0, T[s.E].Pos - T[s.S].Pos)).Trim() : LastSql;
        if (Log.Trace) Log.Write("spid " + Spid + " " + s.Kind + ": " + LastSql);
        switch (s.Kind)
        {
            case "BLOCK": return RunList(s.Body, cx);
            case "IF":
                if (Cond(s.CondS, s.CondE, cx)) return RunStmt(s.Then, cx);
                return s.Else != null ? RunStmt(s.Else, cx) : Flow.Normal;
            case "WHILE":
                // The loop stops silently after ten million passes, a cap that SQL Server does not
                // have.
                for (int guard = 0; guard < 10000000 && Cond(s.CondS, s.CondE, cx); guard++)
                {
                    var f = RunStmt(s.Then, cx);
                    if (f == Flow.Break) break;
                    if (f == Flow.Return) return f;
                }
                return Flow.Normal;
            case "TRY":
                tryDepth++;
                try { var f = RunList(s.Body, cx); tryDepth--; return f; }
                catch (Exception ex) when (ex is SqlError || ex is SqliteException)
                {
                    tryDepth--;
                    lastCaught = ex as SqlError ?? MapError((SqliteException)ex);
                    return s.Then != null ? RunStmt(s.Then, cx) : Flow.Normal;
                }
            case "BREAK": return Flow.Break;
            case "CONTINUE": return Flow.Continue;
            // Labels and GOTO are accepted but GOTO does not jump here, unlike SQL Server, which
            // moves control to the label.
            case "LABEL": case "GOTO": return Flow.Normal;
            case "RETURN":
                cx.Return = s.E > s.S + 1 ? (int)Conv.ToLong(Eval(s.S + 1, s.E, cx) ?? 0L) : 0;
                return Flow.Return;
            case "BEGINTRAN": BeginTran(); return Flow.Normal;
            case "COMMIT": if (TranCount > 0) CommitTran(false); else throw new SqlError(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."); return Flow.Normal;
            case "ROLLBACK":
                {
                    string sp = s.E > s.S + 1 && T[s.E - 1].IsName && !T[s.E - 1].Is("TRAN") && !T[s.E - 1].Is("TRANSACTION") && !T[s.E - 1].Is("WORK") ? T[s.E - 1].T : null;
                    RollbackTran(sp);
                    if (cx.Trigger != null && sp == null) throw new SqlError(3609, 16, "The transaction ended in the trigger. The batch has been aborted.");
                    return Flow.Normal;
                }
            case "SAVE": SaveTran(T[s.E - 1].T); return Flow.Normal;
            case "DECLARE": Declare(s, cx); return Flow.Normal;
            case "SET": SetStmt(s, cx); return Flow.Normal;
            case "PRINT":
                {
                    var v = Eval(s.S + 1, s.E, cx);
                    if (!cx.Silent) W.Message(false, 0, 1, 0, Conv.ToText(v) ?? "", currentProc ?? "", 1);
                    return Flow.Normal;
                }
            case "RAISERROR": RaisError(s, cx); return Flow.Normal;
            case "THROW":
                if (s.E == s.S + 1 && lastCaught != null) throw lastCaught;
                {
                    var args = Args(s.S + 1, s.E, cx);
                    throw new SqlError((int)Conv.ToLong(args[0]), 16, Conv.ToText(args[1]), (int)Conv.ToLong(args[2]));
                }
            case "EXEC": case "EXECUTE": case "EXECIMPLIED": ExecStmt(s, cx); return Flow.Normal;
            case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "WITH": case "MERGE": Dml(s.S, s.E, cx); return Flow.Normal;
            case "USE":
                {
                    int i = s.S + 1;
                    string db = Session.ProcName(T, ref i);
                    string old = Database;
                    if (TranCount > 0) throw new SqlError(226, 16, "USE statement not allowed within multi-statement transaction.");
                    UseDatabase(db);
                    if (!cx.Silent) { W.EnvChange(1, Database, old); W.Message(false, 5701, 2, 0, "Changed database context to '" + Database + "'.", "", 1); }
                    return Flow.Normal;
                }
            default:
                Maintenance(s, cx);
                return Flow.Normal;
        }
    }

    // ---------- expressions ----------
    object Binder(ExecCtx cx, string name)
    {
        switch (name.ToLowerInvariant())
        {
            case "@__rowcount": return RowCount;
            case "@__identity": return Identity == 0 ? null : Identity;
            case "@__error": return (long)LastErrorNo;
            case "@__trancount": return (long)TranCount;
            case "@__spid": return (long)Spid;
            case "@__version": return "Microsoft SQL Server 2019 (stand-in on SQLite " + raw.sqlite3_libversion().utf8_to_string() + ")";
            case "@__servername": return "LIS-SQLSTANDIN";
            case "@__servicename": return "SQLEXPRESS";
            case "@__fetch_status": return -1L;
            case "@__procid": return 0L;
            case "@__language": return "us_english";
            case "@__datefirst": return 7L;
        }
        if (cx.Scope.Has(name)) return cx.Scope.Get(name);
        throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
    }

    public object Eval(int s, int e, ExecCtx cx)
    {
        if (e <= s) return null;
        var tr = new Translator(T, this);
        string sql = "SELECT " + tr.Range(s, e);
        PrepareCatalogs(tr.R);
        var rows = Run(sql, n => Binder(cx, n), tr.R, out _, out _);
        return rows != null && rows.Count > 0 ? rows[0][0] : null;
    }

    bool Cond(int s, int e, ExecCtx cx)
    {
        var tr = new Translator(T, this);
        string sql = "SELECT CASE WHEN (" + tr.Range(s, e) + ") THEN 1 ELSE 0 END";
        PrepareCatalogs(tr.R);
        var rows = Run(sql, n => Binder(cx, n), tr.R, out _, out _);
        return rows != null && rows.Count > 0 && Conv.ToLong(rows[0][0]) == 1;
    }

    List<object> Args(int s, int e, ExecCtx cx)
    {
        var tr = new Translator(T, this);
        var list = new List<object>();
        int d = 0, st = s;
        for (int i = s; i <= e; i++)
        {
            if (i < e && T[i].K == TK.Op && T[i].T == "(") d++;
            else if (i < e && T[i].K == TK.Op && T[i].T == ")") d--;
            else if (i == e || d == 0 && T[i].K == TK.Op && T[i].T == ",") { list.Add(Eval(st, i, cx)); st = i + 1; }
        }
        return list;
    }

    void Declare(Stmt s, ExecCtx cx)
    {
        int i = s.S + 1;
        while (i < s.E)
        {
            if (T[i].K != TK.Var) throw new SqlError(102, 15, "Incorrect syntax near '" + T[i].T + "'.");
            string name = T[i].T; i++;
            if (T[i].Is("AS")) i++;
            int ts = i;
            // A table variable becomes a temp table named with # in place of @, dropping any
            // existing temp table of that name. Unlike a SQL Server table variable, it can clash
            // with a real #table and is subject to transaction rollback.
            if (T[i].Is("TABLE"))
            {
                // table variable: a temp table of that name
                int c = i + 1; int d = 0;
                for (; c < s.E; c++) { if (T[c].T == "(") d++; else if (T[c].T == ")") { d--; if (d == 0) break; } }
                var ddl = new StringBuilder("CREATE TABLE ").Append(Lexer.QuoteName("#" + name.Substring(1))).Append(' ');
                for (int k = i + 1; k <= c; k++) ddl.Append(T[k].K == TK.QIdent ? Lexer.QuoteName(T[k].T) : T[k].K == TK.Str ? Lexer.Quote(T[k].T) : T[k].T).Append(' ');
                Exec("DROP TABLE IF EXISTS temp." + Lexer.QuoteName("#" + name.Substring(1)));
                RunBatchInner(ddl.ToString(), cx);
                cx.Scope.Declare(name, new ColInfo { Name = "TABLE" }, null);
                i = c + 1;
                if (i < s.E && T[i].T == ",") i++;
                continue;
            }
            var sb = new StringBuilder();
            i++;
            if (i < s.E && T[i].T == "(") { while (i < s.E && T[i].T != ")") sb.Append(T[i++].T); sb.Append(')'); i++; }
            var type = ColInfo.FromTypeName(T[ts].T + sb);
            object init = null;
            int end = i;
            if (i < s.E && T[i].T == "=")
            {
                int d = 0; end = i + 1;
                for (; end < s.E; end++) { if (T[end].T == "(") d++; else if (T[end].T == ")") d--; else if (d == 0 && T[end].T == "," && T[end].K == TK.Op) break; }
                init = Eval(i + 1, end, cx);
            }
            cx.Scope.Declare(name, type, init);
            i = end;
            if (i < s.E && T[i].T == ",") i++;
        }
    }

    void RunBatchInner(string sql, ExecCtx cx)
    {
        var saveT = T; var saveText = BatchText;
        try
        {
            BatchText = sql;
            T = Lexer.Lex(sql);
            RunList(new Parser(T).ParseAll(), cx);
        }
        finally { T = saveT; BatchText = saveText; }
    }

    void SetStmt(Stmt s, ExecCtx cx)
    {
        int i = s.S + 1;
        if (T[i].K == TK.Var)
        {
            string name = T[i].T;
            string op = T[i + 1].T;
            int vs = i + 2;
            if (op != "=" && T[i + 2].T == "=") { vs = i + 3; }
            object v = Eval(vs, s.E, cx);
            if (op != "=")
            {
                object cur = cx.Scope.Get(name);
                // Only += and -= combine with the current value, and -= always yields a double.
                // Any other compound operator, such as *= or /=, stores the right-hand value
                // unchanged, unlike SQL Server.
                v = op == "+" ? Functions.Add(cur, v) : op == "-" ? Conv.ToDouble(cur) - Conv.ToDouble(v) : v;
            }
            cx.Scope.Set(name, v);
            return;
        }
        string opt = T[i].Upper;
        bool on = s.E > i + 1 && T[s.E - 1].Is("ON");
        // Only NOCOUNT, FMTONLY and NO_BROWSETABLE have an effect. Every other SET option is
        // accepted and ignored here, whereas SQL Server applies it.
        switch (opt)
        {
            case "NOCOUNT": NoCount = on; break;
            case "FMTONLY": FmtOnly = on; break;
            case "NO_BROWSETABLE": Browse = on; break;
        }
    }

    void RaisError(Stmt s, ExecCtx cx)
    {
        int i = s.S + 1;
        int close = i;
        if (T[i].T == "(")
        {
            int d = 0;
            for (close = i; close < s.E; close++) { if (T[close].T == "(") d++; else if (T[close].T == ")") { d--; if (d == 0) break; } }
        }
        var args = Args(i + 1, close, cx);
        string msg;
        int number = 50000;
        // A numeric message id gives the text "Error N" instead of the message SQL Server would
        // look up in sys.messages.
        if (args[0] is long l) { number = (int)l; msg = "Error " + l; }
        else msg = Conv.ToText(args[0]) ?? "";
        int sev = args.Count > 1 ? (int)Conv.ToLong(args[1]) : 16;
        int state = args.Count > 2 ? (int)Conv.ToLong(args[2]) : 1;
        if (args.Count > 3) msg = Functions.Format(msg, args.Skip(3).ToList());
        if (sev <= 10)
        {
            if (!cx.Silent) W.Message(false, number, state, sev, msg, currentProc ?? "", 1);
            return;
        }
        throw new SqlError(number, sev, msg, state);
    }

    // ---------- DML ----------
    void Dml(int s, int e, ExecCtx cx)
    {
        var tr = new Translator(T, this);
        string sql = tr.Statement(s, e);
        var R = tr.R;
        PrepareCatalogs(R);
        string verb = R.Verb;
        if (FmtOnly && verb != "SELECT") return;
        bool dml = verb == "INSERT" || verb == "UPDATE" || verb == "DELETE";
        if (R.ProbeSql != null)
        {
            Run(R.ProbeSql, n => Binder(cx, n), R, out var pc, out _, true);
            for (int k = 0; pc != null && k < pc.Length; k++)
                if (!R.PosTypes.ContainsKey(k) && (int)pc[k].Kind != -1) { var c = pc[k].Clone(); c.Expression = true; c.Nullable = true; c.BaseTable = null; R.PosTypes[k] = c; }
        }
        bool trig = dml && R.Target != null && HasTriggers(R.Target);
        if (trig) ClearCapture(R.Target);
        bool own = trig && TranCount == 0 && raw.sqlite3_get_autocommit(Db) != 0;
        if (own) Exec("SAVEPOINT __stmt");
        try
        {
            var rows = Run(sql, n => Binder(cx, n), R, out var cols, out long changes, FmtOnly);
            if (R.AssignVars != null)
            {
                if (rows != null && rows.Count > 0)
                {
                    var last = rows[rows.Count - 1];
                    for (int k = 0; k < R.AssignVars.Count && k < last.Length; k++)
                        if (R.AssignVars[k] != null) cx.Scope.Set(R.AssignVars[k], last[k]);
                }
                RowCount = rows?.Count ?? 0;
                return;
            }
            if (cols != null && verb != "INSERT" && verb != "UPDATE" && verb != "DELETE")
            {
                RowCount = rows.Count;
                if (cx.Silent) return;
                // Types of expression columns are guessed from the returned values. The same query
                // can therefore report different column types for different data, or int when it
                // returns no rows, whereas SQL Server fixes the metadata from the query itself.
                InferTypes(cols, rows);
                W.ColMetadata(cols);
                if (Browse) W.BrowseInfo(cols);
                foreach (var r in rows) W.Row(cols, r);
                W.Done(cx.InProc ? (byte)0xFF : (byte)0xFD, 0x01 | (NoCount ? 0 : 0x10), 0xC1, rows.Count);
                return;
            }
            // SELECT INTO sets the row count but sends no DONE token with it, unlike SQL Server,
            // which reports the rows affected.
            if (verb == "INTO") { SchemaChanged(); RowCount = changes; return; }
            if (!dml) return;
            RowCount = changes;
            // @@IDENTITY is taken from SQLite's last inserted rowid after any INSERT, even one
            // into a table without an identity column, where SQL Server leaves @@IDENTITY NULL.
            if (verb == "INSERT") Identity = raw.sqlite3_last_insert_rowid(Db);
            long count = changes;
            long ident = Identity;
            if (trig) FireTriggers(R.Target, verb, cx);
            // @@IDENTITY is put back to its value from before the triggers ran, unlike SQL Server,
            // where @@IDENTITY returns the last identity value inserted by a trigger.
            RowCount = count; Identity = ident;
            if (!cx.Silent)
                W.Done(cx.InProc ? (byte)0xFF : (byte)0xFD, 0x01 | (NoCount ? 0 : 0x10), verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : 0xC5, count);
            if (own) { Exec("RELEASE __stmt"); own = false; }
        }
        finally
        {
            if (own) { Forget(); try { Exec("ROLLBACK TO __stmt"); Exec("RELEASE __stmt"); } catch { } }
        }
    }

    // ---------- catalog views ----------
    public string CurrentDatabase => Database;

    void PrepareCatalogs(Translated R)
    {
        foreach (var db in R.Attach)
            if (Query("PRAGMA database_list").All(r => !db.Equals(r[1] as string, StringComparison.OrdinalIgnoreCase)))
                Run("ATTACH DATABASE @f AS " + Lexer.QuoteName(db), n => Server.DbPath(db), null, out _, out _);
        if (R.UsesObjectId) Functions.ObjectIds = ObjectIds();
        foreach (var cat in R.Catalogs) Catalog.Fill(this, cat, R.CatalogDb);
    }

    public Dictionary<string, (long id, string type)> ObjectIds()
    {
        var d = new Dictionary<string, (long, string)>(StringComparer.OrdinalIgnoreCase);
        foreach (var r in Query("SELECT name, type FROM sqlite_master WHERE type IN ('table','view','index') AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'"))
            d[(string)r[0]] = (Catalog.Id((string)r[0]), (string)r[1] == "table" ? "U" : (string)r[1] == "view" ? "V" : "IX");
        foreach (var r in Query("SELECT name, type FROM __tsql_modules WHERE type IN ('P','TR','FN')"))
            d[(string)r[0]] = (Catalog.Id((string)r[0]), (string)r[1]);
        foreach (var r in Query("SELECT name FROM sqlite_temp_master WHERE type='table' AND name LIKE '#%'"))
            d["tempdb.." + (string)r[0]] = (Catalog.Id((string)r[0]), "U");
        return d;
    }
}
