using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
 
 

namespace Quavito.DAL
{
    //The complex data object
    class TestResult : DataManagerHelpler
    {
        //Implement the synchronous query method
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // A new table per call, so earlier results held by a caller are not cleared.
            data = new DataTable();
            InnerQuery(where, param);
            return data;
        }

        //Implement the asynchronous query, thread start point
        protected override void DoQuery(string where, params DbParameter[] param)
        {
            InnerQuery(where, param);
        }

        //The actual query method
        void InnerQuery(string where, params DbParameter[] param)
        { 
            //Construct the SQL statement and query out all the records tabel
            StringBuilder query = new StringBuilder("select * from tblTestResult ");
            //If had the specified query conditions
            if (!string .IsNullOrEmpty( where))
            {
                query.Append(" where ").Append(where);
            }
            // Rows come back in ascending ID order.
            query.Append(" order by ID ASC");

            //Obtain DataAdapter
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();

            DataAccess.CreateConnection();
            //Prepare the select command
            adapter.SelectCommand = DataAccess.PrepareCommand(
               CommandType.Text, query.ToString(), param);

            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            //Get the data to data
            if (data != null)
            {
                // DoQuery clears and refills the current table in place; the lock makes other code
                // locking the same table wait until the refill ends.
                lock (data)
                {
                    data.Clear();
                    //Fill the dataset
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        } 

        //Insert the objects addition
        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            //parameter checking
            if (FieldValueList.Count <= 0)
                return 0;

            // Construction of objects insert statements
            StringBuilder insert = new StringBuilder("insert into tblTestResult(");
            //Attach to iterate field list
            foreach (FieldValue field in FieldValueList)
            {
                // Field names are copied into the SQL, and the nth field pairs with the nth
                // placeholder. Fields Value and Unit with @v and @u give insert into
                // tblTestResult(Value,Unit) values(@v,@u).
                insert.Append(field.Field).Append(",");
            }
            // Works only because an empty list already returned; otherwise the opening parenthesis
            // would be removed.
            insert.Remove(insert.Length - 1, 1);//Remove the last" ",
            insert.Append(") values(");
            foreach (FieldValue field in FieldValueList)
            {
                insert.Append(field.param .ParameterName ).Append(",");
            }
            insert.Remove(insert.Length - 1, 1);//Remove the last"," 
            insert.Append(')');

            //Preparation command execution parameters
            DbParameter[] parameters = new DbParameter[FieldValueList.Count];
            // Kept in list order to match the placeholders.
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                parameters[i] = FieldValueList[i].param;
            }

            //Perform inserting an object in a transaction
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, insert.ToString(), parameters);
        }

        //Objects updated
        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string  where, params DbParameter[] param)
        {
            //parameter checking
            if (FieldValueList.Count <= 0)
                return 0;

            // Construction of objects Update statement
            StringBuilder update = new StringBuilder("update tblTestResult set ");
            //Attach to iterate field list

            foreach (FieldValue field in FieldValueList)
            {
                // Fields strValue with @s and Unit with @u give set strValue=@s,Unit=@u.
                update.Append(field.Field).Append("=").Append(field.param.ParameterName).Append(",");
            }
            update.Remove(update.Length - 1, 1);//Remove the last", "
            // An empty condition updates every test result row.
            if (!string.IsNullOrEmpty( where))
            {
                update.Append(" where ").Append(where);
            }

            //Preparation command execution parameters
            DbParameter[] parameters = new DbParameter[FieldValueList .Count  + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                parameters[i] =FieldValueList[i].param ;
            }
            // Condition parameters come after the SET parameters; an explicit null param throws
            // when its Length is read.
            for (int i = 0; i < param.Length; i++)
            {
                parameters[i + FieldValueList.Count ] = param[i];
            }

            //Perform updating an object in a transaction
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, update.ToString(), parameters);
        }

        //Objects deleted
        protected  override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            // Construction of objects Delete statement
            StringBuilder delete = new StringBuilder("Delete from tblTestResult ");
            // No condition means no delete and a return of -1; 0 means the delete ran and matched
            // no rows.
            if (!string.IsNullOrEmpty(where))
            {
                delete.Append(" where ").Append(where);

                //Perform deleting an object in a transaction
                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, delete.ToString(), param);
            }
            return -1;
        }
    }
}
