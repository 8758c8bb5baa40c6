/*
 * Dialog that asks whether to export everything or only a date-time range, and hands the answer to
 * the caller through ExportType, Start and End once OK or Cancel closes it. The constructor
 * replaces the designer texts with resource strings and enables the date pickers only while the
 * range option is checked. Both radio buttons' change handlers keep the pickers in step with that
 * option.
 */
using System;
using System.Windows.Forms;

namespace LabInfoSystem
{
    public partial class QCExportOptionForm : Form
    {
        public QCExportOptionForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            // The designer leaves both radio buttons unchecked, so the pickers start disabled.
            EnableDtPicker(this.rBtnExportSome.Checked);
            this.SetTimeFormat();
        }

        /// <summary>
        /// Gets the type of the export.
        /// </summary>
        /// <value>The type of the export.</value>
        public ExportType ExportType 
        {
            get 
            {
                // Any state other than "all" checked reports Some, including when neither button
                // is checked.
                if (rBtnExportAll.Checked)
                    return ExportType.All;
                else
                    return ExportType.Some;
            }
        }

        public DateTime Start
        {
            // Returns the picker's value even while the pickers are disabled, so callers should
            // check ExportType first.
            get { return this.dtPickerStart.Value; }
        }

        public DateTime End
        {
            get { return this.dtPickerEnd.Value; }
        }

        /// <summary>
        /// Enables the dt picker.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableDtPicker(bool enable)
        {
            dtPickerStart.Enabled = enable;
            dtPickerEnd.Enabled = enable;
        }

        private void rBtnReplaceSome_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio toggle raises CheckedChanged on both buttons. Both handlers read the
            // range button's state, so the result is the same whichever one fired.
            EnableDtPicker(rBtnExportSome.Checked);
        }

        private void rBtnReplaceAll_CheckedChanged(object sender, EventArgs e)
        {
            EnableDtPicker(rBtnExportSome.Checked);
        }

        private static void SetTimeFormat(DateTimePicker picker)
        {
            picker.Format = DateTimePickerFormat.Custom;
            // Shows both date and time in the current culture's order, for example "M/d/yyyy
            // h:mm:ss tt" under en-US, with each ':' replaced by the culture's own time separator.
            picker.CustomFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern
                                                          + " " + System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern.Replace(":",
                                                                                                                                                              System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
        }

        private void SetTimeFormat()
        {
            SetTimeFormat(this.dtPickerStart);
            SetTimeFormat(this.dtPickerEnd);
        }

        /// <summary>
		/// 初始化多语言
		/// </summary>
		public void InitMultiLanguage()
		{
            // Overwrites the designer's default texts on the form, radio buttons, labels and
            // buttons.
            this.Text = ResourceManager.GetString("QCExportOptionForm.Text");
            rBtnExportAll.Text = ResourceManager.GetString("QCExportOptionForm.rBtnExportAll.Text");
            rBtnExportSome.Text = ResourceManager.GetString("QCExportOptionForm.rBtnExportSome.Text");
            lblStart.Text = ResourceManager.GetString("QCExportOptionForm.lblStart.Text");
            lblEnd.Text = ResourceManager.GetString("QCExportOptionForm.lblEnd.Text");
            btnOk.Text = ResourceManager.GetString("QCExportOptionForm.btnOk.Text");
            btnCancel.Text = ResourceManager.GetString("QCExportOptionForm.btnCancel.Text");
        }
    }
}
