/*
 * A two-step dialog for a new template. Each step is a UserControl docked in one panel, with only
 * the current step visible, and Back, Next and Finish move between steps. Leaving a step forward
 * first runs its CheckValid and checks Valid. Only then does its UpdateInfo write the step's
 * choices into the form's shared info.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 向导的一步：Leave时或完成时把界面写入controller.info
    /// </summary>
    public class BaseStep : UserControl
    {
        /// <summary>
        /// Set by WizardForm.AddStep; steps use it to reach controller.info.
        /// </summary>
        protected WizardForm controller;
        /// <summary>
        /// Starts as true. A step that sets it to false in CheckValid keeps the wizard on that
        /// step.
        /// </summary>
        private bool valid = true;

        public WizardForm Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }

        public virtual void UpdateInfo()
        {
        }

        public virtual void CheckValid()
        {
        }
    }

    /// <summary>
    /// 第1步：纸张类型、打印方向和打印方式
    /// </summary>
    public class Step1 : BaseStep
    {
        private ComboBox comboBoxPaper;
        private ComboBox comboBoxDirection;
        private ComboBox comboBoxPrintType;

        public Step1()
        {
            // Each list holds the names of its enum and starts on A4, Vertical and Paginal.
            comboBoxPaper = AddCombo("PaperType", 0, Enum.GetNames(typeof(PaperType)), PaperType.A4.ToString());
            comboBoxDirection = AddCombo("Direction", 1, Enum.GetNames(typeof(Direction)), Direction.Vertical.ToString());
            comboBoxPrintType = AddCombo("PrintType", 2, Enum.GetNames(typeof(PrintType)), PrintType.Paginal.ToString());
        }

        private ComboBox AddCombo(string key, int row, string[] items, string selected)
        {
            Label label = new Label();
            label.Text = ResourceManager.GetString(key);
            // Rows are 34 pixels apart, and each label sits 3 pixels below its combo's top so the
            // text lines up.
            label.Location = new Point(20, 28 + row * 34);
            label.AutoSize = true;
            ComboBox combo = new ComboBox();
            combo.Name = "comboBox" + key;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(items);
            // The selected string matches an item because both come from the same enum's names.
            combo.SelectedItem = selected;
            combo.Location = new Point(150, 25 + row * 34);
            combo.Width = 150;
            Controls.Add(label);
            Controls.Add(combo);
            return combo;
        }

        public override void UpdateInfo()
        {
            TplHeadInfo head = controller.info.TplHeadInfo;
            head.PaperType = DataTypeConverter.StringToPaper(comboBoxPaper.Text);
            // The texts are enum names taken from GetNames, so Enum.Parse matches them.
            head.Direction = (Direction)Enum.Parse(typeof(Direction), comboBoxDirection.Text);
            head.PrintType = (PrintType)Enum.Parse(typeof(PrintType), comboBoxPrintType.Text);
            Size size = MakeTemplateForm.GetSizeByPaperType(head.PaperType);
            // 横向时宽大于高
            if ((head.Direction == Direction.Horizontal) != (size.Width > size.Height))
            {
                size = new Size(size.Height, size.Width);
            }
            head.PaperSize = size;
        }
    }

    /// <summary>
    /// 新建模版向导：第1步纸张，第2步首部、体部、尾部业务对象；完成后info为新模版的信息
    /// </summary>
    public class WizardForm : Form
    {
        /// <summary>
        /// Filled by the steps' UpdateInfo and read by the caller after OK.
        /// </summary>
        public TemplateInfo info = new TemplateInfo();
        private List<BaseStep> steps = new List<BaseStep>();
        /// <summary>
        /// Index into steps of the visible step; LeaveStep works on this step.
        /// </summary>
        private int current;
        private Panel panelStep;
        private Button btnBack;
        private Button btnNext;
        private Button btnFinish;
        private Button btnCancel;

        public WizardForm()
        {
            Text = ResourceManager.GetString("TemplateWizard");
            panelStep = new Panel();
            panelStep.Location = new Point(0, 0);
            panelStep.Size = new Size(420, 220);
            btnBack = DialogLayout.AddButton(this, "Back", 90, 225);
            btnNext = DialogLayout.AddButton(this, "Next", 171, 225);
            btnFinish = DialogLayout.AddButton(this, "Finish", 252, 225);
            btnCancel = DialogLayout.AddButton(this, "Cancel", 333, 225);
            btnBack.Click += new EventHandler(btnBack_Click);
            btnNext.Click += new EventHandler(btnNext_Click);
            btnFinish.Click += new EventHandler(btnFinish_Click);
            Controls.Add(panelStep);
            DialogLayout.SetDialogStyle(this, null, btnCancel, 420, 260);
            AddStep(new Step1());
            AddStep(new Step2());
            // The first step is shown first, with Back disabled.
            ShowStep(0);
        }

        public Button BtnCancel
        {
            get { return btnCancel; }
        }

        private void AddStep(BaseStep step)
        {
            step.Controller = this;
            step.Dock = DockStyle.Fill;
            step.Visible = false;
            steps.Add(step);
            panelStep.Controls.Add(step);
        }

        private void ShowStep(int index)
        {
            current = index;
            for (int i = 0; i < steps.Count; i++)
            {
                steps[i].Visible = i == index;
            }
            btnBack.Enabled = index > 0;
            // Next is disabled on the last step, while Finish stays enabled on every step.
            btnNext.Enabled = index < steps.Count - 1;
        }

        /// <summary>
        /// 当前步写入info；无效时留在这一步
        /// </summary>
        private bool LeaveStep()
        {
            BaseStep step = steps[current];
            step.CheckValid();
            if (!step.Valid)
            {
                return false;
            }
            step.UpdateInfo();
            return true;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Going back saves nothing and skips validation. The page left behind is written again
            // by a later Next from it or by Finish.
            ShowStep(current - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (LeaveStep())
            {
                ShowStep(current + 1);
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Only the current step is validated; the others are then written without CheckValid.
            if (!LeaveStep())
            {
                return;
            }
            // 没有经过的步骤也写入info（取它们的初始值）
            foreach (BaseStep step in steps)
            {
                step.UpdateInfo();
            }
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
