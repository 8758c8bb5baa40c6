/*
 * Handles the shared add, save, cancel, export and import buttons of the dictionary editing forms,
 * each acting on a DataTable bound to a grid. Add appends a blank row and moves the grid's current
 * cell to it. Save passes the table to FoundationDataManager.SaveData. Cancel uses
 * DataTable.GetChanges to decide whether to ask about saving before leaving. Export and import
 * hand the table to ExportAndImport and show a localized error when it reports failure.
 */
using System.Data;
using System.Windows.Forms;
using Quavito.DAL;

namespace LabInfoSystem.FunctionLayer.DictionaryManager
{
    public static class ButtonEventHandler
    {
        /// <summary>
        /// Static initializers run once, when the class is first used, so every resource string
        /// here is read a single time. The SaveHint strings declared further down are loaded at
        /// that same moment.
        /// </summary>
        private static string ExportError = LabInfoSystem.ResourceManager.GetString("ButtonEventHandler.ExportError.Text");
        private static string ImportError = LabInfoSystem.ResourceManager.GetString("ButtonEventHandler.ImportError.Text");

        /// <summary>
        /// 保存
        /// </summary>
       
        public static bool ClickSaveEx(DataTable dt, System.Windows.Forms.DataGridView dgv, FoundationDataManager fm)
        {
            // The result is SaveData's own true or false; nothing else is checked here.
            if (fm.SaveData(dt))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加
        /// </summary>        
        public static bool ClickAddEx(DataTable dt, System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                DataRow R = dt.NewRow();
                // Rows.Add checks the table's constraints. If the new blank row breaks one, such
                // as a duplicate key, ConstraintException is caught below and the method returns
                // false.
                dt.Rows.Add(R);
                //添加记录后，取消前一条记录被选中状态且定位到新添记录
                if (dgv.SelectedRows.Count != 0)
                {
                    dgv.SelectedRows[0].Selected = false;
                }
                // Assumes the new row is the grid's last row; making its first cell current moves
                // focus onto the new record.
                dgv.CurrentCell = dgv.Rows[dgv.Rows.Count - 1].Cells[0];
            }
            catch(ConstraintException)
            {
                // Only the first primary key column is named in the message. The grid column is
                // looked up by that column's ColumnName, so the two names must match.
                string colName=dt.PrimaryKey[0].ColumnName;                
                MessageBox.Show(dgv.Columns[colName].HeaderText+"不能为空或者已存在，请重新输入");
                return false;
            }
            return true;
        }

        private static string SaveHintCaption = LabInfoSystem.ResourceManager.GetString("ButtonEventHandler.SaveHintCaption.Text");
        private static string SaveHintMessage = LabInfoSystem.ResourceManager.GetString("ButtonEventHandler.SaveHintMessage.Text");

        /// <summary>
        /// 返回事件 ,返回就关闭窗口
        /// </summary>
        public static void ClickCancel(DataTable dt, System.Windows.Forms.Form form, SaveDataFunction SaveData)
        {
            // Starts true so that a table with no pending changes is left at once, without a
            // prompt.
            bool EnableCancel = true;
            // GetChanges returns null when no row was added, edited or deleted since the last
            // AcceptChanges, which skips the prompt.
            DataTable dataTable = dt.GetChanges();
            if (dataTable != null)
            {
                DialogResult r = MessageBox.Show(SaveHintMessage, SaveHintCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (DialogResult.Yes ==r)
                {
                    // On Yes the form closes only if SaveData returns true, so a failed save keeps
                    // it open. On No the flag stays true and the form closes without saving.
                    EnableCancel = SaveData(); //保存

                }
                if (DialogResult.Cancel == r)
                {
                    EnableCancel = false;
                }

            }
            if (EnableCancel)
            {
                // Setting DialogResult before Close lets a caller that opened the form with
                // ShowDialog read Cancel as the outcome.
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }

        }

        /// <summary>
        /// 返回事件 ,没有关闭窗口
        /// </summary>
        public static bool ClickCancel(DataTable dt, SaveDataFunction SaveData)
        {
            // Makes the same decision as the overload above, but the caller acts on the flag: true
            // means leave, false means stay.
            bool EnableCancel = true;
            DataTable dataTable = dt.GetChanges();
            if (dataTable != null)
            {
                DialogResult r = MessageBox.Show(SaveHintMessage, SaveHintCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (DialogResult.Yes == r)
                {
                    EnableCancel = SaveData(); //保存
                }
                if (DialogResult.Cancel == r)
                {
                    EnableCancel = false;
                }

            }
            return EnableCancel;

        }


        /// <summary>
        /// 导出
        /// </summary>
        public static void ClickExport(DataTable dt)
        {
            // Export always goes through the XML format.
            ClickExportXML(dt);
        }

        /// <summary>
        /// XML格式导出
        /// </summary>
        public static void ClickExportXML(DataTable dt)
        {
            // A false result is the only case that shows a message; a successful export shows
            // nothing here.
            bool enableExport = ExportAndImport.ExportToXmlFile(dt);
            if (!enableExport)
            {
                MessageBox.Show(ExportError, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information); ;
            }

        }

        /// <summary>
        /// 导入
        /// </summary>

        public static void ClickImport(DataTable dt)
        {
            ClickImportXML(dt);
        }

        /// <summary>
        /// XML格式导入
        /// </summary>
        public static void ClickImportXML(DataTable dt)
        {
            bool enableImport = false;

            // The table is handed to ImportFromXMLFile; a false result shows the import error
            // below.
            enableImport = ExportAndImport.ImportFromXMLFile(dt);


            if (!enableImport)
            {
                MessageBox.Show(ImportError, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information); ;
            }
        }

    }
}
