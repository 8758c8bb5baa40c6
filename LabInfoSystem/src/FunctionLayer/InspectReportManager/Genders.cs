namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 性别，取值为 tblGender.GenderCode（IDENTITY 从 1 开始）
    /// </summary>
    public enum Genders
    {
        Man = 1,
        Woman,
        NonSelect,
        Child
    }
}
