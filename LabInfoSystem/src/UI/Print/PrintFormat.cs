/*
 * Names the two layouts, report or list, for printing and for preview.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabInfoSystem.UI.Print
{
    public enum PrintFormatEnum{Report, List}
    public enum PreviewFormatEnum{Report, List}
}
