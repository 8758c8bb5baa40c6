/*
 * A small dialog for choosing a template type. On Load it reads TemplateConfig.xml under
 * TplRootDir and adds the name attribute of each top-level element to a drop-down list. The caller
 * sets TplRootDir before showing the dialog and reads TplTypeName after OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 导入模版时选择模版类型：类型为模版库TemplateConfig.xml根下各元素的name
    /// </summary>
    public class TplTypeForm : Form
    {
        private string tplRootDir;
        private ComboBox comboBoxType;

        public TplTypeForm()
        {
            Text = ResourceManager.GetString("TemplateType");
            Label label = new Label();
            label.Text = ResourceManager.GetString("TemplateType");
            label.Location = new Point(12, 18);
            label.AutoSize = true;
            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Location = new Point(120, 15);
            comboBoxType.Width = 170;
            Controls.AddRange(new Control[] { label, comboBoxType });
            Button btnOK = DialogLayout.AddButton(this, "OK", 134, 52);
            // This setting makes the OK button close the dialog with DialogResult.OK.
            btnOK.DialogResult = DialogResult.OK;
            DialogLayout.SetDialogStyle(this, btnOK, DialogLayout.AddButton(this, "Cancel", 215, 52), 305, 88);
            Load += new EventHandler(TplTypeForm_Load);
        }

        public string TplRootDir
        {
            get { return tplRootDir; }
            set { tplRootDir = value; }
        }

        public string TplTypeName
        {
            get { return comboBoxType.Text; }
        }

        private void TplTypeForm_Load(object sender, EventArgs e)
        {
            // TplRootDir must be set before the form loads, because a null value makes
            // Path.Combine throw.
            string configFile = Path.Combine(tplRootDir, "TemplateConfig.xml");
            if (!File.Exists(configFile))
            {
                // With no config file the list stays empty, and TplTypeName then returns an empty
                // string.
                return;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(configFile);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Only element nodes count; comments and text between them are skipped. An element
                // without a name attribute adds an empty entry, and a repeated name appears twice.
                XmlElement element = node as XmlElement;
                if (element != null)
                {
                    comboBoxType.Items.Add(element.GetAttribute("name"));
                }
            }
            if (comboBoxType.Items.Count > 0)
            {
                comboBoxType.SelectedIndex = 0;
            }
        }
    }
}
