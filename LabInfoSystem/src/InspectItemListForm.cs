/*
 * Shows the inspection item table in a grid and opens NewInspectItemDialog to add or edit items.
 * On load, the table is filled from the data source, its ID column is set to auto-increment from
 * one past the current maximum, and it is bound to the grid. The New button, the Edit button and
 * double-clicking a row all go through ShowItemDialog, which passes the shared table and either
 * the chosen row or null. The table's changes are accepted only when the dialog returns OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 检验项目列表（tblInspectItems）：新建或双击/修改一项时打开 NewInspectItemDialog，
    /// 由它保存项目和参考值。
    /// </summary>
    public class InspectItemListForm : Form
    {
        /// <summary>
        /// 检验项目表，ID 在客户端按最大值加一自增（NewInspectItemDialog 新建时读 row["ID"]）
        /// </summary>
        private DataTable dtItems = new DataTable("InspectItems");
        private DataGridView dgvItems = new DataGridView();
        private Button btnNew = new Button();
        private Button btnEdit = new Button();
        private Button btnExit = new Button();

        public InspectItemListForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the buttons and grid are already on the form when
            // their text is set.
            InitMultiLanguage();
            this.Load += new EventHandler(InspectItemListForm_Load);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            DialogLayout.ListGrid(this, dgvItems, new Size(600, 400), "ClassName", "ItemCode", "ItemName", "ItemShortName", "Unit", "Price");
            dgvItems.CellDoubleClick += new DataGridViewCellEventHandler(dgvItems_CellDoubleClick);
            DialogLayout.ButtonRow(this, new Button[] { btnNew, btnEdit, btnExit },
                new EventHandler[] { btnNew_Click, btnEdit_Click, btnExit_Click }, 425, 120, new Size(100, 30));
            DialogLayout.FixedDialog(this, 624, 467);
            this.ResumeLayout(false);
        }

        private void InspectItemListForm_Load(object sender, EventArgs e)
        {
            FoundationDataManager fm;
            // If loading fails, the grid stays unbound and the ID column setup below is skipped.
            if (!ExportAndImport.InitializeDataSource(FoundationDataEnum.InspectItems, dtItems, out fm))
            {
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DataColumn id = dtItems.Columns["ID"];
            // MAX over an empty table gives DBNull, so the seed becomes 1; with a current maximum
            // of 57 the next new row gets 58. The (int) cast requires ID to be an Int32 column.
            object max = dtItems.Compute("MAX(ID)", null);
            id.AutoIncrement = true;
            id.AutoIncrementSeed = max is DBNull ? 1 : (int)max + 1;
            // With ID as the primary key, the table rejects a second row with the same ID.
            dtItems.PrimaryKey = new DataColumn[] { id };
            dgvItems.DataSource = dtItems;
        }

        /// <summary>
        /// 打开项目编辑窗体；已有项目的类别和回传标识不能改（单位改后参考值随之换算）
        /// </summary>
        private void ShowItemDialog(DataRow row)
        {
            using (NewInspectItemDialog dialog = new NewInspectItemDialog())
            {
                dialog.dt = dtItems;
                dialog.row = row;
                // A null row means a new item, so the fields keep the dialog's defaults.
                if (row != null)
                {
                    dialog.OldCboUnitText = row["Unit"].ToString();
                    dialog.txtItemChi.Text = row["ItemName"].ToString();
                    dialog.txtItemEng.Text = row["ItemShortName"].ToString();
                    dialog.txtSign.Text = row["Mnemonic"].ToString();
                    dialog.num_Price.Text = row["Price"].ToString();
                    // These casts require the three flag columns to hold non-null booleans.
                    dialog.rdo_Sample.Checked = (bool)row["InstrumentRefValue"];
                    dialog.rdo_SexAndAge.Checked = (bool)row["AgeGenderRelated"];
                    dialog.chk_IsNum.Checked = (bool)row["QualitativeRefValue"];
                    dialog.cmb_BackSign.Enabled = false;
                    dialog.cbo_ProType.Enabled = false;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // This marks every pending change in dtItems as unchanged, not only the edited
                    // row.
                    dtItems.AcceptChanges();
                }
            }
            // Runs whether the dialog was confirmed or cancelled.
            dgvItems.Refresh();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            ShowItemDialog(null);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // An empty grid has no current row, so nothing opens.
            if (dgvItems.CurrentRow != null)
            {
                ShowItemDialog(((DataRowView)dgvItems.CurrentRow.DataBoundItem).Row);
            }
        }

        private void dgvItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, so double-clicking a header does not open the
            // editor.
            if (e.RowIndex >= 0)
            {
                btnEdit_Click(sender, e);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("InspectItemListForm.Text");
            btnNew.Text = ResourceManager.GetString("InspectItemListForm.btnNew.Text");
            btnEdit.Text = ResourceManager.GetString("InspectItemListForm.btnEdit.Text");
            btnExit.Text = ResourceManager.GetString("InspectItemListForm.btnExit.Text");
            ExportAndImport.InitColumnsName("InspectItemListForm.dgv.Columns.Text", dgvItems);
        }
    }
}
