namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 标本大类（tblSpecimenInfo/tblInspectItems 的 ClassCode）：0 为血液（三分类报告）
    /// </summary>
    public enum ClassUnion
    {
        Blood = 0
    }
}
