/*
 * Runs a named stored procedure with the given parameters through DataAccess and returns the
 * ExecuteNonQuery count.
 */
using System.Data;
using System.Data.SqlClient;

namespace Quavito.DAL
{
    public class StoredProcedure
    {
        public static int Execute(string SpName, params System.Data.Common.DbParameter[] SpParams)
        {
            return DataAccess.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, SpName, SpParams);
        }
    }
}
