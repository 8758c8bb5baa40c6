/*
 * Data manager whose query, insert, update and delete steps all run the DataManagerHelpler base
 * versions unchanged. The one difference is that SynQuery gives the inherited data field a new,
 * empty DataTable before the base query runs.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace Quavito.DAL
{
    class AdvancedReportQuery : DataManagerHelpler
    {      
        public override System.Data.DataTable SynQuery(string where, params System.Data.Common.DbParameter[] param)
        {
            // Replacing data before the base call means any table the base SynQuery reaches
            // through data is a new one for each call.
            data = new DataTable();

            return base.SynQuery(where, param);
        }

        protected override void DoQuery(string where, params DbParameter[] param)
        {
            base.DoQuery(where, param);
        }

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            return base.DoInsert(trans, FieldValueList);
        }

        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            return base.DoUpdate(trans, FieldValueList, where, param);
        }

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            return base.DoDelete(trans, where, param);
        }
    }
}
