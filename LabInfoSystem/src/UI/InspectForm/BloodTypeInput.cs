/*
 * Shows a dialog for entering the ABO and RH blood type of one specimen. The sampleId, date and
 * optional tempABO and tempRH presets must be set before the form loads, because the load handler
 * uses them. On load, the stored ABO and RH results for that specimen and calendar day are read
 * first, and then any non-empty presets are applied over them. OK checks each non-empty combo text
 * with BloodInputFunction.IsTypeName and closes with DialogResult.OK. The chosen values are then
 * read through ABOValue and RHValue.
 */
using System;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using Quavito.DAL;
using System.Data;
using System.Data.Common;


namespace LabInfoSystem.UI.InspectForm
{
    /// <summary>
    /// 血型输入窗体
    /// </summary>
    public partial class BloodTypeInput : Form
    {
        #region 字段
        private IInputMangerEx IInput = new InputManagerEx();
		/// <summary>
		/// A caller-supplied preset takes precedence over the stored result when the dialog loads.
		/// </summary>
		public string tempABO = "";
		/// <summary>
		/// An empty string means no RH preset. A non-empty one also stops HasInputTheBloodType from
		/// writing the stored RH value into the combo.
		/// </summary>
		public string tempRH = "";
        /// <summary>
        /// Together with date, this selects the stored results queried in HasInputTheBloodType.
        /// </summary>
        public string sampleId;
        public DateTime date;
        #endregion 字段

        #region 构造方法
        public BloodTypeInput()
        {
            InitializeComponent();
            this.Text = ResourceManager.GetString("BloodTypeInput.Text");
            this.lbl_ABO.Text = ResourceManager.GetString("BloodTypeInput.lbl_ABO.Text");
            this.lbl_RH.Text = ResourceManager.GetString("BloodTypeInput.lbl_RH.Text");
            this.btn_OK.Text = ResourceManager.GetString("BloodTypeInput.btn_OK.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("BloodTypeInput.btn_Cancel.Text");

            // Enter moves focus from ABO to RH and then to OK, so the dialog can be filled from
            // the keyboard.
            combo_ABO.KeyDown += new KeyEventHandler(combo_ABO_KeyDown);
            combo_RH.KeyDown += new KeyEventHandler(combo_RH_KeyDown);
        }
        #endregion 构造方法

        #region 获得属性
        /// <summary>
        /// Returns the raw combo text, which may be typed rather than picked. Only a non-empty
        /// value is checked on OK, so an empty string here means no RH was given.
        /// </summary>
        public string RHValue 
        {
            get
            {
                return this.combo_RH.Text;
            }
        }
        public string ABOValue
        {
            get
            {
                return this.combo_ABO.Text;
            }
        }
        #endregion 属性

		#region//初始化组合框
		/// <summary>
		/// A null table leaves the ABO combo's items as they are. The display name and symbols go
		/// to the combo unchanged.
		/// </summary>
		public void InitComboBoxABO(DataTable dtABO, string displayname, string[] symbols)
		{
			if (dtABO != null)
			{
				combo_ABO.InitComboBox(dtABO, displayname, symbols);
			}
		}
        public void InitComboBoxRH(DataTable dtRH, string displayname, string[] symbols)
		{
			if (dtRH != null)
			{
				combo_RH.InitComboBox(dtRH, displayname, symbols);
			}
		}
		#region//1

		#region combo_RH键盘按下事件
        private void combo_RH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                 btn_OK.Focus();         
            }            
        }
		#endregion combo_RH键盘按下事件

