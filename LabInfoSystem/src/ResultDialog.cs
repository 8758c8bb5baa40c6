/*
 * Edits the result display settings in App.config.disResultCfg: whether results are marked by
 * color, plus a color and a hint text for each result kind. The constructor lays out the controls,
 * loads the localized labels, registers which group may open the dialog and copies the current
 * settings into the controls. ShowWindow checks the caller's group before showing the dialog
 * modally. OK copies the control values back into the shared config object and serializes the
 * whole App.config to App.configFile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem
{
    /// <summary>
    /// 结果提示设置（App.config.disResultCfg）：是否用颜色标识，高值/低值/正常/错误的颜色和提示文字。
    /// 确定时写回 DefaultConfig.config，做法同 InspectFormConfigDialog。
    /// </summary>
    public class ResultDialog : Form
    {
        private IAccessControl Iaccess;
        private CheckBox chk_UseColor = new CheckBox();
        private Label[] lbl_Kind = { new Label(), new Label(), new Label(), new Label() };
        private Button[] btn_Color = { new Button(), new Button(), new Button(), new Button() };
        /// <summary>
        /// Index order is high, low, normal, error, matching btn_Color and the labels. The normal
        /// kind has no hint text, so slot 2 is null and is skipped or avoided wherever the array is
        /// used.
        /// </summary>
        private TextBox[] txt_Hint = { new TextBox(), new TextBox(), null, new TextBox() };
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public ResultDialog()
        {
            InitializeComponent();
            InitMultiLanguage();
            Iaccess = new FormAccessControl(this.GetType());
            // Lets SystemSetUpGroup pass the Verify check that ShowWindow performs.
            Iaccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.SystemSetUpGroup, true);
            DisplayedResultConfig cfg = App.config.disResultCfg;
            chk_UseColor.Checked = cfg.IsUseColorNotice;
            // Colors are stored as ARGB integers and turned back into Color values here; OK
            // converts them back with ToArgb.
            int[] colors = { cfg.HighColor, cfg.LowColor, cfg.NormalColor, cfg.ErrorColor };
            for (int i = 0; i < colors.Length; i++)
            {
                btn_Color[i].BackColor = Color.FromArgb(colors[i]);
            }
            txt_Hint[0].Text = cfg.HighResultText;
            txt_Hint[1].Text = cfg.LowResultText;
            txt_Hint[3].Text = cfg.ErrorResultText;
        }

        /// <summary>
        /// Rows are 32 pixels apart. Kind i has its label at y = 48 + 32i, so the error row (i = 3)
        /// sits at 144, with its button and text box a few pixels higher to line up.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            chk_UseColor.Location = new Point(12, 12);
            chk_UseColor.Size = new Size(280, 22);
            this.Controls.Add(chk_UseColor);
            for (int i = 0; i < lbl_Kind.Length; i++)
            {
                lbl_Kind[i].Location = new Point(12, 48 + i * 32);
                lbl_Kind[i].Size = new Size(90, 20);
                btn_Color[i].Location = new Point(110, 44 + i * 32);
                btn_Color[i].Size = new Size(60, 24);
                btn_Color[i].FlatStyle = FlatStyle.Flat;
                btn_Color[i].Click += new EventHandler(btn_Color_Click);
                this.Controls.Add(lbl_Kind[i]);
                this.Controls.Add(btn_Color[i]);
                if (txt_Hint[i] != null)
                {
                    txt_Hint[i].Location = new Point(190, 45 + i * 32);
                    txt_Hint[i].Size = new Size(90, 21);
                    txt_Hint[i].MaxLength = 10;
                    this.Controls.Add(txt_Hint[i]);
                }
            }
            btnOK.Location = new Point(50, 180);
            btnOK.Size = new Size(90, 30);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(170, 180);
            btnCancel.Size = new Size(90, 30);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.CancelButton = btnCancel;
            DialogLayout.FixedDialog(this, 300, 225);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the modal result, or Cancel after a rights message when the group fails the
        /// check.
        /// </summary>
        public DialogResult ShowWindow(UserGroup groupId)
        {
            if (Iaccess.Verify(FormAccessControl.Operation.ShowWindow, groupId))
            {
                return this.ShowDialog();
            }
            MessageBox.Show(FunctionLayer.AccessControl.CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return DialogResult.Cancel;
        }

        /// <summary>
        /// All four color buttons share this handler. The sender's back color seeds the picker, and
        /// cancelling the picker leaves the color unchanged.
        /// </summary>
        private void btn_Color_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = button.BackColor;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    button.BackColor = dialog.Color;
                }
            }
        }

        /// <summary>
        /// 写回 App.config.disResultCfg 并保存 DefaultConfig.config
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The shared config object is changed before the file is written, so the new values
            // stay in memory even when saving fails.
            DisplayedResultConfig cfg = App.config.disResultCfg;
            cfg.IsUseColorNotice = chk_UseColor.Checked;
            cfg.HighColor = btn_Color[0].BackColor.ToArgb();
            cfg.LowColor = btn_Color[1].BackColor.ToArgb();
            cfg.NormalColor = btn_Color[2].BackColor.ToArgb();
            cfg.ErrorColor = btn_Color[3].BackColor.ToArgb();
            cfg.HighResultText = txt_Hint[0].Text;
            cfg.LowResultText = txt_Hint[1].Text;
            cfg.ErrorResultText = txt_Hint[3].Text;
            try
            {
                App.writer = XmlWriter.Create(App.configFile);
                if (App.writer != null)
                {
                    App.ser.Serialize(App.writer, App.config);
                    App.writer.Close();
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // A failed write is logged and shown, and the dialog stays open.
                ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("ResultDialog.Text");
            chk_UseColor.Text = ResourceManager.GetString("ResultDialog.chk_UseColor.Text");
            // The resource text holds the four kind names separated by newlines. Missing parts
            // leave their labels blank, and extra parts are ignored.
            string[] kinds = ResourceManager.GetString("ResultDialog.lbl_Kind.Text").Split('\n');
            for (int i = 0; i < lbl_Kind.Length && i < kinds.Length; i++)
            {
                lbl_Kind[i].Text = kinds[i];
            }
            btnOK.Text = ResourceManager.GetString("ResultDialog.btnOK.Text");
            btnCancel.Text = ResourceManager.GetString("ResultDialog.btnCancel.Text");
        }
    }
}
