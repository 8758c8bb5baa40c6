/*
 * Asks the user to print in report or list format. OK reads the chosen radio button into
 * printFormat and sets DialogResult, which closes a modal dialog. The caller then reads
 * PrintFormat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace LabInfoSystem.UI.Print
{
    public partial class PrintFormatDialog : Form 
    {
        private PrintFormatEnum printFormat;        //打印的格式
        public PrintFormatDialog()
        {
            InitializeComponent();
            InitMultiLanguage();
        }
        //属性
        public PrintFormatEnum PrintFormat
        {
            // Meaningful only after OK. After Cancel it keeps its default value.
            get { return printFormat; }
        }

        #region 界面事件处理
        //确定按钮的处理
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The designer checks radioReport initially, so Report is the choice if the user
            // changes nothing. The two radio buttons share a group box, so if Report is not
            // checked then List is.
            if (this.radioReport.Checked)           //报告单格式
            {
                this.printFormat = PrintFormatEnum.Report;
            }
            else                                    //列表格式
            {
                this.printFormat=PrintFormatEnum.List;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes a modal dialog without touching printFormat.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        /// <summary>
        /// 更改界面语言，取语言资源中存储的值
        /// </summary>
        public void InitMultiLanguage()
        {
            // Replaces the designer's built-in texts with the strings from the language resources.
            this.Text = ResourceManager.GetString("PrintFormatDialog.Text");
            this.grbPrintFormat .Text = ResourceManager.GetString("PrintFormatDialog.grbPrintFormat.Text");
            this.radioReport.Text = ResourceManager.GetString("PrintFormatDialog.radioReport.Text");
            this.radioList.Text = ResourceManager.GetString("PrintFormatDialog.radioList.Text");
            this.btnOK.Text = ResourceManager.GetString("PrintFormatDialog.btnOK.Text");
            this.btnCancel.Text = ResourceManager.GetString("PrintFormatDialog.btnCancel.Text");
        }
    }
}
