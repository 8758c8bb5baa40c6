/*
 * Merges specimen and instrument-result data into an in-memory sample-list DataTable and produces
 * the next specimen number. Every merge looks up a row by the table's two-column primary key,
 * given as specimen number then the date part of the inspection time. It then either updates that
 * row in place or fills a new one and adds it. One path reads patient fields from form controls,
 * another records an instrument result and counts it, and a third copies a row fetched through
 * IInputMangerEx. ResultMatchBasicInfo runs that third path on the grid's thread, and
 * AutoAddSampleID increments a specimen number as a decimal string within a width limit.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

#endregion

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public static class Match
    {
        /// <summary>
        /// Upserts the row for the specimen number and date shown on the form; patient fields are
        /// overwritten on an existing row, while its ResultNum and IsAudited are kept.
        /// </summary>
        public static void BasicInformatinMatch(DataTable dtSampleList,
            Dictionary<ControlNames, ControlInfoEx<Control>> dictionary)
        {
            // The dictionary must hold every ControlNames key read below and the inspection-date
            // entry must wrap a DateTimePicker, or the lookup or cast throws.
            DateTimePicker dateTimePicker =
                (DateTimePicker) dictionary[ControlNames.dateInspectDate].control;
            // Only the date part is used, so entries made at different times on the same day share
            // one row.
            object[] obj = new object[]
            {dictionary[ControlNames.numSpecimenNo].control.Text.Trim(), dateTimePicker.Value.Date};
            DataRow dr = dtSampleList.Rows.Find(obj);
            bool IsFind = false;
            if (dr == null)
            {
                dr = dtSampleList.NewRow();
                dr["ResultNum"] = 0;
                dr["HaveSpecimenInfo"] = true;
                dr["IsAudited"] = false;
            }
            else
                IsFind = true;
            dr["HaveSpecimenInfo"] = true;
            dr["Patienttype"] = dictionary[ControlNames.comboPatientType].control.Text.Trim();
            dr["PatientID"] = dictionary[ControlNames.numPatientNo].control.Text.Trim();
            dr["PatientName"] = dictionary[ControlNames.txtPatientName].control.Text.Trim();
            dr["PatientGender"] = dictionary[ControlNames.comboGender].control.Text.Trim();
            // The age number comes from the age-type entry's child control; empty text stores
            // DBNull, while non-numeric or blank-but-spaced text makes float.Parse throw before a
            // new row is added.
            if (string.IsNullOrEmpty(dictionary[ControlNames.comboAgeType].childControl.Text))
                dr["PatientAge"] = DBNull.Value;
            else
                dr["PatientAge"] = float.Parse(dictionary[ControlNames.comboAgeType].childControl.Text.Trim());
            dr["AgeUnit"] = dictionary[ControlNames.comboAgeType].control.Text.Trim();
            dr["SpecimenID"] = dictionary[ControlNames.numSpecimenNo].control.Text.Trim();
            dr["InspectTime"] = dateTimePicker.Value.Date;
            dr["Inspector"] = dictionary[ControlNames.xComInspector].control.Text.Trim();
            // An existing row was edited in place, so only a new row needs adding.
            if (!IsFind)
                dtSampleList.Rows.Add(dr);
        }

        /// <summary>
        /// 匹配结果相关信息
        /// </summary>
        /// <param name="dtSampleList"></param>
        public static void ResultInfoMatch(DataTable dtSampleList, ReceiveResultInfo recInfo)
        {
            DataRow dr;
            bool IsFind = false;
            // A result for a specimen with no row yet creates one flagged as lacking specimen
            // information; BasicInformatinMatch later fills that row and sets the flag.
            object[] obj = new object[2] {recInfo.SampleId, recInfo.InspectDate.Date};

            dr = dtSampleList.Rows.Find(obj);
            if (dr == null)
            {
                dr = dtSampleList.NewRow();
                dr["InspectTime"] = recInfo.InspectDate.Date;
                dr["SpecimenID"] = recInfo.SampleId;
                dr["HaveSpecimenInfo"] = false;
                dr["IsAudited"] = false;
                dr["ResultNum"] = 0;
                dr["IsPrinted"] = false;
                IsFind = false;
            }
            else
                IsFind = true;
            dr["IsSended"] = true;
            dr["Instrument"] = recInfo.MachineName;
            dr["ReceiveTime"] = recInfo.ReceiveTime;

            // DataRow's indexer yields DBNull rather than null, so IsNull is the effective check;
            // a missing count restarts at 1, otherwise it grows by one, so a new row's 0 becomes 1
            // and an existing 3 becomes 4.
            if (dr["ResultNum"] == null || dr.IsNull("ResultNum"))
                dr["ResultNum"] = 1;
            else
                dr["ResultNum"] = (int) (dr["ResultNum"]) + 1;
            if (!IsFind)
                dtSampleList.Rows.Add(dr);
        }

        /// <summary>
        /// Overwrites the local row for the result's specimen and date with the first row returned
        /// through IInputMangerEx, only when that query's return value is positive.
        /// </summary>
        public static void ResultInfoMatch(DataTable dtSampleList, ReceiveResultInfo recInfo, IInputMangerEx IInput)
        {
            DataTable dt = null;
            try
            {
                if (IInput.QuerySelectedRowInSampleList(ref dt, recInfo.SampleId, recInfo.InspectDate.Date) > 0)
                {
                    DataRow dr;
                    object[] obj = new object[2] {recInfo.SampleId, recInfo.InspectDate.Date};
                    dr = dtSampleList.Rows.Find(obj);
                    if (dr == null)
                    {
                        dr = dtSampleList.NewRow();
                        // Columns are copied by name, so every column of the fetched table must
                        // exist in dtSampleList; only its first row is used.
                        foreach (DataColumn col in dt.Columns)
                        {
                            dr[col.ColumnName] = dt.Rows[0][col.ColumnName];
                        }
                        dtSampleList.Rows.Add(dr);
                    }
                    else
                    {
                        foreach (DataColumn col in dt.Columns)
                        {
                            dr[col.ColumnName] = dt.Rows[0][col.ColumnName];
                        }
                    }
                }
            }
            catch (LabInfoSystem.TechPlatform.ExceptionHandle.SqlConnectionErrorException err)
            {
                // A connection error is shown in a message box and swallowed; other exceptions
                // reach the caller.
                MessageBox.Show(err.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Has the same signature as ResultMatchBasicInfo so that method can hand itself to
        /// Control.Invoke.
        /// </summary>
        private delegate void CallBackProc(DataGridView dgv, DataTable dtSampleList,
            ISampleList Isample, ReceiveResultInfo recInfo, IInputMangerEx IInput);

        public static void ResultMatchBasicInfo(DataGridView dgv, DataTable dtSampleList,
            ISampleList Isample, ReceiveResultInfo recInfo, IInputMangerEx IInput)
        {
            // Called from another thread, it reruns itself on the grid's thread through the
            // blocking Invoke and returns, so the table and controls are touched on that thread.
            if (dgv.InvokeRequired)
            {
                object[] param = new object[5] {dgv, dtSampleList, Isample, recInfo, IInput};
                CallBackProc cb = new CallBackProc(ResultMatchBasicInfo);
                dgv.Invoke(cb, param);
                return;
            }
            // The row count is taken before merging to tell whether the grid was empty beforehand.
            int count = dgv.Rows.Count;
            Match.ResultInfoMatch(dtSampleList, recInfo, IInput);
            Isample.AddComboBoxMachineItem(recInfo.MachineName);
            // When the grid had no rows before this merge, any selection the new rows brought is
            // cleared.
            if (count == 0)
            {
                foreach (DataGridViewRow row in dgv.SelectedRows)
                    row.Selected = false;
            }
            return;
        }

        /// <summary>
        /// 执行扫描到样本列表换行
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="length"></param>
        /// <param name="NewID"></param>
        public static void AutoAddSampleID(string SampleID, int length, out string NewID)
        {
            // Empty or null input starts numbering at "1"; length is the maximum width, and with
            // length 5 "123" gives "124", "129" gives "130" and "99" gives "100".
            if (string.IsNullOrEmpty(SampleID))
            {
                NewID = "1";
                return;
            }
            // The capacity is only a hint; the builder grows past length when a digit is
            // prepended.
            StringBuilder str = new StringBuilder(length);
            str.Append(SampleID);
            try
            {
                /// 首先从右边开始增值，每一位加1当遇到小于9的数时返回新的ID，遇到9时继续向高位加
                for (int i = SampleID.Length - 1; i >= 0; i--)
                {
                    // Char.IsNumber also accepts non-ASCII numerals; one that int.Parse rejects
                    // throws, and the catch returns the input unchanged.
                    if (Char.IsNumber(SampleID[i]))
                    {
                        int num = int.Parse(SampleID[i].ToString());

                        if (num == 9)
                        {
                            /// 计算到达输入框的宽度
                            if (SampleID.Length >= length && i == 0)
                            {
                                // At full width a carry out of the leftmost digit wraps the whole
                                // ID to "1": "99" with length 2 becomes "1".
                                str.Remove(0, str.Length);
                                str.Append(1);
                            }
                            else
                            {
                                num = 0;
                                // The 9 becomes 0 and the loop continues left to carry.
                                str[i] = num.ToString()[0];
                                if (i == 0)
                                {
                                    // The carry passed the leftmost digit while width remains, so
                                    // a leading 1 is added, giving "100" from "99".
                                    str.Insert(0, 1);
                                }
                            }
                        }
                        /// 当ID中不是全为9时的情况
                        else
                        {
                            num++;
                            str[i] = num.ToString()[0];
                            break;
                        }
                    }
                    else
                    {
                        ///ID一般都是数字,如果输入的ID中出现非数字字符则在其右边加上新加的字符
                        ///同时判断长度是否正常
                        if (SampleID.Length < length)
                        {
                            // A non-digit is reached only when it is last or every digit to its
                            // right was a 9 now zeroed, so inserting 1 after it finishes the step:
                            // with length 5, "A" becomes "A1" and "A9" becomes "A10".
                            str.Insert(i + 1, 1);
                        }
                        else
                        {
                            // At full width the zeroed digits after the non-digit are cut and a
                            // single 0 is appended, so "AB99" with length 4 becomes "AB0" and "A"
                            // with length 1 becomes "A0".
                            str.Remove(i + 1, SampleID.Length - 1 - i);
                            str.Append(0);
                        }
                        break;
                    }
                }
                NewID = str.ToString();
            }
            catch (Exception err)
            {
                // Any failure is logged and the original ID is returned unchanged.
                LabInfoSystem.TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(err);
                NewID = SampleID;
            }
        }
    }
}
