// Stand-in for SQL Server (part of stubs/SqlServer): T-SQL functions that SQLite lacks, registered on each
// connection (dates, CAST/CONVERT helpers, '+' on strings or numbers, LEN, CHARINDEX, OBJECT_ID, DB_NAME, ...).
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>
/// Gives each SQLite connection a set of T-SQL built-ins: conversion and arithmetic helpers under
/// double-underscore names, date, string and math functions, and three statistical aggregates. When
/// a session is given, it also adds functions that read that session's login, database and last
/// caught error. NULL arrives as DBNull, N turns it into null for the C# helpers, and Out turns
/// null back before a result returns to SQLite.
/// </summary>
static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    [ThreadStatic] public static Dictionary<string, (long id, string type)> ObjectIds;

    static object N(object v) => v is DBNull ? null : v;
    static object Out(object v) => v ?? DBNull.Value;

    static bool IsNum(object v) => v is long || v is double;

    public static object Add(object a, object b)
    {
        a = N(a); b = N(b);
        if (a == null || b == null) return null;
        if (a is string sa && b is string sb) return sa + sb;
        if (a is string da && IsNum(b) && Conv.StoredDate.IsMatch(da)) return Conv.FormatDateTime(Conv.ParseDate(da).Value.AddDays(Conv.ToDouble(b)));
        if (b is string db && IsNum(a) && Conv.StoredDate.IsMatch(db)) return Conv.FormatDateTime(Conv.ParseDate(db).Value.AddDays(Conv.ToDouble(a)));
        if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
        if (a is long la && b is long lb) return la + lb;
        if (a is long && b is string s2 && long.TryParse(s2.Trim(), NumberStyles.Integer, Inv, out long l2)) return (long)a + l2;
        if (b is long && a is string s1 && long.TryParse(s1.Trim(), NumberStyles.Integer, Inv, out long l1)) return l1 + (long)b;
        return Conv.ToDouble(a) + Conv.ToDouble(b);
    }

    static DateTime? D(object v) => Conv.ToDateTime(N(v));

    static string Part(object p)
    {
        string s = (Conv.ToText(N(p)) ?? "").Trim().ToLowerInvariant();
        return s switch
        {
            "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
            "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
            "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
            "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", _ => s
        };
    }

    static object DateDiff(object p, object a, object b)
    {
        var x = D(a); var y = D(b);
        if (x == null || y == null) return null;
        DateTime d1 = x.Value, d2 = y.Value;
        switch (Part(p))
        {
            case "year": return (long)(d2.Year - d1.Year);
            case "quarter": return (long)((d2.Year * 4 + (d2.Month - 1) / 3) - (d1.Year * 4 + (d1.Month - 1) / 3));
            case "month": return (long)((d2.Year * 12 + d2.Month) - (d1.Year * 12 + d1.Month));
            case "week": return (long)((d2.Date.AddDays(-(int)d2.DayOfWeek) - d1.Date.AddDays(-(int)d1.DayOfWeek)).TotalDays / 7);
            case "hour": return (long)Math.Floor((Trunc(d2, TimeSpan.TicksPerHour) - Trunc(d1, TimeSpan.TicksPerHour)).TotalHours);
            case "minute": return (long)Math.Floor((Trunc(d2, TimeSpan.TicksPerMinute) - Trunc(d1, TimeSpan.TicksPerMinute)).TotalMinutes);
            case "second": return (long)Math.Floor((Trunc(d2, TimeSpan.TicksPerSecond) - Trunc(d1, TimeSpan.TicksPerSecond)).TotalSeconds);
            case "millisecond": return (long)(d2 - d1).TotalMilliseconds;
            // Any part not matched above, including dayofyear and weekday, counts days here,
            // whereas SQL Server rejects a datepart it does not know.
            default: return (long)(d2.Date - d1.Date).TotalDays;
        }
    }

    static DateTime Trunc(DateTime d, long unit) => new DateTime(d.Ticks / unit * unit);

    static object DateAdd(object p, object n, object v)
    {
        var x = D(v);
        if (x == null || N(n) == null) return null;
        double k = Conv.ToDouble(N(n));
        DateTime d = x.Value;
        d = Part(p) switch
        {
            "year" => d.AddYears((int)k), "quarter" => d.AddMonths(3 * (int)k), "month" => d.AddMonths((int)k),
            "week" => d.AddDays(7 * (int)k), "hour" => d.AddHours((int)k), "minute" => d.AddMinutes((int)k),
            "second" => d.AddSeconds((int)k), "millisecond" => d.AddMilliseconds((int)k), _ => d.AddDays((int)k)
        };
        return Conv.FormatDateTime(d);
    }

    static object DatePart(object p, object v)
    {
        var x = D(v);
        if (x == null) return null;
        var d = x.Value;
        // Week and weekday always count from Sunday, as SQL Server does under its default
        // DATEFIRST of 7; SET DATEFIRST has no effect here. An unknown part gives 0 instead of the
        // error SQL Server raises.
        return Part(p) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear,
            "day" => d.Day, "week" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
            "weekday" => (int)d.DayOfWeek + 1, "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond,
            _ => (object)0L
        } is int i ? (long)i : 0L;
    }

    // CONVERT(varchar, date, style)
    static string FormatStyle(DateTime d, long style)
    {
        switch (style)
        {
            case 1: return d.ToString("MM/dd/yy", Inv);
            case 101: return d.ToString("MM/dd/yyyy", Inv);
            case 2: return d.ToString("yy.MM.dd", Inv);
            case 102: return d.ToString("yyyy.MM.dd", Inv);
            case 3: return d.ToString("dd/MM/yy", Inv);
            case 103: return d.ToString("dd/MM/yyyy", Inv);
            case 104: return d.ToString("dd.MM.yyyy", Inv);
            case 105: return d.ToString("dd-MM-yyyy", Inv);
            case 108: case 8: case 24: return d.ToString("HH:mm:ss", Inv);
            case 111: return d.ToString("yyyy/MM/dd", Inv);
            case 112: return d.ToString("yyyyMMdd", Inv);
            case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            case 21: case 25: case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
            case 23: return d.ToString("yyyy-MM-dd", Inv);
            case 126: case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
            default: return d.ToString("MMM d yyyy h:mmtt", Inv).Replace(" 1:", "  1:");
        }
    }

    static object ToText(object v, object style, object size)
    {
        v = N(v);
        if (v == null) return null;
        long st = Conv.ToLong(N(style) ?? 0L);
        string s;
        if (v is string str && Conv.StoredDate.IsMatch(str)) s = FormatStyle(Conv.ParseDate(str).Value, st == 0 ? 0 : st);
        else if (v is double d) s = d == Math.Floor(d) && Math.Abs(d) < 1e15 ? ((long)d).ToString(Inv) : d.ToString("0.#############", Inv);
        else s = Conv.ToText(v);
        if (v is string plain && !Conv.StoredDate.IsMatch(plain)) s = plain;
        long n = Conv.ToLong(N(size) ?? 0L);
        if (n > 0 && s.Length > n) s = s.Substring(0, (int)n);
        return s;
    }

    static object ToDt(object v, object style, bool dateOnly)
    {
        v = N(v);
        if (v == null) return null;
        DateTime? d;
        long st = Conv.ToLong(N(style) ?? 0L);
        if (v is string s && (st == 103 || st == 104 || st == 105 || st == 3 || st == 4 || st == 5))
            d = DateTime.TryParseExact(s.Trim(), new[] { "d/M/yyyy", "d.M.yyyy", "d-M-yyyy", "d/M/yy", "d.M.yy", "d-M-yy", "d/M/yyyy H:mm:ss" }, Inv, DateTimeStyles.None, out var r) ? r : Conv.ParseDate(s);
        else d = Conv.ToDateTime(v);
        if (d == null) throw new SqlError(241, 16, "Conversion failed when converting date and/or time from character string.");
        return Conv.FormatDateTime(dateOnly ? d.Value.Date : d.Value);
    }

    public static string Format(string msg, List<object> args)
    {
        var sb = new StringBuilder();
        int a = 0;
        for (int i = 0; i < msg.Length; i++)
        {
            if (msg[i] == '%' && i + 1 < msg.Length)
            {
                int j = i + 1;
                while (j < msg.Length && "-+ #0123456789.lhI6".IndexOf(msg[j]) >= 0) j++;
                // Flags, width and precision after % are skipped over and not applied, so %5d
                // gives the bare value, whereas SQL Server's message formatting pads it to the
                // width.
                if (j < msg.Length && "sdiuoxX".IndexOf(msg[j]) >= 0)
                {
                    sb.Append(a < args.Count ? Conv.ToText(args[a++]) ?? "(null)" : "");
                    i = j; continue;
                }
                if (msg[j] == '%') { sb.Append('%'); i = j; continue; }
            }
            sb.Append(msg[i]);
        }
        return sb.ToString();
    }

    public static void Register(SqliteConnection c, Session ses)
    {
        c.CreateFunction("__add", (object a, object b) => Out(Add(a, b)), true);
        c.CreateFunction("__toint", (object a) =>
        {
            a = N(a);
            if (a == null) return DBNull.Value;
            if (a is string s && !long.TryParse(s.Trim(), out _) && !double.TryParse(s.Trim(), NumberStyles.Float, Inv, out _))
                throw new SqlError(245, 16, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
            return (object)(a is double d ? (long)Math.Truncate(d) : Conv.ToLong(a));
        }, true);
        c.CreateFunction("__tobit", (object a) => N(a) == null ? DBNull.Value : (object)(Conv.ToBool(a) ? 1L : 0L), true);
        c.CreateFunction("__todt", (object a, object st) => Out(ToDt(a, st, false)), true);
        c.CreateFunction("__todate", (object a, object st) => Out(ToDt(a, st, true)), true);
        c.CreateFunction("__totext", (object a, object st, object n) => Out(ToText(a, st, n)), true);
        c.CreateFunction("getdate", () => Conv.FormatDateTime(DateTime.Now), false);
        c.CreateFunction("getutcdate", () => Conv.FormatDateTime(DateTime.UtcNow), false);
        c.CreateFunction("year", (object a) => D(a) is DateTime d ? (object)(long)d.Year : DBNull.Value, true);
        c.CreateFunction("month", (object a) => D(a) is DateTime d ? (object)(long)d.Month : DBNull.Value, true);
        c.CreateFunction("day", (object a) => D(a) is DateTime d ? (object)(long)d.Day : DBNull.Value, true);
        c.CreateFunction("datediff", (object p, object a, object b) => Out(DateDiff(p, a, b)), true);
        c.CreateFunction("dateadd", (object p, object n, object a) => Out(DateAdd(p, n, a)), true);
        c.CreateFunction("datepart", (object p, object a) => Out(DatePart(p, a)), true);
        c.CreateFunction<object, object, object>("datename", (object p, object a) =>
        {
            var d = D(a);
            if (d == null) return DBNull.Value;
            return Part(p) == "month" ? d.Value.ToString("MMMM", Inv) : Part(p) == "weekday" ? d.Value.DayOfWeek.ToString() : Conv.ToText(DatePart(p, a));
        }, true);
        c.CreateFunction("len", (object a) => N(a) == null ? DBNull.Value : (object)(long)Conv.ToText(N(a)).TrimEnd(' ').Length, true);
        // The search is always case-insensitive, whatever the collation, where SQL Server follows
        // the collation of the inputs.
        c.CreateFunction("charindex", (object f, object s) => N(f) == null || N(s) == null ? DBNull.Value : (object)(long)(Conv.ToText(N(s)).IndexOf(Conv.ToText(N(f)), StringComparison.OrdinalIgnoreCase) + 1), true);
        c.CreateFunction("charindex", (object f, object s, object st) =>
        {
            if (N(f) == null || N(s) == null) return DBNull.Value;
            string str = Conv.ToText(N(s));
            int start = Math.Max(0, (int)Conv.ToLong(N(st) ?? 1L) - 1);
            return start > str.Length ? 0L : (object)(long)(str.IndexOf(Conv.ToText(N(f)), start, StringComparison.OrdinalIgnoreCase) + 1);
        }, true);
        c.CreateFunction<object, object, object>("right", (object s, object n) =>
        {
            if (N(s) == null || N(n) == null) return DBNull.Value;
            string str = Conv.ToText(N(s)); int k = (int)Conv.ToLong(N(n));
            return k >= str.Length ? str : str.Substring(str.Length - Math.Max(0, k));
        }, true);
        c.CreateFunction("space", (object n) => new string(' ', (int)Math.Max(0, Conv.ToLong(N(n) ?? 0L))), true);
        c.CreateFunction("replicate", (object s, object n) => N(s) == null ? DBNull.Value : (object)string.Concat(Enumerable.Repeat(Conv.ToText(N(s)), (int)Math.Max(0, Conv.ToLong(N(n) ?? 0L)))), true);
        c.CreateFunction("isnumeric", (object a) => N(a) is long || N(a) is double || N(a) is string s && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out _) ? 1L : 0L, true);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        c.CreateFunction("floor", (object a) => N(a) == null ? DBNull.Value : N(a) is long ? a : (object)Math.Floor(Conv.ToDouble(a)), true);
        c.CreateFunction("ceiling", (object a) => N(a) == null ? DBNull.Value : N(a) is long ? a : (object)Math.Ceiling(Conv.ToDouble(a)), true);
        c.CreateFunction("power", (object a, object b) => N(a) == null || N(b) == null ? DBNull.Value : (object)Math.Pow(Conv.ToDouble(a), Conv.ToDouble(b)), true);
        c.CreateFunction("sqrt", (object a) => N(a) == null ? DBNull.Value : (object)Math.Sqrt(Conv.ToDouble(a)), true);
        c.CreateFunction("square", (object a) => N(a) == null ? DBNull.Value : (object)(Conv.ToDouble(a) * Conv.ToDouble(a)), true);
        c.CreateFunction("log", (object a) => N(a) == null ? DBNull.Value : (object)Math.Log(Conv.ToDouble(a)), true);
        c.CreateFunction("log10", (object a) => N(a) == null ? DBNull.Value : (object)Math.Log10(Conv.ToDouble(a)), true);
        c.CreateFunction("exp", (object a) => N(a) == null ? DBNull.Value : (object)Math.Exp(Conv.ToDouble(a)), true);
        // Only the one-argument form is registered, so STR with a length or decimals argument
        // finds no matching function here.
        c.CreateFunction("str", (object a) => N(a) == null ? DBNull.Value : (object)Math.Round(Conv.ToDouble(a)).ToString(Inv).PadLeft(10), true);
        c.CreateFunction("ltrim", (object a) => N(a) == null ? DBNull.Value : (object)Conv.ToText(N(a)).TrimStart(' '), true);
        c.CreateFunction("rtrim", (object a) => N(a) == null ? DBNull.Value : (object)Conv.ToText(N(a)).TrimEnd(' '), true);
        c.CreateAggregate("stdev", new List<double>(), (List<double> acc, object v) => { if (N(v) != null) acc.Add(Conv.ToDouble(v)); return acc; }, acc => StdDev(acc, true), false);
        c.CreateAggregate("stdevp", new List<double>(), (List<double> acc, object v) => { if (N(v) != null) acc.Add(Conv.ToDouble(v)); return acc; }, acc => StdDev(acc, false), false);
        c.CreateAggregate("var", new List<double>(), (List<double> acc, object v) => { if (N(v) != null) acc.Add(Conv.ToDouble(v)); return acc; }, acc => StdDev(acc, true) is double d ? (object)(d * d) : DBNull.Value, false);
        if (ses == null) return;
        c.CreateFunction("object_id", (object n) => ObjectId(ses, N(n)), false);
        // The object type argument is ignored, so a name of any kind yields its id, while SQL
        // Server returns NULL when the object is not of that type.
        c.CreateFunction("object_id", (object n, object t) => ObjectId(ses, N(n)), false);
        c.CreateFunction("db_name", () => ses.Database, false);
        c.CreateFunction("db_name", (object id) => { var l = Server.DatabaseNames(); int k = (int)Conv.ToLong(N(id) ?? 0L) - 1; return k >= 0 && k < l.Count ? (object)l[k] : DBNull.Value; }, false);
        c.CreateFunction("db_id", () => (long)(Server.DatabaseNames().FindIndex(x => x.Equals(ses.Database, StringComparison.OrdinalIgnoreCase)) + 1), false);
        c.CreateFunction("db_id", (object n) => { int k = Server.DatabaseNames().FindIndex(x => x.Equals(Conv.ToText(N(n)), StringComparison.OrdinalIgnoreCase)); return k < 0 ? DBNull.Value : (object)(long)(k + 1); }, false);
        c.CreateFunction("error_message", () => (object)ses.lastCaught?.Message ?? DBNull.Value, false);
        c.CreateFunction("error_number", () => ses.lastCaught == null ? DBNull.Value : (object)(long)ses.lastCaught.Number, false);
        c.CreateFunction("error_severity", () => ses.lastCaught == null ? DBNull.Value : (object)(long)ses.lastCaught.Severity, false);
        c.CreateFunction("error_state", () => ses.lastCaught == null ? DBNull.Value : (object)(long)ses.lastCaught.State, false);
        // Always 'dbo', whatever the login.
        c.CreateFunction("user_name", () => "dbo", false);
        c.CreateFunction("suser_sname", () => ses.Login, false);
        c.CreateFunction("system_user", () => ses.Login, false);
        c.CreateFunction("host_name", () => ses.Host, false);
        c.CreateFunction("app_name", () => ses.App, false);
        // Fixed values are returned for these properties, and any other property name gives NULL.
        c.CreateFunction("serverproperty", (object p) => Conv.ToText(N(p))?.ToLowerInvariant() switch { "productversion" => "15.0.2000.5", "edition" => "Express Edition", "servername" => "LIS-SQLSTANDIN", "instancename" => "SQLEXPRESS", _ => (object)DBNull.Value }, false);
    }

    static object StdDev(List<double> v, bool sample)
    {
        int n = v.Count;
        if (n == 0 || sample && n < 2) return DBNull.Value;
        double m = v.Average();
        double s = v.Sum(x => (x - m) * (x - m));
        return Math.Sqrt(s / (sample ? n - 1 : n));
    }

    static object ObjectId(Session ses, object n)
    {
        string s = Conv.ToText(n);
        if (s == null) return DBNull.Value;
        var toks = Lexer.Lex(s);
        int i = 0;
        string name = Session.ProcName(toks, ref i);
        if (s.StartsWith("tempdb", StringComparison.OrdinalIgnoreCase)) name = "tempdb.." + name;
        var ids = ObjectIds ?? ses.ObjectIds();
        return ids.TryGetValue(name, out var v) ? v.id : DBNull.Value;
    }
}
