// Stand-in for SQL Server (part of stubs/SqlServer): CREATE TABLE / ALTER TABLE / CREATE INDEX in T-SQL form
// turned into SQLite tables. Column types keep their T-SQL names (so results are typed as in SQL Server),
// text columns compare case-insensitively (NOCASE, as the CI collations), IDENTITY becomes AUTOINCREMENT.
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Parses T-SQL DDL token lists by position. Close finds the matching parenthesis and Split cuts a
/// range at top-level commas. CreateTable, CreateIndex and AlterTable build SQLite statements from
/// those pieces and run them through the session. Defaults or constraints added later to an
/// existing table are spliced into the stored CREATE TABLE text by EditColumn and
/// AppendTableClause, and both hand the edited text to WriteSchema.
/// </summary>
static class Ddl
{
    static bool Kw(List<Tok> T, int i, string w) => i < T.Count && T[i].K == TK.Ident && T[i].Is(w);
    static bool Op(List<Tok> T, int i, string o) => i < T.Count && T[i].K == TK.Op && T[i].T == o;

    static int Close(List<Tok> T, int open)
    {
        int d = 0;
        for (int i = open; i < T.Count; i++)
        {
            if (Op(T, i, "(")) d++;
            else if (Op(T, i, ")")) { d--; if (d == 0) return i; }
        }
        return T.Count - 1;
    }

    static List<(int, int)> Split(List<Tok> T, int s, int e)
    {
        var r = new List<(int, int)>();
        int d = 0, st = s;
        for (int i = s; i < e; i++)
        {
            if (Op(T, i, "(")) d++;
            else if (Op(T, i, ")")) d--;
            else if (d == 0 && Op(T, i, ",")) { r.Add((st, i)); st = i + 1; }
        }
        if (e > st) r.Add((st, e));
        return r;
    }

    static string Names(List<Tok> T, int s, int e) =>
        string.Join(", ", Split(T, s, e).Select(p => Lexer.QuoteName(T[p.Item1].T)));

    // Type name as written, with (max) as (-1) since SQLite type names take numbers only.
    static string TypeName(List<Tok> T, ref int i)
    {
        var sb = new StringBuilder();
        int k = i;
        Session.ProcName(T, ref k);
        sb.Append(T[k - 1].T.ToLowerInvariant());
        i = k;
        if (Op(T, i, "("))
        {
            int c = Close(T, i);
            sb.Append('(');
            for (int q = i + 1; q < c; q++) sb.Append(T[q].Is("max") ? "-1" : T[q].T);
            sb.Append(')');
            i = c + 1;
        }
        return sb.ToString();
    }

    sealed class Col { public string Name, Type, Default, Collate, Check, Refs; public bool NotNull, Identity, Pk, Unique; public long Seed = 1; }

