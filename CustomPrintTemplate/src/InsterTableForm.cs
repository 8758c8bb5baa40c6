/*
 * Builds a dialog in code that collects a new table's position, column count, column width and row
 * height in millimetres, plus comma-separated header texts. GetTablePara returns these values as a
 * TablePara. The limits of each numeric row come from the paper size passed to the constructor. On
 * OK, the whole two-row table is checked against the paper, and DialogResult becomes OK only if
 * the table fits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 插入表格的参数（毫米）：两行（表头行和数据行），Columns列
    /// </summary>
    public class TablePara
    {
        public int Left;
        public int Top;
        public int Columns;
        public int ColumnWidth;
        public int RowHeight;
        /// <summary>
        /// 表头文字，以逗号分开
        /// </summary>
        public string HeadTexts;

        public string GetHeadText(int column)
        {
            // A null HeadTexts is treated as empty. For example, "No, Name" returns "Name" for
            // column 1 after trimming, and "" for column 2.
            string[] texts = (HeadTexts ?? "").Split(',');
            return column < texts.Length ? texts[column].Trim() : "";
        }
    }

    /// <summary>
    /// 插入表格对话框：表格必须在纸张之内
    /// </summary>
    public class InsterTableForm : Form
    {
        private int paperWidth;
        private int paperHeight;
        private NumericUpDown numLeft;
        private NumericUpDown numTop;
        private NumericUpDown numColumns;
        private NumericUpDown numColumnWidth;
        private NumericUpDown numRowHeight;
        private TextBox txtHeads;

        public InsterTableForm(int paperWidth, int paperHeight)
        {
            this.paperWidth = paperWidth;
            this.paperHeight = paperHeight;
            Text = ResourceManager.GetString("InsertTable");
            // The arguments are resource key, row index, default and maximum. Left and width are
            // capped by the paper width, top and height by the paper height, and the column count
            // by 50.
            numLeft = AddRow("TableLeft", 0, 10, paperWidth);
            numTop = AddRow("TableTop", 1, 100, paperHeight);
            numColumns = AddRow("TableColumns", 2, 4, 50);
            numColumnWidth = AddRow("TableColumnWidth", 3, 40, paperWidth);
            numRowHeight = AddRow("TableRowHeight", 4, 8, paperHeight);
            Label lblHeads = new Label();
            lblHeads.Text = ResourceManager.GetString("TableHeads");
            // The header-text row sits at row 5 of the 28-pixel grid, below the five numeric rows,
            // and the buttons take row 6.
            lblHeads.Location = new Point(12, 15 + 5 * 28);
            lblHeads.AutoSize = true;
            txtHeads = new TextBox();
            txtHeads.Location = new Point(170, 12 + 5 * 28);
            txtHeads.Width = 160;
            Controls.Add(lblHeads);
            Controls.Add(txtHeads);
            Button btnOK = DialogLayout.AddButton(this, "OK", 174, 12 + 6 * 28);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = DialogLayout.AddButton(this, "Cancel", 255, 12 + 6 * 28);
            DialogLayout.SetDialogStyle(this, btnOK, btnCancel, 345, 50 + 6 * 28);
        }

        private NumericUpDown AddRow(string key, int row, int value, int max)
        {
            Label label = new Label();
            label.Text = ResourceManager.GetString(key);
            label.Location = new Point(12, 15 + row * 28);
            label.AutoSize = true;
            NumericUpDown num = new NumericUpDown();
            num.Location = new Point(170, 12 + row * 28);
            num.Width = 80;
            // Math.Max keeps Maximum at least 1, the largest Minimum set on the next line, even if
            // a paper size is 0.
            num.Maximum = Math.Max(max, 1);
            // Only the two position rows may be 0. Sizes and the column count start at 1.
            num.Minimum = key == "TableLeft" || key == "TableTop" ? 0 : 1;
            // The default is clamped because assigning a Value above Maximum throws. For example,
            // a default 40 mm column width on 30 mm wide paper starts at 30.
            num.Value = Math.Min(value, num.Maximum);
            Controls.Add(label);
            Controls.Add(num);
            return num;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TablePara para = GetTablePara();
            // Checks the full table extent: the width is Columns × ColumnWidth and the height is
            // two rows. For example, Left 10 with 4 columns of 40 mm needs 170 mm, which passes on
            // 210 mm paper but fails on 160 mm paper.
            if (para.Left + para.Columns * para.ColumnWidth > paperWidth || para.Top + 2 * para.RowHeight > paperHeight)
            {
                MessageBox.Show(ResourceManager.GetString("ControlOutOffRange"));
                // Returning without setting DialogResult keeps the dialog open so the values can
                // be corrected.
                return;
            }
            DialogResult = DialogResult.OK;
        }

        public TablePara GetTablePara()
        {
            TablePara para = new TablePara();
            para.Left = (int)numLeft.Value;
            para.Top = (int)numTop.Value;
            para.Columns = (int)numColumns.Value;
            para.ColumnWidth = (int)numColumnWidth.Value;
            para.RowHeight = (int)numRowHeight.Value;
            para.HeadTexts = txtHeads.Text;
            return para;
        }
    }
}
