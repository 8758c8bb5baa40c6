/*
 * Builds DataGridView columns from a DataTable's schema and checks that every required string
 * column is filled before a table is saved. InitializeDgvColumns must run first, because it names
 * each grid column after its DataColumn, and the checks later find table columns by those names.
 * The row helpers mark rows Deleted so that a later save removes them. ReplaceComboTable publishes
 * a copy of the finished table to the shared combo-box data set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace LabInfoSystem.FunctionLayer.DictionaryManager
{
	public static class dgvOperation
	{
		public static void InitializeDgvColumns(DataTable dt, DataGridView dgv)
		{
			DataColumn[] keyColumns = dt.PrimaryKey;
			foreach (DataColumn column in dt.Columns)
			{
				// Bool columns become two-state check boxes (the false argument turns three-state
				// off). Fill weights of 45 and 50 make check-box and integer columns narrower than
				// text columns, which keep the default weight of 100.
				if (column.DataType == typeof(bool))
				{
					DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn(false);
					col.Name = column.ColumnName;
					col.ValueType = typeof(bool);
					col.DataPropertyName = column.ColumnName;
					col.FillWeight = 45;
					dgv.Columns.Add(col);
				}
				else
				{
					DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
					col.Name = column.ColumnName;
					col.DataPropertyName = column.ColumnName;
					if (column.DataType == typeof(int))
					{
						col.ValueType = typeof(int);
						col.ToolTipText = OnlyIntNumAllowed;
                        col.FillWeight = 50;
					}
					else
					{
						col.ValueType = typeof(string);
						// Typed input is capped at the column's MaxLength, and that number is
						// appended to the tooltip; for example, a required single-key column of
						// length 20 gets StringIsNullRepeat followed by "20".
						col.MaxInputLength = column.MaxLength;
						if (!column.AllowDBNull)
						{
							// Only a one-column primary key gets the "not empty or repeated"
							// message, since a column inside a composite key may repeat on its
							// own.
							if (keyColumns.Length == 1 && keyColumns[0] == column)
							{
								col.ToolTipText = StringIsNullRepeat + column.MaxLength;
							}
							else
							{
								col.ToolTipText = StringIsNull + column.MaxLength;
							}
						}
						else
						{
							col.ToolTipText = StringLength + column.MaxLength;
						}
					}
					col.SortMode = DataGridViewColumnSortMode.NotSortable;
					dgv.Columns.Add(col);
				}
				dgv.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(DataGridView_CellToolTipTextNeeded);
                dgv.CellParsing += new DataGridViewCellParsingEventHandler(dgv_CellParsing);
			}
		}

        private static void dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.DesiredType == typeof(string))
            {
                // Trims typed text before it reaches the DataRow, so whitespace-only input becomes
                // "" and the required-column checks reject it; ParsingApplied makes the grid use
                // e.Value as already converted.
                e.Value = e.Value.ToString().Trim();
                e.ParsingApplied = true;
            }
        }

		public static void DataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			// A negative index means a header cell, which has no row cell to set.
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}
			DataGridView dgv = sender as DataGridView;
			dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = dgv.Columns[e.ColumnIndex].ToolTipText;
		}

		/// <summary>
		/// These strings are read from resources once, when the class is first used.
		/// </summary>
		public static string ConnectionFailed = ResourceManager.GetString("Dictionary.CommomMessage.ConnectionFailed.Text");
		public static string SaveComplete = ResourceManager.GetString("Dictionary.CommomMessage.SaveComplete.Text");
		public static string SaveFailed = ResourceManager.GetString("Dictionary.CommomMessage.SaveFailed.Text");
		public static string CheckDeleteData = ResourceManager.GetString("Dictionary.CommomMessage.CheckDeleteData.Text");

		private static string OnlyIntNumAllowed = ResourceManager.GetString("dgvOperation.OnlyIntNumAllowed.Message.Text");
		private static string StringIsNullRepeat = ResourceManager.GetString("dgvOperation.StringNotNullOrRepeat.Text");
		private static string StringIsNull = ResourceManager.GetString("dgvOperation.StringNotNull.Text");
		private static string StringLength = ResourceManager.GetString("dgvOperation.StringLength.Text");


		public static bool CheckCurrentRowNullInput(DataTable dt, DataGridView dgv)
		{
            // An empty grid counts as valid.
            if (dgv.RowCount == 0)
            {
                return true;
            }
            // The current row is checked first and then the last row; a cell fails only when its
            // column is a non-null string and its text trims to empty.
            int rowIndex = dgv.CurrentCell.RowIndex;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (dt.Columns[column.Name].DataType == typeof(string)
                    && !dt.Columns[column.Name].AllowDBNull
                    && string.IsNullOrEmpty(dgv.Rows[rowIndex].Cells[column.Name].Value.ToString().Trim()))
                {
                    return false;
                }
            }
            rowIndex = dgv.Rows.Count - 1;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (dt.Columns[column.Name].DataType == typeof(string)
                    && !dt.Columns[column.Name].AllowDBNull
                    && string.IsNullOrEmpty(dgv.Rows[rowIndex].Cells[column.Name].Value.ToString().Trim()))
                {
                    return false;
                }
            }
            return true;
		}

		public static bool CheckInputIsRight(DataTable dt)
		{
			foreach (DataRow dr in dt.Rows)
			{
                // Deleted rows are skipped because reading their fields throws. A DBNull value
                // converts to "" and fails like an empty string.
                if (dr.RowState != DataRowState.Deleted)
                {
                    foreach (DataColumn column in dt.Columns)
                    {
                        if (column.DataType == typeof(string) && !column.AllowDBNull
                            && string.IsNullOrEmpty(dr[column].ToString().Trim()))
                        {
                            return false;
                        }
                    }
                }
			}
			return true;
		}


        public static void DeleteUnVisibleRows(DataTable dt)
        {
            // Needs a column named Display. The rows are collected into an array before any is
            // deleted, so the loop does not change what it is walking through.
            DataRow[] rows = dt.Select("Display = 0");
            foreach (DataRow row in rows)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// 删除绑定到 DataTable 的一行（保存时写到数据库）。Mono 的 DataGridView.Rows.Remove 对绑定行
        /// 只移走表格行而不删 DataRow，所以经行的 DataRowView 删除
        /// </summary>
        public static void RemoveBoundRow(DataGridViewRow row)
        {
            ((DataRowView)row.DataBoundItem).Delete();
        }

        /// <summary>
        /// 字典窗体关闭时把整理后的表（名称和助记符列）换入 App.dsxComboBox 中名为 name 的表，
        /// 之后打开的检验界面读到的也是新列表
        /// </summary>
        public static void ReplaceComboTable(DataTable dt, string name)
        {
            // A DataTable can belong to only one DataSet, so a renamed copy is added; Remove by
            // name throws if the set has no table of that name.
            DataTable copy = dt.Copy();
            copy.TableName = name;
            App.dsxComboBox.Tables.Remove(name);
            App.dsxComboBox.Tables.Add(copy);
        }
        
	}
}