    public static void CreateTable(Session ses, List<Tok> T, int i, int e)
    {
        string name = Session.ProcName(T, ref i);
        bool temp = name.StartsWith("#");
        while (!Op(T, i, "(")) i++;
        int close = Close(T, i);
        var cols = new List<Col>();
        var extra = new List<string>();
        var pkCols = new List<string>();
        var uniques = new List<string>();
        foreach (var (a, b) in Split(T, i + 1, close))
        {
            int k = a;
            if (Kw(T, k, "CONSTRAINT")) k += 2;
            if (Kw(T, k, "PRIMARY") || Kw(T, k, "UNIQUE"))
            {
                bool pk = Kw(T, k, "PRIMARY");
                while (!Op(T, k, "(")) k++;
                int c = Close(T, k);
                var names = Split(T, k + 1, c).Select(p => T[p.Item1].T).ToList();
                if (pk) pkCols.AddRange(names); else uniques.Add(string.Join(", ", names.Select(Lexer.QuoteName)));
                continue;
            }
            if (Kw(T, k, "FOREIGN"))
            {
                extra.Add(ForeignKey(ses, T, k, b));
                continue;
            }
            if (Kw(T, k, "CHECK"))
            {
                var tr = new Translator(T, ses);
                extra.Add("CHECK (" + tr.Range(k + 2, Close(T, k + 1)) + ")");
                continue;
            }
            var col = new Col { Name = T[k].T };
            k++;
            if (Kw(T, k, "AS"))
            {
                // computed column: kept as a plain column
                col.Type = "nvarchar(-1)";
                cols.Add(col);
                continue;
            }
            col.Type = TypeName(T, ref k);
            while (k < b)
            {
                if (Kw(T, k, "IDENTITY"))
                {
                    col.Identity = true; k++;
                    // Only the seed is read. An increment written as IDENTITY(seed, increment) is
                    // skipped, so numbers always step by one, unlike SQL Server, which steps by
                    // the increment.
                    if (Op(T, k, "(")) { int c = Close(T, k); if (c > k + 1 && T[k + 1].K == TK.Num) col.Seed = long.Parse(T[k + 1].T); k = c + 1; }
                    continue;
                }
                if (Kw(T, k, "NOT") && Kw(T, k + 1, "NULL")) { col.NotNull = true; k += 2; continue; }
                if (Kw(T, k, "NULL")) { k++; continue; }
                if (Kw(T, k, "COLLATE")) { col.Collate = T[k + 1].T.ToUpperInvariant().Contains("_CS_") || T[k + 1].T.ToUpperInvariant().EndsWith("_BIN") ? "BINARY" : "NOCASE"; k += 2; continue; }
                if (Kw(T, k, "CONSTRAINT")) { k += 2; continue; }
                if (Kw(T, k, "DEFAULT"))
                {
                    int ds = k + 1, de = ds + 1;
                    if (Op(T, ds, "(")) de = Close(T, ds) + 1;
                    else if (T[ds].K == TK.Ident && Op(T, ds + 1, "(")) de = Close(T, ds + 1) + 1;
                    else if (Op(T, ds, "-")) de = ds + 2;
                    col.Default = DefaultExpr(ses, T, ds, de, col.Type);
                    k = de; continue;
                }
                if (Kw(T, k, "PRIMARY")) { col.Pk = true; k += 2; continue; }
                if (Kw(T, k, "UNIQUE")) { col.Unique = true; k++; continue; }
                if (Kw(T, k, "CHECK")) { int c = Close(T, k + 1); col.Check = "CHECK (" + new Translator(T, ses).Range(k + 2, c) + ")"; k = c + 1; continue; }
                if (Kw(T, k, "REFERENCES") || Kw(T, k, "FOREIGN"))
                {
                    int st = k;
                    if (Kw(T, k, "FOREIGN")) { k += 2; st = k; }
                    k++;
                    string rt = Session.ProcName(T, ref k);
                    string rc = "";
                    if (Op(T, k, "(")) { int c = Close(T, k); rc = " (" + Names(T, k + 1, c) + ")"; k = c + 1; }
                    col.Refs = "REFERENCES " + Lexer.QuoteName(rt) + rc + Actions(T, ref k, b);
                    continue;
                }
                if (Op(T, k, "(")) { k = Close(T, k) + 1; continue; }
                k++;   // CLUSTERED, ROWGUIDCOL, SPARSE, WITH options, ON [PRIMARY], ...
            }
            cols.Add(col);
        }
        foreach (var c in cols) if (c.Pk) pkCols.Add(c.Name);
        var ident = cols.FirstOrDefault(c => c.Identity);
        bool identPk = ident != null && (pkCols.Count == 0 || pkCols.Count == 1 && pkCols[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase));
        var sb = new StringBuilder("CREATE ").Append(temp ? "TEMP " : "").Append("TABLE ").Append(Lexer.QuoteName(name)).Append(" (");
        var defs = new List<string>();
        foreach (var c in cols)
        {
            var d = new StringBuilder(Lexer.QuoteName(c.Name)).Append(' ');
            if (c == ident && identPk) d.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
            else
            {
                d.Append(c.Type);
                var ci = ColInfo.FromTypeName(c.Type);
                if (c.Collate != null) d.Append(" COLLATE ").Append(c.Collate);
                else if (ci?.Kind == ColKind.NVarChar || ci?.Kind == ColKind.Guid) d.Append(" COLLATE NOCASE");
            }
            if (c.NotNull) d.Append(" NOT NULL");
            // SQLite lets a UNIQUE column hold many NULLs, while SQL Server admits only one NULL
            // under a unique constraint.
            if (c.Unique) d.Append(" UNIQUE");
            if (c.Default != null) d.Append(" DEFAULT ").Append(c.Default);
            if (c.Check != null) d.Append(' ').Append(c.Check);
            if (c.Refs != null) d.Append(' ').Append(c.Refs);
            defs.Add(d.ToString());
        }
        if (pkCols.Count > 0 && !identPk) defs.Add("PRIMARY KEY (" + string.Join(", ", pkCols.Select(Lexer.QuoteName)) + ")");
        foreach (var u in uniques) defs.Add("UNIQUE (" + u + ")");
        defs.AddRange(extra);
        sb.Append(string.Join(", ", defs)).Append(')');
        ses.Exec(sb.ToString());
        if (ident != null && identPk && ident.Seed != 1)
            ses.Exec("INSERT INTO sqlite_sequence (name, seq) VALUES (" + Lexer.Quote(name) + ", " + (ident.Seed - 1) + ")");
        if (ident != null && !identPk)
        {
            // identity that is not the key: numbered after each insert
            ses.Exec("INSERT OR REPLACE INTO __tsql_modules (name, type, parent) VALUES (" + Lexer.Quote(name + "." + ident.Name) + ", 'IDENT', " + Lexer.Quote(name) + ")");
            string q = Lexer.QuoteName(name), ic = Lexer.QuoteName(ident.Name);
            // The next number is max plus one at each insert. Deleting the highest rows therefore
            // lets their numbers come back, which SQL Server's identity does not do.
            ses.Exec("CREATE TRIGGER " + Lexer.QuoteName("__ident_" + name) + " AFTER INSERT ON " + q + " WHEN NEW." + ic + " IS NULL BEGIN UPDATE " + q +
                " SET " + ic + " = (SELECT ifnull(max(" + ic + "), " + (ident.Seed - 1) + ") + 1 FROM " + q + ") WHERE rowid = NEW.rowid; END");
        }
    }

