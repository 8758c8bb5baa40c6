/*
 * Result of an insert: its exception if any, and rows affected, which stays -1 until set.
 */
using System;

namespace Quavito.DAL
{
    public class InsertCompletedEventArgs : EventArgs
    {
        public Exception InsertException = null;
        public int RowsAffected = -1;
    }
}
