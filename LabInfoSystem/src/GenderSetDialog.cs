/*
 * Gender dictionary editor: passes the shared dictionary dialog its table, code and name columns,
 * two values of 10, and the gender combo's name.
 */
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 性别字典维护（tblGender），关闭后刷新性别下拉框
    /// </summary>
    public class GenderSetDialog : DictionarySetDialog
    {
        public GenderSetDialog()
            : base("GenderSetDialog", FoundationDataEnum.Gender, "GenderCode", "GenderName", 10, 10, ControlNames.comboGender.ToString())
        {
        }
    }
}