    static string Actions(List<Tok> T, ref int k, int e)
    {
        var sb = new StringBuilder();
        while (k < e && Kw(T, k, "ON") && (Kw(T, k + 1, "DELETE") || Kw(T, k + 1, "UPDATE")))
        {
            sb.Append(" ON ").Append(T[k + 1].Upper).Append(' ');
            k += 2;
            if (Kw(T, k, "NO")) { sb.Append("NO ACTION"); k += 2; }
            else if (Kw(T, k, "SET")) { sb.Append("SET ").Append(T[k + 1].Upper); k += 2; }
            else { sb.Append(T[k].Upper); k++; }
        }
        if (Kw(T, k, "NOT") && Kw(T, k + 1, "FOR")) k += 3;
        return sb.ToString();
    }

    static string ForeignKey(Session ses, List<Tok> T, int k, int e)
    {
        // FOREIGN KEY (cols) REFERENCES t (cols) [ON DELETE ...]
        while (!Op(T, k, "(")) k++;
        int c = Close(T, k);
        string own = Names(T, k + 1, c);
        k = c + 1;
        while (!Kw(T, k, "REFERENCES")) k++;
        k++;
        string rt = Session.ProcName(T, ref k);
        string rc = "";
        if (Op(T, k, "(")) { int c2 = Close(T, k); rc = " (" + Names(T, k + 1, c2) + ")"; k = c2 + 1; }
        return "FOREIGN KEY (" + own + ") REFERENCES " + Lexer.QuoteName(rt) + rc + Actions(T, ref k, e);
    }

