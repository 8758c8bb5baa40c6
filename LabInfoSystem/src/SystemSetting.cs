/*
 * Loads a list of input-control names once from a resource string and builds the table of
 * per-control input settings with its default rows. InitSettings creates the schema and
 * InitOrgValues fills it, so InitSettings must run first on the table that is passed in.
 */
using System;
using System.Data;

using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer;

namespace LabInfoSystem
{

    public static class SystemSetting
    {

        /// <summary>
        /// Runs before the class is first used and splits the resource text on newline characters.
        /// A null or empty resource throws here, which callers see as a
        /// TypeInitializationException.
        /// </summary>
        static SystemSetting()
        {
            inputCtrlnamestr = ResourceManager.GetString("SystemSetting.DataTableRowName.Text");
            if (string.IsNullOrEmpty(inputCtrlnamestr))
            {
                throw new ArgumentNullException("InputControlSetting String Is Null");                
            }
            inputCtrlname = inputCtrlnamestr.Split('\n');
        }

        public static string[] inputCtrlname;

        private static string inputCtrlnamestr;
        /// <summary>
        /// 录入控件Name
        /// </summary>
        public static string[] InputControlNames
        {
            get
            {
                // inputCtrlname is a public field that can be set to null later. In that case the
                // getter throws instead of returning null.
                if (inputCtrlname == null)
                {
                    throw new ArgumentNullException("inputCtrlName Is Null,Resource File Maybe Wrong");
                }
                return SystemSetting.inputCtrlname; 
            }
        }

        /// <summary>
        /// Initialize the Structure of the DataTable
        /// </summary>
        /// <param name="BaseInfo"></param>
        public static void InitSettings(ref DataTable BaseInfo)
        {
            BaseInfo = new DataTable("BaseInformationSetting");
            DataColumn column = new DataColumn("ControlName");
            column.DataType = typeof(string);
            column.MaxLength = 50;
            BaseInfo.Columns.Add(column);

            column = new DataColumn("IsChecked");
            column.DataType = typeof(bool);
            BaseInfo.Columns.Add(column);

            column = new DataColumn("DefaultValue");
            column.DataType = typeof(string);
            column.MaxLength = 100;
            BaseInfo.Columns.Add(column);

            column = new DataColumn("IsRemember");
            column.DataType = typeof(bool);
            BaseInfo.Columns.Add(column);

            column = new DataColumn("SuggestiveText");
            column.DataType = typeof(string);
            column.MaxLength = 50;
            BaseInfo.Columns.Add(column);
            column = new DataColumn("IsChinese");
            column.DataType = typeof(bool);
            BaseInfo.Columns.Add(column);

            column = new DataColumn("DisplayOrder");
            column.DataType = typeof(int);
            column.DefaultValue = -1;
            BaseInfo.Columns.Add(column);

            column = new DataColumn("ControlID");
            column.DataType = typeof(ControlNames);
            BaseInfo.Columns.Add(column);
          
            // The third argument makes this constraint the table's primary key, so adding a second
            // row with an existing ControlID throws ConstraintException.
            UniqueConstraint constraint = new UniqueConstraint("PrimaryKeyColumn", BaseInfo.Columns["ControlID"],true);
            BaseInfo.Constraints.Add(constraint);

        }

        /// <summary>
        /// Initiate the value of the DataTable with default value
        /// </summary>
        /// <param name="BaseInfo"></param>
        public static void InitOrgValues(DataTable BaseInfo)
        {
            if (BaseInfo == null)
            {
                throw new ArgumentException("BaseInfo Cannot be NULL");
            }
            // Creates 19 rows, for i from 0 to 18, each with ControlID (ControlNames)i and
            // DisplayOrder i. Calling this twice on the same table repeats the ControlIDs and
            // breaks the primary key.
            for (int i = 0; i <= 18; i++)
            {
                DataRow row = BaseInfo.NewRow();
                try
                {
                     // If the resource has fewer than 19 lines, the index throws and the name
                     // falls back to "". For example, with 15 lines, rows 15 to 18 get an empty
                     // name.
                     row["ControlName"] = inputCtrlname[i];
                }
                catch(Exception)
                {
                    row["ControlName"] = "";
                }
               
                row["IsChecked"] = true;
                row["DefaultValue"] = "";
                row["IsRemember"] = false;
                row["SuggestiveText"] = "";//Defulat empty
                row["IsChinese"] = false;
                row["DisplayOrder"] = i;
                row["ControlID"] = (ControlNames)i;
                BaseInfo.Rows.Add(row);
            }
            //Default,the first control is remembered
            BaseInfo.Rows[0]["IsRemember"] = true;
        }

    }
}
