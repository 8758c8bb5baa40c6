/*
 * Shows a given scatter image in a borderless, centered dialog. Clicking the picture closes it,
 * the designer's button closes it on Enter or Escape, and InitMultiLanguage sets the localized
 * caption.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LabInfoSystem
{
    public partial class OrignalScatter : Form
    {
            public OrignalScatter(Image  pic)
            {
                InitializeComponent();

                picOriginalScatter.Image = pic;

                picOriginalScatter.MouseClick += new MouseEventHandler(picOriginalScatter_MouseClick);

            }

            void  picOriginalScatter_MouseClick(object sender, MouseEventArgs e)
            {
                this.Close();
            }

        private void OrignalScatter_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("OrignalScatter.Text");
        }
        

    }
}
