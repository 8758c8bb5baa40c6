/*
 * Keeps a fixed list of blood-count item codes as rows of a one-column DataTable keyed on the
 * name. IsDisplayedMember answers membership with a primary-key lookup.
 */
using System.Data;

namespace Quavito.AlleNia
{
    public class CBCDisplayedItem
    {
        private DataTable dtItem;
        string[] CBCItems = { "WBC", "RBC", "HGB", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD",  "HCT", "PLT", "MPV", "PDW", "PCT", "P-LCR", "P-LCC" };
        public CBCDisplayedItem()
        {
            dtItem = new DataTable("DisplayedItems");
            DataColumn dc = new DataColumn("ItemName");
            dc.DataType = typeof(string);
            dc.AllowDBNull = false;
            dc.DefaultValue = "";
            dc.MaxLength = 20;

            dtItem.Columns.Add(dc);

            // Making ItemName the primary key is what lets Rows.Find search by value. A duplicate
            // name in CBCItems would make Rows.Add throw.
            dtItem.PrimaryKey = new DataColumn[] { dtItem.Columns[0] };

            foreach (string item in CBCItems)
            {
                DataRow dr = dtItem.NewRow();
                dr["ItemName"] = item;
                dtItem.Rows.Add(dr);
            }

            dtItem.AcceptChanges();
        }

        /// <summary>
        /// Returns true only when a row with that key exists. For example, "PLT" gives true and
        /// "Lymph#" gives false.
        /// </summary>
        public bool IsDisplayedMember(string ItemCode)
        {
            DataRow dr = dtItem.Rows.Find(ItemCode);

            if (dr == null)
            {
                return false;
            }

            return true;
        }
    }
}
