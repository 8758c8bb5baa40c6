// Stand-in for SMO's Server, Database and DatabaseCollection (Microsoft.SqlServer.Smo): the server and
// its databases as PeldeRia reads them, through T-SQL on the ServerConnection's SqlConnection.
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        private ServerConnection connectionContext;
        private DatabaseCollection databases;

        public Server(ServerConnection serverConnection)
        {
            connectionContext = serverConnection;
            databases = new DatabaseCollection(this);
        }

        public ServerConnection ConnectionContext
        {
            get { return connectionContext; }
        }

        public DatabaseCollection Databases
        {
            get { return databases; }
        }

        /// <summary>
        /// Ends every other session using the database.
        /// </summary>
        public void KillAllProcesses(string databaseName)
        {
            SqlCommand command = connectionContext.CreateCommand(
                "SELECT p.spid FROM master..sysprocesses p JOIN master..sysdatabases d ON p.dbid = d.dbid " +
                "WHERE d.name = @name AND p.spid <> @@SPID", "@name", databaseName);
            System.Collections.Generic.List<int> spids = new System.Collections.Generic.List<int>();
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    spids.Add(Convert.ToInt32(reader[0]));
                }
            }
            foreach (int spid in spids)
            {
                // KILL takes no variable: the number is an int read above.
                connectionContext.ExecuteNonQuery("KILL " + spid);
            }
            // Mono's SqlClient hands a killed pooled connection out again (the Windows client drops it): empty the pools.
            SqlConnection.ClearAllPools();
        }
    }

    public class DatabaseCollection
    {
        private Server parent;

        internal DatabaseCollection(Server parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The database of that name, or null when the server has none.
        /// </summary>
        public Database this[string name]
        {
            get
            {
                object found = parent.ConnectionContext.ExecuteScalar(
                    "SELECT name FROM master..sysdatabases WHERE name = @name", "@name", name);
                if (found == null || found is DBNull)
                {
                    return null;
                }
                return new Database(parent, (string)found);
            }
        }
    }

    public class Database
    {
        private Server parent;
        private string name;

        internal Database(Server parent, string name)
        {
            this.parent = parent;
            this.name = name;
        }

        /// <summary>
        /// Size of the database files in MB (sysfiles counts 8 KB pages).
        /// </summary>
        public double Size
        {
            get
            {
                object pages = parent.ConnectionContext.ExecuteScalar(
                    "SELECT SUM(size) FROM " + ServerConnection.QuoteName(name) + "..sysfiles");
                return pages == null || pages is DBNull ? 0 : Convert.ToDouble(pages) * 8 / 1024;
            }
        }

        /// <summary>
        /// Runs the batch in this database.
        /// </summary>
        public void ExecuteNonQuery(string sqlCommand)
        {
            parent.ConnectionContext.ExecuteNonQuery("USE " + ServerConnection.QuoteName(name));
            parent.ConnectionContext.ExecuteNonQuery(sqlCommand);
        }
    }
}
