namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 项目大类（tblInspectItems.ClassCode，与 ItemTemplateForm.ComboBox.ClassName.Text 的行号一致）：
    /// 2 为仪器以外手工录入的其他项目
    /// </summary>
    public enum InputClassFlag
    {
        OtherData = 2
    }
}
