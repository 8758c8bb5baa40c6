/*
 * Forwards test-result notices to a remote CommObjectLab through a static queue. InQueue turns a
 * sample's fields into an EventData record, and a worker thread started by StartSetEvent dequeues
 * records one at a time and passes each to SetMessage. Init must run first, because the worker
 * uses commObj. notifyEvent gates forwarding: it starts signalled and a failed send resets it. The
 * worker then blocks until SetEventState(true) is called, which empties the queue before resuming,
 * so records queued while paused are discarded.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using Quavito.RemoteComm;

namespace Quavito.AlleNia
{
    public class ProcessEvent
    {
        private static CommObjectLab commObj;
        //有数据事件
        private static ManualResetEvent notifyEvent = new ManualResetEvent(true);
        //存放数据的队列
        private static Queue eventQueue = new Queue();

        //开辟线程将队列中数据置为有效
        private static ThreadStart setThreadStart = null;
        private static Thread setEventThread = null;

        public static void Init(string ipAddress)
        {
            commObj = RemoteInterface.GetCommObjLab(ref ipAddress);
        }

        //置事件
        public static void SetEventState(bool isSet)
        {
            if (isSet)
            {
                ClearQueue();
                notifyEvent.Set();
            }
            else
            {
                notifyEvent.Reset();
            }
        }

        /// <summary>
        /// 将数据入队列
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="sampleID"></param>
        /// <param name="instrumentName"></param>
        /// <param name="testTime"></param>
        /// <param name="curDate"></param>
        public static void InQueue(int itemType, string sampleID, ref string instrumentName, string testTime, ref DateTime curDate)
        {
            EventData data = new EventData();
            DateTime dt;
            // If testTime cannot be parsed, dt is left at default(DateTime), i.e.
            // DateTime.MinValue, and the record is still queued; an empty string, for example,
            // does not stop the enqueue.
            DateTime.TryParse(testTime, out dt);
            data.InspectDate = dt;
            data.ReceiveTime = curDate;
            data.ItemType = itemType;
            data.MachineName = instrumentName;
            data.SampleId = sampleID;

            // The queue itself is the lock shared by every queue method, because the worker thread
            // dequeues while callers enqueue.
            lock (eventQueue)
            {
                eventQueue.Enqueue(data);
            }
        }

        /// <summary>
        /// 数据出队
        /// </summary>
        /// <returns></returns>
        public static EventData OutQueue()
        {
            lock (eventQueue)
            {
                EventData res = null;

                // An empty queue yields null, and a Dequeue that throws is logged and also yields
                // null.
                if (eventQueue.Count == 0)
                {
                    res = null;
                }
                else
                {
                    try
                    {
                        res = (EventData)eventQueue.Dequeue();
                    }
                    catch (Exception exp1)
                    {
                        ExceptionLog.WriteToLogFile(exp1);
                    }
                }

               
                return res;
            }
        }

        //清空事件对列
        public static void ClearQueue()
        {
            lock (eventQueue)
            {
                eventQueue.Clear();
            }
        }

        //获取队列中元素的数量
        public static int GetQueueCount()
        { 
            int count = 0;
            lock (eventQueue)
            {
                count = eventQueue.Count;
            }

            return count;
        }

        public static void SetRemoteEventThread()
        {
            EventData evData = null;
            while (true)
            {
                try
                {
                    // WaitOne has no timeout, so while the event is reset the worker waits here
                    // instead of polling.
                    if (notifyEvent.WaitOne())
                    {
                        if (GetQueueCount() > 0)
                        {
                            evData = OutQueue();
                            try
                            {
                                commObj.SetMessage(evData);
                            }
                            catch (Exception exp2)
                            {
                                ExceptionLog.WriteToLogFile(exp2);
                                // Pauses forwarding after any send error; the record just dequeued
                                // is not put back in the queue.
                                ProcessEvent.notifyEvent.Reset();
                            }
                        }
                        else
                        {
                            // Idle polling: while the event is signalled and nothing is queued,
                            // the worker checks again every 300 ms.
                            Thread.Sleep(300);
                            continue;
                        }
                    }
                   
                }
                catch (Exception exp1)
                {
                    //记录错误
                    ExceptionLog.WriteToLogFile(exp1);
                }
            }
        }

        //用于开辟线程启动和停止
        public static void StartSetEvent()
        {
            try
            {
                setThreadStart = new ThreadStart(SetRemoteEventThread);
                // A foreground thread by default, so it keeps the process running until StopThread
                // aborts it.
                setEventThread = new Thread(setThreadStart);
                setEventThread.Start();
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
            }
        }

        public static void StopThread()
        {
            try
            {
                // The worker loop has no exit, so Abort is the only way to stop it. The worker's
                // catch blocks log the ThreadAbortException, but the runtime re-raises it at the
                // end of each catch block, so the thread still ends. If StartSetEvent never ran,
                // the resulting null reference is caught and logged here.
                setEventThread.Abort();
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
            }
        }
    }
}
