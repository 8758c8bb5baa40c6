namespace LabInfoSystem.FunctionLayer.DictionaryManager
{
    /// <summary>
    /// 导入导出文件类型，取值为文件对话框的 FilterIndex（从 1 开始）
    /// </summary>
    public enum ImportType
    {
        Xml = 1,
        Excel
    }
}
