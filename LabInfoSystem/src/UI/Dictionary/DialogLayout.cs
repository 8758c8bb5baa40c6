/*
 * Layout helpers for dialogs built in code: fixed-size dialog settings, a read-only list grid with
 * named bound columns, and a horizontal row of buttons with their click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 代码建的设置窗体共用的布局：固定大小的对话框、只读列表、一排按钮
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// The given size is the client area, not the outer window. The dialog cannot be resized,
        /// minimized or maximized, and it opens centered on its parent.
        /// </summary>
        public static void FixedDialog(Form form, int width, int height)
        {
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 只读、整行选择的列表，列按名称绑定到数据表的同名列
        /// </summary>
        public static void ListGrid(Form form, DataGridView dgv, Size size, params string[] columns)
        {
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
            dgv.MultiSelect = false;
            dgv.RowHeadersVisible = false;
            // Without automatic columns, only the listed names appear, each bound to the table
            // column of the same name.
            dgv.AutoGenerateColumns = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.Location = new Point(12, 12);
            dgv.Size = size;
            foreach (string column in columns)
            {
                DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
                dc.Name = column;
                dc.DataPropertyName = column;
                dgv.Columns.Add(dc);
            }
            form.Controls.Add(dgv);
        }

        /// <summary>
        /// 从左起一排按钮，间隔 step
        /// </summary>
        public static void ButtonRow(Form form, Button[] buttons, EventHandler[] clicks, int y, int step, Size size)
        {
            // clicks needs an entry for each button. With a step of 110, buttons sit at x = 12,
            // 122, 232 and so on.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(12 + i * step, y);
                buttons[i].Size = size;
                buttons[i].Click += clicks[i];
                form.Controls.Add(buttons[i]);
            }
        }
    }
}
