// Stand-in for SQL Server (part of stubs/SqlServer): rewrites one T-SQL statement (or expression) into
// SQLite SQL: names ([x], dbo., db..x), literals (N'', 0x, dates, 'True'/'False' in bit columns), functions
// (CAST, CONVERT, DATEDIFF, ISNULL, LEN, ...), '+' on strings, TOP, GROUP BY ... WITH ROLLUP with GROUPING(),
// INSERT without a column list, UPDATE/DELETE ... FROM, table hints, and the catalog views it knows.
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Turns the token list of one T-SQL statement into SQLite SQL text: Statement picks Select,
/// Insert, Update or Delete by the first word, or passes the whole range to Range. Range walks the
/// tokens into atoms (operands, arithmetic operators, boundaries), recursing into parentheses, CASE
/// bodies and function calls through Func. Assemble then rewrites each run that has a '+' after its
/// first atom into nested __add calls. What is learned along the way (verb, target, result types,
/// catalog views, databases to attach) collects in R. Rollup sets rollupGroups and rollupLevel per
/// level, so GROUPING() inside Range yields 1 or 0.
/// </summary>
sealed class TableCol
{
    public string Name, Type;
    public bool Pk, Identity, NotNull;
    public ColInfo Info => ColInfo.FromTypeName(Type);
    public bool IsBit => Info?.Kind == ColKind.Bit;
    public bool IsDate => Info?.Kind == ColKind.DateTime;
}

interface ITranslateContext
{
    List<TableCol> Columns(string table);      // null when not a table
    ColKind? ColumnKind(string col);      // the type of columns of that name, when all tables agree
    ColInfo VarType(string var);
    string CurrentDatabase { get; }
}

sealed class Translated
{
    public string Sql;
    public string Verb = "";
    public string Target;
    public Dictionary<string, ColInfo> NameTypes = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<int, ColInfo> PosTypes = new();
    public List<string> AssignVars;
    public HashSet<string> Catalogs = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> BitParams = new(StringComparer.OrdinalIgnoreCase);
    public bool UsesObjectId;
    public HashSet<string> Attach = new(StringComparer.OrdinalIgnoreCase);
    public string CatalogDb;     // db..sysfiles names another database
    public string ProbeSql;      // GROUP BY ... WITH ROLLUP: the detail level, whose column types the result takes
}

sealed class SqlError : Exception
{
    public int Number, Severity, State;
    public SqlError(int number, int severity, string msg, int state = 1) : base(msg) { Number = number; Severity = severity; State = state; }
}

