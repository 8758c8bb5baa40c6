/*
 * Builds two lookup tables of blood types, each row pairing a display name with a numeric symbol,
 * and holds one specimen's blood entry. The constructor fills dtABO from the fixed ABO list plus a
 * localized unknown entry, and fills dtRH from a localized resource split into lines. IsTypeName
 * checks typed text against either table. RHBloodInfo carries a specimen's ID, date, ABO and Rh
 * text with two flags.
 */
using System;
using System.Text;
using System.Data;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// base finction of blood input
    /// </summary>
    public class BloodInputFunction
    {
        private string[] ABOValues = { "A", "B", "O", "AB" };
        private string[] RHValues;
        
        public DataTable dtABO;
        public DataTable dtRH;

        private string UnKnowType = "";

        public BloodInputFunction()
        {
            //获取未知血型的本地化文本
            UnKnowType = ResourceManager.GetString("BloodInputType.UnKnownBlood.Text");

            // Runs after UnKnowType is loaded above because this method appends a row with that
            // text; if it ran earlier, the unknown row would get an empty name.
            InitADOBloodTypeTable(ref dtABO);
            InitRhBloodTypeTable(ref dtRH);
        }

        /// <summary>
        /// Replaces dt with a new empty table that has two string columns: TypeName, at most 20
        /// characters, and Symbol, at most 5. Both init methods call it first, so each call starts
        /// from an empty table rather than adding rows to the old one.
        /// </summary>
        private  void InitBloodTypeTable(ref DataTable dt,string tableName)
        {
            dt = new DataTable("tableName");

            DataColumn dc = new DataColumn("TypeName");
            dc.DefaultValue = "";
            dc.DataType = typeof(string);
            dc.MaxLength = 20;
            dt.Columns.Add(dc);

            dc = new DataColumn("Symbol");
            dc.DefaultValue = "";
            dc.DataType = typeof(string);
            dc.MaxLength = 5;
            dt.Columns.Add(dc);
        }

        public void InitADOBloodTypeTable(ref DataTable dt)
        {
             InitBloodTypeTable(ref dt,"ABOBloodType");
           
                // Symbols follow list position starting at 1 and are stored as text by the string
                // column: A gets "1", B "2", O "3" and AB "4".
                for (int i = 0; i < ABOValues.Length; i++)
            {
                DataRow dr = dt.NewRow();
                dr["TypeName"] = ABOValues[i];
                dr["Symbol"] = i + 1;
                dt.Rows.Add(dr);
            }

                // The localized unknown entry is appended last with the fixed symbol "9", outside
                // the 1 to 4 range of the listed types.
                DataRow drUnKnow = dt.NewRow();
                drUnKnow["TypeName"] = UnKnowType;
                drUnKnow["Symbol"] = "9";
                dt.Rows.Add(drUnKnow);
        }

        public void InitRhBloodTypeTable(ref DataTable dt)
        {
            InitBloodTypeTable(ref dt,"RHBloodType");

            DataRow dr = null;

            string str = LabInfoSystem.ResourceManager.GetString("RHBloodTypeALL.Text");
            // Each line of the resource becomes one row, numbered from 1 in line order, so a
            // resource of three lines gives symbols "1", "2" and "3".
            RHValues = str.Split('\n');
            for (int i = 0; i < RHValues.Length; i++)
            {
                dr = dt.NewRow();
                dr["TypeName"] = RHValues[i];
                dr["Symbol"] = i + 1;
                dt.Rows.Add(dr);
            }
        }
        /// <summary>
        /// True when text is one of the table's type names, in any case. The blood type combos list
        /// the typed text itself when no symbol matches, so their items cannot tell a partial name.
        /// </summary>
        public static bool IsTypeName(DataTable dt, string text)
        {
            // Only a whole-name match counts, so "A" does not match "AB"; an empty table returns
            // false.
            foreach (DataRow dr in dt.Rows)
            {
                if (string.Compare(dr["TypeName"].ToString(), text, true) == 0)
                    return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Plain holder whose properties read and write the private fields with no checks; the
    /// constructor stamps Date with the current local time and sets both flags to false.
    /// </summary>
    public class RHBloodInfo
    {
        private string SampleID;
        private DateTime InspectDate;
        private string RHInfo;
        private string ABOInfo;

        public bool HasChanged;
        public bool IsUseBloodInput;

        public RHBloodInfo()
        {
            this.SampleID = "";
            this.InspectDate = DateTime.Now;
            this.RHInfo = "";
            this.HasChanged = false;
            this.IsUseBloodInput = false;
        }

        public string SpecimenID
        {
            get
            {
                return SampleID;
            }
            set
            {
                SampleID = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return InspectDate;
            }
            set
            {
                InspectDate = value;
            }
        }

        public string RHType
        {
            get
            {
                return RHInfo;
            }
            set
            {
                RHInfo = value;
            }
        }

        public string ABOType
        {
            get
            {
                return this.ABOInfo;
            }
            set
            {
                this.ABOInfo = value;
            }
        }
    }

}