    static string DefaultExpr(Session ses, List<Tok> T, int s, int e, string type)
    {
        // strip the parentheses SQL Server scripts put around defaults: ((0)), (N'')
        while (e - s >= 3 && Op(T, s, "(") && Close(T, s) == e - 1) { s++; e--; }
        var ci = ColInfo.FromTypeName(type);
        if (e - s == 1 && (T[s].K == TK.Str || T[s].K == TK.NStr))
        {
            if (ci?.Kind == ColKind.Bit)
            {
                if (T[s].T.Equals("true", StringComparison.OrdinalIgnoreCase)) return "1";
                if (T[s].T.Equals("false", StringComparison.OrdinalIgnoreCase)) return "0";
            }
            if (ci?.Kind == ColKind.DateTime) return Lexer.Quote(Conv.NormalizeDateText(T[s].T, true) ?? T[s].T);
            return Lexer.Quote(T[s].T);
        }
        return "(" + new Translator(T, ses).Range(s, e) + ")";
    }

    public static void CreateIndex(Session ses, List<Tok> T, int i, int e)
    {
        bool unique = false;
        while (!Kw(T, i, "INDEX")) { if (Kw(T, i, "UNIQUE")) unique = true; i++; }
        i++;
        string name = T[i].T; i++;
        if (!Kw(T, i, "ON")) throw new SqlError(102, 15, "Incorrect syntax near '" + T[i].T + "'.");
        i++;
        string table = Session.ProcName(T, ref i);
        int c = Close(T, i);
        var cols = Split(T, i + 1, c).Select(p => Lexer.QuoteName(T[p.Item1].T) + (Kw(T, p.Item2 - 1, "DESC") ? " DESC" : ""));
        // With IF NOT EXISTS, a second index of the same name on that table is passed over without
        // error, where SQL Server raises one. INCLUDE columns and a filter clause after the column
        // list are not carried over.
        ses.Exec("CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + Lexer.QuoteName(table + "_" + name) + " ON " + Lexer.QuoteName(table) + " (" + string.Join(", ", cols) + ")");
    }

    // ALTER TABLE t ADD col type ... | ADD [CONSTRAINT n] DEFAULT x FOR col | ADD CONSTRAINT n FOREIGN KEY/PRIMARY KEY/UNIQUE/CHECK
    // | DROP COLUMN c | [WITH [NO]CHECK] CHECK/NOCHECK CONSTRAINT ... | ALTER COLUMN (accepted)
    public static void AlterTable(Session ses, List<Tok> T, int i, int e)
    {
        string table = Session.ProcName(T, ref i);
        if (Kw(T, i, "WITH")) i += 2;
        // These forms return without touching the table. ALTER COLUMN keeps the old type, and
        // CHECK/NOCHECK does not turn constraint checking off or on as it does in SQL Server.
        if (Kw(T, i, "CHECK") || Kw(T, i, "NOCHECK") || Kw(T, i, "ALTER") || Kw(T, i, "ENABLE") || Kw(T, i, "DISABLE") || Kw(T, i, "SET")) return;
        if (Kw(T, i, "DROP"))
        {
            i++;
            if (Kw(T, i, "COLUMN")) { i++; ses.Exec("ALTER TABLE " + Lexer.QuoteName(table) + " DROP COLUMN " + Lexer.QuoteName(T[i].T)); }
            // DROP of anything but a column, such as DROP CONSTRAINT, does nothing here, while SQL
            // Server removes the constraint.
            return;
        }
        if (!Kw(T, i, "ADD")) throw new SqlError(102, 15, "Incorrect syntax near '" + T[i].T + "'.");
        i++;
        foreach (var (a, b) in Split(T, i, e))
        {
            int k = a;
            if (Kw(T, k, "CONSTRAINT")) k += 2;
            if (Kw(T, k, "DEFAULT"))
            {
                int ds = k + 1;
                int fi = ds; int d = 0;
                for (; fi < b; fi++) { if (Op(T, fi, "(")) d++; else if (Op(T, fi, ")")) d--; else if (d == 0 && Kw(T, fi, "FOR")) break; }
                string col = T[fi + 1].T;
                var type = ses.Columns(table)?.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase))?.Type ?? "";
                EditColumn(ses, table, col, " DEFAULT " + DefaultExpr(ses, T, ds, fi, type));
                continue;
            }
            if (Kw(T, k, "FOREIGN") || Kw(T, k, "CHECK"))
            {
                string clause = Kw(T, k, "FOREIGN") ? ForeignKey(ses, T, k, b) : "CHECK (" + new Translator(T, ses).Range(k + 2, Close(T, k + 1)) + ")";
                AppendTableClause(ses, table, clause);
                continue;
            }
            if (Kw(T, k, "PRIMARY") || Kw(T, k, "UNIQUE"))
            {
                while (!Op(T, k, "(")) k++;
                int c = Close(T, k);
                string cname = a + 1 < b && Kw(T, a, "CONSTRAINT") ? T[a + 1].T : "uq";
                // A primary key added this way becomes only a unique index, so its columns still
                // take NULLs, which a SQL Server primary key forbids.
                ses.Exec("CREATE UNIQUE INDEX IF NOT EXISTS " + Lexer.QuoteName(table + "_" + cname) + " ON " + Lexer.QuoteName(table) + " (" + Names(T, k + 1, c) + ")");
                continue;
            }
            // new column
            var sb = new StringBuilder("ALTER TABLE ").Append(Lexer.QuoteName(table)).Append(" ADD COLUMN ").Append(Lexer.QuoteName(T[k].T)).Append(' ');
            k++;
            string ty = TypeName(T, ref k);
            sb.Append(ty);
            var ci = ColInfo.FromTypeName(ty);
            if (ci?.Kind == ColKind.NVarChar) sb.Append(" COLLATE NOCASE");
            for (; k < b; k++)
            {
                if (Kw(T, k, "DEFAULT"))
                {
                    int ds = k + 1, de = ds + 1;
                    if (Op(T, ds, "(")) de = Close(T, ds) + 1;
                    sb.Append(" DEFAULT ").Append(DefaultExpr(ses, T, ds, de, ty));
                    k = de - 1;
                }
            }
            ses.Exec(sb.ToString());
        }
    }

    // SQLite cannot add a default or a constraint to an existing table; the stored CREATE TABLE text is edited
    // instead (writable_schema), which does not change how rows are stored.
    static void EditColumn(Session ses, string table, string col, string addition)
    {
        string sql = ses.QueryStrings("SELECT sql FROM sqlite_master WHERE type='table' AND name=" + Lexer.Quote(table) + " COLLATE NOCASE").FirstOrDefault();
        if (sql == null) throw new SqlError(4902, 16, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
        string q = Lexer.QuoteName(col);
        int p = sql.IndexOf(q + " ", StringComparison.OrdinalIgnoreCase);
        if (p < 0) throw new SqlError(1752, 16, "Column '" + col + "' in table '" + table + "' is invalid for creating a default constraint.");
        // end of that column definition: next top-level comma or the closing parenthesis
        int d = 0, k = p;
        bool inStr = false;
        for (; k < sql.Length; k++)
        {
            char ch = sql[k];
            if (ch == '\'') inStr = !inStr;
            if (inStr) continue;
            if (ch == '(') d++;
            else if (ch == ')') { if (d == 0) break; d--; }
            else if (ch == ',' && d == 0) break;
        }
        WriteSchema(ses, table, sql.Substring(0, k) + addition + sql.Substring(k));
    }

    static void AppendTableClause(Session ses, string table, string clause)
    {
        string sql = ses.QueryStrings("SELECT sql FROM sqlite_master WHERE type='table' AND name=" + Lexer.Quote(table) + " COLLATE NOCASE").FirstOrDefault();
        if (sql == null) throw new SqlError(4902, 16, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
        int k = sql.LastIndexOf(')');
        WriteSchema(ses, table, sql.Substring(0, k) + ", " + clause + sql.Substring(k));
    }

    static void WriteSchema(Session ses, string table, string sql)
    {
        int ver = Convert.ToInt32(ses.Query("PRAGMA schema_version")[0][0]);
        ses.Exec("PRAGMA writable_schema = ON");
        try
        {
            ses.Run("UPDATE sqlite_master SET sql = @s WHERE type='table' AND name = @n COLLATE NOCASE", n => n == "@s" ? sql : table, null, out _, out _);
            ses.Exec("PRAGMA schema_version = " + (ver + 1));
        }
        finally { ses.Exec("PRAGMA writable_schema = OFF"); }
        ses.Exec("PRAGMA integrity_check");
    }
}
