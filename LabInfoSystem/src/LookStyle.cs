/*
 * Holds the application's look: a font for ordinary controls, a fixed font for buttons, grid cell
 * fonts, and the background colors a text box or combo box takes when entering and leaving focus.
 * One static instance is shared. SetDefaultStyle reads FontSize and EnterColor from the
 * executable's configuration, and SetStyle(FontSize) builds the fonts and raises LookStyleChanged
 * so subscribers can restyle. SetStyle(Control) walks a control tree and applies the matching
 * setter to each control. The fonts should be set first, since controlFont and buttonFont are null
 * until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

namespace LabInfoSystem
{
    class LookStyle
    {
        public enum FontSize
        {
            LARGE, MEDIAL, SMALL
        }

        public Font controlFont;
        public Font buttonFont;
        public Color enterColor = Color.AliceBlue;
        public Color leaveColor = SystemColors.ControlLightLight;
        /// <summary>
        /// SetStyle(FontSize) sets its Font to controlFont, and SetDataGridViewStyle copies it onto
        /// grid cell styles.
        /// </summary>
        public DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();


        /// <summary>
        /// 设置窗口Control的风格
        /// </summary>
        public void SetControlStyle(Control obj)
        {
            obj.Font = controlFont;
        }

        /// <summary>
        /// 设置窗口Button的风格
        /// </summary>
        public void SetButtonStyle(Button obj)
        {
            obj.Font = buttonFont;
        }

		/// <summary>
		/// 设置文本框进入和离开的风格
		/// </summary>
		public void SetTextBoxStyle(TextBox obj)
		{
			// Removing each handler before adding it keeps one handler per event when a control is
			// styled again, because the handlers belong to this same instance.
			obj.Enter -= new EventHandler(textBox_Enter);
			obj.Enter += new EventHandler(textBox_Enter);
			obj.Leave -= new EventHandler(textBox_Leave);
			obj.Leave += new EventHandler(textBox_Leave);
			SetControlStyle(obj);
		}

        private void textBox_Enter(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Read-only text boxes keep their own background on both focus events.
            if (!textBox.ReadOnly)
            {
                textBox.BackColor = enterColor;
            }
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (!textBox.ReadOnly)
            {
                textBox.BackColor = leaveColor;
            }
        }

		/// <summary>
		/// 设置下拉组合框进入和离开的风格
		/// </summary>
		public void SetComboBoxStyle(ComboBox obj)
		{
			obj.Enter -= new EventHandler(comboBox_Enter);
			obj.Enter += new EventHandler(comboBox_Enter);
			obj.Leave -= new EventHandler(comboBox_Leave);
			obj.Leave += new EventHandler(comboBox_Leave);
			SetControlStyle(obj);
		}

        private void comboBox_Enter(object sender, EventArgs e)
        {
            // Combo boxes are recolored without any read-only check.
            ComboBox textBox = sender as ComboBox;
            textBox.BackColor = enterColor;
        }

        private void comboBox_Leave(object sender, EventArgs e)
        {
            ComboBox textBox = sender as ComboBox;
            textBox.BackColor = leaveColor;
        }

        /// <summary>
        /// 设置窗口DataGridView的风格
        /// </summary>
        public void SetDataGridViewStyle(DataGridView view)
        {
            if (view != null)
            {
                // The header height is the font's line height plus 8, rounded up, so a height of
                // 16.3 gives 25. view.Font is used while controlFont is still null.
                view.ColumnHeadersHeight = (int)Math.Ceiling((controlFont ?? view.Font).GetHeight()+8);
                view.DefaultCellStyle.Font = dataGridViewCellStyle.Font;
                view.RowsDefaultCellStyle.Font = dataGridViewCellStyle.Font;
                for (int i = view.Columns.Count - 1; i >= 0; i--)
                {
                    if (view.Columns[i].DefaultCellStyle != null)
                    {
                        view.Columns[i].DefaultCellStyle.Font = dataGridViewCellStyle.Font;
                    }
                }
            }
        }

        /// <summary>
        /// 设置窗口风格
        /// </summary>
        /// <param name="obj">窗口中的控件</param>
        public void SetStyle(Control obj)
        {
            SetStyle(obj, this);
        }

        /// <summary>
        /// 设置窗口风格
        /// </summary>
        /// <param name="obj">窗口中的控件</param>
        public static void SetStyle(Control obj, LookStyle style)
        {
            // Each control gets one setter, chosen by its type; any control not listed only gets
            // controlFont.
            if (obj is DataGridView)
            {
                style.SetDataGridViewStyle(obj as DataGridView);
            }
            else if (obj is Button)
            {
                style.SetButtonStyle(obj as Button);
            }
            else if (obj is TextBox)
            {
                style.SetTextBoxStyle(obj as TextBox);
            }
            else if (obj is ComboBox)
            {
                style.SetComboBoxStyle(obj as ComboBox);
            }
            else
            {
                style.SetControlStyle(obj);
            }
            // Recurses depth first into child controls, so one call on a form styles the whole
            // tree; ResumeLayout runs on each control after its children.
            foreach (Control o in obj.Controls)
            {
                SetStyle(o, style);
            }
            obj.ResumeLayout();
        }

        /// <summary>
        /// 得到当前设置的风格
        /// </summary>
        public static LookStyle GetCurrentStyle()
        {
            return currentStyle;
        }

        //获得本地机配置文件中存储的配置风格
        public static void SetDefaultStyle()
        {
            try
            {
                //根据配置文件中字体设置，设置字体
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // FontSize is stored as the enum's integer: 0 is LARGE, 1 is MEDIAL and 2 is
                // SMALL. Any other number falls to the 11-point branch of SetStyle.
                int index = Int32.Parse(config.AppSettings.Settings["FontSize"].Value);
                LookStyle.SetStyle((FontSize)index);

                // The color is read after the font is applied, so a bad color still leaves the new
                // font in place. A missing key or an unparsable number throws, and its message is
                // shown.
                string enterColor = config.AppSettings.Settings["EnterColor"].Value;
                string[] colorString = enterColor.Split(',');
                if (colorString.Length >= 3)
                {
                    // Expects "R,G,B", e.g. "240,248,255". Parts beyond the third are ignored,
                    // fewer than three keep the current color, and Color.FromArgb throws for
                    // values outside 0 to 255.
                    int R = int.Parse(colorString[0]);
                    int G = int.Parse(colorString[1]);
                    int B = int.Parse(colorString[2]);
                    //设置输入框获得焦点时显示的颜色
                    LookStyle.GetCurrentStyle().enterColor = Color.FromArgb(R, G, B);
                }
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// 设置程序的风格
        /// </summary>
        /// <param name="fontStyle">字体大小</param>
        public static void SetStyle(LookStyle.FontSize fontStyle)
        {
            // LARGE gives 12 points, SMALL 9, and MEDIAL, the remaining case, 11. Buttons stay at
            // 9 points in every case.
            int fontSize = 9;
            if (fontStyle == LookStyle.FontSize.LARGE)
            {
                fontSize = 12;
            }
            else if (fontStyle == LookStyle.FontSize.SMALL)
            {
                fontSize = 9;
            }
            else
            {
                fontSize = 11;
            }

            LookStyle currentStyle = GetCurrentStyle();
            currentStyle.controlFont = new Font("SimSun", (float)fontSize, System.Drawing.FontStyle.Regular,
                GraphicsUnit.Point, ((byte)(134)));
            currentStyle.buttonFont = new Font("SimSun", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            // Grid cells share controlFont with the other controls.
            currentStyle.dataGridViewCellStyle.Font = currentStyle.controlFont;
            // Raised only after all fonts are set, so handlers see the complete new style.
            LookStyle.RaiseLookStyleChanged(currentStyle);
        }

        /// <summary>
        /// The single shared instance that GetCurrentStyle returns and SetStyle(FontSize) changes
        /// in place.
        /// </summary>
        private static LookStyle currentStyle = new LookStyle();

        public delegate void LookStyleEventHandler(LookStyle args);
        public static event LookStyleEventHandler LookStyleChanged;
        public static void RaiseLookStyleChanged(LookStyle args)
        {
            // Checks for subscribers first, because invoking a null event would throw.
            if (LookStyleChanged != null)
            { LookStyleChanged(args); }
        }
    }
}
