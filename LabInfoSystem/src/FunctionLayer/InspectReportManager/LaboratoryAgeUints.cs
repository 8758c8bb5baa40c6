namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 年龄单位，取值为 tblAgeUnit.AgeUnitCode（IDENTITY 从 1 开始；1-4 不可删除）
    /// </summary>
    public enum LaboratoryAgeUints
    {
        Year = 1,
        Month,
        Day,
        Hour
    }
}