		#region combo_ABO键盘按下事件
		private void combo_ABO_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				combo_RH.Focus();  
			}
		}
		#endregion combo_ABO键盘按下事件

		#endregion//1
		#endregion//初始化组合框

		#region//加载事件
		private void BloodTypeInput_Load(object sender, EventArgs e)
        {
            string info1 = ResourceManager.GetString("BloodTypeInput.RHHigh.Text");
			string info2 = ResourceManager.GetString("BloodTypeInput.RHLow.Text");

            // The stored result is loaded first, so non-empty presets set afterwards overwrite it.
            HasInputTheBloodType(sampleId, date);
            // Only non-empty presets apply. For example, with tempABO "" and a stored ABO result,
            // the stored value stays in the combo.
            if (!string.IsNullOrEmpty(this.tempABO))
            {
                this.combo_ABO.Text = this.tempABO;
            }
            if (!string.IsNullOrEmpty(this.tempRH))
            {
                this.combo_RH.Text = tempRH;
            }
		}


		#region//查询血型
		private void HasInputTheBloodType(string sampleId, DateTime date)
		{
			IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.JhNoDoControlResultExtend);
            // InspectTime matches on the calendar day alone, ignoring the time of day, so any
            // result from that date qualifies.
            string strFilter = "SpecimenID = @SpecimenID " +
				"AND DAY(InspectTime)=DAY(@InspectTime) and MONTH(InspectTime)=MONTH(@InspectTime) and YEAR(InspectTime)=YEAR(@InspectTime) " +
                "AND (ItemCode = @ItemCodeRH OR ItemCode = @ItemCodeABO)";
            // Each parameter name matches a placeholder in strFilter. The DateTime value supplies
            // only its day, month and year to the comparison.
            DbParameter pInspectTime = DataAccess.CreateParameter();
            pInspectTime.DbType = DbType.DateTime;
            pInspectTime.ParameterName = "@InspectTime";            
            pInspectTime.Value = date;

            DbParameter pSpecimenID = DataAccess.CreateParameter();
            pSpecimenID.ParameterName = "@SpecimenID";
            pSpecimenID.DbType = DbType.String;
            pSpecimenID.Value = sampleId;

            DbParameter pItemCodeABO = DataAccess.CreateParameter();
            pItemCodeABO.ParameterName = "@ItemCodeABO";
            pItemCodeABO.DbType = DbType.String;
            // These item-code literals must stay in step with the "ItemCode = 'RH'" and "ItemCode
            // = 'ABO'" filters applied to the result table below.
            pItemCodeABO.Value = "ABO";

            DbParameter pItemCodeRH = DataAccess.CreateParameter();
            pItemCodeRH.ParameterName = "@ItemCodeRH";
            pItemCodeRH.DbType = DbType.String;
            pItemCodeRH.Value = "RH";

            // A null or empty result leaves both combos with whatever text they already had.
            DataTable bloodTypeTable = dataManager.SynQuery(strFilter, pInspectTime, pSpecimenID, pItemCodeRH, pItemCodeABO);
            if (bloodTypeTable != null && bloodTypeTable.Rows.Count > 0)
            {
                DataRow[] rows = bloodTypeTable.Select("ItemCode = 'RH'");
                // Only a single matching row is used. With zero or several matches, the combo
                // keeps its current text.
                if (rows.Length == 1 && string.IsNullOrEmpty(this.tempRH))
                {
                    this.combo_RH.Text = rows[0]["strValue"].ToString();
                }

                rows = bloodTypeTable.Select("ItemCode = 'ABO'");
                // Unlike the RH branch, this one writes the ABO preset itself when one exists.
                // Load then writes it again, so the combo ends with the preset either way.
                if (rows.Length == 1)
                {
                    if (string.IsNullOrEmpty(this.tempABO))
                    {
                        this.combo_ABO.Text = rows[0]["strValue"].ToString();
                    }
                    else
                    {
                        this.combo_ABO.Text = this.tempABO;
                    }
                }
            }
		}
		#endregion//查询血型

		#endregion//加载事件

		#region//按钮功能
        //OK
        private void btn_OK_Click(object sender, EventArgs e)
        {
            
            // An empty value is accepted. A non-empty value must be a whole type name.
            if (!string.IsNullOrEmpty(this.combo_ABO.Text.Trim()) && !BloodInputFunction.IsTypeName(new BloodInputFunction().dtABO, combo_ABO.Text.Trim()))
            {
                // On a failed check the message is shown and the method returns, leaving the
                // dialog open with DialogResult unset so the entry can be corrected.
                string info = ResourceManager.GetString("ABOBloodTypeInputWrong.Text");
                MessageBox.Show(info, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The RH check runs only after ABO has passed, so at most one error message appears
            // per click.
            if (!string.IsNullOrEmpty(this.combo_RH.Text.Trim()) && !BloodInputFunction.IsTypeName(new BloodInputFunction().dtRH, combo_RH.Text.Trim()))
            {
                string info = ResourceManager.GetString("RHBloodTypeInputWrong.Text");
                MessageBox.Show(info, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // DialogResult is set before Close so the caller sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
            return;            
        }		
		#endregion//按钮功能
	}
}
