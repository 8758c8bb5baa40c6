/*
 * Department dictionary dialog that sets up the shared dictionary editor with the Office data
 * type, its code and name fields, and the name of the delivering-office combo box.
 */
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 科室字典维护（tblOffice），关闭后刷新送检科室下拉框
    /// </summary>
    public class OfficeSetDialog : DictionarySetDialog
    {
        public OfficeSetDialog()
            : base("OfficeSetDialog", FoundationDataEnum.Office, "OfficeCode", "OfficeName", 50, 20, ControlNames.comboDeliverOffice.ToString())
        {
        }
    }
}
