/*
 * Reads and writes through the DataManagerHelpler implementations. Every override defers to the
 * base class, and SynQuery alone adds a step by assigning a new DataTable to data first.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Quavito.DAL
{
    class UserRole : DataManagerHelpler
    {
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // Replaces the shared data table before the base call, while DoQuery keeps the table
            // data already holds.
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
