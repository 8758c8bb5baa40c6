/*
 * Configures the shared dictionary editing dialog for common results, with their code and name
 * columns and null for the linked control.
 */
using Quavito.DAL;

namespace LabInfoSystem
{
    /// <summary>
    /// 常见文字结果维护（tblCommonResult），检验界面没有它的下拉框
    /// </summary>
    public class CommonResultDialog : DictionarySetDialog
    {
        public CommonResultDialog()
            : base("CommonResultDialog", FoundationDataEnum.CommonResult, "CommonResultCode", "CommonResultName", 50, 20, null)
        {
        }
    }
}
