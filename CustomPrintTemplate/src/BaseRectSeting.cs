/*
 * Builds, in code, a group box holding a dash-style drop-down and two colour buttons, and uses
 * each button's BackColor as the store for its colour. On Load the virtual InitInfo runs so a
 * subclass can fill the fields from user defaults. The public properties read and write the
 * controls directly. GetInfo then copies the selected style and colours onto the Info object; the
 * background colour is applied only when Info is a DrawRgn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 矩形对象默认值的设置面板：边框线型、边框颜色和背景色。子类给出Info的类型和默认值
    /// </summary>
    public class BaseRectSeting : UserControl
    {
        /// <summary>
        /// The array order is the drop-down order, so index 0 (Solid) is the preselected style.
        /// </summary>
        private static readonly DashStyle[] styles = new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };
        private DrawObject info;
        private GroupBox groupBox;
        private ComboBox comboBoxLineStyle;
        private Button btnLineColor;
        private Button btnBackColor;

        public BaseRectSeting()
        {
            groupBox = new GroupBox();
            groupBox.Dock = DockStyle.Fill;
            comboBoxLineStyle = new ComboBox();
            comboBoxLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DashStyle style in styles)
            {
                // Items are the enum names, which lets GetInfo turn LineStyleText back into a
                // DashStyle with Enum.Parse.
                comboBoxLineStyle.Items.Add(style.ToString());
            }
            comboBoxLineStyle.SelectedIndex = 0;
            btnLineColor = NewColorButton(Color.Black);
            // The background starts Transparent until the user picks a colour.
            btnBackColor = NewColorButton(Color.Transparent);
            AddRow("LineStyle", comboBoxLineStyle, 0);
            AddRow("LineColor", btnLineColor, 1);
            AddRow("BackColor", btnBackColor, 2);
            Controls.Add(groupBox);
            Size = new Size(300, 120);
            Load += new EventHandler(BaseRectSeting_Load);
        }

        private Button NewColorButton(Color color)
        {
            Button button = new Button();
            button.BackColor = color;
            button.Click += new EventHandler(colorButton_Click);
            return button;
        }

        private void AddRow(string key, Control control, int row)
        {
            Label label = new Label();
            label.Text = ResourceManager.GetString(key);
            // Rows are 30 px apart and labels sit 3 px below their control; for row 2 the label
            // lands at (12, 85) and the control at (130, 82).
            label.Location = new Point(12, 25 + row * 30);
            label.AutoSize = true;
            control.Location = new Point(130, 22 + row * 30);
            control.Width = 120;
            groupBox.Controls.Add(label);
            groupBox.Controls.Add(control);
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            // Both colour buttons share this handler, and the sender tells which one was clicked.
            Button button = (Button)sender;
            ColorDialog dialog = new ColorDialog();
            // The dialog opens on the current colour, and Cancel leaves the button unchanged.
            dialog.Color = button.BackColor;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                button.BackColor = dialog.Color;
            }
        }

        private void BaseRectSeting_Load(object sender, EventArgs e)
        {
            // Calling InitInfo at Load rather than in the constructor means it runs after the
            // subclass constructor has finished.
            InitInfo();
        }

        /// <summary>
        /// 子类用用户默认值初始化界面
        /// </summary>
        protected virtual void InitInfo()
        {
        }

        /// <summary>
        /// 被设置的对象；GetInfo把界面上的值写入它
        /// </summary>
        public DrawObject Info
        {
            get { return info; }
            set { info = value; }
        }

        public string GroupText
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value; }
        }

        public string LineStyleText
        {
            get { return comboBoxLineStyle.Text; }
            set { comboBoxLineStyle.Text = value; }
        }

        public Color RectBackColor
        {
            get { return btnBackColor.BackColor; }
            set { btnBackColor.BackColor = value; }
        }

        public Color LineColor
        {
            get { return btnLineColor.BackColor; }
            set { btnLineColor.BackColor = value; }
        }

        public static string GetLineStyleText(DashStyle style)
        {
            // Returns the same enum name used for the drop-down items, so the result can be
            // assigned to LineStyleText.
            return style.ToString();
        }

        public DrawObject GetInfo()
        {
            // Info must be assigned before this call. The values are written into that same
            // object, which is then returned.
            info.BorderLineStyle = (DashStyle)Enum.Parse(typeof(DashStyle), LineStyleText);
            info.BorderLineColor = LineColor;
            // Objects that are not DrawRgn keep their own background colour.
            DrawRgn rgn = info as DrawRgn;
            if (rgn != null)
            {
                rgn.BackColor = RectBackColor;
            }
            return info;
        }
    }
}
