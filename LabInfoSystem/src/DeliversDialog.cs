/*
 * Configures the shared dictionary editing dialog for doctors, passing the deliverer combo box's
 * enum name as a string.
 */
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 医务人员字典维护（tblDoctors），关闭后刷新送检医生下拉框
    /// </summary>
    public class DeliversDialog : DictionarySetDialog
    {
        public DeliversDialog()
            : base("DeliversDialog", FoundationDataEnum.Doctors, "DoctorCode", "DoctorName", 50, 20, ControlNames.comboSpecimenDeliverer.ToString())
        {
        }
    }
}
