/*
 * Writes a SqlException to the SQL log, then throws it wrapped.
 */
namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    public class HandleSqlException
    {
        public static void Handle(System.Data.SqlClient.SqlException sqExp)
        {
            LabInfoSystem.TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFileSql(sqExp);
            // Handle never returns normally, so callers always get the wrapped exception.
            throw new SqlConnectionErrorException(sqExp);
        }
    }
}
