/*
 * Copies what a WinForms DataGridView shows into a new DataTable. Each visible grid column becomes
 * one string column, in on-screen order and named by its header text, and each grid row becomes
 * one row holding each visible cell's formatted text.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace JalleTec
{
    /// <summary>
    /// 转换类
    /// </summary>
    public class Convert
    {
        /// <summary>
        /// 将DataGridView控件中所有可视的列的列头和行信息放在DataTable表格中
        /// </summary>
        /// <param name="dgv">DataGridView控件实例</param>
        /// <returns>返回相应的DataTable</returns>
        public static DataTable DgvToTable(DataGridView dgv)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException("dgv", "DataGridView can not be null!");
            }

            //for table
            DataTable tmpTable = new DataTable();
            // The outer loop walks display positions and the inner loop finds the column at each
            // one, so table columns follow DisplayIndex rather than collection order; hidden
            // columns are skipped.
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                for (int j = 0; j < dgv.Columns.Count; j++)
                {
                    if (dgv.Columns[j].DisplayIndex == i && dgv.Columns[j].Visible == true)
                    {
                        DataColumn dc = new DataColumn(dgv.Columns[j].HeaderText, Type.GetType("System.String"));
                        tmpTable.Columns.Add(dc);
                    }
                }
            }

            DataRow tmpRow = null;
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                tmpRow = tmpTable.NewRow();
                foreach (DataGridViewColumn dc in dgv.Columns)
                {
                    if (dc.Visible == true)
                    {
                        // Cells are looked up by column Name but stored under HeaderText, so
                        // visible header texts must be unique, or Columns.Add throws on the
                        // repeated name.
                        tmpRow[dc.HeaderText] = dgvr.Cells[dc.Name].FormattedValue.ToString();
                    }
                }
                tmpTable.Rows.Add(tmpRow);
            }
            return tmpTable;
        }
    }
}
