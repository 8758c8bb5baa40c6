/*
 * Central SQL Server helper: the connection string is read once from the calling program's config
 * entry QuavitoLis when the class is first used. Every connection, command, parameter and adapter
 * is created from that string. Execute opens and closes its own connection when no transaction is
 * given, or runs on the transaction's connection otherwise. Afterwards it strips the parameters
 * off the command so the same DbParameter objects can be passed to another call.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Quavito.DAL
{
    /// <summary>
    /// 数据库访问类：创建SqlClient的连接、命令、参数和适配器，执行命令
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// 连接字符串的名称（调用程序 exe.config 的 connectionStrings 节）
        /// </summary>
        public const string ConnectionStringName = "QuavitoLis";

        /// <summary>
        /// 连接字符串，默认从调用程序的配置文件读取
        /// </summary>
        public static string ConnectionString = ReadConnectionString();

        /// <summary>
        /// A missing entry gives null, and the error only shows up when a connection built from it
        /// is opened.
        /// </summary>
        private static string ReadConnectionString()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            return settings == null ? null : settings.ConnectionString;
        }

        /// <summary>
        /// 测试能否连接数据库，失败时抛出异常
        /// </summary>
        public static void CanConnect()
        {
            // Opening is the whole test, and the using block disposes the connection whether or
            // not Open succeeds.
            using (DbConnection conn = CreateConnection())
            {
                conn.Open();
            }
        }

        public static DbConnection CreateConnection()
        {
            // The field is read on every call, so assigning ConnectionString redirects all later
            // connections.
            return new SqlConnection(ConnectionString);
        }

        public static DbParameter CreateParameter()
        {
            return new SqlParameter();
        }

        public static DbParameter CreateParameter(string name, DbType type, object value)
        {
            // Setting DbType on a SqlParameter also sets its matching SqlDbType.
            DbParameter param = CreateParameter();
            param.ParameterName = name;
            param.DbType = type;
            param.Value = value;
            return param;
        }

        /// <summary>
        /// 适配器的查询命令已带有连接，调用者可只设置命令文本
        /// </summary>
        public static DbDataAdapter CreateDataAdapter()
        {
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = new SqlCommand();
            // The connection is left closed; Fill opens and closes a closed connection by itself.
            adapter.SelectCommand.Connection = (SqlConnection)CreateConnection();
            return adapter;
        }

        public static DbCommandBuilder CreateCommandBuilder()
        {
            // No adapter is attached, so the caller must set DataAdapter before the builder can
            // generate commands.
            return new SqlCommandBuilder();
        }

        /// <summary>
        /// 准备命令（不带连接）
        /// </summary>
        public static DbCommand PrepareCommand(CommandType cmdType, string cmdText, DbParameter[] cmdParams)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            // A null array means no parameters; each parameter is attached as is, and a
            // SqlParameter already held by another command's collection is refused, which is why
            // Execute clears them afterwards.
            if (cmdParams != null)
            {
                foreach (DbParameter param in cmdParams)
                {
                    cmd.Parameters.Add(param);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 执行命令，trans为null时使用新连接；参数在执行后移出命令，以便再用
        /// </summary>
        public static int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParams)
        {
            // The cast relies on the non-scalar branch returning ExecuteNonQuery's int row count.
            return (int)Execute(false, trans, cmdType, cmdText, cmdParams);
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params DbParameter[] cmdParams)
        {
            return (int)Execute(false, null, cmdType, cmdText, cmdParams);
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] cmdParams)
        {
            // Returns the first column of the first row, or null when the query returns no rows.
            return Execute(true, null, cmdType, cmdText, cmdParams);
        }

        private static object Execute(bool scalar, DbTransaction trans, CommandType cmdType, string cmdText, DbParameter[] cmdParams)
        {
            DbCommand cmd = PrepareCommand(cmdType, cmdText, cmdParams);
            // With a transaction, the connection belongs to the caller and must already be open;
            // it is neither opened nor closed here.
            DbConnection conn = trans == null ? CreateConnection() : trans.Connection;
            cmd.Connection = conn;
            cmd.Transaction = trans;
            try
            {
                if (trans == null)
                {
                    conn.Open();
                }
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
            finally
            {
                // Clearing in finally detaches the parameters even after an exception, so the
                // caller can reuse the same objects in the next call.
                cmd.Parameters.Clear();
                if (trans == null)
                {
                    conn.Close();
                }
            }
        }
    }
}
