/*
 * Result of a delete: its exception if any, and rows affected, which stays -1 until set.
 */
using System;

namespace Quavito.DAL
{
    public class DeleteCompletedEventArgs : EventArgs
    {
        public Exception DeleteException = null;
        public int RowsAffected = -1;
    }
}
