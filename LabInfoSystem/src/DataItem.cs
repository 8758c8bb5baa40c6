namespace LabInfoSystem
{
    /// <summary>
    /// 一次结果：数值（无值或非数字为 -1）与单位
    /// </summary>
    public class DataItem
    {
        public double Value;
        public string Unit;
    }
}
