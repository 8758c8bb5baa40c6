namespace Quavito.DAL
{
    /// <summary>
    /// 病人详细信息：没有自己的表，使用基类的默认操作
    /// </summary>
    class PatientInfo : DataManagerHelpler
    {
    }
}
