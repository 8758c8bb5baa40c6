// Stand-in for the third-party IPAddressControlLib.IPAddressControl used by AlleNia's
// SetCommuParaDlg: four number fields (0-255) between dots. Text is the dotted address with
// empty fields left empty ("..." when nothing is typed, "192..1.2" with one field empty);
// setting Text fills the fields from a dotted string. ReadOnly makes the fields read-only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : UserControl
    {
        private TextBox[] fields = new TextBox[4];
        private bool readOnly;

        public IPAddressControl()
        {
            BorderStyle = BorderStyle.Fixed3D;
            for (int i = 0; i < fields.Length; i++)
            {
                TextBox field = new TextBox();
                field.BorderStyle = BorderStyle.None;
                field.MaxLength = 3;
                field.TextAlign = HorizontalAlignment.Center;
                field.KeyPress += new KeyPressEventHandler(FieldKeyPress);
                field.TextChanged += new EventHandler(FieldTextChanged);
                fields[i] = field;
                Controls.Add(field);
                if (i < fields.Length - 1)
                {
                    Label dot = new Label();
                    dot.Text = ".";
                    dot.AutoSize = false;
                    dot.Padding = Padding.Empty;
                    dot.Margin = Padding.Empty;
                    dot.Tag = i;
                    Controls.Add(dot);
                }
            }
            LayoutFields();
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                foreach (TextBox field in fields)
                {
                    field.ReadOnly = value;
                }
            }
        }

        public override string Text
        {
            get
            {
                return fields[0].Text + "." + fields[1].Text + "." + fields[2].Text + "." + fields[3].Text;
            }
            set
            {
                string[] parts = (value == null ? "" : value).Split('.');
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i].Text = i < parts.Length ? parts[i].Trim() : "";
                }
                base.Text = Text;
            }
        }

        public new void Focus()
        {
            fields[0].Focus();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutFields();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (Control c in Controls)
            {
                c.BackColor = BackColor;
            }
        }

        private void LayoutFields()
        {
            int dotWidth = 6;
            int fieldWidth = Math.Max(10, (ClientSize.Width - 3 * dotWidth) / 4);
            if (fields[3] == null)
            {
                return;
            }
            int x = 0;
            foreach (Control c in Controls)
            {
                int width = c is TextBox ? fieldWidth : dotWidth;
                c.SetBounds(x, 1, width, Math.Max(10, ClientSize.Height - 2));
                x += width;
            }
        }

        private void FieldKeyPress(object sender, KeyPressEventArgs e)
        {
            int index = Array.IndexOf(fields, sender);
            if (e.KeyChar == '.')
            {
                // The dot moves on to the next field, as on the Windows address box.
                if (index < fields.Length - 1 && fields[index].Text.Length > 0)
                {
                    fields[index + 1].Focus();
                    fields[index + 1].SelectAll();
                }
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void FieldTextChanged(object sender, EventArgs e)
        {
            TextBox field = (TextBox)sender;
            int value;
            if (int.TryParse(field.Text, out value) && value > 255)
            {
                field.Text = "255";
            }
            int index = Array.IndexOf(fields, field);
            if (field.Focused && field.Text.Length == 3 && index < fields.Length - 1)
            {
                fields[index + 1].Focus();
            }
            OnTextChanged(EventArgs.Empty);
        }
    }
}
