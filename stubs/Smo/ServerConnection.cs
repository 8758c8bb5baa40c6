// Stand-in for SMO's ServerConnection (Microsoft.SqlServer.ConnectionInfo): wraps the
// System.Data.SqlClient connection PeldeRia hands it and runs the T-SQL of the Smo stand-in on it.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private SqlConnection sqlConnection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            this.sqlConnection = sqlConnection;
        }

        public SqlConnection SqlConnectionObject
        {
            get { return sqlConnection; }
        }

        public void Connect()
        {
            if (sqlConnection.State != ConnectionState.Open)
            {
                sqlConnection.Open();
            }
        }

        public void Disconnect()
        {
            sqlConnection.Close();
        }

        /// <summary>
        /// Runs one batch; the values go in as parameters (name, value, name, value ...).
        /// </summary>
        internal SqlCommand CreateCommand(string sql, params object[] parameters)
        {
            Connect();
            SqlCommand command = new SqlCommand(sql, sqlConnection);
            command.CommandTimeout = 0;
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return command;
        }

        internal object ExecuteScalar(string sql, params object[] parameters)
        {
            return CreateCommand(sql, parameters).ExecuteScalar();
        }

        internal void ExecuteNonQuery(string sql, params object[] parameters)
        {
            CreateCommand(sql, parameters).ExecuteNonQuery();
        }

        /// <summary>
        /// A name in brackets with each "]" doubled.
        /// </summary>
        internal static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
