/*
 * Edits the target mean and range of each item in a chosen QC file. The file's target rows are
 * bound straight to a grid, where only Mean and Range can be edited. Save sends one update by ID
 * for every modified row. Only the administrator group may open the form, and its UI is built in
 * code using the QC input form's resource strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem
{
    /// <summary>
    /// 质控参数设置（MDI 子窗体）：修改所选质控文件各项目的靶值（tblQcc 的 Mean 和 Range）。
    /// </summary>
    public class QcParamForm : Form
    {
        private ToolStrip toolStrip;
        private ToolStripButton btnChoose, btnSave, btnExit;
        private Label lblFile;
        private DataGridView dgvParam;
        /// <summary>
        /// The same target data that QcInputForm reads its mean and range from.
        /// </summary>
        private IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCC);
        private QcFileChoosedEventArgs qcFile;
        /// <summary>
        /// Bound to dgvParam; it stays null until the first successful load, which btnSave_Click
        /// checks.
        /// </summary>
        private DataTable qccData;
        private IAccessControl iAccess;

        public QcParamForm()
        {
            toolStrip = new ToolStrip();
            btnChoose = new ToolStripButton(ResourceManager.GetString("QcInputForm.btnChoose.Text"), null, new EventHandler(btnChoose_Click));
            btnSave = new ToolStripButton(ResourceManager.GetString("QcInputForm.btnSave.Text"), null, new EventHandler(btnSave_Click));
            btnExit = new ToolStripButton(ResourceManager.GetString("QcInputForm.btnExit.Text"), null, new EventHandler(btnExit_Click));
            toolStrip.Items.AddRange(new ToolStripItem[] { btnChoose, btnSave, btnExit });
            lblFile = new Label();
            lblFile.Dock = DockStyle.Top;
            lblFile.Height = 24;
            lblFile.TextAlign = ContentAlignment.MiddleLeft;
            dgvParam = new DataGridView();
            dgvParam.Dock = DockStyle.Fill;
            dgvParam.AllowUserToAddRows = false;
            dgvParam.AllowUserToDeleteRows = false;
            dgvParam.RowHeadersVisible = false;
            dgvParam.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dgvParam_DataBindingComplete);
            this.Controls.Add(dgvParam);
            this.Controls.Add(lblFile);
            this.Controls.Add(toolStrip);
            this.ClientSize = new Size(600, 400);
            this.Text = ResourceManager.GetString("QcParamForm.Text");
            iAccess = new FormAccessControl();
            // Only administrators pass the ShowWindow check.
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
        }

        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            // When the check fails, the form is not shown; DialogResult is set to Cancel and a
            // message appears.
            if (iAccess.Verify(opt, groupId))
            {
                this.Show();
                return;
            }
            this.DialogResult = DialogResult.Cancel;
            MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            QcFileChooserDialog dlg = new QcFileChooserDialog();
            dlg.QcFileChoosed += new EventHandler<QcFileChoosedEventArgs>(dlg_QcFileChoosed);
            // Only QcFileChoosed is handled, so deleting the shown file in the chooser leaves its
            // rows in the grid.
            dlg.ShowDialog(this);
            dlg.Dispose();
        }

        private void dlg_QcFileChoosed(object sender, QcFileChoosedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.FileNo) && string.IsNullOrEmpty(e.LotNo))
            {
                // With nothing chosen, the current file and the grid are kept.
                return;
            }
            qcFile = e;
            LoadParam();
        }

        private void LoadParam()
        {
            try
            {
                // If the query fails, the previous qccData and binding are kept.
                qccData = qccManager.SynQuery("FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument",
                    DataAccess.CreateParameter("@FileNo", DbType.String, qcFile.FileNo),
                    DataAccess.CreateParameter("@LotNo", DbType.String, qcFile.LotNo),
                    DataAccess.CreateParameter("@QcMonth", DbType.String, qcFile.QcMonth),
                    DataAccess.CreateParameter("@Instrument", DbType.String, qcFile.Instrument));
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            lblFile.Text = string.Format(ResourceManager.GetString("QcInputForm.lblFile.Text"),
                qcFile.Instrument, qcFile.FileNo, qcFile.LotNo, qcFile.QcLevel, qcFile.ExpDate.ToShortDateString());
            // Binding raises DataBindingComplete, which sets up the columns.
            dgvParam.DataSource = qccData;
        }

        private void dgvParam_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Every column except Mean and Range becomes read-only, and only Name, Unit and the
            // editable pair stay visible; e.g. ID ends up read-only and hidden.
            foreach (DataGridViewColumn col in dgvParam.Columns)
            {
                col.ReadOnly = col.Name != "Mean" && col.Name != "Range";
                col.Visible = col.Name == "Name" || col.Name == "Unit" || !col.ReadOnly;
            }
            // Indexing by name requires the query result to contain Name, Unit, Mean and Range.
            dgvParam.Columns["Name"].HeaderText = ResourceManager.GetString("QcInputForm.Item.HeaderText");
            dgvParam.Columns["Unit"].HeaderText = ResourceManager.GetString("QcInputForm.Unit.HeaderText");
            dgvParam.Columns["Mean"].HeaderText = ResourceManager.GetString("QcInputForm.Mean.HeaderText");
            dgvParam.Columns["Range"].HeaderText = ResourceManager.GetString("QcInputForm.Range.HeaderText");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (qccData == null)
            {
                return;
            }
            // Ends the current cell edit before the row states are read.
            dgvParam.EndEdit();
            try
            {
                foreach (DataRow dr in qccData.Rows)
                {
                    // Only rows whose RowState is Modified are sent; unchanged rows are skipped.
                    if (dr.RowState != DataRowState.Modified)
                    {
                        continue;
                    }
                    List<FieldValue> list = new List<FieldValue>();
                    FieldValue mean = new FieldValue();
                    mean.Field = "Mean";
                    mean.param = DataAccess.CreateParameter("@Mean", DbType.Double, dr["Mean"]);
                    list.Add(mean);
                    FieldValue range = new FieldValue();
                    // The column is written as a bracket-quoted identifier, while its parameter
                    // keeps the plain name @Range.
                    range.Field = "[Range]";
                    range.param = DataAccess.CreateParameter("@Range", DbType.Double, dr["Range"]);
                    list.Add(range);
                    // No transaction is passed, so each row is updated on its own.
                    qccManager.SyncUpdate(null, list, "ID=@ID", DataAccess.CreateParameter("@ID", DbType.Int32, dr["ID"]));
                }
                // This runs only after every update has succeeded. If one throws, AcceptChanges is
                // skipped, so every modified row, including those already sent, stays Modified and
                // is sent again on the next save.
                qccData.AcceptChanges();
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
