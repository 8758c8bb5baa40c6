// Stand-in for SQL Server: a TDS server on 127.0.0.1 that System.Data.SqlClient (Mono's included) connects to.
// Each database is one SQLite file <data folder>/<name>.db; the T-SQL it receives is run on SQLite (see Interp.cs).
// Usage: SqlServerStandIn [--port 1433] [--data DIR] [--init DBNAME=SCRIPT.sql]...
//   --init creates the database from the T-SQL script (batches split on GO lines) when the database is new.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Log
{
    static readonly object gate = new object();
    public static readonly bool Trace = Environment.GetEnvironmentVariable("LIS_SQL_TRACE") == "1";
    public static void Write(string s)
    {
        lock (gate) Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + s);
    }
}

static class Server
{
    public static string DataDir;
    public static readonly ConcurrentDictionary<int, Session> Sessions = new();
    static readonly ConcurrentDictionary<string, int> versions = new(StringComparer.OrdinalIgnoreCase);
    static int nextSpid = 51;

    public static string DbPath(string name) => Path.Combine(DataDir, CanonicalName(name) + ".db");

    public static string CanonicalName(string name)
    {
        foreach (var n in DatabaseNames()) if (n.Equals(name, StringComparison.OrdinalIgnoreCase)) return n;
        return name;
    }

    public static List<string> DatabaseNames()
    {
        var l = Directory.GetFiles(DataDir, "*.db").Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
        var sys = new[] { "master", "tempdb", "model", "msdb" };
        return sys.Where(s => l.Contains(s, StringComparer.OrdinalIgnoreCase)).Concat(l.Where(x => !sys.Contains(x, StringComparer.OrdinalIgnoreCase)).OrderBy(x => x, StringComparer.OrdinalIgnoreCase)).ToList();
    }

    public static bool DatabaseExists(string name) => File.Exists(DbPath(name));

    public static int Version(string db) => versions.GetOrAdd(db, 0);
    public static void BumpVersion(string db) => versions.AddOrUpdate(db, 1, (_, v) => v + 1);

    public static SqliteConnection Open(string path, Session ses)
    {
        var c = new SqliteConnection("Data Source=" + path + ";Pooling=False;Default Timeout=60");
        c.Open();
        var cmd = c.CreateCommand();
        cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA foreign_keys=ON; PRAGMA busy_timeout=60000; PRAGMA recursive_triggers=OFF;" +
            "CREATE TABLE IF NOT EXISTS __tsql_modules (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, parent TEXT COLLATE NOCASE, events TEXT, definition TEXT)";
        cmd.ExecuteNonQuery();
        Functions.Register(c, ses);
        return c;
    }

    public static void CreateDatabase(string name)
    {
        using (var c = Open(Path.Combine(DataDir, name + ".db"), null)) { }
        BumpVersion(name);
    }

    public static void DropDatabase(string name)
    {
        // Sessions using the database are killed and the files are deleted. SQL Server instead
        // refuses to drop a database that is in use, with error 3702.
        foreach (var s in Sessions.Values) if (s.Database.Equals(name, StringComparison.OrdinalIgnoreCase)) s.Kill();
        string p = DbPath(name);
        foreach (var f in new[] { p, p + "-wal", p + "-shm" }) if (File.Exists(f)) File.Delete(f);
        BumpVersion(name);
    }

    // Runs a T-SQL script (batches separated by GO lines) on a database, through a session with no client.
    static void RunScript(string db, string script)
    {
        var ses = new Session(0, null);
        ses.UseDatabase(db);
        var batches = Regex.Split(File.ReadAllText(script), @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        int n = 0, failed = 0;
        foreach (var b in batches)
        {
            if (b.Trim().Length == 0) continue;
            n++;
            ses.ScriptErrors.Clear();
            ses.RunBatch(b, new Scope(), false);
            foreach (var e in ses.ScriptErrors) { failed++; Log.Write("script " + Path.GetFileName(script) + " batch " + n + ": " + e + "\n" + b.Trim().Split('\n')[0]); }
        }
        Log.Write("script " + script + ": " + n + " batches, " + failed + " errors");
        ses.Conn.Dispose();
    }

    static void Main(string[] args)
    {
        int port = 1433;
        DataDir = "/var/tmp/lis-sqlserver";
        var inits = new List<(string, string)>();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i]); break;
                case "--data": DataDir = args[++i]; break;
                case "--init":
                    {
                        var kv = args[++i]; int eq = kv.IndexOf('=');
                        inits.Add((kv.Substring(0, eq), kv.Substring(eq + 1)));
                        break;
                    }
            }
        }
        Directory.CreateDirectory(DataDir);
        // Only master is created at start-up, so tempdb, model and msdb are listed only if their
        // files already exist, whereas SQL Server always has all four databases.
        if (!DatabaseExists("master")) CreateDatabase("master");
        foreach (var (db, script) in inits)
        {
            if (DatabaseExists(db)) continue;
            if (!File.Exists(script)) { Log.Write("no script " + script + " for database " + db); continue; }
            CreateDatabase(db);
            try { RunScript(db, script); }
            catch (Exception e) { Log.Write("script " + script + ": " + e); }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Log.Write("listening on 127.0.0.1:" + port + ", data in " + DataDir);
        while (true)
        {
            var c = listener.AcceptTcpClient();
            c.NoDelay = true;
            int spid = Interlocked.Increment(ref nextSpid);
            var s = new Session(spid, c);
            Sessions[spid] = s;
            var t = new Thread(s.Run) { IsBackground = true, Name = "spid" + spid };
            t.Start();
        }
    }
}
