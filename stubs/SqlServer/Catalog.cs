// Stand-in for SQL Server (part of stubs/SqlServer): the catalog views the code and scripts query
// (sys.databases, master..sysdatabases, sysprocesses, sys.objects, sysobjects, sys.tables, sys.columns,
// sys.database_files, INFORMATION_SCHEMA, ...), filled into temp tables right before a statement reads them.
namespace SqlServerStandIn;

static class Catalog
{
    /// <summary>
    /// Ids are a hash of the lower-cased name, so a name keeps its id across calls, and renaming
    /// changes it. SQL Server assigns object_id when the object is created.
    /// </summary>
    public static long Id(string name)
    {
        uint h = 2166136261;
        foreach (char c in name.ToLowerInvariant()) { h ^= c; h *= 16777619; }
        return (h & 0x3FFFFFFF) + 1000;
    }

    static void Make(Session s, string cat, string cols, IEnumerable<object[]> rows)
    {
        string t = "temp." + Lexer.QuoteName("__sys_" + cat);
        s.Exec("DROP TABLE IF EXISTS " + t + "; CREATE TEMP TABLE " + t + " (" + cols + ")");
        int n = cols.Split(',').Length;
        string ins = "INSERT INTO " + t + " VALUES (" + string.Join(", ", Enumerable.Range(1, n).Select(k => "@p" + k)) + ")";
        foreach (var r in rows) s.Run(ins, p => r[int.Parse(p.Substring(2)) - 1], null, out _, out _);
    }

    const string N = "nvarchar(128) COLLATE NOCASE";

