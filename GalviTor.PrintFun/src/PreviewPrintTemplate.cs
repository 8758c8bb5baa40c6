/*
 * Loads a template for previewing or printing without outside data. After ReadTemplate, which
 * clears all data, each editable text rectangle is given its own template text as data. A failed
 * read returns false.
 */
using GalviTor.DrawObjs;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 按模板名称预览或打印模板本身，不设置数据：可编辑文本框显示模板中的文字及边框
    /// </summary>
    public class PreviewPrintTemplate : PrintEngine
    {
        public bool ReadTempleForPreview(string name)
        {
            if (!ReadTemplate(name))
            {
                return false;
            }
            foreach (object obj in al)
            {
                DrawTextRect text = obj as DrawTextRect;
                if (text != null && text.Type == TextType.Edit)
                {
                    text.SetData(text.Text);
                }
            }
            return true;
        }
    }
}
