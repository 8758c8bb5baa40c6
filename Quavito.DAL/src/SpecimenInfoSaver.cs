/*
 * Saves one specimen record to tblSpecimenInfo as an insert or update, keyed on SpecimenID and the
 * calendar day of InspectDate. SaveSpecimenInfo looks up existing IDs for that pair. It inserts
 * the whole FieldValue list when none exists and updates the single match by ID when one exists,
 * returning true only when exactly one row was written. The private DoInsert and DoUpdate build
 * their SQL from the list's column and parameter names and run without a transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    public class SpecimenInfoSaver
    {
        public static bool SaveSpecimenInfo(List<FieldValue> list)
        {
            bool IsExist = false;
            // Both finders read fv.Field on each element visited before a match, so an element
            // with a null Field ahead of the match throws.
            FieldValue InspectDate = list.Find(new Predicate<FieldValue>(InspectDateFinder));
            FieldValue SpecimenID = list.Find(new Predicate<FieldValue>(SpecimenIDFinder));
            
            // Find gives an empty FieldValue, whose Field is null, when no field matches.
            if (InspectDate.Field == null || SpecimenID.Field == null)
            {
                return false;
            }

            // Comparing DAY, Month and Year separately ignores the time of day, so records taken
            // at different times on the same date count as the same specimen.
            string sql = "select ID from tblSpecimenInfo where DAY(InspectDate)=DAY(@InspectDate) and Month(InspectDate)=Month(@InspectDate) and Year(InspectDate)=Year(@InspectDate) and SpecimenID=@SpecimenID";

           // This uses the adapter's own SelectCommand, so CreateDataAdapter must return an
           // adapter that already holds a command with a connection.
           DbDataAdapter ada3 = DataAccess.CreateDataAdapter();
           ada3.SelectCommand.CommandText = sql;

           ada3.SelectCommand.Parameters.AddRange(new DbParameter[]{InspectDate.param, SpecimenID.param});

           DataTable temp = new DataTable();

           try
           {
               ada3.Fill(temp);
               // The same InspectDate and SpecimenID parameter objects go into the insert or
               // update that follows, so they are removed from this command first.
               ada3.SelectCommand.Parameters.Clear();

               // Zero matches leads to an insert and one match to an update by that row's ID. Two
               // or more matches do nothing, which leaves the result false.
               if (0 == temp.Rows.Count)
               {
                   //（插入）
                   if(1 == DoInsert(list))
                   {
                       IsExist = true;
                   }
                   else
                   {
                       IsExist = false;
                   }
               }
               else if (1 == temp.Rows.Count)
               {
                   //（修改）
                   if (1 == DoUpdate(list, " ID=" + temp.Rows[0][0].ToString()))
                   {
                       IsExist = true;
                   }
                   else
                   {
                       IsExist = false;
                   }
               }
           }
           catch (DbException)
           { 
               IsExist = false;
           }
          
           // True only when the insert or update reported exactly one affected row. A DbException
           // gives false, while other exception types reach the caller.
           return IsExist;
        }

        #region

        private static int DoInsert(List<FieldValue> FieldValueList)
        {
            // Example: fields SpecimenID and InspectDate give insert into
            // tblSpecimenInfo(SpecimenID,InspectDate) values(@SpecimenID,@InspectDate), using each
            // FieldValue's own parameter name.
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("insert into tblSpecimenInfo(");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            sql.Append(") values(");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            sql.Append(")");

            DbParameter[] prams = new DbParameter[FieldValueList.Count];

            for (int i = 0; i < FieldValueList.Count; i++)
            {
                prams[i] = FieldValueList[i].param;
            }

            return DataAccess.ExecuteNonQuery(CommandType.Text, sql.ToString(), prams);
        }

        private static int DoUpdate(List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("update tblSpecimenInfo set ");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append("=").Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            // Set parameters come first and where parameters follow; SaveSpecimenInfo passes none,
            // because its where text embeds the ID directly.
            DbParameter[] prams = new DbParameter[FieldValueList.Count + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                prams[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                prams[i + FieldValueList.Count] = param[i];
            }

            return DataAccess.ExecuteNonQuery(CommandType.Text, sql.ToString(), prams);
        }

        /// <summary>
        /// This is an exact, case-sensitive match on the column name, and a FieldValue with a null
        /// Field throws here.
        /// </summary>
        private static bool InspectDateFinder(FieldValue fv)
        {
            if (fv.Field.Equals("InspectDate"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool SpecimenIDFinder(FieldValue fv)
        {
            if (fv.Field.Equals("SpecimenID"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
