/*
 * Writes audit records to the database and exports grid contents to a text file. WriteSystemLog
 * looks up a localized event name and description prefix by the enum value, then inserts one row
 * into tblSysLog through CSqlOperation. The two WriteModifyLog overloads insert a before-and-after
 * record through whatever ISqlOperation the caller passes. All three catch exceptions and pass
 * them to ExceptionLog together with a fallback event record. The localized strings are loaded
 * lazily by InitsysString and cached in static fields shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using System.Data.SqlClient ;
using System.IO;

using Quavito.DAL;
using LabInfoSystem.TechPlatform.ExceptionHandle;


namespace LabInfoSystem.FunctionLayer.LogManager
{
    /// <summary>
    /// sysEvent and sysEventDetail are parallel arrays indexed by the LogSubject value. Entry n of
    /// each comes from line n of its resource string, so both resources have to list events in the
    /// enum's order.
    /// </summary>
    public static class SystemLog
    {
        /// <summary>
        /// 日志事件的本地化字符
        /// </summary>
        private static string[] sysEvent;
        /// <summary>
        /// 日志事件详细信息的本地化字符
        /// </summary>
        private static string[] sysEventDetail;
        /// <summary>
        /// 本地化字符处理标志
        /// </summary>
        private static bool IsInitString = false;

        public enum DateTimeTypeFormat
        {
            Day,
            Min
        } ;
        

        #region  写入日志记录
        /// <summary>
        /// write system logs of all events
        /// </summary>
        /// <param name="logtype">event type </param>
        /// <param name="EventDetail"> event detail</param>
        public static void WriteSystemLog(LogSubject logtype, string User, string EventDetail)
        {
            /*读取T中对应的资源*/
            try
            {
                // Checked on every call, but the resources are loaded only once; while loading
                // fails, each call tries again.
                if (InitsysString())
                {
                    List<SqlParameter> Value = new List<SqlParameter>();
                    SqlParameter p = new SqlParameter();
                    p.ParameterName = "@LogType";
                    p.SqlDbType = SqlDbType.NVarChar;
                    // Indexing by (int)logtype needs at least logtype+1 resource lines. With
                    // fewer, the IndexOutOfRangeException lands in the general catch below, which
                    // records the enum name instead.
                    p.SqlValue = sysEvent[(int)logtype];
                    Value.Add(p);

                    p = new SqlParameter();
                    p.ParameterName = "@LogTime";
                    p.SqlDbType = SqlDbType.DateTime;
                    p.SqlValue = DateTime.Now;
                    Value.Add(p);

                    // The localized prefix and the caller's text are joined with no separator, so
                    // any spacing between them has to come from the resource text.
                    string Des = sysEventDetail[(int)logtype] + EventDetail ;
                    p = new SqlParameter();
                    p.ParameterName = "@Description";
                    p.SqlDbType = SqlDbType.NVarChar;
                    p.SqlValue = Des;
                    Value.Add(p);

                    p = new SqlParameter();
                    p.ParameterName = "@Operator";
                    p.SqlDbType = SqlDbType.NVarChar;
                    p.SqlValue = User;
                    Value.Add(p);

                    p = new SqlParameter();
                    p.ParameterName = "@Workstation";
                    p.SqlDbType = SqlDbType.NVarChar;
                    p.SqlValue = Environment.MachineName;
                    Value.Add(p);

                    // Parameter names double as column names, since Insert strips the "@", so the
                    // row fills LogType, LogTime, Description, Operator and Workstation. Insert's
                    // bool result is ignored, and Insert logs its own SqlExceptions.
                    ISqlOperation isql = new CSqlOperation("tblSysLog");
                    isql.Insert(Value);

                }
                else
                {
                    ExceptionLog.WriteSystemEventLog(DateTime.Now, User, sysEventDetail[(int)logtype],
                        EventDetail + "ReadResourceFailed");

                }
                
            }
            catch (SqlException se)
            {

                ExceptionLog.WriteToLogFileSql(se);
                ExceptionLog.WriteSystemEventLog(DateTime.Now, User, sysEventDetail[(int)logtype], EventDetail);
                
            }
            catch (Exception e)
            {

                ExceptionLog.WriteToLogFile(e);
                // Uses logtype.ToString() rather than the localized arrays, which may be unset or
                // too short when this branch is reached.
                ExceptionLog.WriteSystemEventLog(DateTime.Now, User, logtype.ToString(), EventDetail);
            }
        }
        #endregion

        #region  记录修改日志

        /// <summary>
        /// 数据修改，将保存按照tblModifyLog表格存储
        /// </summary>
        /// <param name="targetID">修改结果的指定ID</param>
        /// <param name="UserName">修改用户名</param>
        /// <param name="Target">修改目标</param>
        /// <param name="OrgionValue">修改前内容</param>
        /// <param name="ModifyValue">修改后内容值</param>
        public static void WriteModifyLog(DateTime SpecimenDate,string SpecimenID, string UserName
            , string Target, string OrgionValue, string ModifyValue, ISqlOperation Isql)
        {
            try
            {
                // Insert runs on the caller's ISqlOperation, so that object's table decides where
                // the row goes, and the seven parameter names must match its columns once the "@"
                // is dropped. ModifyTime is stamped here with the current local time, not taken
                // from the caller.
                List<SqlParameter> Value = new List<SqlParameter>();
                SqlParameter p = new SqlParameter();
                p.ParameterName = "@SpecimenDate";
                p.SqlDbType = SqlDbType.DateTime;
                p.SqlValue = SpecimenDate;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@SpecimenID";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = SpecimenID;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@Operator";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = UserName;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@ModifyTime";
                p.SqlDbType = SqlDbType.DateTime;
                p.SqlValue = DateTime.Now;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@Target";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = Target;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@OrignalValue";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = OrgionValue;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@CurrentValue";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = ModifyValue;
                Value.Add(p);

                Isql.Insert(Value);
            }
            catch (SqlException se)
            {
                ExceptionLog.WriteToLogFileSql(se);
                // The fallback event text joins target and values as "Target Old->New", so target
                // "Result" changed from "5.1" to "5.3" gives "Result 5.1->5.3".
                ExceptionLog.WriteSystemEventLog(DateTime.Now, UserName, "Modify", Target + " " +
                    OrgionValue + "->" + ModifyValue);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionLog.WriteSystemEventLog(DateTime.Now, UserName, "Modify", Target + " " +
                   OrgionValue + "->" + ModifyValue);
            }
        }

        public static void WriteModifyLog(string SpecimenID, string UserName
          , string Target, string OrgionValue, string ModifyValue, ISqlOperation Isql)
        {
            try
            {
                List<SqlParameter> Value = new List<SqlParameter>();
                SqlParameter p = new SqlParameter();
                p.ParameterName = "@SpecimenDate";
                p.SqlDbType = SqlDbType.DateTime;
                // Serves callers without a specimen date: SpecimenDate is stored as a database
                // NULL through DBNull.Value, and the rest matches the overload above.
                p.SqlValue = DBNull.Value;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@SpecimenID";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = SpecimenID;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@Operator";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = UserName;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@ModifyTime";
                p.SqlDbType = SqlDbType.DateTime;
                p.SqlValue = DateTime.Now;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@Target";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = Target;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@OrignalValue";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = OrgionValue;
                Value.Add(p);

                p = new SqlParameter();
                p.ParameterName = "@CurrentValue";
                p.SqlDbType = SqlDbType.NVarChar;
                p.SqlValue = ModifyValue;
                Value.Add(p);

                Isql.Insert(Value);
            }
            catch (SqlException se)
            {
                ExceptionLog.WriteToLogFileSql(se);
                ExceptionLog.WriteSystemEventLog(DateTime.Now, UserName, "Modify", Target + " " +
                    OrgionValue + "->" + ModifyValue);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionLog.WriteSystemEventLog(DateTime.Now, UserName, "Modify", Target + " " +
                   OrgionValue + "->" + ModifyValue);
            }
        }

        #endregion 

        #region export log to local file.
        /// <summary>
        /// Writes the grid as text: a header line of column titles, then one line per grid row.
        /// Each cell is padded to 50 characters and followed by a tab.
        /// </summary>
        public static bool ExportToLogFile(DataGridView dgv,int[] Length)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "LogFile(*.log)|*.log";
            dlgSave.CheckFileExists = false;
            dlgSave.RestoreDirectory = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // Relative paths are resolved against the process working directory, so resetting
                // it to the application folder makes later relative paths, such as those of the
                // resource managers, start from there.
                Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
                FileStream fs = null;
                StreamWriter sw = null;

                try
                {
                    // The existing file is deleted first because OpenOrCreate alone would write
                    // from the start of the file and leave any longer old content at the end.
                    if (File.Exists(dlgSave.FileName))
                        File.Delete(dlgSave.FileName);
                    fs = new FileStream(dlgSave.FileName, FileMode.OpenOrCreate, FileAccess.Write);
                    // Encoding.Unicode writes UTF-16 little-endian text with a byte order mark.
                    sw = new StreamWriter(fs, Encoding.Unicode);
                    StringBuilder sbBuilder = new StringBuilder();

                    foreach (DataGridViewColumn col in dgv.Columns)
                    {
                        // PadRight only widens: "User" becomes "User" plus 46 spaces, while a
                        // 60-character title is kept whole and pushes the later columns out of
                        // line.
                        sbBuilder.Append(col.HeaderText.ToString().PadRight(50, ' '));
                        sbBuilder.Append("\t");
                    }
                    sw.WriteLine(sbBuilder.ToString());
                    sbBuilder.Remove(0, sbBuilder.Length);
                    foreach (DataGridViewRow Row in dgv.Rows)
                    {
                        for (int i = 0; i < dgv.Columns.Count; i++)
                        {
                            // FormattedValue is the text the grid displays, not the underlying
                            // cell value, so dates and numbers are written as shown on screen.
                            sbBuilder.Append(Row.Cells[i].FormattedValue.ToString().PadRight(50, ' '));
                            sbBuilder.Append("\t");
                        }
                        sw.WriteLine(sbBuilder.ToString());
                        sbBuilder.Remove(0, sbBuilder.Length);
                    }
                    sw.Write(sbBuilder.ToString());

                }
                catch (Exception ex)
                {
                   ExceptionLog.WriteToLogFile(ex);
                   MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                   // Write failures are logged, shown to the user and reported as false; the
                   // finally block still closes the writer before the method returns.
                   return false;
                }
                finally
                {
                    try
                    {
                        if (sw != null)
                        {
                            // Closing the writer flushes its buffer and also closes fs, which it
                            // owns. A failure while closing is shown to the user but does not
                            // change the true result.
                            sw.Close();
                        }
                    }
                    catch (IOException ioe)
                    {
                        MessageBox.Show(ioe.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Dispose();
                        }
                    }
                }
            }
            // True, even after a cancelled dialog; a failed write returns false above.
            return true;
        }
        #endregion 
        private static bool InitsysString()
        {
            // On success the strings are loaded once per process. If either resource is null or
            // empty, nothing is cached and false is returned, so the next call tries again.
            if (!IsInitString)
            {
                string sysEventStr = ResourceManager.GetString("SystemLog.SystemLogEvent.Text");

                string sysEventDetailStr = ResourceManager.GetString("SystemLog.SystemLogEventDetail.Text");



                if (!string.IsNullOrEmpty(sysEventStr) && !string.IsNullOrEmpty(sysEventDetailStr))
                {
                    // Splits on '\n' only, so each line of a resource becomes one array entry.
                    SystemLog.sysEvent = sysEventStr.Split('\n');
                    SystemLog.sysEventDetail = sysEventDetailStr.Split('\n');
                    IsInitString = true;
                    return true;
                }
                return false;
            }
            return true;
        }

    }
}
