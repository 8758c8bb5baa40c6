/*
 * Static helpers for the result-entry screen. NextSample and PreSample move the selection in a
 * grid one row at a time and report when the edge is reached. QueryUnitState turns a patient age,
 * an age-unit name and a gender name into an AgeUnitState group. It resolves the names to codes
 * through GetGenderAndAgeUnitCode and then compares the age against rows of the AgeUnitRange
 * table, with CaculAgeUnit handling the general case. GetCellStyle and GetCellStyleM use such a
 * group, or given limits, to build a reference-range string and a colored cell style for a result.
 * The remaining methods look up same-day repeat samples, flag them, and build quoted date
 * literals.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Quavito.DAL;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public static class InputManagerFunction
    {
        /// <summary>
        /// Returns true when nothing is selected or the selection could not move past the last row.
        /// In both cases the caller has reached the end.
        /// </summary>
        public static bool NextSample(DataGridView dgv)
        {
            bool isEndRow = false;
            int i = 0;
            int j = dgv.SelectedRows.Count;
            switch (j)
            {
                case 0:
                    return true;
                case 1:
                    // With a single selected row, the target is the next row. Selected row 4 gives
                    // i = 5.
                    i = dgv.SelectedRows[0].Index + 1;
                    break;
                default:
                    foreach (DataGridViewRow dgvrow in dgv.SelectedRows)
                    {
                        // With several rows selected, the loop only reassigns the current cell's
                        // row on each pass. As a result, the selection collapses onto the row
                        // holding the current cell.
                        i = dgv.CurrentCell.RowIndex;
                    }
                   
                        break;
            }

            // Every old selection is cleared first so that only the target row ends up selected.
            foreach (DataGridViewRow dgvr in dgv.SelectedRows)
            {
                dgvr.Selected = false;
            }

            try
            {
                dgv.Rows[i].Selected = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An index past the end (for example i = 10 in a 10-row grid) throws. The catch
                // then selects the last row and reports the end.
                dgv.Rows[dgv.Rows.Count - 1].Selected = true;
                isEndRow = true;
            }
            return isEndRow;
        }
        /// <summary>
        /// This mirrors NextSample in the other direction. dt is not read. The method returns true
        /// when nothing is selected or when moving above row 0 was attempted.
        /// </summary>
        public static bool PreSample(DataTable dt, DataGridView dgv)
        {
            int i = 0;
            bool isNotEndRow = false;
            int j = dgv.SelectedRows.Count;
            switch (j)
            {
                case 0:
                    return true;
                case 1:
                    i = dgv.SelectedRows[0].Index - 1;
                    break;
                default:
                    foreach (DataGridViewRow dgvrow in dgv.SelectedRows)
                    {
                        i = dgv.CurrentCell.RowIndex;
                    }
                    break;
            }

            foreach (DataGridViewRow dgvr in dgv.SelectedRows)
            {
                dgvr.Selected = false;
            }

            try
            {
                dgv.Rows[i].Selected = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Selecting the first row at index 0 gives i = -1. The indexer throws, so the
                // first row is selected again and the edge is reported.
                dgv.Rows[0].Selected = true;
                isNotEndRow = true;
            }
            return isNotEndRow;
        }


        /// <summary>
        /// Turns the age-unit and gender names into their codes by loading both foundation tables
        /// and keying them by name. It returns false with both codes at 0 when loading or lookup
        /// fails, or when the age unit is unknown. An unknown gender still returns true, with
        /// GenderCode 0.
        /// </summary>
        private static bool GetGenderAndAgeUnitCode(string AgeUint, string Gender, out int AgeCode, out int GenderCode)
        {
            FoundationDataManager ageUnitManager = new FoundationDataManager(FoundationDataEnum.AgeUnit);
            FoundationDataManager genderManager = new FoundationDataManager(FoundationDataEnum.Gender);
            DataTable dtGender = new DataTable("Gender");
            DataTable dtAge = new DataTable("Age");
            try
            {
                ageUnitManager.GetData(dtAge);
                genderManager.GetData(dtGender);
            }
            catch (Exception ex)
            {
                AgeCode = 0;
                GenderCode = 0;
                ExceptionLog.WriteToLogFile(ex);
                return false;
            }

            DataRow ageDataRow;
            DataRow genderDataRow;
            // Rows.Find needs a primary key, so the name columns are made the keys before the
            // lookups below.
            dtAge.PrimaryKey = new DataColumn[] { dtAge.Columns["AgeUnitName"] };
            ageDataRow = null;
            genderDataRow = null;

            dtGender.PrimaryKey = new DataColumn[] { dtGender.Columns["GenderName"] };
            try
            {
                ageDataRow = dtAge.Rows.Find(AgeUint);
                genderDataRow = dtGender.Rows.Find(Gender);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                AgeCode = 0;
                GenderCode = 0;
                return false;
            }
            if(ageDataRow == null)
            {
                AgeCode = 0;
                GenderCode = 0;
                return false;
            }
            AgeCode = (int)ageDataRow["AgeUnitCode"];

            // Gender is optional: a missing match leaves code 0 instead of failing the whole
            // lookup.
            if(genderDataRow == null)
            {
                GenderCode = 0;
            }
            else
            {
                GenderCode = (int)genderDataRow["GenderCode"];
            }

            return true;
        }

        //检查当前的状态
        public static AgeUnitState QueryUnitState(double age, string AgeUnit, string gender)
        {
            int AgeCode;
            int GenderCode;

            if (!GetGenderAndAgeUnitCode(AgeUnit, gender, out AgeCode, out GenderCode))
            {
                // Unresolvable names fall back to the Common group instead of raising an error.
                return AgeUnitState.Common;
            }
            // An age within ±0.001 of zero is treated as not entered.
            if (age < 0.001f && age > -0.001f)//如果输入年龄未输入，则使第一个常规为选中的
            {
                return AgeUnitState.Common;
            }

            DataTable dt = new DataTable();
            //年龄单位分段的值
            FoundationDataManager manager = new FoundationDataManager(FoundationDataEnum.AgeUnitRange);
            // The rows are used by fixed position. Rows 0 and 1 are the ranges CaculAgeUnit picks
            // for Man and Woman. Row 2 maps to Child, row 3 to Baby, and row 4 to NewBaby. The
            // table must therefore hold at least five rows in that order.
            manager.GetData(dt);

                switch (AgeCode)
                {
                    //岁
                    case (int)LaboratoryAgeUints.Year:
                        switch (GenderCode)
                        {
                            case (int)Genders.Man:
                            case (int)Genders.Woman:
                            case (int)Genders.NonSelect:
                                // For adults or no gender selected, the year limits are used
                                // unscaled (k = 1).
                                return CaculAgeUnit(age, dt, GenderCode, 1);
                            case (int)Genders.Child:

                                // For the Child gender, the Baby range is checked first, from its
                                // upper limit only. After that comes the Child range. Any other
                                // age falls back to Common.
                                if (age <= (int)dt.Rows[3]["HighAge"])
                                {
                                    return AgeUnitState.Baby;
                                }
                                else if (age >= (int)dt.Rows[2]["LowAge"] && age <= (int)dt.Rows[2]["HighAge"])
                                {
                                    return AgeUnitState.Child;
                                }
                                else
                                {
                                    return AgeUnitState.Common;
                                }
                            default:
                                return AgeUnitState.Common;
                        }

                    //月
                    case (int)LaboratoryAgeUints.Month://在婴儿的范围里面
                        // The month age is multiplied by 30 to compare against row 3's lower
                        // limit, and row 3's upper limit is multiplied by 12. If that upper limit
                        // is 3, ages up to 36 months qualify.
                        if (age * 30f >= (int)dt.Rows[3]["LowAge"] && age <= (int)dt.Rows[3]["HighAge"] * 12)
                        {
                            return AgeUnitState.Baby;
                        }
                        else if (age * 30 <= (int)dt.Rows[4]["HighAge"])//如果小于30天按天计算
                        {
                            return AgeUnitState.NewBaby;
                        }
                        else
                        {
                            return CaculAgeUnit(age, dt, GenderCode, 12);
                        }
                    //天
                    case (int)LaboratoryAgeUints.Day:
                        // Day ages are compared against row 4's limit directly. The Child and
                        // general checks multiply the year limits by 365.
                        if (age <= (int)dt.Rows[4]["HighAge"])
                        {
                            return AgeUnitState.NewBaby;
                        }
                        else if (age <= 365 * (int)dt.Rows[3]["HighAge"] && age >= (int)dt.Rows[3]["LowAge"])
                        {
                            return AgeUnitState.Baby;
                        }
                        else if (age <= 365 * (int)dt.Rows[2]["HighAge"] && age >= 365 * (int)dt.Rows[2]["LowAge"])
                        {
                            return AgeUnitState.Child;
                        }
                        else
                        {
                            return CaculAgeUnit(age, dt, GenderCode, 365);
                        }

                    //小时
                    case (int)LaboratoryAgeUints.Hour:
                        // Hours are compared against row 4's limit multiplied by 24. Every larger
                        // hour count is grouped as Baby.
                        if (age <= 24 * (int)dt.Rows[4]["HighAge"])
                        {
                            return AgeUnitState.NewBaby;
                        }
                        else
                        {
                            return AgeUnitState.Baby;
                        }
                    default:
                        return AgeUnitState.Common;
                }
        }

        //判断性别年龄
        private static AgeUnitState CaculAgeUnit(double age, DataTable dt, int genderCode, int k)
        {
            AgeUnitState result = AgeUnitState.Common;
            int i = 0;
            // For any gender other than Woman, i stays 0, so the Man row's range is the one
            // tested.
            if (genderCode == (int)Genders.Man)
            {
                i = 0;
            }
            if (genderCode == (int)Genders.Woman)
            {
                i = 1;
            }

            if (age >= k * (int)dt.Rows[i]["LowAge"] && age <= k * (int)dt.Rows[i]["HighAge"])
            {
                // A gender that is neither Man nor Woman can match the row-0 range here and still
                // leave the result as Common.
                if (genderCode == (int)Genders.Man)
                {
                    result = AgeUnitState.Man;
                }
                if (genderCode == (int)Genders.Woman)
                {
                    result = AgeUnitState.Woman;
                }
                
            }
            else if (age <= k * (int)dt.Rows[3]["HighAge"])
            {
                result = AgeUnitState.Baby;
            }
            else if (age >= k * (int)dt.Rows[2]["LowAge"] && age <= k * (int)dt.Rows[2]["HighAge"])
            { 
                result = AgeUnitState.Child;
            }
            else
            {
                result = AgeUnitState.Common;
            }
            return result;
        }


        /// <summary>
        /// Fetches the High and Low limits for the item and age group, then formats the reference
        /// range and picks a style and hint. It returns false with null style and empty strings
        /// when no definition row exists. Otherwise it always returns true.
        /// </summary>
        public static bool GetCellStyle(double result, int ItemID, AgeUnitState age, string refValueFormat, out string Hintstr, out DataGridViewCellStyle style, out string strRefValue)
        {
            Quavito.DAL.IDataManager manager = Quavito.DAL.DataManagerFactroy.CreateDataManager(Quavito.DAL.ComplexDataEnum.ItemDefine);
            // The filter is assembled from two integers, one being the numeric value of the
            // AgeUnitState.
            string SqlWhere = "ItemID = " + ItemID.ToString() + " AND GroupID = " + ((int)age).ToString();
            DataTable dt = manager.SynQuery(SqlWhere);
            double high = 0, low = 0;
           
            if (dt == null || dt.Rows.Count==0)
            {
                style = null;
                Hintstr = ""; 
                strRefValue = "";
                return false;
            }
            // The unboxing casts require the High and Low columns to hold doubles.
            high = (double)dt.Rows[0]["High"];
            low = (double)dt.Rows[0]["Low"];

            if (refValueFormat == "")
            {
                // With no format given, three decimals are used: low 3.5 and high 5.5 give
                // "3.500-5.500".
                strRefValue = low.ToString("F3") + "-" + high.ToString("F3");
            }
            else
            {
                strRefValue = low.ToString(refValueFormat) + "-" + high.ToString(refValueFormat);
            }


            // The comparison order matters. A value above high is flagged high. A value at or
            // above zero and below low is flagged low. A negative value gets a plain style with no
            // color and no hint. Everything else, including values exactly at the limits, is
            // colored normal.
            if (result > high)
            {//如果升高设置为 

                style = new DataGridViewCellStyle();
                style.ForeColor = Color.FromArgb(App.config.disResultCfg.HighColor);
                Hintstr = App.config.disResultCfg.HighResultText; 
                
                return true;

            }
            else if (result < low && result >= 0)
            {//如果小于的设置为
                style = new DataGridViewCellStyle();
                style.ForeColor = Color.FromArgb(App.config.disResultCfg.LowColor);

                Hintstr = App.config.disResultCfg.LowResultText;
                

                return true;
            }
            else if (result < 0)
            {
                style = new DataGridViewCellStyle();                
                Hintstr = "";

                return true;
            }
            else
            {
                style = new DataGridViewCellStyle();
                style.ForeColor = Color.FromArgb(App.config.disResultCfg.NormalColor);
                Hintstr = "";
                
                return true;
            }
            
        }
        /// <summary>
        /// Uses the same formatting and classification as GetCellStyle, but takes the limits from
        /// the caller instead of the item definition. It always returns true.
        /// </summary>
        public static bool GetCellStyleM(double result, double high, double low, string refValueString, out string Hintstr, out DataGridViewCellStyle style, out string refValue)
        {            
           if (refValueString == "")
            {
                refValue = low.ToString("F3") + "-" + high.ToString("F3");
            }
            else
            {
                refValue = low.ToString(refValueString) + "-" + high.ToString(refValueString);
            }

            if (result > high)
            {//如果升高设置为 

                style = new DataGridViewCellStyle();
                style.ForeColor =Color.FromArgb( App.config.disResultCfg.HighColor);
                Hintstr = App.config.disResultCfg.HighResultText; 
                return true;

            }
            else if (result < low && result >= 0)
            {//如果小于的设置为
                style = new DataGridViewCellStyle();
                style.ForeColor = Color.FromArgb(App.config.disResultCfg.LowColor);
                Hintstr = App.config.disResultCfg.LowResultText;
                
                return true;
            }
            else if (result < 0)
            {
                style = new DataGridViewCellStyle();
                Hintstr = "";
                return true;
            }
            else
            {
                style = new DataGridViewCellStyle();
                style.ForeColor =Color.FromArgb( App.config.disResultCfg.NormalColor);
                Hintstr = "";
                return true;
            }
        }

        /// <summary>
        /// Finds result rows whose InspectTime falls on the same calendar day as date and whose
        /// SpecimenID matches. Time of day is ignored because only year, month and day are
        /// compared. A SqlException is logged and turned into a false return with a null table.
        /// Other exceptions propagate. Any table passed in is replaced.
        /// </summary>
        public static bool GetRepeatSampleInfo(ref DataTable dtRepeatTemp, string SampleId, DateTime date)
        {
            string SqlWhere = "Year(InspectTime)=Year(@InspectTime) and Month(InspectTime)=Month(@InspectTime) and Day(InspectTime)=Day(@InspectTime) and SpecimenID = @SpecimenID";
            DbParameter parameter = DataAccess.CreateParameter();
            parameter.ParameterName = "@InspectTime";
            parameter.DbType = DbType.DateTime;
            parameter.Value = date.Date;

            DbParameter parameiter = DataAccess.CreateParameter();
            parameiter.ParameterName = "@SpecimenID";
            parameiter.DbType = DbType.String;
            parameiter.Value = SampleId;

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InspectResult);
            dtRepeatTemp = null;
            try
            {
                dtRepeatTemp = manager.SynQuery(SqlWhere, parameter, parameiter);
            }
            catch (SqlException ex)
            {
                dtRepeatTemp = null;
                ExceptionLog.WriteToLogFileSql(ex);
            }

            if (dtRepeatTemp == null || dtRepeatTemp.Rows.Count==0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the row by primary key, so dtRepeat must have a single-column key that matches
        /// dateReceiveTime. Otherwise Find throws. A missing row leaves the table unchanged.
        /// Deselecting stores DBNull rather than false.
        /// </summary>
        public static void SetRepeatUsedSign(DateTime dateReceiveTime, DataTable dtRepeat, bool Selected)
        {
            DataRow drow = dtRepeat.Rows.Find(dateReceiveTime);
            if (drow != null)
            {
                if (!Selected)
                {
                    drow["Checked"] = DBNull.Value;
                    return;
                }
                drow["Checked"] = true;
            }
        }

        /// <summary>
        /// Builds a quoted literal for midnight of the given day. Month and day are not
        /// zero-padded: month 3 and day 5 appear as "-3-5".
        /// </summary>
        public static string BuildDateString(DateTime date)
        {
            StringBuilder sb = new StringBuilder(50);
            sb.Append("'");
            sb.Append(date.Year.ToString());
            sb.Append('-');
            sb.Append(date.Month);
            sb.Append('-');
            sb.Append(date.Day);
            sb.Append(" ");
            sb.Append("00");
            sb.Append(":");
            sb.Append("00");
            sb.Append(":");
            sb.Append("00");
            sb.Append(".");
            sb.Append("000");
            sb.Append("'");
            return sb.ToString();

        }

        /// <summary>
        /// Same quoted form as BuildDateString, but keeps the time of day. The hour is unpadded,
        /// minutes and seconds are padded to two digits, and milliseconds to three.
        /// </summary>
        public static string BuildLongDateString(DateTime date)
        {
            StringBuilder sb = new StringBuilder(50);
            sb.Append("'");
            sb.Append(date.Year.ToString());
            sb.Append('-');
            sb.Append(date.Month);
            sb.Append('-');
            sb.Append(date.Day);
            sb.Append(" ");
            sb.Append(date.Hour);
            sb.Append(":");
            sb.AppendFormat("{0:D2}", date.Minute);
            sb.Append(":");
            sb.AppendFormat("{0:D2}", date.Second);
            sb.Append(".");
            sb.AppendFormat("{0:D3}", date.Millisecond);
            sb.Append("'");
            return sb.ToString();

        }


    }
}
