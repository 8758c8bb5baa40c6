using System;
using System.Collections.Generic;
using System.Collections;

using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.FunctionLayer.Print
{
    /// <summary>
    /// store the list of the data, and operate the list
    /// </summary>
    public class PrintQueue
    {
        /// <summary>
        /// store the list of the data which are waitting for printting
        /// </summary>
        private static Queue DataQueue = new Queue();

        /// <summary>
        /// enqueue the PrintData
        /// </summary>
        /// <param name="data">the data need to print</param>
        public static void InQueue(PrintData data)
        {
             // The queue is a static non-generic Queue, shared by all callers and not
             // synchronized, and null may be enqueued.
             DataQueue.Enqueue(data);
        }
        
        /// <summary>
        /// dequeue the first PrintData and return
        /// </summary>
        /// <returns>the first PrintData</returns>
        public static PrintData OutQueue()
        {
            PrintData printData=null;
            // An empty queue returns null instead of throwing, so a null result means either no
            // data or a failed dequeue.
            if (DataQueue.Count > 0)
            {
                try
                {
                    // The cast fails only if something other than PrintData was queued; the item
                    // is already removed when that happens, so it is dropped.
                    printData = (PrintData)DataQueue.Dequeue();
                }
                catch(Exception er)
                {
                    ExceptionLog.WriteToLogFile(er);
                }
                                         
            }        
            return printData;
        }

        /// <summary>
        /// get the length of the data lists which are waitting for printing
        /// </summary>
        /// <returns>the length of the data lists</returns>
        public static  int GetCount()
        {
            return DataQueue.Count;
        }

        /// <summary>
        /// clear the data list
        /// </summary>
        public static void ClearAllData()
        {
            DataQueue.Clear();
        } 
    }
}
