/*
 * Read-only manager whose query lists distinct quality-control file rows from tblQcc; insert,
 * update and delete keep the base defaults that return 0.
 */
using System.Data;
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// 质控文件列表（表tblQcc中的质控月份、文件号、批号、有效期和水平），只读
    /// </summary>
    class QccFileList : DataManagerHelpler
    {
        protected override void DoQuery(string where, params DbParameter[] param)
        {
            StringBuilder query = new StringBuilder("select distinct QcMonth,FileNo,LotNo,ExpDate,QcLevel,ClassCode from tblQcc ");
            if (!string.IsNullOrEmpty(where))
            {
                // where is appended as raw SQL, so values belong in param; a null or empty filter
                // selects every row.
                query.Append(" where ").Append(where);
            }
            FillData(query.ToString(), param);
        }
    }
}
