// Stand-in for SQL Server (part of stubs/SqlServer): splits a T-SQL batch into statements (T-SQL needs no ';'
// between them) and builds the control-flow tree (BEGIN/END, IF/ELSE, WHILE, TRY/CATCH).
namespace SqlServerStandIn;

sealed class Stmt
{
    public string Kind;          // first word upper-cased, or BLOCK / IF / WHILE / TRY
    public int S, E;             // token range of the statement
    public int CondS, CondE;     // IF / WHILE condition
    public Stmt Then, Else;
    public List<Stmt> Body;
}

sealed class Parser
{
    static readonly HashSet<string> StmtWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","ELSE","BEGIN","END","WHILE","RETURN","EXEC","EXECUTE",
        "PRINT","RAISERROR","THROW","CREATE","DROP","ALTER","TRUNCATE","USE","COMMIT","ROLLBACK","SAVE","BACKUP","RESTORE",
        "DBCC","KILL","GRANT","DENY","REVOKE","CHECKPOINT","WAITFOR","GOTO","BREAK","CONTINUE","MERGE","RECONFIGURE","WITH"
    };

    readonly List<Tok> T;
    public Parser(List<Tok> t) { T = t; }

    bool Kw(int i, string w) => i < T.Count && T[i].K == TK.Ident && T[i].Is(w);
    bool Op(int i, string o) => i < T.Count && T[i].K == TK.Op && T[i].T == o;

    bool IsStmtStart(int i)
    {
        var t = T[i];
        if (t.K != TK.Ident || !StmtWords.Contains(t.T)) return false;
        if (i > 0 && (Op(i - 1, ".") || Kw(i - 1, "ON") && (t.Is("DELETE") || t.Is("UPDATE")) && (Kw(i + 1, "CASCADE") || Kw(i + 1, "NO") || Kw(i + 1, "SET") || Kw(i + 1, "RESTRICT")) || Kw(i - 1, "AS") && !t.Is("BEGIN") && !t.Is("SET") && !t.Is("SELECT") && !t.Is("IF") && !t.Is("DECLARE") && !t.Is("INSERT") && !t.Is("UPDATE") && !t.Is("DELETE") && !t.Is("EXEC") || Kw(i - 1, "FOR") && !t.Is("SELECT"))) return false;
        if (t.Is("WITH")) return false;   // only at a statement's own start
        return true;
    }

    public List<Stmt> ParseAll()
    {
        var list = new List<Stmt>();
        int i = 0;
        while (true)
        {
            while (Op(i, ";")) i++;
            if (T[i].K == TK.End) break;
            list.Add(Parse(ref i, list.Count == 0));
        }
        return list;
    }

    Stmt Parse(ref int i, bool firstInBatch = false)
    {
        while (Op(i, ";")) i++;
        var t = T[i];
        int s = i;
        string w = t.K == TK.Ident ? t.Upper : "";
        switch (w)
        {
            case "BEGIN":
                if (Kw(i + 1, "TRAN") || Kw(i + 1, "TRANSACTION") || Kw(i + 1, "DISTRIBUTED"))
                {
                    i += Kw(i + 1, "DISTRIBUTED") ? 3 : 2;
                    if (i < T.Count && (T[i].K == TK.Ident && !IsStmtStart(i) || T[i].K == TK.Var)) i++;
                    return new Stmt { Kind = "BEGINTRAN", S = s, E = i };
                }
                if (Kw(i + 1, "TRY"))
                {
                    i += 2;
                    var tryBody = Block(ref i, "TRY");
                    var st = new Stmt { Kind = "TRY", S = s, Body = tryBody };
                    while (Op(i, ";")) i++;
                    // A TRY block with no BEGIN CATCH after it is accepted here and leaves Then
                    // null, whereas SQL Server rejects it as incorrect syntax.
                    if (Kw(i, "BEGIN") && Kw(i + 1, "CATCH")) { i += 2; st.Then = new Stmt { Kind = "BLOCK", Body = Block(ref i, "CATCH") }; }
                    st.E = i;
                    return st;
                }
                {
                    i++;
                    var body = Block(ref i, null);
                    return new Stmt { Kind = "BLOCK", S = s, E = i, Body = body };
                }
            case "IF":
            case "WHILE":
                {
                    int cs = i + 1;
                    int ce = FindEnd(cs, false);
                    i = ce;
                    var st = new Stmt { Kind = w, S = s, CondS = cs, CondE = ce };
                    st.Then = Parse(ref i);
                    if (w == "IF")
                    {
                        int j = i;
                        while (Op(j, ";")) j++;
                        if (Kw(j, "ELSE")) { i = j + 1; st.Else = Parse(ref i); }
                    }
                    st.E = i;
                    return st;
                }
            case "COMMIT":
            case "ROLLBACK":
            case "SAVE":
                i++;
                if (Kw(i, "TRAN") || Kw(i, "TRANSACTION") || Kw(i, "WORK")) i++;
                if (i < T.Count && (T[i].K == TK.Ident && !IsStmtStart(i) || T[i].K == TK.Var)) i++;
                return new Stmt { Kind = w, S = s, E = i };
            case "BREAK":
            case "CONTINUE":
                i++;
                return new Stmt { Kind = w, S = s, E = i };
            case "RETURN":
                i++;
                if (T[i].K == TK.End || Op(i, ";") || IsStmtStart(i) || Kw(i, "END")) return new Stmt { Kind = w, S = s, E = i };
                i = FindEnd(i, false);
                return new Stmt { Kind = w, S = s, E = i };
            case "CREATE":
            case "ALTER":
                {
                    int k = i + 1;
                    if (Kw(k, "OR") && Kw(k + 1, "ALTER")) k += 2;
                    if (Kw(k, "PROC") || Kw(k, "PROCEDURE") || Kw(k, "TRIGGER") || Kw(k, "VIEW") || Kw(k, "FUNCTION"))
                    {
                        while (T[i].K != TK.End) i++;
                        return new Stmt { Kind = w, S = s, E = i };
                    }
                    if (w == "CREATE" && Kw(k, "TABLE"))
                    {
                        while (T[i].K != TK.End && !Op(i, "(")) i++;
                        i = Close(i) + 1;
                        while (Kw(i, "ON") || Kw(i, "TEXTIMAGE_ON")) { i++; if (T[i].K != TK.End) i++; if (Op(i, "(")) i = Close(i) + 1; }
                        return new Stmt { Kind = w, S = s, E = i };
                    }
                    i = FindEnd(i + 1, true, allowSet: w == "ALTER");
                    return new Stmt { Kind = w, S = s, E = i };
                }
            case "GRANT":
            case "DENY":
            case "REVOKE":
                while (T[i].K != TK.End && !Op(i, ";") && !Kw(i, "TO") && !Kw(i, "FROM")) i++;
                if (T[i].K != TK.End && !Op(i, ";")) { i++; while (T[i].K == TK.QIdent || T[i].K == TK.Ident && !IsStmtStart(i) || Op(i, ",")) i++; }
                return new Stmt { Kind = w, S = s, E = i };
            case "SELECT":
            case "INSERT":
            case "UPDATE":
            case "DELETE":
            case "WITH":
            case "MERGE":
                i = DmlEnd(i);
                return new Stmt { Kind = w, S = s, E = i };
            case "ELSE":
            case "END":
                throw new SqlError(156, 15, "Incorrect syntax near the keyword '" + t.T + "'.");
            case "":
                if (T[i].K == TK.Op && T[i].T == "(")
                {
                    // ( SELECT ... ) UNION ...
                    i = DmlEnd(i);
                    return new Stmt { Kind = "SELECT", S = s, E = i };
                }
                throw new SqlError(102, 15, "Incorrect syntax near '" + t.T + "'.");
            default:
                if (StmtWords.Contains(w))
                {
                    i = FindEnd(i + 1, true);
                    return new Stmt { Kind = w, S = s, E = i };
                }
                if (Op(i + 1, ":")) { i += 2; return new Stmt { Kind = "LABEL", S = s, E = i }; }
                if (firstInBatch)
                {
                    // a procedure name as the first statement of a batch: EXEC implied
                    i = FindEnd(i + 1, true);
                    return new Stmt { Kind = "EXECIMPLIED", S = s, E = i };
                }
                throw new SqlError(102, 15, "Incorrect syntax near '" + t.T + "'.");
        }
    }

    List<Stmt> Block(ref int i, string endWord)
    {
        var list = new List<Stmt>();
        while (true)
        {
            while (Op(i, ";")) i++;
            if (T[i].K == TK.End) throw new SqlError(102, 15, "Incorrect syntax: missing END.");
            if (Kw(i, "END"))
            {
                i++;
                // The word after END (TRY or CATCH) is skipped only if it is present, so a TRY or
                // CATCH block closed by a plain END is accepted here. SQL Server requires END TRY
                // and END CATCH.
                if (endWord != null && Kw(i, endWord)) i++;
                return list;
            }
            list.Add(Parse(ref i));
        }
    }

    int Close(int open)
    {
        int d = 0;
        for (int i = open; i < T.Count; i++)
        {
            if (Op(i, "(")) d++;
            else if (Op(i, ")")) { d--; if (d == 0) return i; }
            else if (T[i].K == TK.End) return i - 1;
        }
        return T.Count - 2;
    }

    // End of a non-DML statement or of an IF/WHILE condition: the next statement word at depth 0.
    int FindEnd(int i, bool stopAtSemicolon, bool allowSet = false)
    {
        int d = 0, cd = 0;
        bool setSeen = false, withSeen = false;
        for (; i < T.Count; i++)
        {
            var t = T[i];
            if (t.K == TK.End) return i;
            if (Op(i, "(")) { d++; continue; }
            if (Op(i, ")")) { d--; continue; }
            if (d > 0) continue;
            if (Op(i, ";")) return i;
            if (Kw(i, "CASE")) { cd++; continue; }
            if (Kw(i, "END") && cd > 0) { cd--; continue; }
            if (cd > 0) continue;
            if (Kw(i, "WITH")) withSeen = true;
            if (allowSet && !setSeen && Kw(i, "SET")) { setSeen = true; continue; }
            if (withSeen && Kw(i, "ROLLBACK")) continue;
            if (IsStmtStart(i)) return i;
        }
        return i;
    }

    int DmlEnd(int i)
    {
        string w = T[i].K == TK.Ident ? T[i].Upper : "";
        int d = 0, cd = 0;
        bool selectOk = w == "INSERT" || w == "WITH", setOk = w == "UPDATE", dmlOk = w == "WITH";
        bool valuesSeen = false;
        int start = i;
        for (i = i + 1; i < T.Count; i++)
        {
            var t = T[i];
            if (t.K == TK.End) return i;
            if (Op(i, "(")) { d++; continue; }
            if (Op(i, ")")) { d--; continue; }
            if (d > 0) continue;
            if (Op(i, ";")) return i;
            if (Kw(i, "CASE")) { cd++; continue; }
            if (Kw(i, "END") && cd > 0) { cd--; continue; }
            if (cd > 0) continue;
            if (Kw(i, "VALUES")) { valuesSeen = true; selectOk = false; continue; }
            if (Kw(i, "SELECT"))
            {
                if (Kw(i - 1, "UNION") || Kw(i - 1, "ALL") || Kw(i - 1, "EXCEPT") || Kw(i - 1, "INTERSECT") || Op(i - 1, ")") && w == "INSERT" && !valuesSeen) continue;
                if (selectOk) { selectOk = false; dmlOk = false; continue; }
                return i;
            }
            if (setOk && Kw(i, "SET")) { setOk = false; continue; }
            if (dmlOk && (Kw(i, "INSERT") || Kw(i, "UPDATE") || Kw(i, "DELETE")))
            {
                dmlOk = false; selectOk = Kw(i, "INSERT"); setOk = Kw(i, "UPDATE");
                continue;
            }
            if (w == "INSERT" && (Kw(i, "EXEC") || Kw(i, "EXECUTE")) && !valuesSeen && selectOk) return i;
            if (IsStmtStart(i)) return i;
        }
        return i;
    }
}
