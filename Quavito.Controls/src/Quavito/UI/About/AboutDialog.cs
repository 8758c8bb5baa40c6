/*
 * Builds a fixed-size About box in code showing the product name and version of the program that
 * started the process. It falls back to this assembly when there is no entry assembly. OK is both
 * the accept and cancel button, so Enter, Esc and a click all close the dialog with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LabInfoSystem.UI.About
{
    /// <summary>
    /// 关于对话框：显示启动程序的产品名和版本（LIS和AlleNia共用）
    /// </summary>
    public class AboutDialog : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;

        public AboutDialog()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            // GetEntryAssembly can be null, for example when the code is loaded from an unmanaged
            // host.
            if (entry == null)
            {
                entry = typeof(AboutDialog).Assembly;
            }
            string product = entry.GetName().Name;
            object[] attrs = entry.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // The product attribute is used only when it is present and non-empty; otherwise the
            // assembly's simple name is shown.
            if (attrs.Length > 0 && !string.IsNullOrEmpty(((AssemblyProductAttribute)attrs[0]).Product))
            {
                product = ((AssemblyProductAttribute)attrs[0]).Product;
            }

            this.lblProduct = new Label();
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new Point(20, 20);
            this.lblProduct.Text = product;

            this.lblVersion = new Label();
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(20, 50);
            this.lblVersion.Text = "Version " + entry.GetName().Version;

            this.btnOK = new Button();
            this.btnOK.Location = new Point(200, 85);
            this.btnOK.Text = "OK";
            // Setting DialogResult makes a click close a modal dialog without any Click handler.
            this.btnOK.DialogResult = DialogResult.OK;

            this.Text = "About " + product;
            this.ClientSize = new Size(290, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // CenterParent takes effect when the dialog is shown with ShowDialog over an owner.
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
        }
    }
}
