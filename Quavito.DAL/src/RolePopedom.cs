/*
 * Data manager whose query and write steps all run the DataManagerHelpler base versions unchanged.
 * SynQuery first gives the inherited data field a new, empty DataTable and then calls the base
 * query.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace Quavito.DAL
{
    class RolePopedom : DataManagerHelpler
    {

        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // A new table per call means the base SynQuery, which reaches the table through data,
            // starts from an empty one.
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
