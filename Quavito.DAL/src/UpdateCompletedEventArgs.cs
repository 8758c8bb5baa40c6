/*
 * Result of an update: its exception if any, and rows affected, which stays -1 until set.
 */
using System;

namespace Quavito.DAL
{
    public class UpdateCompletedEventArgs : EventArgs
    {
        public Exception UpdateException = null;
        public int RowsAffected = -1;
    }
}
