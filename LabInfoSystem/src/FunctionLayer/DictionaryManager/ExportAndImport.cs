/*
 * Moves dictionary table data between a DataTable and XML or Excel files, and supplies WinForms
 * helpers for the grids that edit that data. Each import asks ImportAndExportData for a file name
 * and type. It loads the file into a cloned table or a new DataSet and checks the result against
 * the source with IsTheSameSchema. Only then does it fold the rows in, through MergeDataTable or
 * DataTable.Merge. The grid error handlers turn constraint, null and length exceptions into
 * messages, using localized texts read into static fields, while InitColumnsName and
 * ShowDynamicComboBox set the headers and place an overlay combo box over a clicked cell.
 */
using System;
using DataSet = System.Data.DataSet;
using System.Data;
using System.Text;
using Quavito.DAL;
using System.Windows.Forms;
using System.Drawing;

namespace LabInfoSystem.FunctionLayer.DictionaryManager
{
    public static class ExportAndImport
    {
        #region ImportorExport
        public static bool ImportData(DataTable dtSource)
        {
            //要求导入的数据结构必须与dtSource中的一致
            string FileName = "";
            int ExportType;

            // OpenFile is called with true here and with false in ExportToFile; when it returns
            // false, this method returns true and dtSource is not changed.
            bool bret = ImportAndExportData.OpenFile(true, out FileName,out ExportType);
            if (!bret)
                return true;
            switch (ExportType)
            {
                case (int)ImportType.Excel:
                    // Clone copies the columns and the table name but no rows, so the Excel loader
                    // fills a table with the expected schema and dtSource stays untouched until
                    // the schema check passes.
                    DataTable dtTarget= dtSource.Clone();
                     if (ImportAndExportData.ImportFromExcelFile(dtTarget, FileName, dtTarget.TableName))
                     {
                         if (ImportAndExportData.IsTheSameSchema(dtSource, dtTarget))
                         {
                             // Index 1 tells MergeDataTable to leave the second column of each row
                             // as it was.
                             MergeDataTable(dtSource, dtTarget, 1);
                             return true;
                         }
                     }
                    break;
                case (int)ImportType.Xml:
                    DataSet ds = new DataSet();
                     if (ImportAndExportData.ImportFromXmlFile(ds, FileName))
                     {
                         try
                         {
                             // Tables[0] throws if the XML produced no table, and the catch below
                             // turns that into a false result.
                             if (ImportAndExportData.IsTheSameSchema(dtSource, ds.Tables[0]))
                             {
                                 MergeDataTable(dtSource, ds.Tables[0], 1);
                                 return true;
                             }
                         }
                         catch (Exception ex)
                         {
                             return false;
                         }
                     }
                    break;
            } 
            // Reached when loading fails, when the schema differs, or when the type matches
            // neither case.
            return false;
        }
 