    public static void Fill(Session s, string cat, string dbName)
    {
        var dbs = Server.DatabaseNames();
        long DbId(string n) => dbs.FindIndex(x => x.Equals(n, StringComparison.OrdinalIgnoreCase)) + 1;
        string now = Conv.FormatDateTime(DateTime.Now);
        switch (cat)
        {
            case "databases":
                // Every database shows as ONLINE, SIMPLE, level 150, with create_date set to the
                // current time. SQL Server reports each database's own values.
                Make(s, cat, "name " + N + ", database_id int, state tinyint, state_desc " + N + ", user_access_desc " + N + ", recovery_model_desc " + N + ", create_date datetime, compatibility_level tinyint, collation_name " + N,
                    dbs.Select(n => new object[] { n, DbId(n), 0L, "ONLINE", "MULTI_USER", "SIMPLE", now, 150L, "SQL_Latin1_General_CP1_CI_AS" }));
                break;
            case "sysdatabases":
                Make(s, cat, "name " + N + ", dbid smallint, sid varbinary(85), mode smallint, status int, crdate datetime, filename nvarchar(260), cmptlevel tinyint",
                    dbs.Select(n => new object[] { n, DbId(n), null, 0L, 65536L, now, Server.DbPath(n), 150L }));
                break;
            case "sysprocesses":
                Make(s, cat, "spid smallint, kpid smallint, blocked smallint, dbid smallint, uid smallint, status " + N + ", hostname " + N + ", program_name " + N + ", cmd " + N + ", loginame " + N + ", login_time datetime, ecid smallint",
                    Server.Sessions.Values.Select(x => new object[] { (long)x.Spid, 0L, 0L, DbId(x.Database), 1L, x.Spid == s.Spid ? "runnable" : "sleeping", x.Host, x.App, x.Spid == s.Spid ? "SELECT" : "AWAITING COMMAND", x.Login, Conv.FormatDateTime(x.LoginTime), 0L }));
                break;
            case "objects": case "sysobjects": case "tables": case "views": case "procedures": case "triggers":
                {
                    var rows = new List<object[]>();
                    foreach (var r in s.Query("SELECT name, type, tbl_name FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'"))
                        rows.Add(new object[] { r[0], (string)r[1] == "table" ? "U" : "V", null });
                    foreach (var r in s.Query("SELECT name, type, parent FROM __tsql_modules WHERE type IN ('P','TR','FN')"))
                        rows.Add(new object[] { r[0], r[1], r[2] });
                    string want = cat switch { "tables" => "U", "views" => "V", "procedures" => "P", "triggers" => "TR", _ => null };
                    var sel = rows.Where(r => want == null || (string)r[1] == want);
                    string Desc(string ty) => ty switch { "U" => "USER_TABLE", "V" => "VIEW", "P" => "SQL_STORED_PROCEDURE", "TR" => "SQL_TRIGGER", _ => "SQL_SCALAR_FUNCTION" };
                    if (cat == "sysobjects")
                        Make(s, cat, "name " + N + ", id int, xtype " + N + ", type " + N + ", parent_obj int, uid smallint, crdate datetime",
                            sel.Select(r => new object[] { r[0], Id((string)r[0]), r[1], r[1], r[2] == null ? 0L : Id((string)r[2]), 1L, now }));
                    else
                        Make(s, cat, "name " + N + ", object_id int, type " + N + ", type_desc " + N + ", parent_object_id int, parent_id int, schema_id int, is_ms_shipped bit, create_date datetime, modify_date datetime",
                            sel.Select(r => new object[] { r[0], Id((string)r[0]), r[1], Desc((string)r[1]), r[2] == null ? 0L : Id((string)r[2]), r[2] == null ? 0L : Id((string)r[2]), 1L, 0L, now, now }));
                    break;
                }
            case "columns": case "syscolumns": case "is_columns":
                {
                    var rows = new List<object[]>();
                    foreach (var t in s.QueryStrings("SELECT name FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'"))
                    {
                        var cols = s.Columns(t);
                        if (cols == null) continue;
                        int k = 1;
                        foreach (var c in cols) rows.Add(new object[] { Id(t), c.Name, (long)k++, c.NotNull ? 0L : 1L, c.Identity ? 1L : 0L, t, c.Type });
                    }
                    if (cat == "is_columns")
                        Make(s, cat, "TABLE_CATALOG " + N + ", TABLE_SCHEMA " + N + ", TABLE_NAME " + N + ", COLUMN_NAME " + N + ", ORDINAL_POSITION int, IS_NULLABLE " + N + ", DATA_TYPE " + N,
                            rows.Select(r => new object[] { s.Database, "dbo", r[5], r[1], r[2], (long)r[3] == 1 ? "YES" : "NO", ((string)r[6]).Split('(')[0] }));
                    else if (cat == "syscolumns")
                        Make(s, cat, "id int, name " + N + ", colid smallint, isnullable int", rows.Select(r => new object[] { r[0], r[1], r[2], r[3] }));
                    else
                        Make(s, cat, "object_id int, name " + N + ", column_id int, is_nullable bit, is_identity bit", rows.Select(r => r.Take(5).ToArray()));
                    break;
                }
            case "database_files":
                {
                    string db = dbName ?? s.Database;
                    long size = File.Exists(Server.DbPath(db)) ? new FileInfo(Server.DbPath(db)).Length : 0;
                    Make(s, cat, "file_id int, fileid smallint, name " + N + ", physical_name nvarchar(260), filename nvarchar(260), type tinyint, type_desc " + N + ", size int, max_size int, growth int",
                        new[]
                        {
                            new object[] { 1L, 1L, db, Server.DbPath(db), Server.DbPath(db), 0L, "ROWS", size / 8192 + 1, -1L, 128L },
                            new object[] { 2L, 2L, db + "_log", Server.DbPath(db) + "-wal", Server.DbPath(db) + "-wal", 1L, "LOG", 1L, -1L, 10L },
                        });
                    break;
                }
            case "logins":
                Make(s, cat, "name " + N + ", principal_id int, type " + N + ", type_desc " + N + ", sid varbinary(85), loginname " + N + ", uid int",
                    new[] { new object[] { "sa", 1L, "S", "SQL_LOGIN", null, "sa", 1L }, new object[] { "dbo", 1L, "S", "SQL_USER", null, "dbo", 1L }, new object[] { s.Login, 2L, "S", "SQL_LOGIN", null, s.Login, 2L } });
                break;
            case "is_tables":
                Make(s, cat, "TABLE_CATALOG " + N + ", TABLE_SCHEMA " + N + ", TABLE_NAME " + N + ", TABLE_TYPE " + N,
                    s.Query("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tsql%'")
                        .Select(r => new object[] { s.Database, "dbo", r[0], (string)r[1] == "table" ? "BASE TABLE" : "VIEW" }));
                break;
            case "is_routines":
                Make(s, cat, "ROUTINE_CATALOG " + N + ", ROUTINE_SCHEMA " + N + ", ROUTINE_NAME " + N + ", ROUTINE_TYPE " + N,
                    s.Query("SELECT name, type FROM __tsql_modules WHERE type IN ('P','FN')").Select(r => new object[] { s.Database, "dbo", r[0], (string)r[1] == "P" ? "PROCEDURE" : "FUNCTION" }));
                break;
            case "indexes":
                // Every index gets index_id 2 and is never marked as a primary key or unique. SQL
                // Server numbers each index and sets these flags.
                Make(s, cat, "object_id int, id int, name " + N + ", index_id int, is_primary_key bit, is_unique bit",
                    s.Query("SELECT tbl_name, name FROM sqlite_master WHERE type='index'").Select(r => new object[] { Id((string)r[0]), Id((string)r[0]), r[1], 2L, 0L, 0L }));
                break;
            case "schemas":
                Make(s, cat, "name " + N + ", schema_id int, principal_id int", new[] { new object[] { "dbo", 1L, 1L }, new object[] { "sys", 4L, 4L } });
                break;
        }
    }
}
