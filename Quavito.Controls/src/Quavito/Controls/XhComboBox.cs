/*
 * Mnemonic-filtered combo box that turns FilterByFirstColumn off so every row is filtered, and
 * lets callers swap in a new data table.
 */
using System.Data;

namespace Quavito.Controls
{
    /// <summary>
    /// 按助记符过滤的下拉框：同XinComboBox，但表中没有显示标志列，所有行都参与过滤
    /// </summary>
    public class XhComboBox : XinComboBox
    {
        protected override bool FilterByFirstColumn
        {
            get { return false; }
        }

        /// <summary>
        /// 换用新的数据表，显示列和过滤列不变
        /// </summary>
        public void ReInitComboBox(DataTable table)
        {
            this.TableWork = table;
        }
    }
}
