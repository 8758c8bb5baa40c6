/*
 * Builds parameterised INSERT, UPDATE, SELECT and DELETE statements for one table from the columns
 * of a DataTable, and runs them through a single SqlDataAdapter and SqlConnection held by the
 * instance. Each public method first calls its matching Build method, which replaces the adapter's
 * command of that kind, and then executes it. Insert, select and delete go through the adapter,
 * which picks a command by row state or fills a table. Update skips the adapter: it fills in
 * parameter values from the row and runs the command directly on a connection it opens and closes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Quavito.DAL;
using System.Windows.Forms;

namespace LabInfoSystem.FunctionLayer.LogManager
{
    public class DBOperation : IDBOperation
    {
        /// <summary>
        /// Table name pasted verbatim into every generated statement.
        /// </summary>
        string TableName;
        /// <summary>
        /// One connection shared by every command this instance creates; nothing here opens it
        /// except UpdateData.
        /// </summary>
        SqlConnection conn;
        /// <summary>
        /// Shared adapter whose Insert, Update, Select and Delete commands are overwritten by each
        /// Build call, so the last call of each kind wins.
        /// </summary>
        SqlDataAdapter da = new SqlDataAdapter();

        /// <summary>
        /// Reads the connection string once per instance; the connection is created but not opened
        /// here.
        /// </summary>
        public DBOperation(string tableName)
        {
            TableName = tableName;
            string ConnectionString = DataAccess.ConnectionString;
            conn = new SqlConnection(ConnectionString);
        }

        private void BuildInsertCommand(DataTable dt)
        {
            StringBuilder sbSql = new StringBuilder();
            SqlCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            sbSql.Append("INSERT INTO ");
            sbSql.Append(TableName);
            sbSql.Append("(");
            foreach (DataColumn Column in dt.Columns)
            {
                sbSql.Append(" ");
                sbSql.Append(Column.ColumnName);
                sbSql.Append(",");
            }
            sbSql.Remove(sbSql.Length - 1, 1);
            sbSql.Append(")");
            sbSql.Append(" VALUES (");
            foreach (DataColumn Column in dt.Columns)
            {
                sbSql.Append(" @");
                sbSql.Append(Column.ColumnName);
                string paraName = "@" + Column.ColumnName;
                // Variant is kept for any CLR type not in the switch; the default branch only
                // shows the column name and type in a message box and continues.
                SqlDbType paraType = SqlDbType.Variant;
                switch (Column.DataType.Name)
                {
                    case "Int32":
                        paraType = SqlDbType.Int;
                        break;
                    case "DateTime":
                        paraType = SqlDbType.DateTime;
                        break;
                    case "Boolean":
                        paraType = SqlDbType.Bit;
                        break;
                    case "String":
                        paraType = SqlDbType.Text;
                        break;
                    default:
                        MessageBox.Show(Column.ColumnName + Column.DataType.ToString());
                        break;
                }
                // The source column name lets the adapter copy each value from the row being
                // updated, so no values are set here; strings map to Text in this method but to
                // VarChar in delete and update.
                command.Parameters.Add(new SqlParameter(paraName, paraType, Column.MaxLength, Column.ColumnName));
                sbSql.Append(",");
            }
            sbSql.Remove(sbSql.Length - 1, 1);
            sbSql.Append(")");
            command.CommandText = sbSql.ToString();
            da.InsertCommand = command;
        }

        private void BuildUpdateCommand(DataTable dt, string  sqlCondition)
        {           
            SqlCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("UPDATE ");
            sbSql.Append(TableName);
            sbSql.Append(" SET ");
            foreach (DataColumn Column in dt.Columns)
            {
                sbSql.Append(Column.ColumnName);
                sbSql.Append(" = ");
                sbSql.Append("@");          
                sbSql.Append(Column.ColumnName);
                sbSql.Append(",");
            }
            sbSql.Remove(sbSql.Length - 1, 1);
            sbSql.Append(" WHERE ");
            sbSql.Append(sqlCondition);
            command.CommandText = sbSql.ToString(); 
            da.UpdateCommand = command;
        }

        /// <summary>
        /// With no column names the result is "SELECT * FROM T"; ["A","B"] gives "SELECT A, B FROM
        /// T", and the final Remove strips the trailing ", ".
        /// </summary>
        private void BuildSelectCommand(DataTable dt, params string[] selectColumns)
        {
            StringBuilder sbSql = new StringBuilder();
            SqlCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            if (selectColumns.Length == 0)
            {
                sbSql.Append("SELECT * FROM ");
            }
            else
            {
                sbSql.Append("SELECT ");
                foreach (string selectColumn in selectColumns)
                {
                    sbSql.Append(selectColumn);
                    sbSql.Append(", ");
                }
                sbSql.Remove(sbSql.Length - 2, 2);
                sbSql.Append(" FROM ");
            }
            sbSql.Append(TableName);
            command.CommandText = sbSql.ToString();
            da.SelectCommand = command;
        }

        private void BuildDeleteCommand(DataRow row)
        {
            StringBuilder sbSql = new StringBuilder();
            SqlCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            sbSql.Append("DELETE ");
            sbSql.Append(TableName);
            sbSql.Append(" WHERE ");
            DataTable dt = row.Table;
            DataColumn[] columns = dt.PrimaryKey;
            foreach (DataColumn column in columns)
            {
                sbSql.Append(column.ColumnName);
                sbSql.Append(" = @");
                sbSql.Append(column.ColumnName);
                sbSql.Append(" AND ");
                SqlDbType paraType = SqlDbType.Variant;
                switch (column.DataType.Name)
                {
                    case "Int32":
                        paraType = SqlDbType.Int;
                        break;
                    case "DateTime":
                        paraType = SqlDbType.DateTime;
                        break;
                    case "Boolean":
                        paraType = SqlDbType.Bit;
                        break;
                    case "String":
                        paraType = SqlDbType.VarChar;
                        break;
                    default:
                        MessageBox.Show(column.ColumnName + column.DataType.ToString());
                        break;
                }
                command.Parameters.Add(new SqlParameter("@" + column.ColumnName, paraType, column.MaxLength, column.ColumnName));
            }
            if (columns.Length > 0)
            {
                sbSql.Remove(sbSql.Length - 5, 5);
            }
            else
            {
                sbSql.Remove(sbSql.Length - 1, 1);
            }
            command.CommandText = sbSql.ToString();
            da.DeleteCommand = command;
        }

        #region IDBOperation 成员

        /// <summary>
        /// The adapter runs the insert only if the row's state is Added, and it opens and closes
        /// the connection itself; the method returns true whenever no exception escapes.
        /// </summary>
        public bool InsertData(DataRow row)
        {
            BuildInsertCommand(row.Table);
            da.Update(new DataRow[] { row });
            return true;
        }

        /// <summary>
        /// Caller parameters, which must supply any names used in sqlCondition, are added first,
        /// followed by one parameter per column holding the row's current value.
        /// </summary>
        public bool UpdateData(DataRow row, string sqlCondition,params SqlParameter [] Value)
        {
            BuildUpdateCommand(row.Table, sqlCondition);
            foreach (SqlParameter para in Value)
            {
                da.UpdateCommand.Parameters.Add(para);
            }
            foreach (DataColumn Column in row.Table.Columns)
            {
                SqlDbType paraType = SqlDbType.Variant;
                switch (Column.DataType.Name)
                {
                    case "Int32":
                        paraType = SqlDbType.Int;
                        break;
                    case "DateTime":
                        paraType = SqlDbType.DateTime;
                        break;
                    case "Boolean":
                        paraType = SqlDbType.Bit;
                        break;
                    case "String":
                        paraType = SqlDbType.VarChar;
                        break;
                    default:
                        MessageBox.Show(Column.ColumnName + Column.DataType.ToString());
                        break;
                }
                SqlParameter paraValue = new SqlParameter();
                paraValue.SqlDbType = paraType;
                paraValue.ParameterName = "@" + Column.ColumnName;
                paraValue.Value = row[Column];

                da.UpdateCommand.Parameters.Add(paraValue);
            }
            // The connection is opened only for this statement; it is closed even if
            // ExecuteNonQuery throws.
            conn.Open();
            try
            {
                da.UpdateCommand.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
          
            return true;  
        }

        /// <summary>
        /// Fill appends the selected rows to dt, using dt only as the target; the dt argument of
        /// BuildSelectCommand is not read there.
        /// </summary>
        public bool SelectData(DataTable dt, params string[] selectcolumnNames)
        {
            BuildSelectCommand(dt, selectcolumnNames);
            da.Fill(dt);
            return true;

        }

        /// <summary>
        /// The adapter runs the DELETE built from the row's primary key only when the row's state
        /// is Deleted.
        /// </summary>
        public bool DeleteData(DataRow row)
        {
            BuildDeleteCommand(row);
            da.Update(new DataRow[] { row });
            return true;
        }
        #endregion
    }
}
