/*
 * Base for table managers: subclasses override DoQuery, DoInsert, DoUpdate and DoDelete. This
 * class exposes each one as a synchronous call and as a fire-and-forget call started with delegate
 * BeginInvoke on a thread-pool thread. Queries write into the shared data table, which FillData
 * refills under a lock on that table. Each asynchronous call ends in an IsDone callback that
 * collects the result or exception and raises the matching Completed event on the worker thread,
 * so UI handlers must marshal back to the UI thread themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 数据管理类的基类：同步方法直接调用Do*方法，异步方法在工作线程中调用Do*方法，
    /// 完成后在该工作线程上触发*Completed事件
    /// </summary>
    public abstract class DataManagerHelpler : IDataManager
    {
        //查询结果
        protected DataTable data;

        #region 同步方法
        public virtual DataTable SynQuery(string where, params DbParameter[] param)
        {
            // Each call gets a fresh table, so a table returned earlier is not changed by later
            // synchronous queries.
            data = new DataTable();
            DoQuery(where, param);
            return data;
        }

        public virtual DataTable SynQuery(DbTransaction trans, string where, params DbParameter[] param)
        {
            // trans is not passed on, so the query does not run inside that transaction.
            return SynQuery(where, param);
        }

        public int SyncInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            return DoInsert(trans, FieldValueList);
        }

        public int SyncUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            return DoUpdate(trans, FieldValueList, where, param);
        }

        public int SyncDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            return DoDelete(trans, where, param);
        }
        #endregion

        #region 异步方法
        protected delegate int DoWorkDelegate();

        public void Query(ref DataTable dt, string where, params DbParameter[] param)
        {
            if (dt == null)
            {
                dt = new DataTable();
            }
            // The caller's table, or a new one handed back through ref, becomes data before the
            // work starts, so the caller holds the very object DoQuery fills in the background.
            data = dt;
            // Returns 0 only so the query fits DoWorkDelegate; QueryIsDone ignores the count.
            DoWorkDelegate worker = delegate { DoQuery(where, param); return 0; };
            // The delegate itself is passed as the state so the callback can call EndInvoke on it.
            worker.BeginInvoke(new AsyncCallback(QueryIsDone), worker);
        }

        public void Insert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // The anonymous method captures trans and the list for later use, so the caller must
            // not commit, roll back or change them before InsertCompleted fires.
            DoWorkDelegate worker = delegate { return DoInsert(trans, FieldValueList); };
            worker.BeginInvoke(new AsyncCallback(InsertIsDone), worker);
        }

        public void Update(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            DoWorkDelegate worker = delegate { return DoUpdate(trans, FieldValueList, where, param); };
            worker.BeginInvoke(new AsyncCallback(UpdateIsDone), worker);
        }

        public void Delete(DbTransaction trans, string where, params DbParameter[] param)
        {
            DoWorkDelegate worker = delegate { return DoDelete(trans, where, param); };
            worker.BeginInvoke(new AsyncCallback(DeleteIsDone), worker);
        }

        //结束异步操作，返回影响的行数；失败时返回-1并给出异常
        private static int EndWork(IAsyncResult ar, out Exception error)
        {
            error = null;
            try
            {
                // EndInvoke rethrows any exception from the Do method, so a database error becomes
                // error plus -1 instead of escaping on the pool thread.
                return ((DoWorkDelegate)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                error = ex;
                return -1;
            }
        }

        protected void QueryIsDone(IAsyncResult ar)
        {
            QueryCompletedEventArgs e = new QueryCompletedEventArgs();
            // The count is discarded; the handler receives only the exception, or null on success.
            EndWork(ar, out e.QueryException);
            OnQueryCompleted(e);
        }

        protected void InsertIsDone(IAsyncResult ar)
        {
            InsertCompletedEventArgs e = new InsertCompletedEventArgs();
            // -1 means failure with InsertException set, while 0 can also come from the base
            // DoInsert when a subclass does not override it.
            e.RowsAffected = EndWork(ar, out e.InsertException);
            OnInsertCompleted(e);
        }

        protected void UpdateIsDone(IAsyncResult ar)
        {
            UpdateCompletedEventArgs e = new UpdateCompletedEventArgs();
            e.RowsAffected = EndWork(ar, out e.UpdateException);
            OnUpdateCompleted(e);
        }

        protected void DeleteIsDone(IAsyncResult ar)
        {
            DeleteCompletedEventArgs e = new DeleteCompletedEventArgs();
            e.RowsAffected = EndWork(ar, out e.DeleteException);
            OnDeleteCompleted(e);
        }
        #endregion

        /// <summary>
        /// 执行查询语句，结果填入data
        /// </summary>
        protected void FillData(string sql, params DbParameter[] param)
        {
            DataTable result = DataQuery.SyncQuery(sql, param);
            // The query runs before the lock, so the lock only guards Clear and Merge against
            // another FillData on the same table.
            lock (data)
            {
                // Clear followed by Merge replaces the rows, and Merge also adds any columns from
                // result that data lacks, so an empty new table takes its schema from the first
                // fill.
                data.Clear();
                data.Merge(result);
            }
        }

        #region 子类实现的数据库操作
        /// <summary>
        /// The default leaves data as it was: empty after SynQuery and untouched after Query.
        /// </summary>
        protected virtual void DoQuery(string where, params DbParameter[] param)
        {
        }

        /// <summary>
        /// The default reports 0 rows, which callers cannot tell apart from a real operation that
        /// affected nothing.
        /// </summary>
        protected virtual int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            return 0;
        }

        protected virtual int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            return 0;
        }

        protected virtual int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            return 0;
        }
        #endregion

        #region 事件
        public event EventHandler<QueryCompletedEventArgs> QueryCompleted;
        public event EventHandler<InsertCompletedEventArgs> InsertCompleted;
        public event EventHandler<UpdateCompletedEventArgs> UpdateCompleted;
        public event EventHandler<DeleteCompletedEventArgs> DeleteCompleted;

        protected virtual void OnQueryCompleted(QueryCompletedEventArgs e)
        {
            // Only the asynchronous methods reach these raisers; the Sync methods raise no events.
            if (QueryCompleted != null)
                QueryCompleted(this, e);
        }

        protected virtual void OnInsertCompleted(InsertCompletedEventArgs e)
        {
            if (InsertCompleted != null)
                InsertCompleted(this, e);
        }

        protected virtual void OnUpdateCompleted(UpdateCompletedEventArgs e)
        {
            if (UpdateCompleted != null)
                UpdateCompleted(this, e);
        }

        protected virtual void OnDeleteCompleted(DeleteCompletedEventArgs e)
        {
            if (DeleteCompleted != null)
                DeleteCompleted(this, e);
        }
        #endregion
    }
}