sealed class Translator
{
    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT","FROM","WHERE","AND","OR","NOT","AS","ON","JOIN","INNER","LEFT","RIGHT","OUTER","CROSS","FULL","APPLY",
        "GROUP","BY","ORDER","HAVING","UNION","ALL","DISTINCT","TOP","INTO","VALUES","SET","UPDATE","INSERT","DELETE",
        "CASE","WHEN","THEN","ELSE","END","IN","IS","NULL","LIKE","BETWEEN","EXISTS","ASC","DESC","WITH","ESCAPE",
        "COLLATE","OVER","PARTITION","ROWS","RANGE","PRECEDING","FOLLOWING","UNBOUNDED","CURRENT","ROW","EXCEPT",
        "INTERSECT","PERCENT","TIES","ROLLUP","CUBE","DEFAULT","OUTPUT","OPTION","LIMIT","OFFSET","FETCH","NEXT","ONLY",
        "CURRENT_TIMESTAMP","PRIMARY","KEY","REFERENCES","FOREIGN","CONSTRAINT","UNIQUE","CHECK","IDENTITY","CLUSTERED",
        "NONCLUSTERED","CASCADE","NO","ACTION","ADD","COLUMN","TABLE","VIEW","INDEX","DROP","CREATE","ALTER","FOR","EXEC","EXECUTE",
        "IF","BEGIN","RETURN","DECLARE","PRINT","RAISERROR","USE","WHILE","NOLOCK"
    };
    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase)
    { "NOLOCK","READUNCOMMITTED","UPDLOCK","ROWLOCK","HOLDLOCK","TABLOCK","TABLOCKX","PAGLOCK","XLOCK","READPAST","SERIALIZABLE","REPEATABLEREAD","READCOMMITTED","NOWAIT","INDEX","FASTFIRSTROW" };
    public static readonly Dictionary<string, string> CatalogNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["sys.databases"] = "databases", ["sysdatabases"] = "sysdatabases", ["sys.sysdatabases"] = "sysdatabases",
        ["sysprocesses"] = "sysprocesses", ["sys.sysprocesses"] = "sysprocesses", ["sys.objects"] = "objects",
        ["sysobjects"] = "sysobjects", ["sys.sysobjects"] = "sysobjects", ["sys.tables"] = "tables", ["sys.views"] = "views",
        ["sys.procedures"] = "procedures", ["sys.triggers"] = "triggers", ["sys.columns"] = "columns", ["syscolumns"] = "syscolumns",
        ["sys.database_files"] = "database_files", ["sysfiles"] = "database_files", ["sys.sysfiles"] = "database_files",
        ["sys.server_principals"] = "logins", ["sys.syslogins"] = "logins", ["syslogins"] = "logins", ["sys.database_principals"] = "logins",
        ["sysusers"] = "logins", ["sys.sysusers"] = "logins", ["information_schema.tables"] = "is_tables", ["information_schema.columns"] = "is_columns",
        ["information_schema.routines"] = "is_routines", ["sys.indexes"] = "indexes", ["sysindexes"] = "indexes", ["sys.schemas"] = "schemas",
    };

    readonly List<Tok> T;
    readonly ITranslateContext ctx;
    public readonly Translated R = new Translated();
    List<string> rollupGroups;
    int rollupLevel;

    public Translator(List<Tok> toks, ITranslateContext ctx) { T = toks; this.ctx = ctx; }

    // ---------- helpers ----------
    int Close(int open)
    {
        int d = 0;
        for (int i = open; i < T.Count; i++)
        {
            if (T[i].K == TK.Op && T[i].T == "(") d++;
            else if (T[i].K == TK.Op && T[i].T == ")") { d--; if (d == 0) return i; }
            else if (T[i].K == TK.End) break;
        }
        throw new SqlError(102, 15, "Incorrect syntax near '('.");
    }

    int CaseEnd(int i)
    {
        int d = 0;
        for (; i < T.Count; i++)
        {
            if (T[i].K == TK.Ident && T[i].Is("CASE")) d++;
            else if (T[i].K == TK.Ident && T[i].Is("END")) { d--; if (d == 0) return i; }
            else if (T[i].K == TK.End) break;
        }
        throw new SqlError(102, 15, "Incorrect syntax near 'CASE'.");
    }

    bool IsOp(int i, string op) => i < T.Count && T[i].K == TK.Op && T[i].T == op;
    bool IsKw(int i, string w) => i < T.Count && T[i].K == TK.Ident && T[i].Is(w);
    static bool IsKeyword(Tok t) => t.K == TK.Ident && Keywords.Contains(t.T);

    // Index of the first depth-0 token in [s,e) for which pred holds, else -1.
    int FindTop(int s, int e, Func<int, bool> pred)
    {
        int d = 0;
        for (int i = s; i < e; i++)
        {
            var t = T[i];
            if (t.K == TK.Op && t.T == "(") { d++; continue; }
            if (t.K == TK.Op && t.T == ")") { d--; continue; }
            if (d == 0 && pred(i)) return i;
        }
        return -1;
    }

    List<(int, int)> SplitTop(int s, int e, string sep = ",")
    {
        var r = new List<(int, int)>();
        int d = 0, st = s, cd = 0;
        for (int i = s; i < e; i++)
        {
            var t = T[i];
            if (t.K == TK.Op && t.T == "(") d++;
            else if (t.K == TK.Op && t.T == ")") d--;
            else if (t.K == TK.Ident && t.Is("CASE")) cd++;
            else if (t.K == TK.Ident && t.Is("END") && cd > 0) cd--;
            else if (d == 0 && cd == 0 && t.K == TK.Op && t.T == sep) { r.Add((st, i)); st = i + 1; }
        }
        if (e > st) r.Add((st, e));
        return r;
    }

    string Key(int s, int e)
    {
        var sb = new StringBuilder();
        for (int i = s; i < e; i++)
        {
            if (T[i].K == TK.QIdent || T[i].K == TK.Ident) sb.Append(T[i].T.ToUpperInvariant());
            else sb.Append(T[i].T);
            sb.Append(' ');
        }
        // dbo.x and x are the same
        return sb.ToString().Replace("DBO . ", "");
    }

    // Reads a dotted name at i: returns its parts ("" for an empty part as in master..x).
    List<string> NameParts(ref int i)
    {
        var parts = new List<string>();
        if (T[i].IsName) { parts.Add(T[i].T); i++; }
        else parts.Add("");
        while (IsOp(i, "."))
        {
            i++;
            if (i < T.Count && T[i].IsName) { parts.Add(T[i].T); i++; }
            else if (i < T.Count && T[i].K == TK.Op && T[i].T == "*") { parts.Add("*"); i++; break; }
            else parts.Add("");
        }
        return parts;
    }

    public static string BareName(List<string> parts)
    {
        var p = parts.Where(x => x != "").ToList();
        return p.Count == 0 ? "" : p[p.Count - 1];
    }

    string NameSql(List<string> parts)
    {
        string full = string.Join(".", parts).ToLowerInvariant();
        // catalog views, with or without master. / master.dbo. / master..
        string tail = parts.Count >= 2 ? parts[parts.Count - 2].ToLowerInvariant() + "." + parts[parts.Count - 1].ToLowerInvariant() : parts[0].ToLowerInvariant();
        string last = parts[parts.Count - 1].ToLowerInvariant();
        string cat = null;
        if (CatalogNames.TryGetValue(tail, out var c1) && (parts.Count == 2 || parts[0].Equals("master", StringComparison.OrdinalIgnoreCase) || tail.StartsWith("information_schema"))) cat = c1;
        else if ((parts.Count == 1 || parts.Count >= 3 || parts[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)) && CatalogNames.TryGetValue(last, out var c2) && !last.Contains('.')) cat = c2;
        if (cat != null)
        {
            R.Catalogs.Add(cat);
            if (parts.Count >= 3 && parts[0] != "" && !parts[0].Equals("master", StringComparison.OrdinalIgnoreCase)) R.CatalogDb = parts[0];
            return "temp.\"__sys_" + cat + "\"";
        }
        var p = new List<string>(parts);
        if (p.Count >= 3 && p[0] != "" && ctx != null && !p[0].Equals(ctx.CurrentDatabase, StringComparison.OrdinalIgnoreCase) && Server.DatabaseExists(p[0]))
        {
            // another database: attached under its name
            R.Attach.Add(p[0]);
            return Lexer.QuoteName(p[0]) + "." + Lexer.QuoteName(p[p.Count - 1]);
        }
        if (p.Count >= 3) p.RemoveRange(0, p.Count - 2);   // db.schema.name -> schema.name
        if (p.Count == 2 && (p[0] == "" || p[0].Equals("dbo", StringComparison.OrdinalIgnoreCase))) p.RemoveAt(0);
        return string.Join(".", p.Select(x => x == "*" ? "*" : Lexer.QuoteName(x)));
    }

    // ---------- expressions ----------
    enum AK { Operand, Op, Boundary }
    struct Atom { public AK K; public string S; public Atom(AK k, string s) { K = k; S = s; } }

    public string Range(int s, int e)
    {
        var atoms = new List<Atom>();
        int i = s;
        while (i < e)
        {
            var t = T[i];
            if (t.K == TK.Op && t.T == "(")
            {
                int c = Close(i);
                if (IsKw(i + 1, "SELECT") || IsKw(i + 1, "WITH")) atoms.Add(new Atom(AK.Operand, "(" + Select(i + 1, c, false) + ")"));
                else if (i + 1 < c && T[i + 1].K == TK.Ident && Hints.Contains(T[i + 1].T) && (atoms.Count > 0 && atoms[^1].K == AK.Operand || IsKwAtom(atoms, "WITH")))
                {
                    // Locking hints such as NOLOCK or UPDLOCK are dropped together with their
                    // WITH, so they change nothing here, whereas SQL Server applies them to the
                    // table access.
                    if (IsKwAtom(atoms, "WITH")) atoms.RemoveAt(atoms.Count - 1);
                }
                else atoms.Add(new Atom(AK.Operand, "(" + Range(i + 1, c) + ")"));
                i = c + 1; continue;
            }
            if (t.K == TK.Ident && t.Is("CASE"))
            {
                int ce = CaseEnd(i);
                atoms.Add(new Atom(AK.Operand, "CASE " + Range(i + 1, ce) + " END"));
                i = ce + 1; continue;
            }
            bool hintNext = IsOp(i + 1, "(") && i + 3 < T.Count && T[i + 2].K == TK.Ident && Hints.Contains(T[i + 2].T) && (IsOp(i + 3, ")") || IsOp(i + 3, ","));
            if (!hintNext && (t.K == TK.Ident && IsOp(i + 1, "(") && !IsKeyword(t) || t.K == TK.Ident && IsOp(i + 1, "(") && (t.Is("LEFT") || t.Is("RIGHT")) && !IsKw(i - 1, "JOIN")))
            {
                int c = Close(i + 1);
                atoms.Add(new Atom(AK.Operand, Func(t.T, i + 2, c)));
                i = c + 1; continue;
            }
            if (t.K == TK.Ident && t.Is("CURRENT_TIMESTAMP")) { atoms.Add(new Atom(AK.Operand, "getdate()")); i++; continue; }
            // Any collation name becomes NOCASE, so even a case-sensitive collation compares
            // without regard to case here; SQL Server compares by the collation that is named.
            if (t.K == TK.Ident && t.Is("COLLATE") && i + 1 < e) { atoms.Add(new Atom(AK.Boundary, "COLLATE NOCASE")); i += 2; continue; }
            if (t.K == TK.QIdent || t.K == TK.Ident && !IsKeyword(t))
            {
                var parts = NameParts(ref i);
                atoms.Add(new Atom(AK.Operand, NameSql(parts)));
                continue;
            }
            if (t.K == TK.Op && t.T == "." && IsOp(i + 1, "."))
            {
                // "..x" cannot start an expression; skip
                i++; continue;
            }
            switch (t.K)
            {
                case TK.Str:
                case TK.NStr:
                    atoms.Add(new Atom(AK.Operand, Literal(t.T, atoms)));
                    break;
                case TK.Num: atoms.Add(new Atom(AK.Operand, t.T.EndsWith(".") ? t.T + "0" : t.T)); break;
                case TK.Hex: atoms.Add(new Atom(AK.Operand, "X'" + (t.T.Length % 2 == 1 ? "0" : "") + t.T + "'")); break;
                case TK.Var:
                    {
                        string v = VarSql(t.T);
                        if (ctx?.VarType(t.T)?.Name == "TABLE") { atoms.Add(new Atom(AK.Operand, Lexer.QuoteName("#" + t.T.Substring(1)))); break; }
                        // compared with a bit or datetime column: converted as SQL Server converts it
                        if (atoms.Count >= 2 && atoms[^1].K == AK.Boundary && IsCmp(atoms[^1].S) && atoms[^2].K == AK.Operand && !v.StartsWith("@__"))
                        {
                            var k = NameKind(atoms[^2].S);
                            if (k == ColKind.Bit) v = "__tobit(" + v + ")";
                            else if (k == ColKind.DateTime) v = "__todt(" + v + ", 0)";
                        }
                        atoms.Add(new Atom(AK.Operand, v));
                        break;
                    }
                case TK.Op:
                    switch (t.T)
                    {
                        case "+": case "-": case "*": case "/": case "%": case "&": case "|": case "^": case "~":
                            atoms.Add(new Atom(AK.Op, t.T)); break;
                        case "!<": atoms.Add(new Atom(AK.Boundary, ">=")); break;
                        case "!>": atoms.Add(new Atom(AK.Boundary, "<=")); break;
                        default: atoms.Add(new Atom(AK.Boundary, t.T)); break;
                    }
                    break;
                default:
                    atoms.Add(new Atom(AK.Boundary, t.T.ToUpperInvariant()));
                    break;
            }
            i++;
        }
        return Assemble(atoms);
    }

    static bool IsKwAtom(List<Atom> a, string w) => a.Count > 0 && a[^1].K == AK.Boundary && a[^1].S.Equals(w, StringComparison.OrdinalIgnoreCase);

    static bool IsCmp(string op) => op == "=" || op == "<>" || op == "!=" || op == "<" || op == ">" || op == "<=" || op == ">=";

    ColKind? NameKind(string sql)
    {
        if (sql.EndsWith(")") || ctx == null) return null;
        int dot = sql.LastIndexOf('.');
        string n = (dot >= 0 ? sql.Substring(dot + 1) : sql).Trim('"');
        return ctx.ColumnKind(n);
    }

    bool IsBitName(string sql) => NameKind(sql) == ColKind.Bit;

    string Literal(string v, List<Atom> before)
    {
        bool cmp = before.Count >= 2 && before[^1].K == AK.Boundary && (before[^1].S == "=" || before[^1].S == "<>" || before[^1].S == "!=");
        if (cmp && before[^2].K == AK.Operand && IsBitName(before[^2].S))
        {
            if (v.Equals("true", StringComparison.OrdinalIgnoreCase)) return "1";
            if (v.Equals("false", StringComparison.OrdinalIgnoreCase)) return "0";
        }
        bool afterFunc = before.Count >= 2 && before[^1].K == AK.Boundary && before[^2].S.EndsWith(")");
        // a text column keeps the literal as written
        if (before.Count >= 2 && before[^1].K == AK.Boundary && IsCmp(before[^1].S) && before[^2].K == AK.Operand && NameKind(before[^2].S) == ColKind.NVarChar) return Lexer.Quote(v);
        var n = Conv.NormalizeDateText(v, !afterFunc);
        return Lexer.Quote(afterFunc && n != null && !Conv.StoredDate.IsMatch(n) ? v : n ?? v);
    }

    static string VarSql(string v)
    {
        if (v.StartsWith("@@")) return "@__" + v.Substring(2).ToLowerInvariant();
        return v;
    }

    static string Assemble(List<Atom> atoms)
    {
        var sb = new StringBuilder();
        int i = 0;
        while (i < atoms.Count)
        {
            if (atoms[i].K == AK.Boundary) { sb.Append(atoms[i].S).Append(' '); i++; continue; }
            int j = i;
            bool plus = false;
            while (j < atoms.Count && atoms[j].K != AK.Boundary) { if (atoms[j].K == AK.Op && atoms[j].S == "+" && j > i) plus = true; j++; }
            if (!plus) { for (int k = i; k < j; k++) sb.Append(atoms[k].S).Append(' '); }
            else
            {
                var terms = new List<List<string>>();
                var ops = new List<string>();
                var cur = new List<string>();
                bool lastWasOperand = false;
                for (int k = i; k < j; k++)
                {
                    var a = atoms[k];
                    if (a.K == AK.Op && (a.S == "+" || a.S == "-") && lastWasOperand) { terms.Add(cur); ops.Add(a.S); cur = new List<string>(); lastWasOperand = false; continue; }
                    cur.Add(a.S);
                    lastWasOperand = a.K == AK.Operand;
                }
                terms.Add(cur);
                string acc = string.Join(" ", terms[0]);
                for (int k = 0; k < ops.Count; k++)
                {
                    string rhs = string.Join(" ", terms[k + 1]);
                    acc = ops[k] == "+" ? "__add(" + acc + ", " + rhs + ")" : "(" + acc + ") - (" + rhs + ")";
                }
                sb.Append(acc).Append(' ');
            }
            i = j;
        }
        return sb.ToString().TrimEnd();
    }

    string Func(string name, int s, int e)
    {
        string u = name.ToUpperInvariant();
        var args = SplitTop(s, e);
        string A(int k) => k < args.Count ? Range(args[k].Item1, args[k].Item2) : "NULL";
        string TypeText(int a, int b) { var sb = new StringBuilder(); for (int k = a; k < b; k++) sb.Append(T[k].T); return sb.ToString(); }
        switch (u)
        {
            case "CAST":
            case "TRY_CAST":
                {
                    int asI = FindTop(s, e, k => IsKw(k, "AS"));
                    if (asI < 0) throw new SqlError(102, 15, "Incorrect syntax near 'CAST'.");
                    return CastTo(Range(s, asI), TypeText(asI + 1, e), null);
                }
            case "CONVERT":
            case "TRY_CONVERT":
                {
                    string type = TypeText(args[0].Item1, args[0].Item2);
                    string style = args.Count > 2 ? TypeText(args[2].Item1, args[2].Item2) : null;
                    return CastTo(A(1), type, style);
                }
            case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
                {
                    var sb = new StringBuilder(u.ToLowerInvariant()).Append('(');
                    sb.Append(Lexer.Quote(TypeText(args[0].Item1, args[0].Item2).ToLowerInvariant()));
                    for (int k = 1; k < args.Count; k++) sb.Append(", ").Append(A(k));
                    return sb.Append(')').ToString();
                }
            case "ISNULL": return "ifnull(" + A(0) + ", " + A(1) + ")";
            case "SUBSTRING": return "substr(" + A(0) + ", " + A(1) + ", " + A(2) + ")";
            case "LEFT": return "substr(" + A(0) + ", 1, " + A(1) + ")";
            case "DATALENGTH": return "length(CAST(" + A(0) + " AS BLOB))";
            case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": case "CURRENT_TIMESTAMP": return u == "GETUTCDATE" ? "getutcdate()" : "getdate()";
            case "SCOPE_IDENTITY": return "@__identity";
            case "IDENT_CURRENT": return "(SELECT seq FROM sqlite_sequence WHERE name = " + A(0) + " COLLATE NOCASE)";
            case "COUNT_BIG": return "count(" + Range(s, e) + ")";
            case "OBJECT_ID": R.UsesObjectId = true; return "object_id(" + Range(s, e) + ")";
            case "GROUPING":
                {
                    if (rollupGroups == null) return "0";
                    int gi = rollupGroups.IndexOf(Key(s, e));
                    return gi >= 0 && gi >= rollupLevel ? "1" : "0";
                }
            default:
                return name + "(" + Range(s, e) + ")";
        }
    }

    static string CastTo(string expr, string type, string style)
    {
        var ti = ColInfo.FromTypeName(type);
        if (ti == null) return expr;
        switch (ti.Kind)
        {
            case ColKind.Int: case ColKind.BigInt: case ColKind.SmallInt: case ColKind.TinyInt: return "__toint(" + expr + ")";
            case ColKind.Bit: return "__tobit(" + expr + ")";
            // Money becomes a SQLite REAL, a binary float, whereas SQL Server keeps money as an
            // exact value with four decimal places.
            case ColKind.Float: case ColKind.Real: case ColKind.Money: return "CAST(" + expr + " AS REAL)";
            // Decimal is a float rounded to its scale, with no precision check: SQL Server keeps
            // an exact value and raises an arithmetic overflow error when it does not fit, as for
            // CAST(1234.5 AS decimal(3,1)), which here gives 1234.5.
            case ColKind.Decimal: return "round(CAST(" + expr + " AS REAL), " + ti.Scale + ")";
            case ColKind.DateTime:
                return (type.Trim().Trim('[', ']').Equals("date", StringComparison.OrdinalIgnoreCase) ? "__todate(" : "__todt(") + expr + ", " + (style ?? "0") + ")";
            case ColKind.NVarChar: return "__totext(" + expr + ", " + (style ?? "0") + ", " + (type.Contains('(') ? ti.Size : 30) + ")";
            case ColKind.VarBinary: return "CAST(" + expr + " AS BLOB)";
            default: return expr;
        }
    }

    // Type of a select item known from its form (CAST, COUNT, GROUPING, ...), else null.
    ColInfo ItemType(int s, int e)
    {
        if (e - s == 1 && T[s].K == TK.Var) return ctx?.VarType(T[s].T);
        // A number literal with a point is typed float here, while SQL Server types 1.5 as
        // numeric(2,1).
        if (e - s == 1 && T[s].K == TK.Num) return T[s].T.Contains('.') ? new ColInfo { Kind = ColKind.Float } : new ColInfo { Kind = ColKind.Int };
        if (T[s].K != TK.Ident || !IsOp(s + 1, "(") || Close(s + 1) != e - 1) return null;
        string u = T[s].T.ToUpperInvariant();
        switch (u)
        {
            case "GROUPING": return new ColInfo { Kind = ColKind.TinyInt };
            case "COUNT": case "YEAR": case "MONTH": case "DAY": case "DATEDIFF": case "DATEPART": case "LEN": case "CHARINDEX": case "OBJECT_ID": return new ColInfo { Kind = ColKind.Int };
            case "ROW_NUMBER": case "RANK": case "DENSE_RANK": case "COUNT_BIG": return new ColInfo { Kind = ColKind.BigInt };
            // DATEADD is typed datetime whatever its date argument is; SQL Server returns the type
            // of that argument, for example date for a date column.
            case "GETDATE": case "DATEADD": return new ColInfo { Kind = ColKind.DateTime };
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": return new ColInfo { Kind = ColKind.Decimal, Prec = 38 };
            case "CAST":
                {
                    int asI = FindTop(s + 2, e - 1, k => IsKw(k, "AS"));
                    var sb = new StringBuilder(); for (int k = asI + 1; k < e - 1; k++) sb.Append(T[k].T);
                    return asI < 0 ? null : CastType(sb.ToString());
                }
            case "CONVERT":
                {
                    var a = SplitTop(s + 2, e - 1);
                    var sb = new StringBuilder(); for (int k = a[0].Item1; k < a[0].Item2; k++) sb.Append(T[k].T);
                    return CastType(sb.ToString());
                }
        }
        return null;
    }

    // CAST(x AS varchar) is varchar(30)
    static ColInfo CastType(string type)
    {
        var c = ColInfo.FromTypeName(type);
        if (c != null && c.Kind == ColKind.NVarChar && !type.Contains('(')) c.Size = 30;
        return c;
    }

    // ---------- SELECT ----------
    public string Select(int s, int e, bool top)
    {
        var sb = new StringBuilder();
        if (IsKw(s, "WITH"))
        {
            // WITH name [(cols)] AS (select), ... main
            sb.Append("WITH ");
            int i = s + 1;
            while (true)
            {
                var parts = NameParts(ref i);
                sb.Append(Lexer.QuoteName(BareName(parts)));
                if (IsOp(i, "(")) { int c = Close(i); sb.Append(" (").Append(Range(i + 1, c)).Append(')'); i = c + 1; }
                if (!IsKw(i, "AS") || !IsOp(i + 1, "(")) throw new SqlError(102, 15, "Incorrect syntax near 'WITH'.");
                int cc = Close(i + 1);
                sb.Append(" AS (").Append(Select(i + 2, cc, false)).Append(')');
                i = cc + 1;
                if (IsOp(i, ",")) { sb.Append(", "); i++; continue; }
                break;
            }
            sb.Append(' ');
            if (IsKw(i, "SELECT")) sb.Append(Select(i, e, top));
            else sb.Append(Statement(i, e));
            return sb.ToString();
        }
        // compound parts
        var cuts = new List<int>();
        int d = 0;
        for (int i = s; i < e; i++)
        {
            if (IsOp(i, "(")) d++;
            else if (IsOp(i, ")")) d--;
            else if (d == 0 && (IsKw(i, "UNION") || IsKw(i, "EXCEPT") || IsKw(i, "INTERSECT"))) cuts.Add(i);
        }
        if (cuts.Count == 0) return SimpleSelect(s, e, top);
        int st = s;
        for (int k = 0; k <= cuts.Count; k++)
        {
            int en = k < cuts.Count ? cuts[k] : e;
            sb.Append(SimpleSelect(st, en, top && k == 0));
            if (k < cuts.Count)
            {
                int c = cuts[k];
                sb.Append(' ').Append(T[c].T.ToUpperInvariant());
                st = c + 1;
                if (IsKw(st, "ALL")) { sb.Append(" ALL"); st++; }
                sb.Append(' ');
                // parenthesised part: ( SELECT ... )
                if (IsOp(st, "(") && IsKw(st + 1, "SELECT"))
                {
                    int cl = Close(st);
                    sb.Append(SimpleSelect(st + 1, cl, false)).Append(' ');
                    sb.Append(Range(cl + 1, k + 1 < cuts.Count ? cuts[k + 1] : e));
                    st = k + 1 < cuts.Count ? cuts[k + 1] : e;
                    if (k + 1 == cuts.Count) return sb.ToString();
                    continue;
                }
            }
        }
        return sb.ToString();
    }

    sealed class Item { public int S, E; public string Alias; public string Var; }

    string SimpleSelect(int s, int e, bool top)
    {
        if (IsOp(s, "(") && Close(s) == e - 1) return "(" + Select(s + 1, e - 1, top) + ")";
        int i = s + 1;
        string head = "SELECT ";
        if (IsKw(i, "DISTINCT")) { head += "DISTINCT "; i++; }
        else if (IsKw(i, "ALL")) i++;
        string limit = null;
        if (IsKw(i, "TOP"))
        {
            i++;
            if (IsOp(i, "(")) { int c = Close(i); limit = Range(i + 1, c); i = c + 1; }
            else { limit = VarOrNum(T[i]); i++; }
            // Any TOP ... PERCENT returns all rows here, whereas SQL Server returns that share of
            // the rows, so TOP 10 PERCENT of 50 rows gives 5 there.
            if (IsKw(i, "PERCENT")) { i++; limit = null; }   // TOP 100 PERCENT (views): all rows
            // WITH TIES is skipped, so only the plain LIMIT applies; SQL Server also returns the
            // rows that tie with the last one on the ORDER BY columns.
            if (IsKw(i, "WITH") && IsKw(i + 1, "TIES")) i += 2;
        }
        // clauses
        string[] clauseWords = { "INTO", "FROM", "WHERE", "GROUP", "HAVING", "ORDER", "OPTION", "FOR" };
        var pos = new Dictionary<string, int>();
        int d = 0, cd = 0;
        for (int k = i; k < e; k++)
        {
            if (IsOp(k, "(")) d++;
            else if (IsOp(k, ")")) d--;
            else if (IsKw(k, "CASE")) cd++;
            else if (IsKw(k, "END") && cd > 0) cd--;
            else if (d == 0 && cd == 0 && T[k].K == TK.Ident)
                foreach (var w in clauseWords)
                    if (T[k].Is(w) && !pos.ContainsKey(w) && !(w == "FOR" && !IsKw(k + 1, "XML") && !IsKw(k + 1, "BROWSE"))) { pos[w] = k; break; }
        }
        int listEnd = pos.Count > 0 ? pos.Values.Min() : e;
        int End(string w) { int p = pos[w]; int m = e; foreach (var v in pos.Values) if (v > p && v < m) m = v; return m; }

        // select list
        var items = new List<Item>();
        foreach (var (a, b) in SplitTop(i, listEnd))
        {
            var it = new Item { S = a, E = b };
            if (b - a >= 3 && T[a].K == TK.Var && IsOp(a + 1, "=")) { it.Var = T[a].T; it.S = a + 2; }
            else if (b - a >= 3 && (T[a].K == TK.Ident && !IsKeyword(T[a]) || T[a].K == TK.QIdent || T[a].K == TK.Str) && IsOp(a + 1, "=")) { it.Alias = T[a].T; it.S = a + 2; }
            else if (b - a >= 2 && (T[b - 1].K == TK.QIdent || T[b - 1].K == TK.Str || T[b - 1].K == TK.NStr || T[b - 1].K == TK.Ident && !IsKeyword(T[b - 1])))
            {
                var prev = T[b - 2];
                if (prev.Is("AS")) { it.Alias = T[b - 1].T; it.E = b - 2; }
                else if (!(prev.K == TK.Op && prev.T != ")") && !(prev.K == TK.Ident && IsKeyword(prev) && !prev.Is("END")) && T[b - 1].K != TK.Str && T[b - 1].K != TK.NStr)
                { it.Alias = T[b - 1].T; it.E = b - 1; }
            }
            items.Add(it);
        }
        if (top && items.Any(x => x.Var != null))
        {
            R.AssignVars = items.Select(x => x.Var).ToList();
        }
        if (top)
        {
            bool star = false;
            for (int k = 0; k < items.Count; k++)
            {
                var it = items[k];
                if (it.E - it.S >= 1 && IsOp(it.E - 1, "*")) { star = true; continue; }
                var ty = ItemType(it.S, it.E);
                if (ty == null) continue;
                string nm = OutName(it);
                if (nm != null) R.NameTypes[nm] = ty;
                if (!star) R.PosTypes[k] = ty;
            }
        }
        string into = null;
        if (pos.TryGetValue("INTO", out int ip))
        {
            int q = ip + 1;
            into = BareName(NameParts(ref q));
        }
        string rest(string w) => pos.ContainsKey(w) ? Range(pos[w], End(w)) : "";
        string from = rest("FROM"), where = rest("WHERE"), having = rest("HAVING"), order = rest("ORDER");
        string sql;
        if (pos.TryGetValue("GROUP", out int gp) && FindTop(gp, End("GROUP"), k => IsKw(k, "ROLLUP") || IsKw(k, "CUBE")) >= 0)
            sql = Rollup(items, gp, End("GROUP"), from, where, having, pos.ContainsKey("ORDER") ? pos["ORDER"] : -1, pos.ContainsKey("ORDER") ? End("ORDER") : -1, head);
        else
        {
            var sb = new StringBuilder(head);
            for (int k = 0; k < items.Count; k++)
            {
                if (k > 0) sb.Append(", ");
                sb.Append(Range(items[k].S, items[k].E));
                if (items[k].Alias != null) sb.Append(" AS ").Append(Lexer.QuoteName(items[k].Alias));
            }
            sb.Append(' ').Append(from).Append(' ').Append(where).Append(' ').Append(rest("GROUP")).Append(' ').Append(having).Append(' ').Append(order);
            sql = sb.ToString();
        }
        if (limit != null) sql += " LIMIT " + limit;
        // CREATE TABLE AS keeps no identity, key or NOT NULL from the source, while SQL Server's
        // SELECT INTO copies an identity column's IDENTITY property into the new table.
        if (into != null && top) { R.Verb = "INTO"; R.Target = into; return "CREATE " + (into.StartsWith("#") ? "TEMP " : "") + "TABLE " + Lexer.QuoteName(into) + " AS " + sql; }
        return sql;
    }

    string VarOrNum(Tok t) => t.K == TK.Var ? VarSql(t.T) : t.T;

    string OutName(Item it)
    {
        if (it.Alias != null) return it.Alias;
        int k = it.E - 1;
        if (k >= it.S && T[k].IsName && (k == it.S || IsOp(k - 1, "."))) return T[k].T;
        return null;
    }

    string Rollup(List<Item> items, int gp, int ge, string from, string where, string having, int op, int oe, string head)
    {
        // group by items, without the ROLLUP / CUBE words
        int gs = gp + 2;
        int wr = FindTop(gs, ge, k => IsKw(k, "WITH"));
        int ges = wr >= 0 ? wr : ge;
        var groups = SplitTop(gs, ges);
        // CUBE is read like ROLLUP: only the n+1 prefix levels are built below, so CUBE(a, b)
        // gives (a, b), (a) and () but not the (b) level that SQL Server also returns.
        if (groups.Count == 1 && (IsKw(groups[0].Item1, "ROLLUP") || IsKw(groups[0].Item1, "CUBE")) && IsOp(groups[0].Item1 + 1, "("))
        {
            int c = Close(groups[0].Item1 + 1);
            groups = SplitTop(groups[0].Item1 + 2, c);
        }
        rollupGroups = groups.Select(g => Key(g.Item1, g.Item2)).ToList();
        int n = groups.Count;
        var levels = new List<string>();
        for (int lv = n; lv >= 0; lv--)
        {
            rollupLevel = lv;
            var sb = new StringBuilder(head);
            for (int k = 0; k < items.Count; k++)
            {
                if (k > 0) sb.Append(", ");
                int gi = rollupGroups.IndexOf(Key(items[k].S, items[k].E));
                sb.Append(gi >= lv ? "NULL" : Range(items[k].S, items[k].E)).Append(" AS __c").Append(k);
            }
            for (int g = 0; g < n; g++)
            {
                sb.Append(", ").Append(g >= lv ? "NULL" : Range(groups[g].Item1, groups[g].Item2)).Append(" AS __k").Append(g);
                sb.Append(", ").Append(g >= lv ? 1 : 0).Append(" AS __g").Append(g);
            }
            sb.Append(' ').Append(from).Append(' ').Append(where);
            if (lv > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", groups.Take(lv).Select(g => Range(g.Item1, g.Item2))));
            sb.Append(' ').Append(having);
            levels.Add(sb.ToString());
        }
        rollupGroups = null;
        R.ProbeSql ??= levels[0];
        var outer = new StringBuilder("SELECT ");
        for (int k = 0; k < items.Count; k++)
        {
            if (k > 0) outer.Append(", ");
            string nm = OutName(items[k]);
            outer.Append("__c").Append(k).Append(" AS ").Append(Lexer.QuoteName(nm ?? "__noname" + k));
        }
        outer.Append(" FROM (").Append(string.Join(" UNION ALL ", levels)).Append(") ORDER BY ");
        if (op >= 0)
        {
            var terms = new List<string>();
            foreach (var (a, b) in SplitTop(op + 2, oe))
            {
                int te = b; string dir = "";
                if (IsKw(b - 1, "ASC") || IsKw(b - 1, "DESC")) { dir = " " + T[b - 1].T.ToUpperInvariant(); te = b - 1; }
                string key = Key(a, te);
                int idx = items.FindIndex(it => Key(it.S, it.E) == key || it.Alias != null && (Key(a, te) == it.Alias.ToUpperInvariant() + " "));
                terms.Add((idx >= 0 ? "__c" + idx : Range(a, te)) + dir);
            }
            outer.Append(string.Join(", ", terms));
        }
        else outer.Append(string.Join(", ", Enumerable.Range(0, n).Select(g => "__g" + g + ", __k" + g)));
        return outer.ToString();
    }

    // ---------- statements ----------
    public string Statement(int s, int e)
    {
        var t = T[s];
        switch (t.Upper)
        {
            case "SELECT": R.Verb = "SELECT"; return Select(s, e, true);
            case "WITH":
                {
                    var sql = Select(s, e, true);
                    if (R.Verb == "") R.Verb = "SELECT";
                    return sql;
                }
            case "INSERT": return Insert(s, e);
            case "UPDATE": return Update(s, e);
            case "DELETE": return Delete(s, e);
            default: R.Verb = t.Upper; return Range(s, e);
        }
    }

    (string sql, string bare, int next) TableRef(int i)
    {
        if (T[i].K == TK.Var) { string tv = "#" + T[i].T.Substring(1); return (Lexer.QuoteName(tv), tv, i + 1); }
        var parts = NameParts(ref i);
        string bare = BareName(parts);
        // table hints
        if (IsKw(i, "WITH") && IsOp(i + 1, "(")) i = Close(i + 1) + 1;
        return (NameSql(parts), bare, i);
    }

    string Insert(int s, int e)
    {
        R.Verb = "INSERT";
        int i = s + 1;
        if (IsKw(i, "INTO")) i++;
        var (tsql, bare, ni) = TableRef(i);
        i = ni;
        R.Target = bare;
        var cols = ctx?.Columns(bare);
        List<string> names;
        if (IsOp(i, "(") && !IsKw(i + 1, "SELECT"))
        {
            int c = Close(i);
            names = SplitTop(i + 1, c).Select(p => { int q = p.Item1; return BareName(NameParts(ref q)); }).ToList();
            i = c + 1;
        }
        else names = cols?.Where(x => !x.Identity).Select(x => x.Name).ToList();
        var sb = new StringBuilder("INSERT INTO ").Append(tsql);
        if (names != null) sb.Append(" (").Append(string.Join(", ", names.Select(Lexer.QuoteName))).Append(')');
        if (IsKw(i, "DEFAULT") && IsKw(i + 1, "VALUES")) return "INSERT INTO " + tsql + " DEFAULT VALUES";
        if (IsKw(i, "VALUES"))
        {
            sb.Append(" VALUES ");
            i++;
            bool first = true;
            while (i < e && IsOp(i, "("))
            {
                int c = Close(i);
                var vals = SplitTop(i + 1, c);
                if (!first) sb.Append(", ");
                first = false;
                sb.Append('(');
                for (int k = 0; k < vals.Count; k++)
                {
                    if (k > 0) sb.Append(", ");
                    TableCol col = names != null && k < names.Count ? cols?.FirstOrDefault(x => x.Name.Equals(names[k], StringComparison.OrdinalIgnoreCase)) : null;
                    sb.Append(Value(vals[k].Item1, vals[k].Item2, col));
                }
                sb.Append(')');
                i = c + 1;
                if (IsOp(i, ",")) i++;
            }
            return sb.ToString();
        }
        if (IsKw(i, "SELECT") || IsKw(i, "WITH") || IsOp(i, "("))
        {
            var sel = IsOp(i, "(") ? Select(i + 1, Close(i), false) : Select(i, e, false);
            return sb.Append(' ').Append(sel).ToString();
        }
        throw new SqlError(102, 15, "Incorrect syntax near '" + T[i].T + "'.");
    }

    string Value(int s, int e, TableCol col)
    {
        if (col != null && e - s == 1)
        {
            var t = T[s];
            if ((t.K == TK.Str || t.K == TK.NStr) && col.IsBit)
            {
                if (t.T.Trim().Equals("true", StringComparison.OrdinalIgnoreCase)) return "1";
                if (t.T.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) return "0";
            }
            if ((t.K == TK.Str || t.K == TK.NStr) && col.IsDate) return Lexer.Quote(Conv.NormalizeDateText(t.T, true) ?? t.T);
            if (t.K == TK.Var && col.IsBit) return "__tobit(" + VarSql(t.T) + ")";
            if (t.K == TK.Var && col.IsDate) return "__todt(" + VarSql(t.T) + ", 0)";
        }
        return Range(s, e);
    }

    // SET list of UPDATE: col = expr, ...
    string SetList(int s, int e, List<TableCol> cols)
    {
        var sb = new StringBuilder();
        foreach (var (a, b) in SplitTop(s, e))
        {
            int eq = FindTop(a, b, k => IsOp(k, "="));
            if (eq < 0) throw new SqlError(102, 15, "Incorrect syntax near 'SET'.");
            int q = a;
            var parts = NameParts(ref q);
            string col = BareName(parts);
            if (sb.Length > 0) sb.Append(", ");
            var tc = cols?.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
            sb.Append(Lexer.QuoteName(col)).Append(" = ").Append(Value(eq + 1, b, tc));
        }
        return sb.ToString();
    }

    List<(string name, string alias)> FromTables(int s, int e)
    {
        var list = new List<(string, string)>();
        int d = 0;
        for (int i = s; i < e; i++)
        {
            if (IsOp(i, "(")) { d++; continue; }
            if (IsOp(i, ")")) { d--; continue; }
            if (d != 0) continue;
            if (IsKw(i, "FROM") || IsKw(i, "JOIN") || IsOp(i, ","))
            {
                int k = i + 1;
                if (k < e && T[k].IsName)
                {
                    var parts = NameParts(ref k);
                    string alias = null;
                    if (IsKw(k, "AS")) k++;
                    if (k < e && (T[k].K == TK.QIdent || T[k].K == TK.Ident && !IsKeyword(T[k]))) alias = T[k].T;
                    list.Add((BareName(parts), alias));
                }
            }
        }
        return list;
    }

    string Update(int s, int e)
    {
        R.Verb = "UPDATE";
        int i = s + 1;
        // The TOP count is skipped and not applied, so every matching row is updated; SQL Server
        // changes at most that many rows.
        if (IsKw(i, "TOP")) { i++; i = IsOp(i, "(") ? Close(i) + 1 : i + 1; }
        var (tsql, bare, ni) = TableRef(i);
        i = ni;
        if (!IsKw(i, "SET")) throw new SqlError(102, 15, "Incorrect syntax near '" + T[i].T + "'.");
        int setS = i + 1;
        int fromI = FindTop(setS, e, k => IsKw(k, "FROM"));
        int whereI = FindTop(setS, e, k => IsKw(k, "WHERE"));
        int setE = fromI >= 0 ? fromI : whereI >= 0 ? whereI : e;
        string where = whereI >= 0 ? Range(whereI + 1, e) : null;
        if (fromI < 0)
        {
            R.Target = bare;
            var cols = ctx?.Columns(bare);
            return "UPDATE " + tsql + " SET " + SetList(setS, setE, cols) + (where != null ? " WHERE " + where : "");
        }
        int fromE = whereI >= 0 ? whereI : e;
        var tables = FromTables(fromI, fromE);
        var hit = tables.FirstOrDefault(x => x.alias != null && x.alias.Equals(bare, StringComparison.OrdinalIgnoreCase));
        if (hit.name == null) hit = tables.FirstOrDefault(x => x.alias == null && x.name.Equals(bare, StringComparison.OrdinalIgnoreCase));
        string fromSql = Range(fromI, fromE);
        if (hit.name == null)
        {
            R.Target = bare;
            return "UPDATE " + tsql + " SET " + SetList(setS, setE, ctx?.Columns(bare)) + " " + fromSql + (where != null ? " WHERE " + where : "");
        }
        R.Target = hit.name;
        var tcols = ctx?.Columns(hit.name);
        string refName = Lexer.QuoteName(hit.alias ?? hit.name);
        string cond = refName + ".rowid = __u.rowid" + (where != null ? " AND (" + where + ")" : "");
        var sb = new StringBuilder("UPDATE ").Append(Lexer.QuoteName(hit.name)).Append(" AS __u SET ");
        bool first = true;
        foreach (var (a, b) in SplitTop(setS, setE))
        {
            int eq = FindTop(a, b, k => IsOp(k, "="));
            int q = a;
            string col = BareName(NameParts(ref q));
            var tc = tcols?.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
            if (!first) sb.Append(", ");
            first = false;
            sb.Append(Lexer.QuoteName(col)).Append(" = (SELECT ").Append(Value(eq + 1, b, tc)).Append(' ').Append(fromSql).Append(" WHERE ").Append(cond).Append(" LIMIT 1)");
        }
        sb.Append(" WHERE __u.rowid IN (SELECT ").Append(refName).Append(".rowid ").Append(fromSql).Append(where != null ? " WHERE " + where : "").Append(')');
        return sb.ToString();
    }

    string Delete(int s, int e)
    {
        R.Verb = "DELETE";
        int i = s + 1;
        // As in Update, the TOP count is skipped, so every matching row is deleted, where SQL
        // Server removes at most that many.
        if (IsKw(i, "TOP")) { i++; i = IsOp(i, "(") ? Close(i) + 1 : i + 1; }
        if (IsKw(i, "FROM")) i++;
        var (tsql, bare, ni) = TableRef(i);
        i = ni;
        // optional alias of the target in DELETE FROM t alias WHERE (not T-SQL, but harmless)
        int fromI = FindTop(i, e, k => IsKw(k, "FROM"));
        int whereI = FindTop(i, e, k => IsKw(k, "WHERE"));
        string where = whereI >= 0 ? Range(whereI + 1, e) : null;
        if (fromI < 0)
        {
            R.Target = bare;
            return "DELETE FROM " + tsql + (where != null ? " WHERE " + where : "");
        }
        int fromE = whereI >= 0 ? whereI : e;
        var tables = FromTables(fromI, fromE);
        var hit = tables.FirstOrDefault(x => x.alias != null && x.alias.Equals(bare, StringComparison.OrdinalIgnoreCase));
        if (hit.name == null) hit = tables.FirstOrDefault(x => x.name.Equals(bare, StringComparison.OrdinalIgnoreCase));
        string realName = hit.name ?? bare;
        string refName = Lexer.QuoteName(hit.alias ?? hit.name ?? bare);
        R.Target = realName;
        string fromSql = Range(fromI, fromE);
        if (hit.name == null) fromSql += ", " + Lexer.QuoteName(bare);
        return "DELETE FROM " + Lexer.QuoteName(realName) + " WHERE rowid IN (SELECT " + refName + ".rowid " + fromSql + (where != null ? " WHERE " + where : "") + ")";
    }
}
