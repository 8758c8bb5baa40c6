/*
 * Shows a modal form for creating or editing one inspection item: its category, return code,
 * names, mnemonic, unit, price and reference ranges. The caller supplies dt and, for an edit, row.
 * On load the form fills its controls from row and reads the stored ranges into mulValueSetDlg and
 * the two common-range boxes. Choosing a category refills the return code list, and choosing a
 * return code refills the unit list. On confirm the form may first convert ranges to a new unit.
 * It then validates, writes the controls into row, builds parameters from dt's columns, and
 * inserts or updates the item and its ranges in one transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.SetManager;
using System.Data.SqlClient;

namespace LabInfoSystem
{
	/// <summary>
	/// 新增检验项目信息对话框
	/// </summary>
	public class NewInspectItemDialog : Form
	{
		#region Members

		/// <summary>
		/// Table owned by the caller. New rows are created from it and added to it, and its columns
		/// decide which fields MakeListFiled sends to the database.
		/// </summary>
		public DataTable dt;
		/// <summary>
		/// Filled only inside the Load handler, by querying ranges whose ItemID equals Code.
		/// </summary>
		private DataTable dtReferenceValue;     // 保存项目 所编辑 的参考值的 表
		/// <summary>
		/// Row being edited, or null for a new item. Being null or not also decides whether a
		/// category change resets the qualitative checkbox.
		/// </summary>
		public DataRow row;
		/// <summary>
		/// Item ID, -1 until Load reads it from row or btnSure_Click reads it from a new row. It is
		/// passed to mulValueSetDlg, used in the update filter and used as the key of the common
		/// range.
		/// </summary>
		private int Code = -1;
		/// <summary>
		/// Lives as long as this form, so group ranges loaded on Load or edited through btnSetValue
		/// are kept until the save writes them in the same transaction as the item.
		/// </summary>
		MulValueSetDialog mulValueSetDlg = new MulValueSetDialog();
		/// <summary>
		/// Field and parameter pairs, rebuilt by MakeListFiled before each insert or update.
		/// </summary>
		List<FieldValue> list = new List<FieldValue>();

        /// <summary>
        /// Chooses update over insert, and keeps an edited row from being added to dt a second
        /// time.
        /// </summary>
        private bool IsEdit;
		private UnitConvert Unit = new UnitConvert();
		/// <summary>
		/// Fallback units offered with free-text entry when no unit list exists for the return
		/// code, and always for category 2.
		/// </summary>
		private string[] CommonUnit = { "%", "10^9/L", "g/L", "10^12/L", "L/L", "mm/h" };
		/// <summary>
		/// The message texts below are loaded once in the constructor, so validation only reads
		/// fields.
		/// </summary>
		private string refValueHint;
		private string BackSignItemExist;
		private string ItemNameNull;
		private string ItemShortNameNull;
		private string RefValueNull;
		private string BackSignNull;
		private string BackSignRepeat;
		private string PriceWrong;
		//存储修改前的单位值
		public string OldCboUnitText;
		//存储修改前的参考值上下限列表，和通用参考值上下限
		public string OldBabyH;
		public string OldBabyL;
		public string OldChildH;
		public string OldChildL;
		public string OldManH;
		public string OldManL;
		public string OldWomanH;
		public string OldWomanL;
		public string OldNewBabyH;
		public string OldNewBabyL;
		/// <summary>
		/// Common bounds, taken from this form's own two boxes rather than from mulValueSetDlg.
		/// </summary>
		public string OldCommH;
		public string OldCommL;
		#endregion

		#region UI Design
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private IContainer components = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// Designer layout: cbo_Unit starts with a sorted fixed unit list, cmb_BackSign allows up
		/// to 15 characters, and rdo_SexAndAge starts checked. The two selection handlers are not
		/// attached here but in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewInspectItemDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tablyt_NewInsProject = new System.Windows.Forms.TableLayoutPanel();
			this.cbo_Unit = new System.Windows.Forms.ComboBox();
			this.cmb_BackSign = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lbl_Sign = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.num_Price = new Quavito.Controls.FloatTextBox();
			this.cbo_ProType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtItemEng = new System.Windows.Forms.TextBox();
			this.txtSign = new System.Windows.Forms.TextBox();
			this.txtItemChi = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.num_High = new Quavito.Controls.FloatTextBox();
			this.num_Low = new Quavito.Controls.FloatTextBox();
			this.rdo_Sample = new System.Windows.Forms.RadioButton();
			this.rdo_SexAndAge = new System.Windows.Forms.RadioButton();
			this.btnSetValue = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.chk_IsNum = new System.Windows.Forms.CheckBox();
			this.btnSure = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.tablyt_NewInsProject.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tablyt_NewInsProject);
			this.groupBox1.Location = new System.Drawing.Point(12, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(683, 147);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "基本资料";
			// 
			// tablyt_NewInsProject
			// 
			this.tablyt_NewInsProject.ColumnCount = 7;
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.12963F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.87037F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 131F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
			this.tablyt_NewInsProject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tablyt_NewInsProject.Controls.Add(this.cbo_Unit, 5, 1);
			this.tablyt_NewInsProject.Controls.Add(this.cmb_BackSign, 5, 0);
			this.tablyt_NewInsProject.Controls.Add(this.label8, 0, 0);
			this.tablyt_NewInsProject.Controls.Add(this.lbl_Sign, 4, 0);
			this.tablyt_NewInsProject.Controls.Add(this.label7, 4, 1);
			this.tablyt_NewInsProject.Controls.Add(this.num_Price, 1, 2);
			this.tablyt_NewInsProject.Controls.Add(this.cbo_ProType, 1, 0);
			this.tablyt_NewInsProject.Controls.Add(this.label1, 0, 1);
			this.tablyt_NewInsProject.Controls.Add(this.txtItemEng, 3, 1);
			this.tablyt_NewInsProject.Controls.Add(this.txtSign, 3, 0);
			this.tablyt_NewInsProject.Controls.Add(this.txtItemChi, 1, 1);
			this.tablyt_NewInsProject.Controls.Add(this.label2, 2, 1);
			this.tablyt_NewInsProject.Controls.Add(this.label6, 0, 2);
			this.tablyt_NewInsProject.Controls.Add(this.label3, 2, 0);
			this.tablyt_NewInsProject.Dock = System.Windows.Forms.DockStyle.Top;
			this.tablyt_NewInsProject.Location = new System.Drawing.Point(3, 16);
			this.tablyt_NewInsProject.Name = "tablyt_NewInsProject";
			this.tablyt_NewInsProject.RowCount = 3;
			this.tablyt_NewInsProject.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tablyt_NewInsProject.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tablyt_NewInsProject.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
			this.tablyt_NewInsProject.Size = new System.Drawing.Size(677, 114);
			this.tablyt_NewInsProject.TabIndex = 16;
			// 
			// cbo_Unit
			// 
			this.cbo_Unit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbo_Unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbo_Unit.FormattingEnabled = true;
			this.cbo_Unit.Items.AddRange(new object[] {
            "%",
            "/nL",
            "/pL",
            "10^12/L",
            "10^2/uL",
            "10^3/uL",
            "10^4/uL",
            "10^6/uL",
            "10^9/L",
            "amol",
            "fL",
            "fmol",
            "g/dL",
            "g/L",
            "L/L",
            "mL/L",
            "mmol/L",
            "pg",
            "um^3"});
			this.cbo_Unit.Location = new System.Drawing.Point(545, 46);
			this.cbo_Unit.MaxLength = 20;
			this.cbo_Unit.Name = "cbo_Unit";
			this.cbo_Unit.Size = new System.Drawing.Size(77, 21);
			this.cbo_Unit.Sorted = true;
			this.cbo_Unit.TabIndex = 5;
			// 
			// cmb_BackSign
			// 
			this.cmb_BackSign.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cmb_BackSign.FormattingEnabled = true;
			this.cmb_BackSign.Location = new System.Drawing.Point(545, 8);
			this.cmb_BackSign.MaxLength = 15;
			this.cmb_BackSign.Name = "cmb_BackSign";
			this.cmb_BackSign.Size = new System.Drawing.Size(77, 21);
			this.cmb_BackSign.Sorted = true;
			this.cmb_BackSign.TabIndex = 2;
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(13, 12);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(67, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "大项目类别";
			// 
			// lbl_Sign
			// 
			this.lbl_Sign.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lbl_Sign.AutoSize = true;
			this.lbl_Sign.Location = new System.Drawing.Point(484, 12);
			this.lbl_Sign.Name = "lbl_Sign";
			this.lbl_Sign.Size = new System.Drawing.Size(55, 13);
			this.lbl_Sign.TabIndex = 15;
			this.lbl_Sign.Text = "回传标志";
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(502, 50);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(37, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "单  位";
			// 
			// num_Price
			// 
			this.num_Price.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.num_Price.Digit = 3;
			this.num_Price.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.num_Price.Location = new System.Drawing.Point(86, 85);
			this.num_Price.MaxLength = 7;
			this.num_Price.Name = "num_Price";
			this.num_Price.Size = new System.Drawing.Size(85, 20);
			this.num_Price.TabIndex = 6;
			// 
			// cbo_ProType
			// 
			this.cbo_ProType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbo_ProType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbo_ProType.FormattingEnabled = true;
			this.cbo_ProType.Location = new System.Drawing.Point(86, 8);
			this.cbo_ProType.Name = "cbo_ProType";
			this.cbo_ProType.Size = new System.Drawing.Size(108, 21);
			this.cbo_ProType.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(25, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "检验项目";
			// 
			// txtItemEng
			// 
			this.txtItemEng.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtItemEng.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtItemEng.Location = new System.Drawing.Point(313, 47);
			this.txtItemEng.MaxLength = 20;
			this.txtItemEng.Name = "txtItemEng";
			this.txtItemEng.Size = new System.Drawing.Size(95, 20);
			this.txtItemEng.TabIndex = 4;
			// 
			// txtSign
			// 
			this.txtSign.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtSign.Location = new System.Drawing.Point(313, 9);
			this.txtSign.MaxLength = 20;
			this.txtSign.Name = "txtSign";
			this.txtSign.Size = new System.Drawing.Size(95, 20);
			this.txtSign.TabIndex = 1;
			// 
			// txtItemChi
			// 
			this.txtItemChi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtItemChi.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtItemChi.Location = new System.Drawing.Point(86, 47);
			this.txtItemChi.MaxLength = 50;
			this.txtItemChi.Name = "txtItemChi";
			this.txtItemChi.Size = new System.Drawing.Size(108, 20);
			this.txtItemChi.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(252, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "项目简称";
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(43, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(37, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "价  格";
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(264, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "助记符";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.num_High);
			this.groupBox2.Controls.Add(this.num_Low);
			this.groupBox2.Controls.Add(this.rdo_Sample);
			this.groupBox2.Controls.Add(this.rdo_SexAndAge);
			this.groupBox2.Controls.Add(this.btnSetValue);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Location = new System.Drawing.Point(12, 208);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(683, 109);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "参考值";
			// 
			// num_High
			// 
			this.num_High.Digit = 3;
			this.num_High.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.num_High.Location = new System.Drawing.Point(453, 21);
			this.num_High.MaxLength = 7;
			this.num_High.Name = "num_High";
			this.num_High.Size = new System.Drawing.Size(100, 20);
			this.num_High.TabIndex = 10;
			// 
			// num_Low
			// 
			this.num_Low.Digit = 3;
			this.num_Low.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.num_Low.Location = new System.Drawing.Point(173, 21);
			this.num_Low.MaxLength = 7;
			this.num_Low.Name = "num_Low";
			this.num_Low.Size = new System.Drawing.Size(100, 20);
			this.num_Low.TabIndex = 9;
			// 
			// rdo_Sample
			// 
			this.rdo_Sample.AutoSize = true;
			this.rdo_Sample.Location = new System.Drawing.Point(339, 64);
			this.rdo_Sample.Name = "rdo_Sample";
			this.rdo_Sample.Size = new System.Drawing.Size(121, 17);
			this.rdo_Sample.TabIndex = 13;
			this.rdo_Sample.Text = "应用仪器端参考值";
			this.rdo_Sample.UseVisualStyleBackColor = true;
			// 
			// rdo_SexAndAge
			// 
			this.rdo_SexAndAge.AutoSize = true;
			this.rdo_SexAndAge.Checked = true;
			this.rdo_SexAndAge.Location = new System.Drawing.Point(49, 64);
			this.rdo_SexAndAge.Name = "rdo_SexAndAge";
			this.rdo_SexAndAge.Size = new System.Drawing.Size(133, 17);
			this.rdo_SexAndAge.TabIndex = 12;
			this.rdo_SexAndAge.TabStop = true;
			this.rdo_SexAndAge.Text = "应用管理软件参考值";
			this.rdo_SexAndAge.UseVisualStyleBackColor = true;
			// 
			// btnSetValue
			// 
			this.btnSetValue.Location = new System.Drawing.Point(568, 20);
			this.btnSetValue.Name = "btnSetValue";
			this.btnSetValue.Size = new System.Drawing.Size(100, 24);
			this.btnSetValue.TabIndex = 11;
			this.btnSetValue.Text = "多参考值设置";
			this.btnSetValue.UseVisualStyleBackColor = true;
			this.btnSetValue.Click += new System.EventHandler(this.btnSetValue_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(284, 25);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(151, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "通用参考值上限";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 25);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(145, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "通用参考值下限";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// chk_IsNum
			// 
			this.chk_IsNum.AutoSize = true;
			this.chk_IsNum.Location = new System.Drawing.Point(28, 173);
			this.chk_IsNum.Name = "chk_IsNum";
			this.chk_IsNum.Size = new System.Drawing.Size(122, 17);
			this.chk_IsNum.TabIndex = 8;
			this.chk_IsNum.Text = "是否为定性参考值";
			this.chk_IsNum.UseVisualStyleBackColor = true;
			this.chk_IsNum.CheckedChanged += new System.EventHandler(this.chk_IsNum_CheckedChanged);
			// 
			// btnSure
			// 
			this.btnSure.Image = ((System.Drawing.Image)(resources.GetObject("btnSure.Image")));
			this.btnSure.Location = new System.Drawing.Point(145, 337);
			this.btnSure.Name = "btnSure";
			this.btnSure.Size = new System.Drawing.Size(85, 39);
			this.btnSure.TabIndex = 14;
			this.btnSure.Text = "确定";
			this.btnSure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSure.UseVisualStyleBackColor = true;
			this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.Location = new System.Drawing.Point(410, 337);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 39);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "取消";
			this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// NewInspectItemDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(707, 394);
			this.Controls.Add(this.chk_IsNum);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSure);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewInspectItemDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "检验项目信息设置";
			this.Load += new System.EventHandler(this.NewInspectItemDialog_Load);
			this.groupBox1.ResumeLayout(false);
			this.tablyt_NewInsProject.ResumeLayout(false);
			this.tablyt_NewInsProject.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Replaces the designer captions with strings looked up by key, so it must run after
		/// InitializeComponent has created the controls.
		/// </summary>
		public void InitMultiLanguage()
		{
			this.groupBox1.Text = ResourceManager.GetString("NewInspectItemDialog.groupBox1.Text");
			this.label8.Text = ResourceManager.GetString("NewInspectItemDialog.label8.Text");
			this.lbl_Sign.Text = ResourceManager.GetString("NewInspectItemDialog.lbl_Sign.Text");
			this.label7.Text = ResourceManager.GetString("NewInspectItemDialog.label7.Text");
			this.label1.Text = ResourceManager.GetString("NewInspectItemDialog.label1.Text");
			this.label2.Text = ResourceManager.GetString("NewInspectItemDialog.label2.Text");
			this.label6.Text = ResourceManager.GetString("NewInspectItemDialog.label6.Text");
			this.label3.Text = ResourceManager.GetString("NewInspectItemDialog.label3.Text");
			this.groupBox2.Text = ResourceManager.GetString("NewInspectItemDialog.groupBox2.Text");
			this.rdo_Sample.Text = ResourceManager.GetString("NewInspectItemDialog.rdo_Sample.Text");
			this.rdo_SexAndAge.Text = ResourceManager.GetString("NewInspectItemDialog.rdo_SexAndAge.Text");
			this.btnSetValue.Text = ResourceManager.GetString("NewInspectItemDialog.btnSetValue.Text");
			this.label10.Text = ResourceManager.GetString("NewInspectItemDialog.label10.Text");
			this.label9.Text = ResourceManager.GetString("NewInspectItemDialog.label9.Text");
			this.chk_IsNum.Text = ResourceManager.GetString("NewInspectItemDialog.chk_IsNum.Text");
			this.btnSure.Text = ResourceManager.GetString("NewInspectItemDialog.btnSure.Text");
			this.btnCancel.Text = ResourceManager.GetString("NewInspectItemDialog.btnCancel.Text");
			this.Text = ResourceManager.GetString("NewInspectItemDialog.Text");
		}
		#endregion

		#region UI控件
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label label8;
		private Label label7;
		private Label label6;
		private Label label3;
		private Label label2;
		private Label label1;
		private Label label9;
		private Button btnSetValue;
		private Label label10;
		private Button btnSure;
		private Button btnCancel;
		public TextBox txtSign;
		public TextBox txtItemEng;
		public TextBox txtItemChi;
		public ComboBox cbo_ProType;
		public ComboBox cbo_Unit;
		public ComboBox cmb_BackSign;
		public Label lbl_Sign;
		public RadioButton rdo_SexAndAge;
		public RadioButton rdo_Sample;
		public CheckBox chk_IsNum;
		public Quavito.Controls.FloatTextBox num_Price;
		private Quavito.Controls.FloatTextBox num_Low;
		private Quavito.Controls.FloatTextBox num_High;
		private TableLayoutPanel tablyt_NewInsProject;
		#endregion

		#endregion

		#region Events
		/// <summary>
		/// Builds and localizes the controls, fills the category list and loads every message text.
		/// </summary>
		public NewInspectItemDialog()
		{
			InitializeComponent();
			InitMultiLanguage();

			// The category names come from one resource string split on '\n'. Their order gives
			// the index stored as ClassCode, so 0, 1 and 2 must keep their meaning.
			string strProTypes = ResourceManager.GetString("ItemTemplateForm.ComboBox.ClassName.Text");
			string[] arrayProTypes = strProTypes.Split('\n');
			this.cbo_ProType.Items.Clear();
			this.cbo_ProType.Items.AddRange(arrayProTypes);
			// Both selection handlers are attached here. Their first run comes from Load setting
			// cbo_ProType.SelectedIndex.
			this.cbo_ProType.SelectedIndexChanged +=new EventHandler(cbo_ProType_SelectedIndexChanged);
			this.cmb_BackSign.SelectedIndexChanged += new EventHandler(cmb_BackSign_SelectedIndexChanged);
            refValueHint = ResourceManager.GetString("MulValueSetDialog.RefValueHint.Message.Text");
			this.BackSignItemExist = ResourceManager.GetString("NewInspectItemDialog.BackSignItemExist.Message.Text");
			this.ItemNameNull = ResourceManager.GetString("NewInspectItemDialog.ItemNameNull.Message.Text");
			this.ItemShortNameNull=ResourceManager.GetString("NewInspectItemDialog.ItemShortNameNull.Message.Text");
			this.RefValueNull=ResourceManager.GetString("NewInspectItemDialog.RefValueNull.Message.Text");
			this.BackSignNull=ResourceManager.GetString("NewInspectItemDialog.BackSignNull.Message.Text");
			this.BackSignRepeat=ResourceManager.GetString("NewInspectItemDialog.BackSignRepeat.Message.Text");
			this.PriceWrong=ResourceManager.GetString("NewInspectItemDialog.PriceWrong.Message.Text");
		}

		/// <summary>
		/// 根据回传标识选择单位
		/// </summary>
		/// <param name="sender">EventArg</param>
		/// <param name="e">EventArg</param>
		void cmb_BackSign_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only fixed-list return codes (categories 0 and 1) ask UnitConvert for their units. A
			// null result falls back to CommonUnit with free text allowed.
			if (cmb_BackSign.DropDownStyle == ComboBoxStyle.DropDownList)
			{
				// Passes the trimmed return code and the category index. For example, a code
				// picked under category 1 is looked up with index 1.
				string[] strUnit = Unit.UnitNames(cmb_BackSign.Text.Trim(),cbo_ProType.SelectedIndex);
				if (strUnit != null)
				{
					cbo_Unit.DropDownStyle = ComboBoxStyle.DropDownList;
					cbo_Unit.Items.Clear();
					for (int i = 0; i < strUnit.Length; i++)
					{
						// Null entries in the returned unit array are skipped, and the first unit
						// that remains is selected.
						if (strUnit[i] != null)
						{
							cbo_Unit.Items.Add(strUnit[i]);
						}
					}

					// If every returned entry was null, the list stays empty and nothing is
					// selected.
					if (cbo_Unit.Items.Count > 0)
					{
						cbo_Unit.SelectedIndex = 0;
					}
				}
				else
				{
					cbo_Unit.Items.Clear();
					cbo_Unit.Items.AddRange(CommonUnit);
					// DropDown style lets the user type a unit not in the list.
					cbo_Unit.DropDownStyle = ComboBoxStyle.DropDown;
				}
            }
            
		}

		/// <summary>
		/// A null row means a new item, which starts at category 0. Otherwise the fields are filled
		/// from row, IsEdit is set, and the stored ranges are loaded by ItemID.
		/// </summary>
		private void NewInspectItemDialog_Load(object sender, EventArgs e)
		{
			if (row == null)
			{
				cbo_ProType.SelectedIndex = 0;
				if (cbo_Unit.Items.Count > 0)
				{
					// Selecting category 0 has already run both selection handlers, so the unit
					// list may be filled already. This selects its first entry if any exist.
					cbo_Unit.SelectedIndex = 0;
				}
			}
			else
			{
				// Setting the category fires cbo_ProType_SelectedIndexChanged, which refills the
				// return code list. That must happen before the stored ItemCode and Unit are
				// written, or the reload would replace them.
				cbo_ProType.SelectedIndex = (int) row["ClassCode"];
				// In a DropDownList, setting Text selects the matching entry and can fire
				// cmb_BackSign_SelectedIndexChanged, which reloads the units. That is why Unit is
				// written on the next lines.
				cmb_BackSign.Text = row["ItemCode"].ToString();
				IsEdit = true;
				cbo_Unit.Text = row["Unit"].ToString();
				
			}
			
			if (row != null)
			{
				// The cast needs ID to hold an int.
				Code = (int) row["ID"];
                // 用于读取正常值用
				IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.RefValueCreater);
				// Built by concatenating the integer, for example Code 12 gives "ItemID = 12". No
				// parameters are passed.
				string strFilter = "ItemID = " + Code.ToString();
				try
				{
					dtReferenceValue = dataManager.SynQuery(strFilter, new DbParameter[0]);
					// With no stored ranges, all Old* fields stay null, so a later unit change
					// converts nothing.
					if (dtReferenceValue != null && dtReferenceValue.Rows.Count != 0)
					{
						AgeUnitState ageTmp;
						// 2.2 read ref Value
						foreach (DataRow dr in dtReferenceValue.Rows)
						{
							// Each row is placed by its GroupID, and a GroupID matched by no case
							// is ignored.
							ageTmp = (AgeUnitState)dr["GroupID"];
							switch (ageTmp)
							{
								case AgeUnitState.Baby:
									// High and Low are unboxed as double. Each value's string is
									// both shown in mulValueSetDlg and kept as the baseline for
									// unit conversion.
									mulValueSetDlg.num_BabyH.Text = ((double)dr["High"]).ToString();
									mulValueSetDlg.num_BabyL.Text = ((double)dr["Low"]).ToString();
									//存储编辑前的参考值上下限列表，检查修改后是否修改，因为修改参考值后，只有当单位修改后，才会修改参考值。
									OldBabyH = mulValueSetDlg.num_BabyH.Text;
									OldBabyL = mulValueSetDlg.num_BabyL.Text;
									break;
								case AgeUnitState.Child:
									mulValueSetDlg.num_ChildH.Text = ((double)dr["High"]).ToString();
									mulValueSetDlg.num_ChildL.Text = ((double)dr["Low"]).ToString();
									OldChildH = mulValueSetDlg.num_ChildH.Text;
									OldChildL = mulValueSetDlg.num_ChildL.Text;
									break;
								case AgeUnitState.Man:
									mulValueSetDlg.num_ManH.Text = ((double)dr["High"]).ToString();
									mulValueSetDlg.num_ManL.Text = ((double)dr["Low"]).ToString();
									OldManH = mulValueSetDlg.num_ManH.Text;
									OldManL = mulValueSetDlg.num_ManL.Text;
									break;
								case AgeUnitState.Woman:
									mulValueSetDlg.num_WomanH.Text = ((double)dr["High"]).ToString();
									mulValueSetDlg.num_WomanL.Text = ((double)dr["Low"]).ToString();
									OldWomanH = mulValueSetDlg.num_WomanH.Text;
									OldWomanL = mulValueSetDlg.num_WomanL.Text;
									break;
								case AgeUnitState.NewBaby:
									mulValueSetDlg.num_NewBabyH.Text = ((double)dr["High"]).ToString();
									mulValueSetDlg.num_NewBabyL.Text = ((double)dr["Low"]).ToString();
									OldNewBabyH = mulValueSetDlg.num_NewBabyH.Text;
									OldNewBabyL = mulValueSetDlg.num_NewBabyL.Text;
									break;
								case AgeUnitState.Common:
									// The common range goes into this form's own bound boxes, not
									// into mulValueSetDlg.
									this.num_Low.Text = ((double)dr["Low"]).ToString();
									this.num_High.Text = ((double)dr["High"]).ToString();
									OldCommH = this.num_High.Text;
									OldCommL = this.num_Low.Text;
									break;
							}
						}
					}
				}
				catch (SqlException)
				{
					// A SQL failure in the query ends the handler quietly, with the range boxes
					// left empty.
					return;
				}
			}
		}

		/// <summary>
		/// 根据大项目类别变换回传标志选项
		/// </summary>
		/// <param name="sender">EventArgs</param>
		/// <param name="e">EventArg</param>
		private void cbo_ProType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cleared first so the list never mixes return codes from two categories.
			cmb_BackSign.Items.Clear();
			switch (cbo_ProType.SelectedIndex)
			{
				// Categories 0 and 1 offer a fixed return code list and fixed units. Selecting
				// index 0 triggers the unit reload for the first code.
				case 0:
					cmb_BackSign.DropDownStyle = ComboBoxStyle.DropDownList;
					cbo_Unit.DropDownStyle = ComboBoxStyle.DropDownList;
					cmb_BackSign.Items.AddRange(BackSign.ThreePartDiffBackSign);
					cmb_BackSign.SelectedIndex = 0;
					// The qualitative checkbox is reset only for a new item, so an item being
					// edited keeps its stored flag.
					if (null == row)
					{
						chk_IsNum.Enabled = false;
						chk_IsNum.Checked = false;
					}
					rdo_SexAndAge.Enabled = true;
					rdo_Sample.Enabled = true;
					break;
				case 1:
					cmb_BackSign.DropDownStyle = ComboBoxStyle.DropDownList;
					cbo_Unit.DropDownStyle = ComboBoxStyle.DropDownList;
					cmb_BackSign.Items.AddRange(BackSign.FivePartDiffBackSign);
					cmb_BackSign.SelectedIndex = 0;
					if (null == row)
					{
						chk_IsNum.Enabled = false;
						chk_IsNum.Checked = false;
					}
					rdo_SexAndAge.Enabled = true;
					rdo_Sample.Enabled = true;
					break;
				// Category 2 takes free-typed return codes (Simple style) and the common units
				// with free text.
				case 2:
					cmb_BackSign.DropDownStyle = ComboBoxStyle.Simple;
					if (null == row)
					{
						chk_IsNum.Enabled = true;
					}
					cbo_Unit.Items.Clear();
					cbo_Unit.Items.AddRange(CommonUnit);
					cbo_Unit.DropDownStyle = ComboBoxStyle.DropDown;
					// Forces the software range, because both radio buttons are then disabled.
					rdo_SexAndAge.Checked = true;
					rdo_SexAndAge.Enabled = false;
					rdo_Sample.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// 新增或修改检验项目信息
		/// </summary>
		/// <param name="sender">EventArgs</param>
		/// <param name="e">EventArg</param>
		private void btnSure_Click(object sender, EventArgs e)
		{
			//如果修改了单位,将检查参考值是否修改相应单位。如果没有修改参考值，会对参考值单位进行换算
			if (this.cbo_Unit.Text != OldCboUnitText&&this.cmb_BackSign.Enabled == false&&this.cbo_ProType.Enabled ==false)
			{
				// Runs only when the unit text differs from OldCboUnitText and the return code and
				// category boxes are both disabled. The user is told before the bounds are
				// converted.
				MessageBox.Show(LabInfoSystem.ResourceManager.GetString("NewInspectItemDialog.SaveUnit.Hint"), LabInfoSystem.ResourceManager.GetString("InspectForm.Hint.HeaderText"));

				// Each stored bound is converted from the old unit to the new one, starting from
				// the value read at load time rather than the box's current text. Any bound the
				// user typed since load is therefore overwritten; bounds that were never loaded
				// are skipped because their Old* field is null or empty.
				string str=string.Empty;
				// d is passed by ref, and str receives an extra output that is not used here. Only
				// the returned value is written back into a box.
				double d;
                if (!string.IsNullOrEmpty(OldBabyH))
                {
                    d = Convert.ToDouble(OldBabyH);
                    this.mulValueSetDlg.num_BabyH.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldBabyL))
                {
                    d = Convert.ToDouble(OldBabyL);
                    this.mulValueSetDlg.num_BabyL.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldChildH))
                {
                    d = Convert.ToDouble(OldChildH);
                    this.mulValueSetDlg.num_ChildH.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldChildL))
                {
                    d = Convert.ToDouble(OldChildL);
                    this.mulValueSetDlg.num_ChildL.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldNewBabyH))
                {
                    d = Convert.ToDouble(OldNewBabyH);
                    this.mulValueSetDlg.num_NewBabyH.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldNewBabyL))
                {
                    d = Convert.ToDouble(OldNewBabyL);
                    this.mulValueSetDlg.num_NewBabyL.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldManH))
                {
                    d = Convert.ToDouble(OldManH);
                    this.mulValueSetDlg.num_ManH.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldManL))
                {
                    d = Convert.ToDouble(OldManL);
                    this.mulValueSetDlg.num_ManL.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldWomanH))
                {
                    d = Convert.ToDouble(OldWomanH);
                    this.mulValueSetDlg.num_WomanH.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldWomanL))
                {
                    d = Convert.ToDouble(OldWomanL);
                    this.mulValueSetDlg.num_WomanL.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldCommH))
                {
                    d = Convert.ToDouble(OldCommH);
                    this.num_High.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                if (!string.IsNullOrEmpty(OldCommL))
                {
                    d = Convert.ToDouble(OldCommL);
                    this.num_Low.Text = Convert.ToString(Unit.Convert(ref d, OldCboUnitText, this.cbo_Unit.Text,
                        cmb_BackSign.Text, cbo_ProType.SelectedIndex, out  str));
                }
                // Marks the save as an update so the row is not added to dt again and UpDateData
                // runs.
                IsEdit = true;
			}
			// Validation runs after any conversion, so the converted bounds are what get checked
			// and saved.
			if (!CheckInputIsCorrect())
			{
				return;
			}

			// A new row is created when none was passed in or the passed row is detached. The ID
			// is read from the row right after, so a fresh row must get its ID from the table's
			// default or auto-increment.
			if (null == row || row.RowState == DataRowState.Detached)
			{
				row = dt.NewRow();
			}
			try
			{
				// From here Code follows the row being saved, for both the update filter and the
				// range saves.
				Code = (int) row["ID"];
				this.mulValueSetDlg.Code = Code;
				row["ItemShortName"] = txtItemEng.Text.Trim();
				// The stored index is what Load later uses to reselect the category.
				row["ClassCode"] = cbo_ProType.SelectedIndex;
				row["ClassName"] = cbo_ProType.Text.Trim();
				row["ItemCode"] = cmb_BackSign.Text.Trim();
				row["ItemName"] = txtItemChi.Text.Trim();
				row["Mnemonic"] = txtSign.Text.Trim();

                // An empty unit is stored as an empty string, not DBNull.
                if (!string.IsNullOrEmpty(cbo_Unit.Text.Trim()))
                {
                    row["Unit"] = cbo_Unit.Text.Trim();
                }
			    else
			    {
                    row["Unit"] = string.Empty;
			    }
			    
				// AdjustCoefficient is reset to 0 on every save.
				row["AdjustCoefficient"] = 0.0f;
				if (!string.IsNullOrEmpty(num_Price.Text.Trim()))
				{
					// A blank price is stored as DBNull. Otherwise the text is parsed again here,
					// after CheckInputIsCorrect has already checked that it converts.
					row["Price"] = Convert.ToDouble(num_Price.Text.Trim());
				}
				else
				{
					row["Price"] = System.DBNull.Value;
				}
				row["PriceUnit"] = string.Empty;
				// Both flags come from the two radio buttons, so at most one of them is true.
				row["AgeGenderRelated"] = this.rdo_SexAndAge.Checked;
				row["InstrumentRefValue"] = this.rdo_Sample.Checked;
				row["QualitativeRefValue"] = this.chk_IsNum.Checked;
			}
			catch (ConstraintException)
			{
				// Setting a field that breaks a unique constraint on dt lands here. The same
				// return-code message is shown for new and edited items, and the save stops.
				if (!IsEdit)
				{
					string strHint = cmb_BackSign.Text.Trim() + BackSignItemExist;
					MessageBox.Show(strHint, LabInfoSystem.MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					string strHint = cmb_BackSign.Text.Trim() + BackSignItemExist;
					MessageBox.Show(strHint, LabInfoSystem.MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return;
			}
			// Stays false when adding to dt failed, which ends the save before any database work.
			bool HasAdd = false;
			try
			{
				// Only a new item is added to dt. Adding can throw ConstraintException for a
				// duplicate key or ArgumentException, and either case leaves HasAdd false so
				// nothing is saved.
				if (!IsEdit)
				{
					dt.Rows.Add(row);
				}
				HasAdd = true;
			}
			catch (ConstraintException)
			{
				if (!IsEdit)
				{
					string strHint = cmb_BackSign.Text.Trim() + BackSignItemExist;
					MessageBox.Show(strHint, LabInfoSystem.MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return;
			}
			catch (ArgumentException)
			{
				// Rows.Add throws ArgumentException for cases such as a row that already belongs
				// to a table. It shows the save-failed message, and HasAdd stays false.
				MessageBox.Show(FunctionLayer.DictionaryManager.dgvOperation.SaveFailed, LabInfoSystem.MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			if (!HasAdd)
			{
				return;
			}

			// Parameters are built from the final row values, so they match what dt now holds.
			MakeListFiled(row);

			bool HasUpdate = false;
			if (IsEdit)
			{
				// An edit updates the row whose ID equals Code, and a new item is inserted.
				HasUpdate = UpDateData();
			}
			else
			{
				HasUpdate = InsertData();
			}

			if (HasUpdate)
			{
				// DialogResult is set before Close so the caller's ShowDialog returns OK.
				this.DialogResult = DialogResult.OK;
				this.Close();
				return;
			}
			else
			{
				MessageBox.Show(FunctionLayer.DictionaryManager.dgvOperation.SaveFailed, LabInfoSystem.MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

				// A new row added to dt is removed again after a failed database save, so the grid
				// does not show an item that was never stored.
				if (!IsEdit)
				{
					dt.Rows.Remove(row);
				}
			}
		}

		private void btnSetValue_Click(object sender, EventArgs e)
		{
			// Passes the current item ID so the group ranges are saved against it; for a new item
			// this is still -1 until save.
			this.mulValueSetDlg.Code = Code;
			// Values edited in this dialog stay in mulValueSetDlg and reach the database only
			// during btnSure_Click's transaction.
			this.mulValueSetDlg.ShowDialog();
		}
		#endregion

		#region OnMaintain

		/// <summary>
		/// 检查录入得参数是否正确
		/// </summary>
		/// <returns>是否正确TRUE/FALSE</returns>
		private bool CheckInputIsCorrect()
		{
			//项目名称
			if (txtItemChi.Text.Trim() == string.Empty)
			{
				// Checks run in a fixed order and stop at the first failure, focusing the control
				// at fault. For example, a blank name hides a blank short name.
				txtItemChi.Focus();

                MessageBox.Show(ItemNameNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			//项目简称
			if (txtItemEng.Text.Trim() == string.Empty)
			{
				txtItemEng.Focus();

                MessageBox.Show(ItemShortNameNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// 如果 是 定性参考值 或者 项目是定量, 可以不填写 参考值
			if (chk_IsNum.Checked == false && rdo_Sample.Checked == false)
			{
				// Compared untrimmed, so a bound holding only spaces passes this check and then
				// fails the later parse with refValueHint.
				if (num_Low.Text == string.Empty || num_High.Text == string.Empty)
				{
                    if (num_Low.Text == string.Empty)
                    {
                        num_Low.Focus();                        
                    }
                    else
                    {
                        num_High.Focus();
                    }

                    MessageBox.Show(RefValueNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
            }

            //回传标志
            if (cmb_BackSign.Text.Trim() == string.Empty)
            {
                // Category 2 return codes are free text, so an empty one is caught here.
                cmb_BackSign.Focus();

                MessageBox.Show(BackSignNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // 输入的定性项目， 判断 是否和 系统的 回传标志 重复
            if (((this.cbo_ProType.SelectedIndex == 2)
                && (BackSign.CheckBackSignIsReserve(this.cmb_BackSign.Text.Trim()) == true)))
            {
                // Category 2 codes may not reuse a code that BackSign.CheckBackSignIsReserve
                // flags.
                MessageBox.Show(BackSignRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.cmb_BackSign.Focus();
                return false;
            }
           
			//价格
			try
			{
				if (num_Price.Text.Trim() != string.Empty)
				{
					// The parse only proves that the text converts, and its result is discarded.
					Convert.ToDouble(num_Price.Text);
				}
			}
			catch (FormatException)
			{
                MessageBox.Show(PriceWrong, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// 如果 是 定性参考值 或者 项目是定量, 可以不填写 参考值
			if (chk_IsNum.Checked == false)
			{
				// With the instrument range and both bounds blank, input is accepted without
				// parsing the bounds.
				if (rdo_Sample.Checked ==true &&
					num_Low.Text.Trim() == string.Empty && num_High.Text.Trim() == string.Empty)
				{
					return true;
				}
				
				//文本框中的数据是否正确
				try
				{
					// Under the software range both bounds are non-empty by this point. Under the
					// instrument range, one blank bound with one filled still gets here, and the
					// blank one fails to parse.
					Convert.ToDouble(num_Low.Text);
				}
				catch (FormatException)
				{
					num_Low.Focus();
					MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
				catch (ArgumentException)
				{
					num_Low.Focus();
					MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				//文本框中的数据是否正确
				try
				{
					Convert.ToDouble(num_High.Text);
				}
				catch (FormatException)
				{
					num_High.Focus();
					MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
				catch (ArgumentException)
				{
					num_High.Focus();
					MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}

			// Reached for qualitative items without any bound being checked.
			return true;
		}

		/// <summary>
		/// Disabling groupBox2 also disables btnSetValue and both bound boxes inside it.
		/// </summary>
		private void chk_IsNum_CheckedChanged(object sender, EventArgs e)
		{
			// The qualitative flag disables the whole reference value group.
			this.groupBox2.Enabled = !this.chk_IsNum.Checked;
		}

		/// <summary>
		/// make list
		/// </summary>
		private void MakeListFiled(DataRow row)
		{
			// Cleared first so a retry after a failed save does not send duplicate parameters.
			list.Clear();

			FieldValue valueTmp;
			// One parameter per column of dt, named "@" plus the column name. For example, the
			// column Price yields @Price carrying row["Price"], which may be DBNull.
			foreach (DataColumn dc in this.dt.Columns)
			{
				valueTmp = new FieldValue();
				valueTmp.Field = dc.ColumnName;
				valueTmp.param = DataAccess.CreateParameter();
				// Columns of any type other than these four get no DbType assignment here.
				if (dc.DataType == typeof(int))
				{
					valueTmp.param.DbType = DbType.Int32;
				}
				if (dc.DataType == typeof(bool))
				{
					valueTmp.param.DbType = DbType.Boolean;
				}
				if (dc.DataType == typeof(string))
				{
					valueTmp.param.DbType = DbType.String;
				}
				if (dc.DataType == typeof(double))
				{
					valueTmp.param.DbType = DbType.Double;
				}
				valueTmp.param.ParameterName = "@" + valueTmp.Field;
				valueTmp.param.Value = row[dc];
				list.Add(valueTmp);
			}
		}

		/// <summary>
		/// Inserts the item row from the parameter list built by MakeListFiled, then saves the
		/// group ranges and the common range. The transaction commits only when all three steps
		/// succeed; a zero insert count, a false save or any exception rolls back and the method
		/// returns false.
		/// </summary>
		private bool InsertData()
		{
			bool res = false;

			// Each call opens its own connection, and the finally block closes it whatever the
			// outcome.
			DbConnection conn = DataAccess.CreateConnection();
			DbTransaction trans = null;
			IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InspectProject);

			try
			{
				conn.Open();
				trans = conn.BeginTransaction();

				// a. add project first, if fails delete all and return 
				// 2.1 save chang to database and get primary code
				if (manager.SyncInsert(trans, list) == 0)
				{
					trans.Rollback();
				}
				else
				{
					// b. the project added sucessful, add the ref value
					// 2.2 save ref value
					if (mulValueSetDlg.SaveMulRefValue(trans) == false)
					{
						trans.Rollback();
					}
					else if (SaveCommonRefValue(trans) == false)
					{
						trans.Rollback();
					}
					else
					{
						res = true;
						trans.Commit();
					}
				}
			}
			catch (Exception)
			{
				// trans is still null if Open or BeginTransaction threw, so there is nothing to
				// roll back.
				if (trans != null)
				{
					trans.Rollback();
				}
			}
			finally
			{
				conn.Close();
			}

			return res;
		}

		/// <summary>
		/// Updates the item row matched by ID = Code inside one transaction, then saves the group
		/// ranges and the common range. Returns true only when the update affected a row and both
		/// range saves reported success; any failure or exception rolls back.
		/// </summary>
		private bool UpDateData()
		{
			bool res = false;

			DbConnection conn = DataAccess.CreateConnection();
			DbTransaction trans = null;
			IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InspectProject);
			// For example, Code 12 gives "ID = 12", built by concatenation with no parameters.
			string strFilter = "ID = " + Code.ToString();

			try
			{
				conn.Open();
				trans = conn.BeginTransaction();

				// a. update project first, if failed delete all and return 
				// 2.1 save chang to database and get primary code
				if (manager.SyncUpdate(trans, list, strFilter, new DbParameter[0]) == 0)
				{
					trans.Rollback();
				}
				else
				{
					// b. the project update sucessful, update the ref value
					// 2.2 save ref value
					if (mulValueSetDlg.SaveMulRefValue(trans) == false)
					{
						trans.Rollback();
					}
					else if (SaveCommonRefValue(trans) == false)
					{
						trans.Rollback();
					}
					else
					{
						res = true;
						trans.Commit();
					}
				}

			}
			catch (Exception)
			{
				if (trans != null)
				{
					trans.Rollback();
				}
			}
			finally
			{
				// Closed on success, on rollback and after an exception alike.
				conn.Close();
			}
			return res;
		}

		/// <summary>
		/// 保存 定义报告项目的通用参考值
		/// </summary>
		/// <returns></returns>
		private bool SaveCommonRefValue(DbTransaction trans)
		{
            // 如果是 定性的结果
            if (chk_IsNum.Checked)
            {
                return true;
            }

			double refValueHight = 0d;
			double refValueLow = 0d;
			bool canConvert = true;

			// 抓取 数据
			try
			{
				// Under the software range, CheckInputIsCorrect has already proved that both
				// bounds parse, so this catch matters only for the instrument range.
				refValueHight = Convert.ToDouble(num_High.Text.Trim());
				refValueLow = Convert.ToDouble(num_Low.Text.Trim());
			}
			catch (Exception)
			{
				canConvert = false;
			}

			// For example, with the instrument range and both boxes blank, nothing is saved and
			// the transaction can still commit.
			if ((this.rdo_Sample.Checked == true) && (canConvert == false))
			{
				return true;
			}

			// Stored under AgeUnitState.Common and keyed by this.Code, the ID of the item row.
			return MulValueSetDialog.SaveReferenceValue(AgeUnitState.Common
					, refValueHight, refValueLow, this.Code, trans);
		}
		#endregion
	}
}
