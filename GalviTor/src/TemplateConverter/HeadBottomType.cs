/*
 * Defines three named choices, None, PageNumber and RNumber, with integer values 0 to 2.
 */
using System.Windows.Forms;

namespace GalviTor.TemplateConverter
{
    public enum HeadBottomType
    {
        None, PageNumber, RNumber
    }
}
