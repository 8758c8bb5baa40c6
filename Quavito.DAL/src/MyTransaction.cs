/*
 * Wraps one database transaction on its own connection. Begin opens the connection and starts the
 * transaction. InnerTransaction is passed into the data managers' methods. Commit or Rollback then
 * finishes the work on a thread-pool thread and closes the connection. Completion and any error
 * come back through the CommitCompleted or RollbackCompleted events instead of an exception.
 */
using System;
using System.Data.Common;

namespace Quavito.DAL
{
    //The encapsulated transaction class
    public class MyTransaction
    {
        /// <summary>
        /// Null until Begin runs.
        /// </summary>
        private DbTransaction trans;
        //Packaging DbTransaction object, you can get it from the outside
        public  DbTransaction InnerTransaction
        {
            get { return trans; }
        }

        /// <summary>
        /// Owned by this object. It is opened in Begin and closed by DoCommit or DoRollback.
        /// </summary>
        private DbConnection coon;

        //Open the transaction
        public void Begin()
        {
            // Begin must precede Commit, Rollback and any use of InnerTransaction, otherwise those
            // calls dereference null.
            coon = DataAccess.CreateConnection();
            coon.Open();
            trans = coon.BeginTransaction();
        }

        //Commit the transaction
        public void Commit()
        {
            // Returns immediately. The caller learns the outcome only from CommitCompleted.
            DoCommitDelegate worker = new DoCommitDelegate(DoCommit);
            worker.BeginInvoke(new AsyncCallback(CommitIsDone), worker);
        }


        //Transaction Rollback
        public void Rollback()
        {
            DoRollbackDelegate worker = new DoRollbackDelegate(DoRollback);
            worker.BeginInvoke(new AsyncCallback(RollbackIsDone), worker);
        }

        //Define commit a transaction delegate
        protected delegate void DoCommitDelegate();
        //Apply commit a transaction
        void DoCommit()
        {
            trans.Commit();
            // Closing follows the commit, so the connection is released only after the transaction
            // ends.
            coon.Close();
        }

        //Defining transaction rollback delegate
        protected delegate void DoRollbackDelegate();
        //Apply transaction rollback
        void DoRollback()
        {
            trans.Rollback();
            coon.Close();
        }

        //defines a callback function, through the asynchronous mechanism designed for the commit a transaction
      protected  void CommitIsDone(IAsyncResult ar)
        {
            DoCommitDelegate worker = (DoCommitDelegate)ar.AsyncState;
            CommitCompletedEventArgs e = new CommitCompletedEventArgs();
            try
            {
                // EndInvoke rethrows any exception from DoCommit. It is stored in the event args
                // so that the event is raised on both success and failure.
                worker.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                e.CommitException = ex;
            }
            OnCommitCompleted(e);
        }

        #region Event definitions

      protected  void RollbackIsDone(IAsyncResult ar)
        {
            DoRollbackDelegate worker = (DoRollbackDelegate)ar.AsyncState;
            RollbackCompletedEventArgs e = new RollbackCompletedEventArgs();
            try
            {
                worker.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                e.RollbackException = ex;
            }
            OnRollbackCompleted(e);
        }

        public event EventHandler<CommitCompletedEventArgs> CommitCompleted;
        //Method for throwing events
        protected virtual void OnCommitCompleted(CommitCompletedEventArgs e)
        {
            // Handlers run on the thread-pool callback thread, not on the thread that called
            // Commit.
            if (CommitCompleted != null)
                CommitCompleted(this, e);
        }
        public event EventHandler<RollbackCompletedEventArgs> RollbackCompleted;
        //Method for throwing events
        protected virtual void OnRollbackCompleted(RollbackCompletedEventArgs e)
        {
            if (RollbackCompleted != null)
                RollbackCompleted(this, e);
        }
        #endregion Event
    }

    public class CommitCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the commit succeeded.
        /// </summary>
        public Exception CommitException;
    }
    public class RollbackCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the rollback succeeded.
        /// </summary>
        public Exception RollbackException;
    }
}
