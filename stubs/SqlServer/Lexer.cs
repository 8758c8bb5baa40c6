// Stand-in for SQL Server (part of stubs/SqlServer): splits T-SQL text into tokens.
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Splits T-SQL text into tokens, each with its start offset and whether whitespace or a comment
/// came before it, and ends the list with an End token. String literals and quoted names carry
/// their unescaped value.
/// </summary>
enum TK { Ident, QIdent, Str, NStr, Num, Hex, Var, Op, End }

sealed class Tok
{
    public TK K;
    public string T;          // text as written (for Ident/Op), value (for Str/NStr/QIdent), text for Num/Var
    public int Pos;
    public bool SpaceBefore;
    public Tok(TK k, string t, int pos, bool sp) { K = k; T = t; Pos = pos; SpaceBefore = sp; }
    public bool Is(string word) => (K == TK.Ident || K == TK.Op) && string.Equals(T, word, StringComparison.OrdinalIgnoreCase);
    public bool IsName => K == TK.Ident || K == TK.QIdent;
    public string Upper => T.ToUpperInvariant();
    public override string ToString() => T;
}

static class Lexer
{
    public static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        int i = 0, n = s.Length;
        bool sp = false;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; sp = true; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; sp = true; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int depth = 1; i += 2;
                // An unclosed block comment silently runs to the end of the text here, where SQL
                // Server raises a missing end comment mark error.
                while (i < n && depth > 0)
                {
                    if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                    else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; }
                    else i++;
                }
                sp = true; continue;
            }
            int start = i;
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'')
            {
                list.Add(new Tok(TK.NStr, ReadQuoted(s, ref i, 1, '\''), start, sp));
            }
            else if (c == '\'')
            {
                list.Add(new Tok(TK.Str, ReadQuoted(s, ref i, 0, '\''), start, sp));
            }
            else if (c == '[')
            {
                list.Add(new Tok(TK.QIdent, ReadQuoted(s, ref i, 0, ']'), start, sp));
            }
            else if (c == '"')
            {
                list.Add(new Tok(TK.QIdent, ReadQuoted(s, ref i, 0, '"'), start, sp));
            }
            else if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2;
                while (i < n && Uri.IsHexDigit(s[i])) i++;
                list.Add(new Tok(TK.Hex, s.Substring(start + 2, i - start - 2), start, sp));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
                {
                    i += 2;
                    while (i < n && char.IsDigit(s[i])) i++;
                }
                list.Add(new Tok(TK.Num, s.Substring(start, i - start), start, sp));
            }
            else if (c == '@')
            {
                i++;
                if (i < n && s[i] == '@') i++;
                while (i < n && IsIdentChar(s[i])) i++;
                list.Add(new Tok(TK.Var, s.Substring(start, i - start), start, sp));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < n && IsIdentChar(s[i])) i++;
                list.Add(new Tok(TK.Ident, s.Substring(start, i - start), start, sp));
            }
            else
            {
                string op = c.ToString();
                if (i + 1 < n)
                {
                    string two = s.Substring(i, 2);
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||")
                        op = two;
                }
                i += op.Length;
                list.Add(new Tok(TK.Op, op, start, sp));
            }
            sp = false;
        }
        list.Add(new Tok(TK.End, "", n, true));
        return list;
    }

    static bool IsIdentChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';

    static string ReadQuoted(string s, ref int i, int skip, char close)
    {
        i += skip + 1;
        var sb = new StringBuilder();
        // An unclosed quote yields the text read so far here, where SQL Server reports an unclosed
        // quotation mark.
        while (i < s.Length)
        {
            if (s[i] == close)
            {
                if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                i++;
                return sb.ToString();
            }
            sb.Append(s[i++]);
        }
        return sb.ToString();
    }

    public static string Quote(string v) => "'" + v.Replace("'", "''") + "'";
    public static string QuoteName(string v) => "\"" + v.Replace("\"", "\"\"") + "\"";
}
