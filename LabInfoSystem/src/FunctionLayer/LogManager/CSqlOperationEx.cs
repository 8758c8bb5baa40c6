/*
 * Builds and runs parameterized INSERT, DELETE and UPDATE statements against one table whose name
 * is fixed at construction. Each public method passes its inputs to a private builder. The builder
 * creates a command on the given transaction's connection, derives column names from the parameter
 * names, attaches the parameters and enlists the command in the transaction. The public method
 * then executes it. A SqlException is logged and turned into a return value of -1, and the
 * transaction is left open for the caller to commit or roll back.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Quavito.DAL;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using System.Data.Common;

namespace LabInfoSystem.FunctionLayer.LogManager
{
    /// <summary>
    /// Sql表的基类
    /// </summary>
    public class CSqlOperationEx : ISqlOperationEx
    {
        /// <summary>
        /// 表名
        /// </summary>
        private string TableName;
        //数据库连接字符串
        private string ConnectinString = DataAccess.ConnectionString;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">表名</param> 
        public CSqlOperationEx(string tableName)
        {
            // The name is pasted into every statement text as is rather than bound as a parameter,
            // so it must already be a valid table name.
            TableName = tableName;
        }  
 
        /// <summary>
        /// 属性，数据库连接字符串
        /// </summary>
        public string connectionString
        {
            // Exposes the string read from DataAccess.ConnectionString when the object was
            // created; the command builders below take their connection from the transaction
            // instead.
            get { return ConnectinString; }
        }
        /// <summary>
        /// 构造插入数据库的字符串mark
        /// </summary>
        /// <param name="list">向数据库中插入的信息</param>
        private SqlCommand BuildInserString(List<SqlParameter> list, SqlTransaction trans)
        {
            // The command is created on the transaction's connection, so trans must be non-null
            // and still bound to an open connection; the parameters in list are attached to this
            // command.
            SqlCommand cmdinsert = trans.Connection.CreateCommand();
            cmdinsert.CommandType = CommandType.Text;
            System.Text.StringBuilder mysb = new System.Text.StringBuilder();
            mysb.Append("INSERT INTO ");
            mysb.Append(TableName);
            mysb.Append("( ");

            foreach (SqlParameter i in list)
            {
                // Each column name is the parameter name minus its first character, so a parameter
                // named "@Age" writes to column Age; names must carry exactly one prefix
                // character.
                mysb.Append(i.ParameterName.Substring(1));
                mysb.Append(" ,");
                cmdinsert.Parameters.Add(i);
            }
            // Drops the trailing comma: with columns Age and Sex the text "INSERT INTO T( Age ,Sex
            // ," becomes "INSERT INTO T( Age ,Sex " before the closing parenthesis is added.
            mysb.Remove(mysb.Length - 1, 1);

            mysb.Append(")");
            mysb.Append(" VALUES (");

            foreach (SqlParameter i in list)
            {
                // The VALUES list repeats the same parameters in the same order, giving "VALUES
                // (@Age ,@Sex )", so each placeholder lines up with its column.
                mysb.Append(i.ParameterName);
                mysb.Append(" ,");
            }
            mysb.Remove(mysb.Length - 1, 1);
            mysb.Append(")");

            cmdinsert.CommandText = mysb.ToString();
            cmdinsert.Transaction = trans;
            // No result of the insert is copied back into a DataRow.
            cmdinsert.UpdatedRowSource = UpdateRowSource.None;
            return cmdinsert;
        }
        /// <summary>
        /// 构建带参数的删除命令
        /// </summary>
        /// <param name="Condition">删除条件（不含where字符串）</param>
        /// <param name="Values">删除条件的参数列表</param>
        /// <returns>SqlCommand对象</returns>
        private SqlCommand BuildDeleteString(string Condition, SqlParameter[] Values, SqlTransaction trans)
        {
            StringBuilder returnString = new StringBuilder();
            SqlCommand cmdDelete = trans.Connection.CreateCommand();
            cmdDelete.CommandType = CommandType.Text;
            // Produces "DELETE T WHERE cond", since T-SQL allows leaving out FROM; Condition is
            // raw SQL text, and any placeholder it names must be supplied in Values or execution
            // raises a SqlException.
            returnString.Append("DELETE ");
            returnString.Append(TableName);
            returnString.Append(" WHERE ");
            returnString.Append(Condition);


            // Values comes from a params array; called with no extra arguments it is empty and the
            // command carries no parameters.
            foreach (SqlParameter sqlpara in Values)
            {
                cmdDelete.Parameters.Add(sqlpara);
            }
            cmdDelete.CommandText = returnString.ToString();           
            cmdDelete.Transaction = trans;
            return cmdDelete;
        }

        /// <summary>
        /// 构造update占位符
        /// </summary>
        /// <param name="list">更新数据</param>
        /// <param name="Values">查询条件的参数</param>
        private SqlCommand BuildUpDateString(List<SqlParameter> list, string Condition, SqlTransaction trans, SqlParameter[] Values)
        {
            SqlCommand cmdUpdate = trans.Connection.CreateCommand();
            cmdUpdate.CommandType = CommandType.Text;

            System.Text.StringBuilder returnString = new System.Text.StringBuilder();
            returnString.Append("UPDATE ");
            returnString.Append(TableName);
            returnString.Append(" SET ");
            // Each parameter becomes "col = @col"; with @Low and @High the SET clause reads "Low =
            // @Low ,High = @High " once the final comma is removed.
            foreach (SqlParameter i in list)
            {
                returnString.Append(i.ParameterName.Substring(1));
                returnString.Append(" = ");
                returnString.Append(i.ParameterName);
                returnString.Append(" ,");
                cmdUpdate.Parameters.Add(i);
            }
            returnString.Remove(returnString.Length - 1, 1);

            returnString.Append(" WHERE ");
            returnString.Append(Condition);

            // Condition parameters join the same collection as the SET parameters, so the
            // placeholders in Condition are bound by name alongside them.
            foreach (SqlParameter i in Values)
            {
                       cmdUpdate.Parameters.Add(i);
            }

            cmdUpdate.CommandText = returnString.ToString(); 
            cmdUpdate.Transaction = trans;
            return cmdUpdate;
        }
        /// <summary>
        /// 构造update占位符
        /// </summary>
        /// <param name="listData">更新数据</param>
        /// <param name="listCondition">查询条件的参数</param>
        private SqlCommand BuildUpDateString(List<SqlParameter> listData, string Condition, SqlTransaction trans, List<SqlParameter> listCondition)
        {
            // Builds the same statement as the array overload; only the container of the condition
            // parameters differs.
            SqlCommand cmdUpdate = trans.Connection.CreateCommand();
            cmdUpdate.CommandType = CommandType.Text;

            System.Text.StringBuilder returnString = new System.Text.StringBuilder();
            returnString.Append("UPDATE ");
            returnString.Append(TableName);
            returnString.Append(" SET ");
            foreach (SqlParameter i in listData)
            {
                returnString.Append(i.ParameterName.Substring(1));
                returnString.Append(" = ");
                returnString.Append(i.ParameterName);
                returnString.Append(" ,");
                cmdUpdate.Parameters.Add(i);
            }
            returnString.Remove(returnString.Length - 1, 1);

            returnString.Append(" WHERE ");
            returnString.Append(Condition);

            foreach (SqlParameter i in listCondition)
            {
                cmdUpdate.Parameters.Add(i);
            }

            cmdUpdate.CommandText = returnString.ToString();
            cmdUpdate.Transaction = trans;
            return cmdUpdate;
        }
        /// <summary>
        /// 向数据库中插入mark
        /// </summary>
        /// <param name="list">插入数据</param>
        /// <returns>受影响行</returns>
        public int Insert(List<SqlParameter> list, SqlTransaction trans)
        {

            // -1 stays the result when building or executing throws a SqlException; any other
            // exception type propagates to the caller.
            int rowsAffected = -1;
            try
            {
                SqlCommand cmdinsert = BuildInserString(list, trans);
                rowsAffected = cmdinsert.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // The error is only logged; the transaction is neither rolled back nor committed
                // here.
                ExceptionLog.WriteToLogFileSql(ex);
            }     
            return rowsAffected;
        }

        /// <summary>
        /// 根据Condition和Values生成delete的sqlcommand并执行
        /// </summary>
        /// <param name="Condition">删除条件（不含where字符串）</param>
        /// <param name="Values">删除条件所要指定的参数</param>
        /// <returns>受影响的行数</returns>
        public int Delete(string Condition, SqlTransaction trans, params SqlParameter[] Values)
        {
            int rowsAffected = -1;
            try
            {
                SqlCommand cmdDelete = BuildDeleteString(Condition, Values, trans);
                // Returns the number of rows removed, which is zero when the condition matches
                // nothing.
                rowsAffected = cmdDelete.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
            }
            return rowsAffected;
        }

        /// <summary>
        /// @@根据condition_text和values生成update的sqlcommand
        /// </summary>
        /// <param name="list">更新数据</param>
        /// <param name="Condition">更新条件（不含where字符串）</param>
        /// <param name="Values">查询条件的查询内容</param>
        /// <returns>受影响的行数</returns>
        public int UpDate(List<SqlParameter> list, string Condition, SqlTransaction trans, params SqlParameter[] Values)
        {
            int rowsAffected = -1;
            try
            {
                // Rows affected is the count matched by Condition, which can exceed one when the
                // condition is not unique.
                SqlCommand cmdUpdate = BuildUpDateString(list, Condition, trans, Values);
                rowsAffected = cmdUpdate.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
            }
            return rowsAffected;
        }
        /// <summary>
        /// @@根据condition_text和values生成update的sqlcommand
        /// </summary>
        /// <param name="listData">更新数据</param>
        /// <param name="Condition">更新条件（不含where字符串）</param>
        /// <param name="listCondition">查询条件的查询内容</param>
        /// <returns>受影响的行数</returns>
        public int UpDate(List<SqlParameter> listData, string Condition, SqlTransaction trans, List<SqlParameter> listCondition)
        {
            int rowsAffected = -1;
            try
            {
                // Delegates to the list-based builder and follows the same -1-on-SqlException rule
                // as the other methods.
                SqlCommand cmdUpdate = BuildUpDateString(listData, Condition, trans, listCondition);
                rowsAffected = cmdUpdate.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
            }
            return rowsAffected;
        }
    }
}
