namespace LabInfoSystem.UI.Dictionary
{
    partial class TemplateItemFormEx
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateItemFormEx));
            this.splitc_H = new System.Windows.Forms.SplitContainer();
            this.lbl_CurrentItems = new System.Windows.Forms.Label();
            this.lbl_Org = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.splitc_V = new System.Windows.Forms.SplitContainer();
            this.btn_Remove = new System.Windows.Forms.Button();
            this.btn_Add = new System.Windows.Forms.Button();
            this.dgv_PrjItems = new System.Windows.Forms.DataGridView();
            this.ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_Down = new System.Windows.Forms.Button();
            this.btn_Up = new System.Windows.Forms.Button();
            this.dgv_TplItems = new System.Windows.Forms.DataGridView();
            this.ItemNameEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TemplateIDEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemShortNameEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrintOrderEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemIDEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCodeEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitc_H.Panel1.SuspendLayout();
            this.splitc_H.Panel2.SuspendLayout();
            this.splitc_H.SuspendLayout();
            this.splitc_V.Panel1.SuspendLayout();
            this.splitc_V.Panel2.SuspendLayout();
            this.splitc_V.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PrjItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_TplItems)).BeginInit();
            this.SuspendLayout();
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
            this.splitc_H.Size = new System.Drawing.Size(895, 547);
            this.splitc_H.SplitterDistance = 43;
            this.splitc_H.SplitterWidth = 1;
            this.splitc_H.TabIndex = 0;
            // 
            // lbl_CurrentItems
            // 
            this.lbl_CurrentItems.Font = new System.Drawing.Font("SimSun", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(134));
            this.lbl_CurrentItems.Location = new System.Drawing.Point(434, 11);
            this.lbl_CurrentItems.Name = "lbl_CurrentItems";
            this.lbl_CurrentItems.Size = new System.Drawing.Size(362, 19);
            this.lbl_CurrentItems.TabIndex = 1;
            this.lbl_CurrentItems.Text = "模版当前已有项目";
            this.lbl_CurrentItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Org
            // 
            this.lbl_Org.Font = new System.Drawing.Font("SimSun", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(134));
            this.lbl_Org.Location = new System.Drawing.Point(3, 11);
            this.lbl_Org.Name = "lbl_Org";
            this.lbl_Org.Size = new System.Drawing.Size(336, 19);
            this.lbl_Org.TabIndex = 0;
            this.lbl_Org.Text = "可添加的检验项目";
            this.lbl_Org.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.Location = new System.Drawing.Point(450, 438);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(85, 36);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_Save
            // 
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.Location = new System.Drawing.Point(264, 438);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(85, 36);
            this.btn_Save.TabIndex = 1;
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
            this.splitc_V.Panel1.Controls.Add(this.dgv_PrjItems);
            // 
            // splitc_V.Panel2
            // 
            this.splitc_V.Panel2.Controls.Add(this.btn_Down);
            this.splitc_V.Panel2.Controls.Add(this.btn_Up);
            this.splitc_V.Panel2.Controls.Add(this.dgv_TplItems);
            this.splitc_V.Size = new System.Drawing.Size(895, 427);
            this.splitc_V.SplitterDistance = 449;
            this.splitc_V.TabIndex = 0;
            // 
            // btn_Remove
            // 
            this.btn_Remove.Location = new System.Drawing.Point(358, 252);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(59, 23);
            this.btn_Remove.TabIndex = 2;
            this.btn_Remove.Text = "<--";
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new System.EventHandler(this.btn_Remove_Click);
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(358, 195);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(59, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "-->";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // dgv_PrjItems
            // 
            this.dgv_PrjItems.AllowUserToAddRows = false;
            this.dgv_PrjItems.AllowUserToDeleteRows = false;
            this.dgv_PrjItems.AllowUserToResizeRows = false;
            this.dgv_PrjItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_PrjItems.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_PrjItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_PrjItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ItemName,
            this.ItemShortName,
            this.ItemID,
            this.ItemCode});
            this.dgv_PrjItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgv_PrjItems.Location = new System.Drawing.Point(0, 0);
            this.dgv_PrjItems.Name = "dgv_PrjItems";
            this.dgv_PrjItems.ReadOnly = true;
            this.dgv_PrjItems.RowHeadersWidth = 4;
            this.dgv_PrjItems.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_PrjItems.RowTemplate.Height = 23;
            this.dgv_PrjItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_PrjItems.Size = new System.Drawing.Size(339, 427);
            this.dgv_PrjItems.TabIndex = 0;
            // 
            // ItemName
            // 
            this.ItemName.HeaderText = "检验项目";
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            this.ItemName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ItemName.Width = 78;
            // 
            // ItemShortName
            // 
            this.ItemShortName.HeaderText = "项目简称";
            this.ItemShortName.Name = "ItemShortName";
            this.ItemShortName.ReadOnly = true;
            this.ItemShortName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemShortName.Width = 59;
            // 
            // ItemID
            // 
            this.ItemID.HeaderText = "检验项目ID";
            this.ItemID.Name = "ItemID";
            this.ItemID.ReadOnly = true;
            this.ItemID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemID.Width = 71;
            // 
            // ItemCode
            // 
            this.ItemCode.HeaderText = "回传标志";
            this.ItemCode.Name = "ItemCode";
            this.ItemCode.ReadOnly = true;
            this.ItemCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemCode.Width = 59;
            // 
            // btn_Down
            // 
            this.btn_Down.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Down.BackgroundImage")));
            this.btn_Down.Location = new System.Drawing.Point(404, 226);
            this.btn_Down.Name = "btn_Down";
            this.btn_Down.Size = new System.Drawing.Size(26, 25);
            this.btn_Down.TabIndex = 2;
            this.btn_Down.UseVisualStyleBackColor = true;
            this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
            // 
            // btn_Up
            // 
            this.btn_Up.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Up.BackgroundImage")));
            this.btn_Up.Location = new System.Drawing.Point(404, 162);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(26, 25);
            this.btn_Up.TabIndex = 1;
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.btn_Up_Click);
            // 
            // dgv_TplItems
            // 
            this.dgv_TplItems.AllowUserToAddRows = false;
            this.dgv_TplItems.AllowUserToDeleteRows = false;
            this.dgv_TplItems.AllowUserToResizeRows = false;
            this.dgv_TplItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_TplItems.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_TplItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_TplItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ItemNameEx,
            this.TemplateIDEx,
            this.ItemShortNameEx,
            this.PrintOrderEx,
            this.ItemIDEx,
            this.ItemCodeEx});
            this.dgv_TplItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgv_TplItems.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgv_TplItems.Location = new System.Drawing.Point(0, 0);
            this.dgv_TplItems.Name = "dgv_TplItems";
            this.dgv_TplItems.RowHeadersWidth = 4;
            this.dgv_TplItems.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_TplItems.RowTemplate.Height = 23;
            this.dgv_TplItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_TplItems.Size = new System.Drawing.Size(398, 427);
            this.dgv_TplItems.TabIndex = 0;
            // 
            // ItemNameEx
            // 
            this.ItemNameEx.HeaderText = "检验项目";
            this.ItemNameEx.Name = "ItemNameEx";
            this.ItemNameEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemNameEx.Width = 59;
            // 
            // TemplateIDEx
            // 
            this.TemplateIDEx.HeaderText = "模版ID";
            this.TemplateIDEx.Name = "TemplateIDEx";
            this.TemplateIDEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TemplateIDEx.Width = 47;
            // 
            // ItemShortNameEx
            // 
            this.ItemShortNameEx.HeaderText = "项目简称";
            this.ItemShortNameEx.Name = "ItemShortNameEx";
            this.ItemShortNameEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemShortNameEx.Width = 59;
            // 
            // PrintOrderEx
            // 
            this.PrintOrderEx.HeaderText = "打印顺序";
            this.PrintOrderEx.Name = "PrintOrderEx";
            this.PrintOrderEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.PrintOrderEx.Width = 78;
            // 
            // ItemIDEx
            // 
            this.ItemIDEx.HeaderText = "检验项目ID";
            this.ItemIDEx.Name = "ItemIDEx";
            this.ItemIDEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemIDEx.Width = 71;
            // 
            // ItemCodeEx
            // 
            this.ItemCodeEx.HeaderText = "回传标志";
            this.ItemCodeEx.Name = "ItemCodeEx";
            this.ItemCodeEx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ItemCodeEx.Width = 59;
            // 
            // TemplateItemFormEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(895, 547);
            this.Controls.Add(this.splitc_H);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateItemFormEx";
            this.Text = "模版子项目设置";
            this.Load += new System.EventHandler(this.TemplateItemFormEx_Load);
            this.splitc_H.Panel1.ResumeLayout(false);
            this.splitc_H.Panel2.ResumeLayout(false);
            this.splitc_H.ResumeLayout(false);
            this.splitc_V.Panel1.ResumeLayout(false);
            this.splitc_V.Panel2.ResumeLayout(false);
            this.splitc_V.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PrjItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_TplItems)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitc_H;
        private System.Windows.Forms.SplitContainer splitc_V;
        private System.Windows.Forms.DataGridView dgv_PrjItems;
        private System.Windows.Forms.DataGridView dgv_TplItems;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.Label lbl_CurrentItems;
        private System.Windows.Forms.Label lbl_Org;
        private System.Windows.Forms.Button btn_Remove;
        private System.Windows.Forms.Button btn_Down;
        private System.Windows.Forms.Button btn_Up;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemNameEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn TemplateIDEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemShortNameEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn PrintOrderEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemIDEx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCodeEx;




    }
}
