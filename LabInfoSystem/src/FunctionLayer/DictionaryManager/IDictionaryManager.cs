/*
 * Declares a parameterless save callback that returns success, and an interface that prepares a
 * DataTable passed by reference.
 */
using System.Data;


namespace LabInfoSystem.FunctionLayer.DictionaryManager
{
    //外部接口
    public delegate bool SaveDataFunction();//保存数据的委托
    public interface INewDataTable //增加新表的接口
    {
         void InitializeDataTable(ref DataTable dt);//初始化表操作
    }
}
