/*
 * Event arguments with one field, PrepareException, that starts as null.
 */
using System;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public class ListPrintPrepareCompletedEventArgs : EventArgs
    {
        public Exception PrepareException = null;
    }
}
