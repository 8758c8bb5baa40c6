/*
 * Dialog with one radio button per configuration type, labelled from resources and pre-checked
 * from MainForm.ConfigType. After OK the caller reads ConfigType, which returns the checked type
 * or falls back to the current setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 选择配置类型（GalviTor、3900、5500的ID文件）
    /// </summary>
    public class ConfigTypeForm : Form
    {
        /// <summary>
        /// types, names and radios are parallel arrays and must keep the same length and order.
        /// </summary>
        private static readonly ConfigType[] types = new ConfigType[] { ConfigType.GalviTor, ConfigType.Tpl3900, ConfigType.Tpl5500 };
        private static readonly string[] names = new string[] { "ConfigGalviTor", "Config3900", "Config5500" };
        private RadioButton[] radios = new RadioButton[types.Length];

        public ConfigTypeForm()
        {
            Text = ResourceManager.GetString("ConfigType");
            for (int i = 0; i < types.Length; i++)
            {
                radios[i] = new RadioButton();
                radios[i].Text = ResourceManager.GetString(names[i]);
                radios[i].Location = new Point(20, 15 + i * 26);
                radios[i].AutoSize = true;
                radios[i].Checked = MainForm.ConfigType == types[i];
                Controls.Add(radios[i]);
            }
            // OK closes the dialog with DialogResult.OK; Cancel is wired by SetDialogStyle.
            Button btnOK = DialogLayout.AddButton(this, "OK", 104, 100);
            btnOK.DialogResult = DialogResult.OK;
            DialogLayout.SetDialogStyle(this, btnOK, DialogLayout.AddButton(this, "Cancel", 185, 100), 275, 135);
        }

        public ConfigType ConfigType
        {
            get
            {
                for (int i = 0; i < types.Length; i++)
                {
                    if (radios[i].Checked)
                    {
                        return types[i];
                    }
                }
                // Falls back to the current setting when no radio is checked.
                return MainForm.ConfigType;
            }
        }
    }
}
