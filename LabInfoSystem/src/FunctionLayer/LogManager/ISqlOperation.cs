/*
 * Declares three database access layers. IDBOperation works on whole DataRows. ISqlOperation
 * builds queries and changes from SqlParameter lists plus a condition string. ISqlOperationEx runs
 * insert, delete and update inside a SqlTransaction supplied by the caller and returns the
 * affected count as an int. DataBaseOperation and LogSubject name the kind of operation and the
 * event being logged.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace LabInfoSystem.FunctionLayer.LogManager
{
    public enum DataBaseOperation
    {
        Insert,
        Selcet,
        UpDate,
        Delete,
    }
    public enum LogSubject
    {
        UserLoginEvent,
        DeleteSampleEvent,
        MDeleteSampleEvent,
        CancelAuditedEvent,
        MCancelAuditedEvent,
        MAuditedEvent,
        AuditedEvent,
        StdQuality,
        RunQuality,
    }
    //数据库信息管理接口，以DataRow为结构
    public interface IDBOperation
    {
        bool InsertData(DataRow row);

        bool SelectData(DataTable dt, params string[] selectcolumnNames);

        bool UpdateData(DataRow row, string sqlCondition, params SqlParameter[] Value);

        bool DeleteData(DataRow row);

    }
    //对数据库表的操作，以SqlParameter为结构
    public interface ISqlOperation
    {
        //对数据库表的操作处理函数
        DataTable Query(string Condition, params SqlParameter[] Value);
        DataTable Query(string[] columns, string Condition, params SqlParameter[] Values);
        DataTable Query(string[] columns, string Condition, string order);
        bool Insert(List<SqlParameter> list);//同上参数结构
        /// <summary>
        /// The two UpDate overloads differ only in how the condition parameters arrive: as a params
        /// array or as a List.
        /// </summary>
        bool UpDate(List<SqlParameter> list, string Condition, params SqlParameter[] Values);
        bool UpDate(List<SqlParameter> listData, string Condition, List<SqlParameter> listCondition);
        /// <summary>
        /// Unlike the other members of this interface, Delete returns an int rather than a bool.
        /// </summary>
        int Delete(string Condition, params SqlParameter[] Values);
    }
    //对数据库表的操作，以SqlParameter为结构
    public interface ISqlOperationEx
    {
        //对数据库表的操作处理函数
        int Insert(List<SqlParameter> list, SqlTransaction trans);//同上参数结构
        int Delete(string Condition, SqlTransaction trans, params SqlParameter[] Values);
        int UpDate(List<SqlParameter> list, string Condition, SqlTransaction trans, params SqlParameter[] Values);
        string connectionString { get; }
    }
    
}
