/*
 * A modal dialog for entering a new result for one test item of one specimen. It either updates an
 * existing result row or inserts a new one. The caller sets the public fields (rowResult,
 * ItemCode, units, IsUpDate, IsQuality, IDs, times, ModifyUser) and then calls ShowWindow, which
 * checks the user group before showing. On load, the combo box is filled with ABO, RH or
 * common-result choices, and only one of the two entry controls is enabled. Save runs
 * CheckBloodInput, then GetResult (parse, round, convert units), then UpdateResult or
 * InsertResult. It closes with OK only when the database write succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.TechPlatform;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using Quavito.DAL;
using JalleTec;
namespace LabInfoSystem
{
    /// <summary>
    /// 结果修改窗口
    /// </summary>
    public class modification : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Despite its prefix this is a disabled TextBox that only displays the item short name
        /// taken from rowResult.
        /// </summary>
        private System.Windows.Forms.TextBox cbo_Project;
        private System.Windows.Forms.Label lbl_Project;
        private System.Windows.Forms.Label lbl_OriginValue;
        private System.Windows.Forms.Label lbl_NewValue;
        /// <summary>
        /// Holds the result text from before the edit; UpdateResult writes it to the modify log as
        /// the old value.
        /// </summary>
        private System.Windows.Forms.TextBox txt_OriginValue;

        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Cancel;
        /// <summary>
        /// One combo serves the ABO list, the RH list and the common results, chosen by ItemCode at
        /// load; it is used only when IsQuality is true.
        /// </summary>
        private Quavito.Controls.XhComboBox cbo_CommomResult;
        /// <summary>
        /// The numeric entry used when IsQuality is false; GetResult checks its Enabled state to
        /// decide whether to parse a number or take the combo text.
        /// </summary>
        private Quavito.Controls.FloatTextBox num_NewValue;

        /// <summary>
        /// ResultID
        /// </summary>
        public int ResultID = -1;
        /// <summary>
        /// "ABO" and "RH" switch load and CheckBloodInput to the blood-type lists; any other code
        /// uses common results. The code is also written on insert and into the modify log.
        /// </summary>
        public String ItemCode = "";
        /// <summary>
        /// The unit the value is typed in; GetResult compares it with ResultUnit to decide whether
        /// to convert, and InsertResult stores it.
        /// </summary>
        public String Unit = "";
        public String ResultUnit = "";
        /// <summary>
        /// Set by GetResult only on the numeric path; it stays -1 when the combo text is saved.
        /// </summary>
        public double ModifyValue = -1;
        /// <summary>
        /// Filled only after a successful write, with the text that was stored, for the caller to
        /// read once the dialog returns OK.
        /// </summary>
        public string strModifyValue = "";
        
        /// <summary>
        /// 做修改的用户
        /// </summary>
        public UserDetail ModifyUser;
        
        /// <summary>
        /// 区分做没做过更新操作
        /// </summary>
        public bool IsUpDate = true;

        /// <summary>
        /// Only its date part is used, as InspectTime on insert and as the date in the modify log.
        /// </summary>
        public DateTime date;
        public string SampleID;
        /// <summary>
        /// True shows the combo for the new value; false shows the numeric box.
        /// </summary>
        public bool IsQuality;
        /// <summary>
        /// When true and the units match, the typed text is saved as is, with no rounding by the
        /// unit's result format.
        /// </summary>
        public bool IsCommon;
        public DateTime ReceiveTime;
        /// <summary>
        /// Must be set before the form loads; its ItemShortName and Result columns are read in
        /// modification_Load.
        /// </summary>
        public DataRow rowResult;
        /// <summary>
        /// Passed with Unit and ItemCode to both the format lookup and the unit conversion.
        /// </summary>
        public int ClassCode = -1;
        LabInfoSystem.FunctionLayer.SetManager.UnitConvert unitCvr = new LabInfoSystem.FunctionLayer.SetManager.UnitConvert();
        /// <summary>
        /// 构造函数
        /// </summary>
        public modification()
        {
            // InitializeComponent must come first, because the language setup and the handler
            // wiring below use the controls it creates.
            InitializeComponent();
            InitMultiLanguage();
            // Both entry controls share one KeyDown handler, so Enter in either one moves focus to
            // Save.
            num_NewValue.KeyDown += new KeyEventHandler(num_NewValue_KeyDown);
            cbo_CommomResult.KeyDown += new KeyEventHandler(num_NewValue_KeyDown);
            // Access rules are keyed on this form's type; ShowWindow later checks the ShowWindow
            // operation against the caller's user group.
            Iacess = new FormAccessControl(this.GetType());
            //定义界面修改权限
            Iacess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AuditingGroup, true);

            // Handed only to SystemLog.WriteModifyLog when an update succeeds.
            ISql = new CSqlOperation("tblModifyRecord");
            LoginUserHasNoModifyPower = ResourceManager.GetString("modification.LoginUserHasNoModifyPower.Message");
            ResultFormatError = ResourceManager.GetString("modification.ResultFormatError.Message");
            ModifyResultFailed = ResourceManager.GetString("ModifyForm.FailedModifyResult.Message");
        }
        void num_NewValue_KeyDown(object sender, KeyEventArgs e)
        {
            //回车时到保存按钮上
            if (e.KeyCode == Keys.Return)
            {
                // Only focus moves; the save still needs a click or a second Enter on the button.
                btn_Save.Focus();
            }
        }
        private void modification_Load(object sender, System.EventArgs e)
        {
            // The combo is filled before the visibility choice below, whichever control ends up
            // shown.
            switch (ItemCode)
            {
                case "ABO":
                    InitComboBoxABO();
                    break;
                case "RH":
                    InitComboBoxRH();
                    break;
                default:
                    InitCommonResult();
                    break;
            }
            cbo_Project.Text = rowResult["ItemShortName"].ToString();
            if (IsUpDate)
            {
                // In update mode the stored result appears as the original value. In insert mode
                // there is none, so the box is blank.
                txt_OriginValue.Text = rowResult["Result"].ToString();
            }
            else
            {
                txt_OriginValue.Text = "";                
            }
            // Enabled and Visible must stay in step, because GetResult picks its path from
            // num_NewValue.Enabled alone.
            if (!IsQuality)//如果不是常用结果
            {
                num_NewValue.Enabled = true;
                num_NewValue.Focus();
                num_NewValue.Visible = true;
                cbo_CommomResult.Enabled = false;
                cbo_CommomResult.Visible = false;
            }
            else // 常用结果
            {
                cbo_CommomResult.Enabled = true;
                cbo_CommomResult.Focus();
                cbo_CommomResult.Visible = true;
                num_NewValue.Visible = false;
                num_NewValue.Enabled = false;
            }
        }
        /// <summary>
        /// 初始化常用结果
        /// </summary>
        private void InitCommonResult()
        {
            // Reads the common-result names and their two mnemonic columns, limited to rows whose
            // Display is 1.
            LabInfoSystem.FunctionLayer.LogManager.ISqlOperation iso =
                                    new CSqlOperation("tblCommonResult");
            string[] fields = new string[] { "CommonResultName", "FirstMnemonic", "SecondMnemonic" };

            try
            {
                // Any exception from the query or the fill is caught with no message, so the combo
                // just stays empty and can still take typed text.
                DataTable dt = iso.Query(fields, "Display = 1");
              
                cbo_CommomResult.InitComboBox(dt, "CommonResultName", "FirstMnemonic", "SecondMnemonic");
            }
            catch(Exception)
            {
            }


        }
        /// <summary>
        /// 初始化血型类型,改成combbox
        /// </summary>
        public void InitComboBoxABO()
        {
            // The list is loaded only when the ABO table is non-null; TypeName is shown and Symbol
            // is passed as the value column.
            BloodInputFunction bf = new BloodInputFunction();
            DataTable dtAppType = bf.dtABO;
            string display = "TypeName";
            string[] values = { "Symbol" };
            if (dtAppType != null)
            {
                cbo_CommomResult.InitComboBox(dtAppType, display, values);
            }

        }
        /// <summary>
        /// 初始化血型类型,改成combbox
        /// </summary>
        public void InitComboBoxRH()
        {
            // Same as the ABO setup, but with the RH table.
            BloodInputFunction bf = new BloodInputFunction();
            DataTable dtAppType = bf.dtRH;
            string display = "TypeName";
            string[] values = { "Symbol" };
            if (dtAppType != null)
            {
                cbo_CommomResult.InitComboBox(dtAppType, display, values);
            }

        }
        /// <summary>
        /// 检查血型结果输入是否正确
        /// </summary>
        /// <returns></returns>
        private bool CheckBloodInput()
        {
            // Only ABO and RH are checked; every other item code returns true here.
            if (ItemCode == "ABO")
            {
                // Only a whole type name is accepted, so a prefix of a valid type or an empty entry
                // is rejected.
                if (!BloodInputFunction.IsTypeName(new BloodInputFunction().dtABO, cbo_CommomResult.Text.Trim()))
                {
                    string msg = ResourceManager.GetString("ABOBloodTypeInputWrong.Text");
                    MessageBox.Show(msg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            } 
            else 
                if (ItemCode == "RH")
                {
                    // Same whole-name rule as for ABO, checked against the RH table.
                    if (!BloodInputFunction.IsTypeName(new BloodInputFunction().dtRH, cbo_CommomResult.Text.Trim()))
                    {
                        string msg = ResourceManager.GetString("RHBloodTypeInputWrong.Text");
                        MessageBox.Show(msg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            return true;
        }
        #region 按扭响应
        /// <summary>
        /// 获取结果
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool GetResult(ref double Value, ref string strValue)
        {
            // Returns true only when Value and strValue are ready to save. Value comes back as -1
            // on the combo path.
            bool IsSave = false;
            if (num_NewValue.Enabled)
            {
                try
                {
                    // double.Parse uses the current culture. Any exception in this block,
                    // including one from unitCvr, shows ResultFormatError and leaves IsSave false,
                    // so nothing is saved.
                    Value = double.Parse(num_NewValue.Text);
                    // In insert mode the typed text is stored unchanged, with no rounding or unit
                    // conversion.
                    if (!this.IsUpDate)
                    {
                        strValue = num_NewValue.Text;
                        IsSave = true;
                        ModifyValue = Value;
                    }
                    else
                    {
                        if (this.Unit == ResultUnit)
                        {
                            if (!this.IsCommon)
                            {
                                string dataFormat = null;
                                string resultsFormat = null;
                                // If the unit has a result format, the value is rounded by it and
                                // parsed back, so the number and the text agree. For example, with
                                // format "0.00", 3.456 becomes "3.46" and then 3.46.
                                if (unitCvr.GetFormatInfoByUnit(this.Unit,ItemCode, this.ClassCode, ref dataFormat, ref resultsFormat))
                                {
                                    strValue = Value.ToString(resultsFormat);
                                    Value = double.Parse(strValue);
                                    ModifyValue = Value;
                                }
                                else
                                { 
                                    // With no format known for the unit, the text is kept exactly
                                    // as typed.
                                    strValue = num_NewValue.Text;
                                    ModifyValue = Value;
                                }
                            }
                            else
                            {
                                strValue = num_NewValue.Text;
                                ModifyValue = Value;
                            }
                            // When the units match, saving goes ahead whether or not a format was
                            // found.
                            IsSave = true;
                        }
                        else
                        {
                            string dataFormat = null;
                            string resultsFormat = null;
                            // Units differ: ModifyValue keeps the entered value in this.Unit,
                            // rounded by its result format, while Value is converted to
                            // ResultUnit in place and strValue takes the converted text.
                            if (unitCvr.GetFormatInfoByUnit(this.Unit, ItemCode,ClassCode,ref dataFormat, ref resultsFormat))
                            {
                                strValue = Value.ToString(resultsFormat);
                                ModifyValue = double.Parse(strValue);
                                string s = unitCvr.Convert(ref Value, this.Unit, ResultUnit, ItemCode,this.ClassCode,out dataFormat);
                                // An empty string from Convert leaves IsSave false, and so does a
                                // failed format lookup. The click then ends with no save and no
                                // message, though ModifyValue has already changed.
                                if (s != "")
                                {
                                    strValue = s;
                                    IsSave = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(ResultFormatError, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    num_NewValue.Focus();
                }
            }
            else
            {
                // Combo path: the text is saved as typed, and -1 stands in the numeric Value
                // field. The text is checked only for ABO and RH.
                strValue = cbo_CommomResult.Text;
                Value = -1;
                IsSave = true;
            }
            return IsSave;
        }
        private void btn_Save_Click(object sender, System.EventArgs e)
        {
            // A failed blood check stops the save before any parsing. Whenever the save fails, the
            // dialog stays open so the user can try again.
            double value = -1;
            string strValue = "";
            if (!CheckBloodInput())
                return;
            if (GetResult(ref value, ref strValue))
            {
                if (IsUpDate)
                {
                    if (UpdateResult(value, strValue))
                    {
                        // strModifyValue is set only on success, right before DialogResult becomes
                        // OK and the form closes.
                        this.strModifyValue = strValue;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(ModifyResultFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    if (this.InsertResult(value, strValue))
                    {
                        this.strModifyValue = strValue;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(ModifyResultFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 将结果插入数据库
        /// </summary>
        /// <returns></returns>                              
        private bool InsertResult(double value, string strValue)
        {
            // Builds one named, typed parameter per column and inserts a new result row. An
            // exception is written to the log file and the method returns false.
            bool sucess = true;

            IDataManager dataMgr
                = DataManagerFactroy.CreateDataManager(ComplexDataEnum.Result);
            List<FieldValue> list = new List<FieldValue>();
            FieldValue fieldValue = new FieldValue();
            fieldValue.Field = "Value";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.Double;
            fieldValue.param.Value = value;
            fieldValue.param.ParameterName = "@Value";
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "strValue";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@strValue";
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.Value = strValue;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "InspectTime";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.DateTime;
            // The time part is dropped, so InspectTime holds midnight of the inspect date.
            fieldValue.param.Value = date.Date;
            fieldValue.param.ParameterName = "@InspectTime";
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "ReceiveTime";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@ReceiveTime";
            fieldValue.param.DbType = DbType.DateTime;
            fieldValue.param.Value = ReceiveTime;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "SpecimenID";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.ParameterName = "@SpecimenID";
            fieldValue.param.Value = SampleID;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "ItemCode";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.ParameterName = "@ItemCode";
            fieldValue.param.Value = ItemCode;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "Unit";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.ParameterName = "@Unit";
            fieldValue.param.Value = this.Unit;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "EditFlag";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@EditFlag";
            fieldValue.param.DbType = DbType.String;
            // Insert and update both set EditFlag to EditFlage.UpperCase.
            fieldValue.param.Value = EditFlage.UpperCase;
            list.Add(fieldValue);

            try
            {
                dataMgr.SyncInsert(null, list);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                sucess = false;
            }
            return sucess;
        }

        /// <summary>
        /// 更新结果
        /// </summary>
        /// <returns></returns>
        private bool UpdateResult(double value, string strValue)
        {
            // Succeeds only when SyncUpdate reports exactly one affected row. A count of 0 or more
            // than 1 returns false and writes no modify log.
            bool sucess = false;

            IDataManager dataMgr
                = DataManagerFactroy.CreateDataManager(ComplexDataEnum.Result);
            List<FieldValue> list = new List<FieldValue>();

            FieldValue fieldValue = new FieldValue();
            fieldValue.Field = "Value";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.DbType = DbType.Double;
            fieldValue.param.Value = value;
            fieldValue.param.ParameterName = "@Value";
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "strValue";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@strValue";
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.Value = strValue;
            list.Add(fieldValue);

            fieldValue = new FieldValue();
            fieldValue.Field = "EditFlag";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@EditFlag";
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.Value = EditFlage.UpperCase;

            list.Add(fieldValue);

            // The filter is built from ResultID, so the caller must set it. With the default -1
            // the filter is "ID = -1".
            string strFilter = "ID = " + ResultID.ToString();

            try
            {
                if (1 == dataMgr.SyncUpdate(null, list, strFilter))
                {
                    // Logs the old text, the new text and ModifyUser.userName. ModifyUser must
                    // therefore be set before an update, and the log is written only after the row
                    // count checks out.
                    SystemLog.WriteModifyLog(date.Date, SampleID, ModifyUser.userName,
                        ItemCode, txt_OriginValue.Text.Trim(), strValue, this.ISql);
                    sucess = true;
                }
            }
            catch (Exception ex)
            {
                // An exception from either the update or the log write is logged to file, and the
                // method returns false.
                ExceptionLog.WriteToLogFile(ex);
            }

            return sucess;

        }

        #endregion

        //-三 结果修改窗口-根据权限判断程序执行

        #region 三  结果修改窗口-根据权限判断程序执行

        #region 变量定义

        /// <summary>
        /// 修改记录表操作的引用
        /// </summary>
        ISqlOperation ISql;

        /// <summary>
        /// 权限操作的引用
        /// </summary>
        IAccessControl Iacess;

        /// <summary>
        /// These message texts are loaded once, in the constructor.
        /// </summary>
        string LoginUserHasNoModifyPower;
        string ResultFormatError;
        string ModifyResultFailed;

        #endregion

        #region  方法
        /// <summary>
        /// 用来显示该界面
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowWindow(UserGroup userGroup)
        {
            // Cancel is returned when Verify rejects the group; the user then sees the
            // no-permission message and the dialog is never shown.
            DialogResult result = DialogResult.Cancel;
            if (Iacess.Verify(FormAccessControl.Operation.ShowWindow, userGroup))
            {
                result = this.ShowDialog();
            }
            else
            {
                MessageBox.Show(LoginUserHasNoModifyPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            return result;

        }

        #region 多语言
        /// <summary>
        /// 多语言
        /// </summary>
        public void InitMultiLanguage()
        {
            // Replaces the designer's default texts with resource strings; the constructor calls
            // it right after InitializeComponent.
            this.lbl_Project.Text = ResourceManager.GetString("modification.lbl_Project.Text");
            this.lbl_OriginValue.Text = ResourceManager.GetString("modification.lbl_OriginValue.Text");
            this.lbl_NewValue.Text = ResourceManager.GetString("modification.lbl_NewValue.Text");
            this.btn_Save.Text = ResourceManager.GetString("modification.btn_Save.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("modification.btn_Cancel.Text");
            this.Text = ResourceManager.GetString("modification.Text");

        } 
        #endregion

        #endregion

        #endregion


        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here, then the base form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The numeric box and the combo share the location (137, 100) and overlap; load shows only
        /// one of them. btn_Cancel is the form's CancelButton and has DialogResult Cancel, so Esc
        /// or a click closes the form with Cancel. btn_Save has no DialogResult, so its Click
        /// handler decides whether the form closes. The numeric box is limited to 7 characters with
        /// Digit 3, and the combo to 20.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(modification));
            this.cbo_Project = new System.Windows.Forms.TextBox();
            this.lbl_Project = new System.Windows.Forms.Label();
            this.lbl_OriginValue = new System.Windows.Forms.Label();
            this.lbl_NewValue = new System.Windows.Forms.Label();
            this.txt_OriginValue = new System.Windows.Forms.TextBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.cbo_CommomResult = new Quavito.Controls.XhComboBox();
            this.num_NewValue = new Quavito.Controls.FloatTextBox();
            this.SuspendLayout();
            // 
            // cbo_Project
            // 
            this.cbo_Project.Enabled = false;
            this.cbo_Project.Location = new System.Drawing.Point(137, 28);
            this.cbo_Project.Name = "cbo_Project";
            this.cbo_Project.Size = new System.Drawing.Size(216, 21);
            this.cbo_Project.TabIndex = 0;
            // 
            // lbl_Project
            // 
            this.lbl_Project.Location = new System.Drawing.Point(14, 32);
            this.lbl_Project.Name = "lbl_Project";
            this.lbl_Project.Size = new System.Drawing.Size(95, 12);
            this.lbl_Project.TabIndex = 1;
            this.lbl_Project.Text = "检验项目";
            this.lbl_Project.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_OriginValue
            // 
            this.lbl_OriginValue.Location = new System.Drawing.Point(16, 72);
            this.lbl_OriginValue.Name = "lbl_OriginValue";
            this.lbl_OriginValue.Size = new System.Drawing.Size(93, 12);
            this.lbl_OriginValue.TabIndex = 2;
            this.lbl_OriginValue.Text = "原 值";
            this.lbl_OriginValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_NewValue
            // 
            this.lbl_NewValue.Location = new System.Drawing.Point(12, 104);
            this.lbl_NewValue.Name = "lbl_NewValue";
            this.lbl_NewValue.Size = new System.Drawing.Size(97, 12);
            this.lbl_NewValue.TabIndex = 3;
            this.lbl_NewValue.Text = "修改值";
            this.lbl_NewValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_OriginValue
            // 
            this.txt_OriginValue.Enabled = false;
            this.txt_OriginValue.Location = new System.Drawing.Point(137, 69);
            this.txt_OriginValue.Name = "txt_OriginValue";
            this.txt_OriginValue.Size = new System.Drawing.Size(138, 21);
            this.txt_OriginValue.TabIndex = 1;
            // 
            // btn_Save
            // 
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.Location = new System.Drawing.Point(76, 147);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(85, 36);
            this.btn_Save.TabIndex = 4;
            this.btn_Save.Text = "保存";
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.Location = new System.Drawing.Point(287, 147);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(85, 36);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // cbo_CommomResult
            // 
            this.cbo_CommomResult.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbo_CommomResult.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cbo_CommomResult.Font = new System.Drawing.Font("SimSun", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbo_CommomResult.FormattingEnabled = true;
            this.cbo_CommomResult.Location = new System.Drawing.Point(137, 100);
            this.cbo_CommomResult.MaxLength = 20;
            this.cbo_CommomResult.Name = "cbo_CommomResult";
            this.cbo_CommomResult.Size = new System.Drawing.Size(138, 21);
            this.cbo_CommomResult.TabIndex = 1;
            // 
            // num_NewValue
            // 
            this.num_NewValue.Digit = 3;
            this.num_NewValue.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.num_NewValue.Location = new System.Drawing.Point(137, 100);
            this.num_NewValue.MaxLength = 7;
            this.num_NewValue.Name = "num_NewValue";
            this.num_NewValue.Size = new System.Drawing.Size(138, 21);
            this.num_NewValue.TabIndex = 2;
            // 
            // modification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(463, 230);
            this.Controls.Add(this.num_NewValue);
            this.Controls.Add(this.cbo_CommomResult);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.txt_OriginValue);
            this.Controls.Add(this.lbl_NewValue);
            this.Controls.Add(this.lbl_OriginValue);
            this.Controls.Add(this.lbl_Project);
            this.Controls.Add(this.cbo_Project);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "modification";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "手工结果";
            this.Load += new System.EventHandler(this.modification_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
