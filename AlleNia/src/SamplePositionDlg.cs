using System;
using System.Data;
using System.Windows.Forms;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 标本定位界面.
    /// </summary>
    public class SamplePositionDlg : Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// to show sample number and time.
        /// </summary>
        private ListView lstvSampleNo;

        /// <summary>
        /// designer generated code.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;
        
        /// <summary>
        /// designer generated code.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader2;
        
        /// <summary>
        /// sure button.
        /// </summary>
        private Button btnSure;
        
        /// <summary>
        /// cancel button.
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// selected id.
        /// </summary>
        public string selSampleID;

        /// <summary>
        /// selected time.
        /// </summary>
        public string selTime;

        /// <summary>
        /// list row number. 
        /// </summary>
        public int orderNum;

        /// <summary>
        /// to dispose component.
        /// release resources.
        /// </summary>
        /// <param name="disposing">whether to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstvSampleNo = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstvSampleNo
            // 
            this.lstvSampleNo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstvSampleNo.FullRowSelect = true;
            this.lstvSampleNo.Location = new System.Drawing.Point(3, -1);
            this.lstvSampleNo.MultiSelect = false;
            this.lstvSampleNo.Name = "lstvSampleNo";
            this.lstvSampleNo.Size = new System.Drawing.Size(402, 414);
            this.lstvSampleNo.TabIndex = 0;
            this.lstvSampleNo.UseCompatibleStateImageBehavior = false;
            this.lstvSampleNo.View = System.Windows.Forms.View.Details;
            this.lstvSampleNo.DoubleClick += new System.EventHandler(this.lstvSampleNo_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "标本号";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "检验日期与时间";
            this.columnHeader2.Width = 200;
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(74, 421);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(85, 30);
            this.btnSure.TabIndex = 1;
            this.btnSure.Text = "确定(&K)";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 421);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SamplePositionDlg
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(408, 457);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.lstvSampleNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SamplePositionDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "标本定位";
            this.Load += new System.EventHandler(this.SamplePositionDlg_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SamplePositionDlg_FormClosed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// construct method.
        /// </summary>
        public SamplePositionDlg()
        {
            InitializeComponent();
            // This runs after InitializeComponent, which creates the controls, and the resource
            // strings replace the designer's default texts.
            this.InitMultiLanguage();
        }
        
        /// <summary>
        /// The form's load event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void SamplePositionDlg_Load(object sender, EventArgs e)
        {
            // Results from an earlier selection are cleared, so a cancelled dialog reports null
            // and zero.
            this.selSampleID = null;
            this.selTime = null;
            this.orderNum = 0;
            // Preselecting row 0 lets Enter, the accept button, confirm the newest sample at once.
            this.SetFirstFocus();
        }

        /// <summary>
        /// set focus on the list and select the first item.
        /// </summary>
        private void SetFirstFocus()
        {
            this.lstvSampleNo.Focus();
            if (this.lstvSampleNo.Items.Count > 0)
            {
                this.lstvSampleNo.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// sure button's click event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Position runs before DialogResult is set because the caller reads selSampleID,
            // selTime and orderNum once the dialog closes.
            this.Position();
            this.DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// cancel button's click event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// add a sample id and time to the top of the list.
        /// </summary>
        /// <param name="sampleID">sample number.</param>
        /// <param name="checkTime">inspect time.</param>
        public void AddItem(ref string sampleID, ref string checkTime)
        {
            //add existed number list
            ListViewItem tmpItem = new ListViewItem();
            tmpItem.SubItems.Clear();
            // Column order must match the headers and Position: sample number in subitem 0, test
            // time in subitem 1.
            tmpItem.SubItems[0].Text = sampleID;
            tmpItem.SubItems.Add(checkTime);
            // Inserting at index 0 keeps the newest sample on top, so it is the one preselected,
            // and orderNum counts later-added duplicates.
            this.lstvSampleNo.Items.Insert(0,tmpItem);
        }

        /// <summary>
        /// when double click lstsample item,fire on current item.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void lstvSampleNo_DoubleClick(object sender, EventArgs e)
        {
            this.Position();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// save the selected sample's id and time,
        /// and count the earlier rows with the same id and time.
        /// </summary>
        private void Position()
        {
            //get selected items 
            foreach (int i in this.lstvSampleNo.SelectedIndices)
            {
                // Only the first selected index is handled, because the break at the end of the
                // loop stops after it. With no selection, selSampleID and selTime stay as Load
                // left them, null.
                ListViewItem lvi = this.lstvSampleNo.Items[i];
                this.selSampleID = lvi.SubItems[0].Text;
                this.selTime = lvi.SubItems[1].Text;
                //confirm same samples number

                for (int j = 0; j < this.lstvSampleNo.Items.Count; j++)
                {
                    // orderNum counts rows above the selected one with the same number and time,
                    // which tells duplicates apart. Rows A/t, B/t, A/t with index 2 selected give
                    // orderNum 1.
                    if (this.selSampleID == this.lstvSampleNo.Items[j].SubItems[0].Text
                        && this.selTime == this.lstvSampleNo.Items[j].SubItems[1].Text)
                    {
                        if (i == j)
                        {
                            break;
                        }
                        else
                        {
                            // The count is never reset here and relies on Load or Clear having set
                            // orderNum to zero.
                            this.orderNum++;
                        }
                    }
                }
                break; 
            }
        }

        /// <summary>
        /// set focus on the list when the form is closed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void SamplePositionDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.SetFirstFocus();
        }

        /// <summary>
        /// clear all.
        /// </summary>
        public void Clear()
        {
            //clear all list item.
            this.lstvSampleNo.Items.Clear();
            this.orderNum = 0;
        }

        /// <summary>
        /// initial multi language.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.columnHeader1.Text = ResourceManager.GetString("SamplePositionDlg.columnHeader1.Text");
            this.columnHeader2.Text = ResourceManager.GetString("SamplePositionDlg.columnHeader2.Text");
            this.btnSure.Text = ResourceManager.GetString("SamplePositionDlg.btnSure.Text");
            this.btnCancel.Text = ResourceManager.GetString("SamplePositionDlg.btnCancel.Text");
            this.Text = ResourceManager.GetString("SamplePositionDlg.Text");
        }
    }
}
