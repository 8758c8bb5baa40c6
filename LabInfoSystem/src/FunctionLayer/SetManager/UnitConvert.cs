/*
 * Converts analyser results between units and supplies display formats, using unit tables read
 * from Config\Unit.XML into one static DataSet shared by all instances. InitUnitSource must run
 * first; until it succeeds no table is found, so Convert returns an empty string,
 * GetFormatInfoByUnit returns false and UnitNames returns null. FindTable maps an item name to its
 * table and sends the differential count items and percentage items to shared tables. Each table
 * is searched by unit name for a Power factor and a pattern: Format for class code 1, FormatT for
 * class code 0. A "-" pattern marks a unit that is unavailable for that class.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace LabInfoSystem.FunctionLayer.SetManager
{
    public class UnitConvert
    {
        /// <summary>
        /// Indexed by the number of digits after the last '.' in a format pattern, so patterns may
        /// carry at most four decimals; "0.00" selects "F2".
        /// </summary>
        string[] Display = new string[] { "F0", "F1", "F2", "F3", "F4" };
        string[] Groups = new string[] { "WBCGroup", "RBC", "HGB", "MCV", "RDW-CV", "RDW", 
                                                     "HCT", "PDW", "PercentGroup", "PLT", "MCHC", "MCH",
                                                     "RDW-SD", "MPV", "PCT", "P-LCR" };

        /// <summary>
        /// Item names whose units come from the shared WBCGroup table. The Five lists apply to
        /// class code 1 and the Three lists to class code 0.
        /// </summary>
        string[] WBCGroupFive = new string[] { "WBC", "Lymph#", "Mon#", "ALY#", "LIC#", "Eos#", "Neu#", "Bas#", "Gran#" };
        string[] WBCGroupThree = new string[] { "WBC", "Lymph#", "Mid#", "Gran#", "Mon#" };
        string[] PercentGroupFive = new string[] { "Lymph%", "Mon%", "ALY%", "LIC%", "Eos%", "Neu%", "Bas%", "Gran%" };
        string[] PercentGroupThree = new string[] { "Lymph%", "Mid%", "Gran%", "Mon%", "Eos%" };

        public UnitConvert()
        {

        }

        /// <summary>
        /// 加载_UnitTable_DataTable数据源
        /// </summary>
        public static void InitUnitSource()
        {
            try
            {
                // ReadSchema takes the table layout from the file itself, and Rows.Find below
                // needs that layout to define a primary key. Any failure is swallowed and leaves
                // dsUnit empty.
                dsUnit.ReadXml(Application.StartupPath + "\\Config\\Unit.XML", System.Data.XmlReadMode.ReadSchema);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Static, so one load serves every UnitConvert instance and all of them see the same
        /// tables.
        /// </summary>
        private static DataSet dsUnit = new DataSet();
        /// <summary>
        /// 转换单位,返回已转换好的显示的字符串　
        /// </summary>
        /// <param name="machineResult">仪器原始结果</param>
        /// <param name="machineUnit">仪器单位</param>
        /// <param name="softUnit">软件单位</param>
        /// <param name="itemShortName">项目名称</param>
        /// <param name="ClassCode">表类型,血细胞(1),血细胞三分群(0)</param>
        /// <param name="refValueFormmat">输出一个格式字符串</param>
        /// <returns>已转换好的单位显示的结果　</returns>
        public string Convert(ref double machineResult, string machineUnit, string softUnit, string itemShortName, int ClassCode, out string refValueFormmat)
        {
            refValueFormmat = "";
            // Only class codes 0 and 1 have pattern columns; any other code gives an empty result
            // and an empty format.
            if (ClassCode < 0 || ClassCode > 1)
            {
                return "";
            }
            string tableName = FindTable(itemShortName, ClassCode);

            string result = "";

            if (dsUnit.Tables.Contains(tableName))
            {
                DataTable dtTable = dsUnit.Tables[tableName];

                // Rows.Find searches by primary key, so both units must be rows of the same item
                // table. If either is missing, the result stays empty.
                DataRow machineUnitDataRow = dtTable.Rows.Find(machineUnit);

                DataRow softUnitDataRow = dtTable.Rows.Find(softUnit);

                if (machineUnitDataRow != null && softUnitDataRow != null)
                {
                    // The casts unbox, so the Power column must hold doubles.
                    double prePower = (double)machineUnitDataRow["Power"]; //获取３次幂
                    double currentPower = (double)softUnitDataRow["Power"]; //获取现在的单位3次幂

                    // Picks the pattern column for the class code. A "-" pattern means the unit is
                    // not offered, and the result stays empty.
                    string refFormat = ClassCode == 1 ? softUnitDataRow["Format"].ToString() : softUnitDataRow["FormatT"].ToString();
                    if (refFormat != "-")
                    {
                        int i = refFormat.LastIndexOf('.');
                        int j = 0;
                        if (i != -1)
                        {
                            // Counts the digits after the last '.'. For "0.00", i is 1 and j is 4
                            // - 1 - 1 = 2, so refValueFormmat becomes "F2"; a pattern without '.'
                            // gives "F0".
                            j = refFormat.Length - i - 1;
                        }
                        refValueFormmat = Display[j];
                        // A result below -0.0001 is not converted. The pattern itself is shown
                        // with the current culture's decimal separator, and machineResult keeps
                        // its value.
                        if (machineResult < -0.0001)
                        {
                            result = refFormat.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        }
                        else
                        {
                            // Scales by the ratio of the two powers. For example, 5 with Power
                            // 1000 shown in a unit of Power 1 gives 5000, which replaces
                            // machineResult through the ref parameter and is formatted with the
                            // chosen "F" string.
                            double temp = (machineResult * prePower / currentPower);
                            machineResult = temp;
                            result = temp.ToString(refValueFormmat);

                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据单位获取试剂显示格式 
        /// </summary>
        /// <param name="Unit"></param>
        /// <param name="itemShortName"></param>
        /// <param name="ClassCode"></param>
        /// <param name="displayString"></param>
        /// <param name="formatString"></param>
        public bool GetFormatInfoByUnit(string Unit, string itemShortName, int ClassCode, ref string displayString, ref string formatString)
        {
            if (ClassCode < 0 || ClassCode > 1)
            {
                return false;
            }
            bool returnValue = false;
            string tableName = FindTable(itemShortName, ClassCode);
            if (dsUnit.Tables.Contains(tableName))
            {
                DataTable dtTable = dsUnit.Tables[tableName];
                DataRow curRow;
                curRow = dtTable.Rows.Find(Unit);
                if (curRow != null)
                {
                    // displayString is written before the "-" test, so a disabled unit leaves it
                    // as "-" while the method returns false and formatString unchanged.
                    displayString = ClassCode == 1 ? curRow["Format"].ToString() : curRow["FormatT"].ToString();
                    if (displayString != "-")
                    {
                        int i = displayString.LastIndexOf('.');
                        int j = 0;
                        if (i != -1)
                        {
                            j = displayString.Length - i - 1;
                        }
                        // Uses the same decimal count as Convert, but here the returned pattern
                        // itself carries the current culture's decimal separator.
                        displayString = displayString.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        formatString = Display[j];
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// 查找时间哪个表
        /// </summary>
        /// <param name="itemShortName"></param>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public string FindTable(string itemShortName, int classCode)
        {
            string[] PercentGroup = null;
            string[] WBCGroup = null;
            string tableName;
            switch (classCode)
            {
                case 0:
                    // Class code 0 uses the Three lists and 1 the Five lists; any other code
                    // returns an empty table name.
                    PercentGroup = PercentGroupThree;
                    WBCGroup = WBCGroupThree;
                    break;
                case 1:
                    PercentGroup = PercentGroupFive;
                    WBCGroup = WBCGroupFive;
                    break;
                default:
                    return "";
            }

            // Percent names are checked before count names, ignoring case through ToUpper;
            // "lymph%" with code 1 gives "PercentGroup".
            foreach (string s in PercentGroup)
            {
                if (itemShortName.ToUpper() == s.ToUpper())
                {
                    tableName = "PercentGroup";
                    return tableName;
                }
            }

            foreach (string s in WBCGroup)
            {
                if (itemShortName.ToUpper() == s.ToUpper())
                {
                    tableName = "WBCGroup";
                    return tableName;
                }
            }

            // Any other item has a table named after itself, e.g. "RBC" gives "RBC"; callers check
            // whether that table exists.
            return itemShortName;
        }

        /// <summary>
        /// 获取一个参考组的所有单位
        /// </summary>
        /// <param name="itemShortName"></param>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public string[] UnitNames(string itemShortName, int classCode)
        {
            string tableName = FindTable(itemShortName, classCode);
            string[] names = null;
            if (dsUnit.Tables.Contains(tableName))
            {
                // Sized for every row, but rows whose pattern is "-" are skipped, so the array can
                // end with null entries. A missing table returns null.
                names = new string[dsUnit.Tables[tableName].Rows.Count];
                int i = 0;
                switch (classCode)
                {
                    case 0:
                        foreach (DataRow rowTemp in dsUnit.Tables[tableName].Rows)
                        {
                            if (rowTemp["FormatT"].ToString() != "-")
                            {
                                names[i] = rowTemp["UnitName"].ToString();
                                i++;
                            }
                        }
                        break;
                    case 1:
                        foreach (DataRow rowTemp in dsUnit.Tables[tableName].Rows)
                        {
                            if (rowTemp["Format"].ToString() != "-")
                            {
                                names[i] = rowTemp["UnitName"].ToString();
                                i++;
                            }
                        }
                        break;

                }
            }

            return names;
        }
    }
}