        public static bool ImportFromXMLFile(DataTable dtSource)
        {
            //要求导入的数据结构必须与dtSource中的一致
            string FileName = "";

            bool bret = ImportAndExportData.OpenFileXML(true, out FileName);
            if (bret)
            {
                //执行导入程序
                bret = false;
                DataSet ds = new DataSet();
                if (ImportAndExportData.ImportFromXmlFile(ds, FileName))
                {
                    try
                    {
                        if (ImportAndExportData.IsTheSameSchema(dtSource, ds.Tables[0]))
                        {
                            // Unlike ImportData, this path sends rows through DataTable.Merge, so
                            // no column is skipped.
                            ds.Tables[0].PrimaryKey = null;
                            dtSource.Merge(ds.Tables[0]);
                            bret = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        bret = false;
                    }
                }
            }
            else
            {
                // As in ImportData, a false result from the dialog helper is reported as success.
                bret = true;
            }

            return bret;
        }
        public static bool ExportToFile(DataTable dtSource)
        {//让用户选择文件名和文件夹，下同
            string FileName = "";
            int ExportType;

            bool bret = ImportAndExportData.OpenFile(false,out FileName,out ExportType);
            if (bret)
            {
                switch (ExportType)
                {
                    case (int)ImportType.Xml:
                        //执行导出程序
                        bret = ImportAndExportData.ExportToXmlFile(dtSource, FileName);
                        break;
                    case (int)ImportType.Excel:
                        break;
                }
               
                if (!bret)
                {
                    return false;
                }
            }
            return true;
        }
         public static bool ExportToXmlFile(DataTable dtSource)
         {
             string FileName = "";

             bool bret = ImportAndExportData.OpenFileXML(false, out FileName);
             if (bret)
             {
                 //执行导出程序
                 bret = ImportAndExportData.ExportToXmlFile(dtSource, FileName);
             }
             else
             {
                 bret = true;
             }

             return bret;
         }
       //初始化字典表浏览界面数据
        public static bool InitializeDataSource(FoundationDataEnum TableName, DataTable dtSource,out FoundationDataManager fd)
        { 
            //读取字典数据
            bool bresult = false;
            try
            {
                // On any failure fd comes back null with false, so callers must check the result
                // before using fd.
                fd = new FoundationDataManager(TableName); 
                fd.GetData(dtSource);
                bresult = true;
            }
            catch (Exception ex)
            { 
                fd = null;
                bresult = false;
            } 

            return bresult;

        }
         //初始化DataGridview的ColumnsName
        public static bool InitColumnsName(string ResourceText, DataGridView dgv)
        {
            string s = ResourceManager.GetString(ResourceText);
            // The resource holds one header per line, so a three-line text fits a three-column
            // grid; any other count leaves every header unchanged and returns false.
            string[] Temp = s.Split('\n');
            if (dgv.Columns.Count != Temp.Length)
            {
                return false;
            }

            int i = 0;
            foreach (DataGridViewColumn dc in dgv.Columns)
            {
                dc.HeaderText = Temp[i];
                i++;
            }
            return true;
        }
        public static void DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            // The exception type is compared exactly, so subclasses show no message. With a
            // two-part key the second key column is named, otherwise the first, which needs a
            // primary key on the table and a grid column named after each key column.
            if (e.Exception.GetType() == typeof(ConstraintException))
            {
                DataTable dt=(DataTable)dataGridView.DataSource;
                DataColumn [] KeysDataColumn=dt.PrimaryKey;
                if (KeysDataColumn.Length > 1)
                {
                    MessageBox.Show(dataGridView.Columns[KeysDataColumn[1].ColumnName].HeaderText + "重复，请重新输入!");
                }
                else
                {
                    MessageBox.Show(dataGridView.Columns[KeysDataColumn[0].ColumnName].HeaderText + "重复，请重新输入!");
                }
            }
            if (e.Exception.GetType() == typeof(ArgumentException))
            {
                MessageBox.Show(dataGridView.Columns[e.ColumnIndex].HeaderText + "输入字符过长");
            }
        }
        public static void DataErrorBS(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Unlike DataError, this handler expects the grid to be bound through a BindingSource
            // over a DataTable, and it stops the grid from rethrowing the error.
            e.ThrowException = false;
            DataGridView dataGridView = sender as DataGridView;
            BindingSource BsTable = (BindingSource)dataGridView.DataSource;
            DataTable dt = (DataTable)BsTable.DataSource;
            if (e.Exception.GetType() == typeof(ConstraintException))
            {
                DataColumn[] KeysDataColumn = dt.PrimaryKey;
                if (KeysDataColumn.Length > 1)
                {
                    MessageBox.Show(dataGridView.Columns[KeysDataColumn[1].ColumnName].HeaderText + DataRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(dataGridView.Columns[KeysDataColumn[0].ColumnName].HeaderText +DataRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            // A null error always names the first key column, whichever column was left empty.
            if (e.Exception.GetType() == typeof(NoNullAllowedException))
            {
                DataColumn[] KeysDataColumn = dt.PrimaryKey;
                if (KeysDataColumn.Length > 0)
                {
                    string ss=dataGridView.Columns[KeysDataColumn[0].ColumnName].HeaderText + DataIsNull;
                   
                    MessageBox.Show(ss, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            if (e.Exception.GetType() == typeof(ArgumentException))
            {
                // e.ColumnIndex indexes both the table and the grid, so grid columns must be in
                // table order; with a MaxLength of 20 the message ends in 20.
                int MaxLength=dt.Columns[e.ColumnIndex].MaxLength;
                string s=dataGridView.Columns[e.ColumnIndex].HeaderText +DataTooLong + MaxLength.ToString();
                MessageBox.Show(s, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        public static void ShowDynamicComboBox(ref DataGridView.HitTestInfo hit, DataGridView dgv,
            int ColumnIndex, ComboBox cbo, Form MainForm, ref MouseEventArgs e)
        {
             // hit is overwritten only when the click lands in ColumnIndex, so otherwise the
             // caller keeps the previous cell.
             DataGridView.HitTestInfo hitTemp= dgv.HitTest(e.X, e.Y);
            if (hitTemp.ColumnIndex != ColumnIndex)
            {
                return;
            }
            hit = hitTemp;
            // The cell origin goes from grid coordinates to screen coordinates to MainForm client
            // coordinates, because the combo box is added to MainForm and not to the grid.
            Point p = dgv.PointToScreen(new Point(hit.ColumnX, hit.RowY));
            p = MainForm.PointToClient(p);
            cbo.Location = p; 
            // A header click (row or column -1) still moves the combo box but does not size, add
            // or show it.
            if (hit.ColumnIndex < 0|| hit.RowIndex<0)
            {
                return;
            }

            cbo.Size = dgv[hit.ColumnIndex, hit.RowIndex].Size;
            MainForm.Controls.Add(cbo);
            cbo.Visible = true;
            cbo.BringToFront();
            // An empty or null cell leaves whatever text the combo box already had.
            if (string.IsNullOrEmpty(Convert.ToString(dgv.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Value)))
            {
                return;
            }
            cbo.Text = dgv.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Value.ToString(); 
        }
         //将字典数据源dtSource与外部数据源dtTarget Merge
        public static void MergeDataTable(DataTable dtSource, DataTable dtTarget,int Index)
        {
            DataRow drEdit;
            // Rows.Find needs a primary key on dtSource. Each target row is matched by the values
            // of the source key columns, which are read by name from the target row.
            DataColumn[] key = dtSource.PrimaryKey;
            object[] values = new object[key.Length];

            bool bIsExist =false;
            foreach (DataRow drTemp in dtTarget.Rows)
            {
                bIsExist = false;
                int j = 0;
                foreach (DataColumn dc in key)
                {
                    values[j] = drTemp[dc.ColumnName];
                    j++;
                }
                drEdit=dtSource.Rows.Find(values);  
                if(drEdit==null)
                {
                    // The new row is not attached yet; it is filled below and added only when no
                    // match was found, while a matched row is edited in place.
                    drEdit=dtSource.NewRow();
                }
                else
	            {
                    bIsExist=true;
	            }
            
                int n = 0;
                // Target columns are copied by position into source columns with the same index,
                // except position Index. With Index 1 and three columns, columns 0 and 2 are
                // copied and column 1 keeps its old value, or its default in a new row.
                foreach (DataColumn dc in dtTarget.Columns)
                {
                    if (n == Index)
                    {
                        n++; 
                    }
                    else
                    {
                        drEdit[n] = drTemp[dc]; 
                        n++;
                    }

                }
                if (!bIsExist)
                {
                    try
                    {
                        // A row that Add rejects is left out, and the loop continues with the next
                        // target row.
                        dtSource.Rows.Add(drEdit); 
                    }
                    catch (Exception ex)
                    { 
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// These messages are read through ResourceManager when the class is first used, and
        /// DataErrorBS appends them to a column header.
        /// </summary>
        private static string DataRepeat = ResourceManager.GetString("ExportAndImport.DataRepeat.Text");
        private static string DataTooLong = ResourceManager.GetString("ExportAndImport.DataToolong.Text");
        private static string DataIsNull = ResourceManager.GetString("ExportAndImport.DataIsNull.Text");
    }
}
