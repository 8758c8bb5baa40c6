/*
 * Edits the low and high reference values of one test item for five groups: Man, Woman, NewBaby,
 * Baby and Child. The constructor builds the controls, sets captions from resources and caches the
 * hint message. Load sets the captions again and makes Enter act as Tab in the ten range boxes.
 * The OK button only checks that each used group parses as numbers, then closes with
 * DialogResult.OK. Saving is a separate public step: SaveMulRefValue uses the Code field and the
 * caller's transaction to delete the item's rows with GroupID up to AgeUnitState.Common, then
 * writes one row per filled group through the static SaveReferenceValue, which passes column and
 * parameter pairs to RefValueSaver.SaveSpecimenInfo.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using LabInfoSystem.FunctionLayer.LogManager;
using Quavito.DAL;
using JalleTec;
using LabInfoSystem.UI.Dictionary;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using System.ComponentModel;
using Quavito.Controls;

namespace LabInfoSystem
{
    /// <summary>
    /// 多参考值设置对话框
    /// </summary>
    public class MulValueSetDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// ID of the test item whose ranges are edited. SaveMulRefValue uses it in both the delete
        /// filter and each inserted row.
        /// </summary>
        public int Code = 0;

        /// <summary>
        /// Message shown for any validation failure in btnSure_Click, with MDIParent.HintStr as the
        /// caption.
        /// </summary>
        private string refValueHint;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GroupBox grp_Value;
        private Label lbl_Child;
        private Label lbl_Baby;
        private Label lbl_NewBaby;
        private Label lbl_Woman;
        private Label lbl_Man;
        private Button btnSure;
        private Button btnCancel;
        private Label lbl_ManL;
        private Label lbl_ManH;
        private Label lbl_NewBabyL;
        private Label lbl_WomanH;
        private Label lbl_WomanL;
        private Label lbl_BabyL;
        private Label lbl_NewBabyH;
        private Label lbl_BabyH;
        private Label lbl_ChildH;
        private Label lbl_ChildL;
        /// <summary>
        /// The ten range boxes are public, so code outside the form can read or prefill them. The
        /// designer gives each one MaxLength 7, so text such as 1234.56 fits and an eighth
        /// character cannot be typed.
        /// </summary>
        public FloatTextBox num_ChildL;
        public FloatTextBox num_BabyH;
        public FloatTextBox num_BabyL;
        public FloatTextBox num_NewBabyH;
        public FloatTextBox num_NewBabyL;
        public FloatTextBox num_WomanH;
        public FloatTextBox num_WomanL;
        public FloatTextBox num_ManH;
        public FloatTextBox num_ManL;
        public FloatTextBox num_ChildH;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnSetRefGroup;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MulValueSetDialog()
        {
            // Must run before InitMultiLanguage, which writes to the Text of controls created
            // here; called earlier, those fields would still be null.
            InitializeComponent();
            this.InitMultiLanguage();
            // Loaded once here. The validation handler reuses it for every input error.
            refValueHint = ResourceManager.GetString("MulValueSetDialog.RefValueHint.Message.Text");
        }

        private void MulValueSetDialog_Load(object sender, EventArgs e)
        {
            // Runs the resource lookup again on Load, after the constructor has already run it
            // once. The same keys are read both times.
            InitMultiLanguage();
           
            // Pressing Enter in any range box moves focus to the next control, as Tab would,
            // instead of triggering a button.
            this.num_ManH.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            // Together with the designer tab indexes (ManL 0, ManH 1, WomanL 2, WomanH 3, NewBabyL
            // 4 … ChildH 9, btnSure 10), Enter walks each row's low box, then its high box, from
            // top to bottom, and ends on the OK button.
            this.num_ManL.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_WomanH.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_WomanL.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_ChildH.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_ChildL.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_BabyH.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_BabyL.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_NewBabyH.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.num_NewBabyL.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
        }

        /// <summary>
        /// Validates only and never writes to the database. It sets DialogResult.OK and closes only
        /// when every group passes the parse check.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            //验证
            try
            {
                // A group is checked only when at least one of its two boxes has text. If one box
                // is filled and the other is empty, parsing the empty text throws FormatException,
                // so a half-filled group keeps the dialog open. A group with both boxes empty is
                // skipped and allowed.
                if (!string.IsNullOrEmpty(this.num_BabyH.Text) || !string.IsNullOrEmpty(this.num_BabyL.Text))
                {
                    // double.Parse here takes no format provider, so it reads the text with the
                    // current culture, and the accepted decimal separator follows the system
                    // locale. The parsed values are discarded; SaveMulRefValue parses the boxes
                    // again itself.
                    double.Parse(this.num_BabyH.Text);
                    double.Parse(this.num_BabyL.Text);
                }
                if (!string.IsNullOrEmpty(this.num_ChildH.Text) || !string.IsNullOrEmpty(this.num_ChildL.Text))
                {
                    double.Parse(this.num_ChildH.Text);
                    double.Parse(this.num_ChildL.Text);
                }
                if (!string.IsNullOrEmpty(this.num_ManH.Text) || !string.IsNullOrEmpty(this.num_ManL.Text))
                {
                    double.Parse(this.num_ManH.Text);
                    double.Parse(this.num_ManL.Text);
                }
                if (!string.IsNullOrEmpty(this.num_WomanH.Text) || !string.IsNullOrEmpty(this.num_WomanL.Text))
                {
                    double.Parse(this.num_WomanH.Text);
                    double.Parse(this.num_WomanL.Text);
                }
                if (!string.IsNullOrEmpty(this.num_NewBabyH.Text) || !string.IsNullOrEmpty(this.num_NewBabyL.Text))
                {
                    double.Parse(this.num_NewBabyH.Text);
                    double.Parse(this.num_NewBabyL.Text);
                }
            }
            catch (System.ArgumentNullException)
            {
                // This handler must stay before the ArgumentException handler, because
                // ArgumentNullException derives from it and C# rejects a catch that an earlier one
                // already covers.
                MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Returning here skips the DialogResult assignment, so the modal dialog stays open
                // with the user's text intact for correction.
                return;
            }
            catch (System.FormatException)
            {
                MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            catch (Exception)
            {
                // Any other exception from the parse calls gets the same treatment, so all four
                // handlers show one message and leave the dialog open.
                MessageBox.Show(refValueHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // btnSure has no DialogResult of its own in the designer, so the form closes with OK
            // only through these two lines. btnCancel carries DialogResult.Cancel and is the
            // form's CancelButton, so Esc or Cancel closes with Cancel.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 保存文本项目参考值
        /// </summary>
        /// <param name="High">高值</param> 
        /// <param name="Low">低值</param> 
        /// <param name="state">类型</param> 
        /// <param name="code">编码</param> 
        /// <returns>是否保存成功</returns> 
        public static bool SaveReferenceValue(AgeUnitState state, object High, object Low, int code, System.Data.Common.DbTransaction trans)
        {
            // Each FieldValue pairs a column name with a provider parameter from
            // DataAccess.CreateParameter. The finished list and the caller's transaction go to
            // RefValueSaver.SaveSpecimenInfo, which performs the write.
            FieldValue fvaule = new FieldValue();
            List<FieldValue> fvaulelist = new List<FieldValue>();
            fvaule.Field = "ItemID";
            fvaule.param = DataAccess.CreateParameter();
            fvaule.param.DbType = DbType.Int32;
            fvaule.param.ParameterName = "@ItemID";
            // SaveMulRefValue passes its Code field here, which is the same ID its delete filter
            // used.
            fvaule.param.Value = code;
            fvaulelist.Add(fvaule);
            
            fvaule.Field = "GroupID";
            fvaule.param = DataAccess.CreateParameter();
            fvaule.param.DbType = DbType.Int32;
            // The AgeUnitState value is stored under DbType.Int32, so the enum's numeric value
            // becomes the GroupID.
            fvaule.param.Value = state;
            fvaule.param.ParameterName = "@GroupID";
            fvaulelist.Add(fvaule);
            
            fvaule = new FieldValue();
            fvaule.Field = "High";
            fvaule.param = DataAccess.CreateParameter();
            // High and Low are typed as Double. Callers in this form pass values already parsed
            // with double.Parse.
            fvaule.param.DbType = DbType.Double;
            // High and Low arrive as object. From SaveMulRefValue they are boxed doubles, which
            // match the Double DbType.
            fvaule.param.Value = High;
            fvaule.param.ParameterName = "@High";
            fvaulelist.Add(fvaule);

            fvaule = new FieldValue();
            fvaule.Field = "Low";
            fvaule.param = DataAccess.CreateParameter();
            fvaule.param.DbType = DbType.Double;
            fvaule.param.Value = Low;
            fvaule.param.ParameterName = "@Low";
            fvaulelist.Add(fvaule);

            //save spe info
            bool bReturn = RefValueSaver.SaveSpecimenInfo(fvaulelist, trans);
            // Passes through whatever SaveSpecimenInfo reports. Exceptions from it are not caught
            // here; when called from SaveMulRefValue they reach that method's handlers and become
            // false.
            return bReturn;
        }

        /// <summary>
        /// 根据年龄段保存文本项目参考值
        /// </summary>
        /// <returns>是否保存成功</returns> 
        public bool SaveMulRefValue(System.Data.Common.DbTransaction trans)
        {
            // High and Low are reused for each group. Each block assigns both before its save
            // call, so no value carries over from one group to the next.
            double High = 0;
            double Low = 0;
            // Starts true, so if every box is empty, no save runs. The method then returns true
            // after the delete, leaving the item with no age or sex rows.
            bool isSuccess = true;
            // For example, with Code = 15 the statement deletes rows where ItemID = 15 and GroupID
            // is at most the integer value of AgeUnitState.Common.
            try
            {
                // Code is an int, so this filter text holds only digits and an optional minus
                // sign. Code must be set before calling, because the default 0 targets ItemID 0.
                // Only the age/sex groups (AgeUnitState); the species groups' ranges of the item stay.
                string deleStr = "ItemID = " + Code.ToString() + " AND GroupID <= " + ((int)AgeUnitState.Common).ToString();
                // The delete runs before any insert, so groups left blank end up with no row at
                // all. The delete and the saves run in the caller's transaction, with the item's row.
                DataAccess.ExecuteNonQuery(trans, CommandType.Text, "DELETE FROM tblRefValue WHERE " + deleStr);
                // Baby, Child and Man are written only when both boxes are filled. A group with a
                // single value is left out without raising an error.
                if (!string.IsNullOrEmpty(this.num_BabyH.Text) && !string.IsNullOrEmpty(this.num_BabyL.Text))
                {
                    // Parsed with the current culture, as in btnSure_Click. Text that passed
                    // validation there parses the same way here while the locale is unchanged.
                    High = double.Parse(this.num_BabyH.Text);
                    Low = double.Parse(this.num_BabyL.Text);
                    // AgeUnitState.Baby becomes the row's GroupID. Each group below writes its own
                    // enum member, so one item gets at most one row per group.
                    isSuccess = SaveReferenceValue(AgeUnitState.Baby, High, Low, Code, trans);
                }
                if (!string.IsNullOrEmpty(this.num_ChildH.Text) && !string.IsNullOrEmpty(this.num_ChildL.Text))
                {
                    High = double.Parse(this.num_ChildH.Text);
                    Low = double.Parse(this.num_ChildL.Text);
                    isSuccess = SaveReferenceValue(AgeUnitState.Child, High, Low, Code, trans);
                }
                if (!string.IsNullOrEmpty(this.num_ManH.Text) && !string.IsNullOrEmpty(this.num_ManL.Text))
                {
                    High = double.Parse(this.num_ManH.Text);
                    Low = double.Parse(this.num_ManL.Text);
                    isSuccess = SaveReferenceValue(AgeUnitState.Man, High, Low, Code, trans);
                }
                // Woman and NewBaby enter the block when either box has text. If the other box is
                // empty, the parse throws and the method returns false.
                if (!string.IsNullOrEmpty(this.num_WomanH.Text) || !string.IsNullOrEmpty(this.num_WomanL.Text))
                {
                    // Example: WomanH "4.2" with WomanL empty. The parse of "" throws
                    // FormatException, NewBaby is never reached, and the method returns false. Any
                    // Baby, Child or Man rows already written stay pending in the same
                    // transaction.
                    High = double.Parse(this.num_WomanH.Text);
                    Low = double.Parse(this.num_WomanL.Text);
                    isSuccess = SaveReferenceValue(AgeUnitState.Woman, High, Low, Code, trans);
                }
                if (!string.IsNullOrEmpty(this.num_NewBabyH.Text) || !string.IsNullOrEmpty(this.num_NewBabyL.Text))
                {
                    High = double.Parse(this.num_NewBabyH.Text);
                    Low = double.Parse(this.num_NewBabyL.Text);
                    isSuccess = SaveReferenceValue(AgeUnitState.NewBaby, High, Low, Code, trans);
                }
            }
            catch (System.ArgumentNullException)
            {
                // None of the handlers rolls back; committing or rolling back trans, including the
                // earlier delete, is left to the code that owns it.
                isSuccess = false;
            }
            catch (System.FormatException)
            {
                isSuccess = false;
            }
            catch (System.ArgumentException)
            {
                isSuccess = false;
            }
            catch (Exception)
            {
                isSuccess = false;
            }
            // False means a parse or save step threw, or a save call reported failure.
            return isSuccess;
        }


        /// <summary>
        /// 参考组设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetRefGroup_Click(object sender, EventArgs e)
        {
            // Opens the age-band settings as a modal child dialog. Its result is not read, and
            // values typed into this form are left untouched.
            SetRefGroupAgeDialog refSetForm = new SetRefGroupAgeDialog();
            // ShowDialog blocks until the child dialog closes, so this form cannot be used
            // meanwhile.
            refSetForm.ShowDialog();
        }
        #region 界面多语言
        /// <summary>
        /// Sets every caption from resource keys named "MulValueSetDialog.&lt;control&gt;.Text".
        /// The designer defaults are overwritten by these lookups.
        /// </summary>
        public void InitMultiLanguage()
        {
            // Each key follows the pattern "MulValueSetDialog." plus the control name plus
            // ".Text". Renaming a control means renaming its resource key too.
            this.grp_Value.Text = ResourceManager.GetString("MulValueSetDialog.grp_Value.Text");
            this.lbl_Man.Text = ResourceManager.GetString("MulValueSetDialog.lbl_Man.Text");
            lbl_ChildH.Text = ResourceManager.GetString("MulValueSetDialog.lbl_ChildH.Text");
            lbl_ManL.Text = ResourceManager.GetString("MulValueSetDialog.lbl_ManL.Text");
            lbl_ChildL.Text = ResourceManager.GetString("MulValueSetDialog.lbl_ChildL.Text");
            lbl_Child.Text = ResourceManager.GetString("MulValueSetDialog.lbl_Child.Text");
            lbl_ManH.Text = ResourceManager.GetString("MulValueSetDialog.lbl_ManH.Text");
            lbl_BabyH.Text = ResourceManager.GetString("MulValueSetDialog.lbl_BabyH.Text");
            lbl_BabyL.Text = ResourceManager.GetString("MulValueSetDialog.lbl_BabyL.Text");
            this.lbl_Woman.Text = ResourceManager.GetString("MulValueSetDialog.lbl_Woman.Text");
            this.lbl_Baby.Text = ResourceManager.GetString("MulValueSetDialog.lbl_Baby.Text");
            this.lbl_WomanL.Text = ResourceManager.GetString("MulValueSetDialog.lbl_WomanL.Text");
            this.lbl_NewBabyH.Text = ResourceManager.GetString("MulValueSetDialog.lbl_NewBabyH.Text");
            this.lbl_WomanH.Text = ResourceManager.GetString("MulValueSetDialog.lbl_WomanH.Text");
            this.lbl_NewBaby.Text = ResourceManager.GetString("MulValueSetDialog.lbl_NewBaby.Text");
            this.lbl_NewBabyL.Text = ResourceManager.GetString("MulValueSetDialog.lbl_NewBabyL.Text");
            this.btnSure.Text = ResourceManager.GetString("MulValueSetDialog.btnSure.Text");
            btnCancel.Text = ResourceManager.GetString("MulValueSetDialog.btnCancel.Text");
            // The form's own title uses the key without a control segment.
            this.Text = ResourceManager.GetString("MulValueSetDialog.Text");
            this.btnSetRefGroup.Text = ResourceManager.GetString("MulValueSetDialog.btnSetRefGroup.Text");
        }
        #endregion

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on explicit disposal, not from the finalizer path.
            if (disposing && (components != null))
            {
                // Runs only when disposing is true, so managed components are never touched from a
                // finalizer.
                components.Dispose();
            }
            // Always called so the Form base releases its window handle and child controls,
            // whether or not components existed.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        
        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MulValueSetDialog));
            this.grp_Value = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.num_ChildH = new Quavito.Controls.FloatTextBox();
            this.lbl_Man = new System.Windows.Forms.Label();
            this.lbl_ChildH = new System.Windows.Forms.Label();
            this.num_ChildL = new Quavito.Controls.FloatTextBox();
            this.lbl_ManL = new System.Windows.Forms.Label();
            this.num_BabyH = new Quavito.Controls.FloatTextBox();
            this.lbl_ChildL = new System.Windows.Forms.Label();
            this.num_ManL = new Quavito.Controls.FloatTextBox();
            this.lbl_Child = new System.Windows.Forms.Label();
            this.num_BabyL = new Quavito.Controls.FloatTextBox();
            this.lbl_ManH = new System.Windows.Forms.Label();
            this.lbl_BabyH = new System.Windows.Forms.Label();
            this.num_NewBabyH = new Quavito.Controls.FloatTextBox();
            this.num_ManH = new Quavito.Controls.FloatTextBox();
            this.num_NewBabyL = new Quavito.Controls.FloatTextBox();
            this.lbl_BabyL = new System.Windows.Forms.Label();
            this.lbl_Woman = new System.Windows.Forms.Label();
            this.num_WomanH = new Quavito.Controls.FloatTextBox();
            this.lbl_Baby = new System.Windows.Forms.Label();
            this.lbl_WomanL = new System.Windows.Forms.Label();
            this.lbl_NewBabyH = new System.Windows.Forms.Label();
            this.num_WomanL = new Quavito.Controls.FloatTextBox();
            this.lbl_WomanH = new System.Windows.Forms.Label();
            this.lbl_NewBaby = new System.Windows.Forms.Label();
            this.lbl_NewBabyL = new System.Windows.Forms.Label();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSetRefGroup = new System.Windows.Forms.Button();
            this.grp_Value.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Value
            // 
            this.grp_Value.Controls.Add(this.tableLayoutPanel1);
            this.grp_Value.Location = new System.Drawing.Point(30, 42);
            this.grp_Value.Name = "grp_Value";
            this.grp_Value.Size = new System.Drawing.Size(365, 231);
            this.grp_Value.TabIndex = 0;
            this.grp_Value.TabStop = false;
            this.grp_Value.Text = "多参考值设置";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70.81081F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.18919F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel1.Controls.Add(this.num_ChildH, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Man, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ChildH, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.num_ChildL, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ManL, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.num_BabyH, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ChildL, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.num_ManL, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Child, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.num_BabyL, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ManH, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_BabyH, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.num_NewBabyH, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.num_ManH, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.num_NewBabyL, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_BabyL, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Woman, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.num_WomanH, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Baby, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_WomanL, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_NewBabyH, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.num_WomanL, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_WomanH, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_NewBaby, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_NewBabyL, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(359, 212);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // num_ChildH
            // 
            this.num_ChildH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_ChildH.Digit = 3;
            this.num_ChildH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_ChildH.Location = new System.Drawing.Point(284, 180);
            this.num_ChildH.MaxLength = 7;
            this.num_ChildH.Name = "num_ChildH";
            this.num_ChildH.Size = new System.Drawing.Size(56, 20);
            this.num_ChildH.TabIndex = 9;
            // 
            // lbl_Man
            // 
            this.lbl_Man.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Man.AutoSize = true;
            this.lbl_Man.Location = new System.Drawing.Point(64, 15);
            this.lbl_Man.Name = "lbl_Man";
            this.lbl_Man.Size = new System.Drawing.Size(55, 13);
            this.lbl_Man.TabIndex = 0;
            this.lbl_Man.Text = "成年男性";
            // 
            // lbl_ChildH
            // 
            this.lbl_ChildH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ChildH.AutoSize = true;
            this.lbl_ChildH.Location = new System.Drawing.Point(247, 184);
            this.lbl_ChildH.Name = "lbl_ChildH";
            this.lbl_ChildH.Size = new System.Drawing.Size(31, 13);
            this.lbl_ChildH.TabIndex = 32;
            this.lbl_ChildH.Text = "上限";
            // 
            // num_ChildL
            // 
            this.num_ChildL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_ChildL.Digit = 3;
            this.num_ChildL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_ChildL.Location = new System.Drawing.Point(175, 180);
            this.num_ChildL.MaxLength = 7;
            this.num_ChildL.Name = "num_ChildL";
            this.num_ChildL.Size = new System.Drawing.Size(56, 20);
            this.num_ChildL.TabIndex = 8;
            // 
            // lbl_ManL
            // 
            this.lbl_ManL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ManL.AutoSize = true;
            this.lbl_ManL.Location = new System.Drawing.Point(138, 15);
            this.lbl_ManL.Name = "lbl_ManL";
            this.lbl_ManL.Size = new System.Drawing.Size(31, 13);
            this.lbl_ManL.TabIndex = 14;
            this.lbl_ManL.Text = "下限";
            // 
            // num_BabyH
            // 
            this.num_BabyH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_BabyH.Digit = 3;
            this.num_BabyH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_BabyH.Location = new System.Drawing.Point(284, 133);
            this.num_BabyH.MaxLength = 7;
            this.num_BabyH.Name = "num_BabyH";
            this.num_BabyH.Size = new System.Drawing.Size(56, 20);
            this.num_BabyH.TabIndex = 7;
            // 
            // lbl_ChildL
            // 
            this.lbl_ChildL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ChildL.AutoSize = true;
            this.lbl_ChildL.Location = new System.Drawing.Point(138, 184);
            this.lbl_ChildL.Name = "lbl_ChildL";
            this.lbl_ChildL.Size = new System.Drawing.Size(31, 13);
            this.lbl_ChildL.TabIndex = 29;
            this.lbl_ChildL.Text = "下限";
            // 
            // num_ManL
            // 
            this.num_ManL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_ManL.Digit = 3;
            this.num_ManL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_ManL.Location = new System.Drawing.Point(175, 11);
            this.num_ManL.MaxLength = 7;
            this.num_ManL.Name = "num_ManL";
            this.num_ManL.Size = new System.Drawing.Size(56, 20);
            this.num_ManL.TabIndex = 0;
            // 
            // lbl_Child
            // 
            this.lbl_Child.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Child.AutoSize = true;
            this.lbl_Child.Location = new System.Drawing.Point(46, 184);
            this.lbl_Child.Name = "lbl_Child";
            this.lbl_Child.Size = new System.Drawing.Size(73, 13);
            this.lbl_Child.TabIndex = 6;
            this.lbl_Child.Text = "2岁后至成人";
            // 
            // num_BabyL
            // 
            this.num_BabyL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_BabyL.Digit = 3;
            this.num_BabyL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_BabyL.Location = new System.Drawing.Point(175, 133);
            this.num_BabyL.MaxLength = 7;
            this.num_BabyL.Name = "num_BabyL";
            this.num_BabyL.Size = new System.Drawing.Size(56, 20);
            this.num_BabyL.TabIndex = 6;
            // 
            // lbl_ManH
            // 
            this.lbl_ManH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ManH.AutoSize = true;
            this.lbl_ManH.Location = new System.Drawing.Point(247, 15);
            this.lbl_ManH.Name = "lbl_ManH";
            this.lbl_ManH.Size = new System.Drawing.Size(31, 13);
            this.lbl_ManH.TabIndex = 15;
            this.lbl_ManH.Text = "上限";
            // 
            // lbl_BabyH
            // 
            this.lbl_BabyH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_BabyH.AutoSize = true;
            this.lbl_BabyH.Location = new System.Drawing.Point(247, 136);
            this.lbl_BabyH.Name = "lbl_BabyH";
            this.lbl_BabyH.Size = new System.Drawing.Size(31, 13);
            this.lbl_BabyH.TabIndex = 28;
            this.lbl_BabyH.Text = "上限";
            // 
            // num_NewBabyH
            // 
            this.num_NewBabyH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_NewBabyH.Digit = 3;
            this.num_NewBabyH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_NewBabyH.Location = new System.Drawing.Point(284, 91);
            this.num_NewBabyH.MaxLength = 7;
            this.num_NewBabyH.Name = "num_NewBabyH";
            this.num_NewBabyH.Size = new System.Drawing.Size(56, 20);
            this.num_NewBabyH.TabIndex = 5;
            // 
            // num_ManH
            // 
            this.num_ManH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_ManH.Digit = 3;
            this.num_ManH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_ManH.Location = new System.Drawing.Point(284, 11);
            this.num_ManH.MaxLength = 7;
            this.num_ManH.Name = "num_ManH";
            this.num_ManH.Size = new System.Drawing.Size(56, 20);
            this.num_ManH.TabIndex = 1;
            // 
            // num_NewBabyL
            // 
            this.num_NewBabyL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_NewBabyL.Digit = 3;
            this.num_NewBabyL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_NewBabyL.Location = new System.Drawing.Point(175, 91);
            this.num_NewBabyL.MaxLength = 7;
            this.num_NewBabyL.Name = "num_NewBabyL";
            this.num_NewBabyL.Size = new System.Drawing.Size(56, 20);
            this.num_NewBabyL.TabIndex = 4;
            // 
            // lbl_BabyL
            // 
            this.lbl_BabyL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_BabyL.AutoSize = true;
            this.lbl_BabyL.Location = new System.Drawing.Point(138, 136);
            this.lbl_BabyL.Name = "lbl_BabyL";
            this.lbl_BabyL.Size = new System.Drawing.Size(31, 13);
            this.lbl_BabyL.TabIndex = 25;
            this.lbl_BabyL.Text = "下限";
            // 
            // lbl_Woman
            // 
            this.lbl_Woman.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Woman.AutoSize = true;
            this.lbl_Woman.Location = new System.Drawing.Point(64, 58);
            this.lbl_Woman.Name = "lbl_Woman";
            this.lbl_Woman.Size = new System.Drawing.Size(55, 13);
            this.lbl_Woman.TabIndex = 1;
            this.lbl_Woman.Text = "成年女性";
            // 
            // num_WomanH
            // 
            this.num_WomanH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_WomanH.Digit = 3;
            this.num_WomanH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_WomanH.Location = new System.Drawing.Point(284, 54);
            this.num_WomanH.MaxLength = 7;
            this.num_WomanH.Name = "num_WomanH";
            this.num_WomanH.Size = new System.Drawing.Size(56, 20);
            this.num_WomanH.TabIndex = 3;
            // 
            // lbl_Baby
            // 
            this.lbl_Baby.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Baby.AutoSize = true;
            this.lbl_Baby.Location = new System.Drawing.Point(52, 136);
            this.lbl_Baby.Name = "lbl_Baby";
            this.lbl_Baby.Size = new System.Drawing.Size(67, 13);
            this.lbl_Baby.TabIndex = 5;
            this.lbl_Baby.Text = "1个月到2岁";
            // 
            // lbl_WomanL
            // 
            this.lbl_WomanL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_WomanL.AutoSize = true;
            this.lbl_WomanL.Location = new System.Drawing.Point(138, 58);
            this.lbl_WomanL.Name = "lbl_WomanL";
            this.lbl_WomanL.Size = new System.Drawing.Size(31, 13);
            this.lbl_WomanL.TabIndex = 17;
            this.lbl_WomanL.Text = "下限";
            // 
            // lbl_NewBabyH
            // 
            this.lbl_NewBabyH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_NewBabyH.AutoSize = true;
            this.lbl_NewBabyH.Location = new System.Drawing.Point(247, 95);
            this.lbl_NewBabyH.Name = "lbl_NewBabyH";
            this.lbl_NewBabyH.Size = new System.Drawing.Size(31, 13);
            this.lbl_NewBabyH.TabIndex = 23;
            this.lbl_NewBabyH.Text = "上限";
            // 
            // num_WomanL
            // 
            this.num_WomanL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.num_WomanL.Digit = 3;
            this.num_WomanL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_WomanL.Location = new System.Drawing.Point(175, 54);
            this.num_WomanL.MaxLength = 7;
            this.num_WomanL.Name = "num_WomanL";
            this.num_WomanL.Size = new System.Drawing.Size(56, 20);
            this.num_WomanL.TabIndex = 2;
            // 
            // lbl_WomanH
            // 
            this.lbl_WomanH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_WomanH.AutoSize = true;
            this.lbl_WomanH.Location = new System.Drawing.Point(247, 58);
            this.lbl_WomanH.Name = "lbl_WomanH";
            this.lbl_WomanH.Size = new System.Drawing.Size(31, 13);
            this.lbl_WomanH.TabIndex = 19;
            this.lbl_WomanH.Text = "上限";
            // 
            // lbl_NewBaby
            // 
            this.lbl_NewBaby.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_NewBaby.AutoSize = true;
            this.lbl_NewBaby.Location = new System.Drawing.Point(76, 95);
            this.lbl_NewBaby.Name = "lbl_NewBaby";
            this.lbl_NewBaby.Size = new System.Drawing.Size(43, 13);
            this.lbl_NewBaby.TabIndex = 4;
            this.lbl_NewBaby.Text = "新生儿";
            // 
            // lbl_NewBabyL
            // 
            this.lbl_NewBabyL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_NewBabyL.AutoSize = true;
            this.lbl_NewBabyL.Location = new System.Drawing.Point(138, 95);
            this.lbl_NewBabyL.Name = "lbl_NewBabyL";
            this.lbl_NewBabyL.Size = new System.Drawing.Size(31, 13);
            this.lbl_NewBabyL.TabIndex = 21;
            this.lbl_NewBabyL.Text = "下限";
            // 
            // btnSure
            // 
            this.btnSure.Image = ((System.Drawing.Image)(resources.GetObject("btnSure.Image")));
            this.btnSure.Location = new System.Drawing.Point(199, 306);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(85, 39);
            this.btnSure.TabIndex = 10;
            this.btnSure.Text = "确定";
            this.btnSure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(307, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 39);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSetRefGroup
            // 
            this.btnSetRefGroup.Location = new System.Drawing.Point(33, 306);
            this.btnSetRefGroup.Name = "btnSetRefGroup";
            this.btnSetRefGroup.Size = new System.Drawing.Size(122, 39);
            this.btnSetRefGroup.TabIndex = 12;
            this.btnSetRefGroup.Text = "设置参考组";
            this.btnSetRefGroup.UseVisualStyleBackColor = true;
            this.btnSetRefGroup.Click += new System.EventHandler(this.btnSetRefGroup_Click);
            // 
            // MulValueSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(439, 358);
            this.Controls.Add(this.btnSetRefGroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.grp_Value);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MulValueSetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "多参考值设置";
            this.Load += new System.EventHandler(this.MulValueSetDialog_Load);
            this.grp_Value.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
