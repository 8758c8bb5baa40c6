namespace LabInfoSystem.UI.QC
{
    partial class QcItemsOrderForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QcItemsOrderForm));
            this.btn_Down = new System.Windows.Forms.Button();
            this.splitc_H = new System.Windows.Forms.SplitContainer();
            this.lbl_CurrentItems = new System.Windows.Forms.Label();
            this.lbl_Org = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.splitc_V = new System.Windows.Forms.SplitContainer();
            this.btn_Remove = new System.Windows.Forms.Button();
            this.btn_Add = new System.Windows.Forms.Button();
            this.dgv_QcItems_UnUsed = new System.Windows.Forms.DataGridView();
            this.btn_Up = new System.Windows.Forms.Button();
            this.dgv_QcItems_InUse = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassCodeEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemNameEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemIDEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCodeEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QcOrderEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSelectedEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QcOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSelected = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitc_H.Panel1.SuspendLayout();
            this.splitc_H.Panel2.SuspendLayout();
            this.splitc_H.SuspendLayout();
            this.splitc_V.Panel1.SuspendLayout();
            this.splitc_V.Panel2.SuspendLayout();
            this.splitc_V.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_QcItems_UnUsed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_QcItems_InUse)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Down
            // 
            this.btn_Down.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Down.BackgroundImage")));
            this.btn_Down.Location = new System.Drawing.Point(321, 197);
            this.btn_Down.Name = "btn_Down";
            this.btn_Down.Size = new System.Drawing.Size(26, 25);
            this.btn_Down.TabIndex = 5;
            this.btn_Down.UseVisualStyleBackColor = true;
            this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
            // 
            // splitc_H
            // 
            this.splitc_H.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitc_H.IsSplitterFixed = true;
            this.splitc_H.Location = new System.Drawing.Point(0, 0);
            this.splitc_H.Name = "splitc_H";
            this.splitc_H.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitc_H.Panel1
            // 
            this.splitc_H.Panel1.Controls.Add(this.lbl_CurrentItems);
            this.splitc_H.Panel1.Controls.Add(this.lbl_Org);
            // 
            // splitc_H.Panel2
            // 
            this.splitc_H.Panel2.Controls.Add(this.btn_Cancel);
            this.splitc_H.Panel2.Controls.Add(this.btn_Save);
            this.splitc_H.Panel2.Controls.Add(this.splitc_V);
            this.splitc_H.Size = new System.Drawing.Size(717, 539);
            this.splitc_H.SplitterDistance = 42;
            this.splitc_H.SplitterWidth = 1;
            this.splitc_H.TabIndex = 1;
            // 
            // lbl_CurrentItems
            // 
            this.lbl_CurrentItems.Font = new System.Drawing.Font("SimSun", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_CurrentItems.Location = new System.Drawing.Point(348, 11);
            this.lbl_CurrentItems.Name = "lbl_CurrentItems";
            this.lbl_CurrentItems.Size = new System.Drawing.Size(254, 19);
            this.lbl_CurrentItems.TabIndex = 1;
            this.lbl_CurrentItems.Text = "模版当前已有项目";
            this.lbl_CurrentItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Org
            // 
            this.lbl_Org.Font = new System.Drawing.Font("SimSun", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Org.Location = new System.Drawing.Point(3, 11);
            this.lbl_Org.Name = "lbl_Org";
            this.lbl_Org.Size = new System.Drawing.Size(207, 19);
            this.lbl_Org.TabIndex = 0;
            this.lbl_Org.Text = "可添加的质控项目";
            this.lbl_Org.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.Location = new System.Drawing.Point(347, 443);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(85, 36);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.Location = new System.Drawing.Point(172, 443);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(85, 36);
            this.btn_Save.TabIndex = 6;
            this.btn_Save.Text = "保存";
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // splitc_V
            // 
            this.splitc_V.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitc_V.IsSplitterFixed = true;
            this.splitc_V.Location = new System.Drawing.Point(0, 0);
            this.splitc_V.Name = "splitc_V";
            // 
            // splitc_V.Panel1
            // 
            this.splitc_V.Panel1.Controls.Add(this.btn_Remove);
            this.splitc_V.Panel1.Controls.Add(this.btn_Add);
            this.splitc_V.Panel1.Controls.Add(this.dgv_QcItems_UnUsed);
            // 
            // splitc_V.Panel2
            // 
            this.splitc_V.Panel2.Controls.Add(this.btn_Down);
            this.splitc_V.Panel2.Controls.Add(this.btn_Up);
            this.splitc_V.Panel2.Controls.Add(this.dgv_QcItems_InUse);
            this.splitc_V.Size = new System.Drawing.Size(717, 427);
            this.splitc_V.SplitterDistance = 343;
            this.splitc_V.TabIndex = 0;
            // 
            // btn_Remove
            // 
            this.btn_Remove.Location = new System.Drawing.Point(274, 199);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(59, 23);
            this.btn_Remove.TabIndex = 2;
            this.btn_Remove.Text = "<--";
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new System.EventHandler(this.btn_Remove_Click);
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(274, 167);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(59, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "-->";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // dgv_QcItems_UnUsed
            // 
            this.dgv_QcItems_UnUsed.AllowUserToAddRows = false;
            this.dgv_QcItems_UnUsed.AllowUserToDeleteRows = false;
            this.dgv_QcItems_UnUsed.AllowUserToResizeRows = false;
            this.dgv_QcItems_UnUsed.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_QcItems_UnUsed.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_QcItems_UnUsed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_QcItems_UnUsed.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClassCode,
            this.ItemName,
            this.ItemID,
            this.ItemCode,
            this.QcOrder,
            this.IsSelected});
            this.dgv_QcItems_UnUsed.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgv_QcItems_UnUsed.Location = new System.Drawing.Point(0, 0);
            this.dgv_QcItems_UnUsed.Name = "dgv_QcItems_UnUsed";
            this.dgv_QcItems_UnUsed.ReadOnly = true;
            this.dgv_QcItems_UnUsed.RowHeadersWidth = 4;
            this.dgv_QcItems_UnUsed.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_QcItems_UnUsed.RowTemplate.Height = 23;
            this.dgv_QcItems_UnUsed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_QcItems_UnUsed.Size = new System.Drawing.Size(257, 427);
            this.dgv_QcItems_UnUsed.TabIndex = 0;
            // 
            // btn_Up
            // 
            this.btn_Up.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Up.BackgroundImage")));
            this.btn_Up.Location = new System.Drawing.Point(321, 165);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(26, 25);
            this.btn_Up.TabIndex = 4;
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.btn_Up_Click);
            // 
            // dgv_QcItems_InUse
            // 
            this.dgv_QcItems_InUse.AllowUserToAddRows = false;
            this.dgv_QcItems_InUse.AllowUserToDeleteRows = false;
            this.dgv_QcItems_InUse.AllowUserToResizeRows = false;
            this.dgv_QcItems_InUse.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_QcItems_InUse.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_QcItems_InUse.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_QcItems_InUse.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClassCodeEx,
            this.ItemNameEx,
            this.ItemIDEx,
            this.ItemCodeEx,
            this.QcOrderEx,
            this.IsSelectedEx});
            this.dgv_QcItems_InUse.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgv_QcItems_InUse.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgv_QcItems_InUse.Location = new System.Drawing.Point(0, 0);
            this.dgv_QcItems_InUse.Name = "dgv_QcItems_InUse";
            this.dgv_QcItems_InUse.RowHeadersWidth = 4;
            this.dgv_QcItems_InUse.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_QcItems_InUse.RowTemplate.Height = 23;
            this.dgv_QcItems_InUse.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_QcItems_InUse.Size = new System.Drawing.Size(303, 427);
            this.dgv_QcItems_InUse.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "质控项目";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn1.Visible = false;
            this.dataGridViewTextBoxColumn1.Width = 78;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "质控项目ID";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 71;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "简称";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn3.Visible = false;
            this.dataGridViewTextBoxColumn3.Width = 54;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "显示顺序";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn4.Visible = false;
            this.dataGridViewTextBoxColumn4.Width = 78;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "已选标记";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.Visible = false;
            this.dataGridViewTextBoxColumn5.Width = 59;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "分类";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Visible = false;
            this.dataGridViewTextBoxColumn6.Width = 35;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "质控项目ID";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn7.Visible = false;
            this.dataGridViewTextBoxColumn7.Width = 71;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.HeaderText = "简称";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn8.Width = 35;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.HeaderText = "显示顺序";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn9.Visible = false;
            this.dataGridViewTextBoxColumn9.Width = 78;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.HeaderText = "已选标记";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn10.Visible = false;
            this.dataGridViewTextBoxColumn10.Width = 59;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.HeaderText = "显示顺序";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn11.Width = 78;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.HeaderText = "已选标记";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn12.Visible = false;
            this.dataGridViewTextBoxColumn12.Width = 59;
            // 
            // ClassCodeEx
            // 
            this.ClassCodeEx.HeaderText = "分类";
            this.ClassCodeEx.Name = "ClassCodeEx";
            this.ClassCodeEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ClassCodeEx.Visible = false;
            this.ClassCodeEx.Width = 35;
            // 
            // ItemNameEx
            // 
            this.ItemNameEx.HeaderText = "质控项目名称";
            this.ItemNameEx.Name = "ItemNameEx";
            this.ItemNameEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemNameEx.Width = 83;
            // 
            // ItemIDEx
            // 
            this.ItemIDEx.HeaderText = "质控项目ID";
            this.ItemIDEx.Name = "ItemIDEx";
            this.ItemIDEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemIDEx.Visible = false;
            this.ItemIDEx.Width = 71;
            // 
            // ItemCodeEx
            // 
            this.ItemCodeEx.HeaderText = "简称";
            this.ItemCodeEx.Name = "ItemCodeEx";
            this.ItemCodeEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemCodeEx.Width = 35;
            // 
            // QcOrderEx
            // 
            this.QcOrderEx.HeaderText = "显示顺序";
            this.QcOrderEx.Name = "QcOrderEx";
            this.QcOrderEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.QcOrderEx.Width = 78;
            // 
            // IsSelectedEx
            // 
            this.IsSelectedEx.HeaderText = "已选标记";
            this.IsSelectedEx.Name = "IsSelectedEx";
            this.IsSelectedEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IsSelectedEx.Visible = false;
            this.IsSelectedEx.Width = 59;
            // 
            // ClassCode
            // 
            this.ClassCode.HeaderText = "分类";
            this.ClassCode.Name = "ClassCode";
            this.ClassCode.ReadOnly = true;
            this.ClassCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ClassCode.Visible = false;
            this.ClassCode.Width = 35;
            // 
            // ItemName
            // 
            this.ItemName.HeaderText = "质控项目名称";
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            this.ItemName.Width = 102;
            // 
            // ItemID
            // 
            this.ItemID.HeaderText = "质控项目ID";
            this.ItemID.Name = "ItemID";
            this.ItemID.ReadOnly = true;
            this.ItemID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemID.Visible = false;
            this.ItemID.Width = 71;
            // 
            // ItemCode
            // 
            this.ItemCode.HeaderText = "简称";
            this.ItemCode.Name = "ItemCode";
            this.ItemCode.ReadOnly = true;
            this.ItemCode.Width = 54;
            // 
            // QcOrder
            // 
            this.QcOrder.HeaderText = "显示顺序";
            this.QcOrder.Name = "QcOrder";
            this.QcOrder.ReadOnly = true;
            this.QcOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.QcOrder.Visible = false;
            this.QcOrder.Width = 78;
            // 
            // IsSelected
            // 
            this.IsSelected.HeaderText = "已选标记";
            this.IsSelected.Name = "IsSelected";
            this.IsSelected.ReadOnly = true;
            this.IsSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IsSelected.Visible = false;
            this.IsSelected.Width = 59;
            // 
            // QcItemsOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 539);
            this.Controls.Add(this.splitc_H);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QcItemsOrderForm";
            this.Text = "QcItemsOrderForm";
            this.Load += new System.EventHandler(this.QcItemsOrderForm_Load);
            this.splitc_H.Panel1.ResumeLayout(false);
            this.splitc_H.Panel2.ResumeLayout(false);
            this.splitc_H.ResumeLayout(false);
            this.splitc_V.Panel1.ResumeLayout(false);
            this.splitc_V.Panel2.ResumeLayout(false);
            this.splitc_V.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_QcItems_UnUsed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_QcItems_InUse)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_Down;
        private System.Windows.Forms.SplitContainer splitc_H;
        private System.Windows.Forms.Label lbl_CurrentItems;
        private System.Windows.Forms.Label lbl_Org;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.SplitContainer splitc_V;
        private System.Windows.Forms.Button btn_Remove;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.DataGridView dgv_QcItems_UnUsed;
        private System.Windows.Forms.Button btn_Up;
        private System.Windows.Forms.DataGridView dgv_QcItems_InUse;

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassCodeEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemNameEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemIDEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCodeEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn QcOrderEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsSelectedEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn QcOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsSelected;
    }
}
