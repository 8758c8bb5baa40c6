namespace GalviTor.PrintFun
{
    /// <summary>
    /// 在模板中查找打印ID的结果
    /// </summary>
    public enum FindIDResult
    {
        NoFind,         // 没有找到该id
        FindAndNoSet,   // 找到尚未设置数据的图元
        FindAndSet      // 只找到已设置数据的图元
    }
}
