/*
 * Reads, inserts, updates and deletes quality-control rows of tblQcc through the data manager
 * base. Queries join tblQcc to QcItemsOrderView, so only selected items come back, ordered by
 * QcOrder and numbered. Insert and update build their column lists and parameter placeholders from
 * one FieldValue list, so each column pairs with the parameter at the same position. Writes run
 * inside the transaction the caller passes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;

namespace Quavito.DAL
{
    class Qcc : DataManagerHelpler
    {
        #region IDataManager Members

        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();
            InnerQuery(where, param);
            return data;
        }
               

        protected override void DoQuery(string where, params DbParameter[] param)
        {
            InnerQuery(where, param);
        }

        private void InnerQuery(string where, params DbParameter[] param)
        {
            StringBuilder strSql = new StringBuilder();
            // row_number uses the same QcOrder ordering as the final ORDER BY, so RowNumber runs
            // 1, 2, 3 and so on down the returned rows.
            strSql.Append("select row_number()over (order by I.QcOrder)as RowNumber,");
            strSql.Append("Q.ID,Q.Name,Q.Unit,Q.ClassCode AS ClassCode,Q.Mean,Q.Range,Q.InstrumentModel ");
            strSql.Append("from tblQcc Q, dbo.QcItemsOrderView I ");
            // An item is returned only when its name and class code match a view row whose
            // IsSelected is 1.
            strSql.Append(" where (Q.Name=I.ItemCode and Q.ClassCode=I.ClassCode and I.IsSelected=1)");
            if (!String.IsNullOrEmpty(where))
            {
                // The caller's filter is ANDed in parentheses so its ORs stay inside it.
                strSql.Append(" and (").Append(where).Append(")");
            }
            strSql.Append(" order by I.QcOrder ASC");

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, strSql.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();

            if (data != null)
            {
                lock (data)
                {
                    data.Clear();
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

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // An empty field list returns 0 without touching the database.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder strSql = new StringBuilder("insert into tblQcc(");
            // 构造插入字段
            foreach (FieldValue fieldValue in FieldValueList)
            {
                strSql.Append(fieldValue.Field).Append(",");
            }
            // Drops the trailing comma. With fields Name and Mean, the finished command is insert
            // into tblQcc(Name,Mean) values(@Name,@Mean).
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(") values(");
            // 构造插入字段的参数
            foreach (FieldValue fieldValue in FieldValueList)
            {
                strSql.Append(fieldValue.param.ParameterName).Append(",");
            }
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(")");

            // 构造插入Oder参数
            DbParameter[] param = new DbParameter[FieldValueList.Count];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                param[i] = FieldValueList[i].param;
            }

            // The parameters are passed in the same order as the fields, each taken from its
            // FieldValue.
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), param);
        }

        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            #region 更新QC系列的质控值
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            // UPDATE INFO tblQCC
            StringBuilder strSql = new StringBuilder("update tblQcc set ");
            foreach (FieldValue fieldValue in FieldValueList)
            {
                strSql.Append(fieldValue.Field).Append("=").Append(fieldValue.param.ParameterName).Append(",");
            }
            strSql.Remove(strSql.Length - 1, 1);
            // An empty where leaves the statement without a WHERE clause, so every row of tblQcc
            // gets the new values.
            if (!String.IsNullOrEmpty(where))
            {
                strSql.Append(" where ").Append(where);
            }
            // 构造更新字段的参数
            DbParameter[] updateParam = new DbParameter[FieldValueList.Count + param.Length];
            // Field parameters fill the first slots and the caller's where parameters follow them
            // in one array for the single command.
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                updateParam[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                updateParam[i + FieldValueList.Count] = param[i];
            }
            #endregion

            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), updateParam);
        }

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            // DELETE INFO tblQcc
            StringBuilder strSql = new StringBuilder("Delete from tblQcc ");
            // Deleting requires a filter. With an empty where nothing is executed and -1 is
            // returned, so this method never clears the whole table.
            if (!String.IsNullOrEmpty(where))
            {
                strSql.Append(" where ").Append(where);
                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, strSql.ToString(), param);
            }
            return -1;
        }
        #endregion
    }
}
