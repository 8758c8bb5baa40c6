/*
 * Specimen type dictionary dialog. It passes DictionarySetDialog its resource prefix, data set,
 * code and name columns, a name limit of 50, a first mnemonic limit of 20 and the combo table
 * name.
 */
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 标本类型字典维护（tblSpecimenType），关闭后刷新标本类型下拉框
    /// </summary>
    public class SpecimenTypeDialog : DictionarySetDialog
    {
        public SpecimenTypeDialog()
            : base("SpecimenTypeDialog", FoundationDataEnum.SpecimenType, "SpecimenTypeCode", "SpecimenTypeName", 50, 20, ControlNames.comboSpecimenType.ToString())
        {
        }
    }
}
