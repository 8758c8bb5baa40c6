/*
 * Result of a query: the exception it raised, or null when none was set.
 */
using System;

namespace Quavito.DAL
{
    public class QueryCompletedEventArgs : EventArgs
    {
        public Exception QueryException = null;
    }
}
