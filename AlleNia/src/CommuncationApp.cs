/*
 * Runs the process's single LIS communication endpoint. Start builds a LisStreamManager over a TCP
 * server environment on port 5000 and subscribes to DataGather's naked-message event. From then
 * on, each arriving message is checked and written to a fresh stream while SyncObject is held.
 * Stop or Dispose unsubscribes and disposes the manager, so Start and Stop must alternate; calling
 * either twice in a row throws InvalidOperationException. Every path that touches lisStramManager
 * takes SyncObject, so the manager is not replaced or disposed while a message is being written.
 */
using System;
using Quavito.AlleNia.LisServicePlatform;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 表示通讯应用程序类
    /// </summary>
    /// 

    public class CommuncationApp : IDisposable
    {
        /// <summary>
        /// Set once Dispose(bool) has run; any later call to either Dispose overload returns at
        /// once.
        /// </summary>
        private bool isDisposed;                // 是否释放
        private readonly object SyncObject;     // 同步对象
        /// <summary>
        /// Null until Start and again after Stop or Dispose; Start and Stop test it to reject calls
        /// made out of order.
        /// </summary>
        private LisStreamManager lisStramManager;

        /// <summary>
        /// 储存通讯应用程序的对象的私有静态变量
        /// </summary>
        private static CommuncationApp theApp = new CommuncationApp();
        /// <summary>
        /// Private so that theApp, created when the class is first used, stays the only instance;
        /// callers reach it through TheApp.
        /// </summary>
        private CommuncationApp()
        {
            SyncObject = new object();
        }

        /// <summary>
        /// 用于析构函数
        /// </summary>
        ~CommuncationApp()
        {
            this.Dispose(false);
        }

        #region 对外提供的属性和函数

        /// <summary>
        /// 表示通讯应用程序的公共属性
        /// </summary>
        public static CommuncationApp TheApp
        {
            get { return theApp; }
        }

        /// <summary>
        /// 初始化lisStramManager(创建lisServer、注册事件)
        /// </summary>
        public void Start()
        {
            lock (this.SyncObject)
            {
                if (this.lisStramManager != null)
                {
                    throw new InvalidOperationException("lisStramManager is created");
                }

                lisStramManager = new LisStreamManager(
                    this.CreateCommuncationEnvironment());

                DataGather.DataParseNetNakedMessageArrived += this.OnHandleNetDataParseNakedMessageArrived;

                CommunicationLog.WriteToCommuFile("LisCommun", "CommuncationAPP start");
            }
        }

        /// <summary>
        /// 释放lisStramManager(取消注册事件、释放lisServer)
        /// </summary>
        public void Stop()
        {
            lock (this.SyncObject)
            {
                if (this.lisStramManager == null)
                {
                    throw new InvalidOperationException("lisStramManager is null");
                }

                DataGather.DataParseNetNakedMessageArrived -= this.OnHandleNetDataParseNakedMessageArrived;
                this.lisStramManager.Dispose();
                this.lisStramManager = null;

                CommunicationLog.WriteToCommuFile("LisCommun", "CommuncationAPP stop");
            }
        }

        /// <summary>
        /// 释放自己(暂时没用)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 用来接收已经经过封包的LIS传来的数据，对数据进行发送
        /// </summary>
        /// <param name="data">需要发送的数据</param>
        /// <param name="count">需要发送的数据的长度</param>
        private void SendMessage(byte[] data, int count)
        {
            LisErrorCode errCode = LisErrorCode.Unknown;
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Count must lie in 1..data.Length: for a 10-byte array, a count of 10 passes while 0
            // or 11 throws.
            if (0 >= count || data.Length < count)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            // If the manager hands back no stream, the message is logged and dropped, and the
            // caller is not told.
            ILisStream lisStream = lisStramManager.CreateStream(0);
            if (lisStream == null)
            {
                CommunicationLog.WriteToCommuFile("LisCommun", "SendMessage lisStream is null ");
                return;
            }
            try
            {
                // errCode stays Unknown if Write throws one of the three caught exceptions, so the
                // final log line then reports Unknown. Any other exception type still passes up to
                // the caller once the finally block has run.
                errCode = lisStream.Write(data, 0, count);
            }
            catch (ArgumentOutOfRangeException exp1)
            {
                //记录写入一部分数据的错误
                ExceptionLog.WriteToLogFile(exp1);
            }
            catch (ArgumentNullException exp2)
            {
                //记录写入数据为空错误
                ExceptionLog.WriteToLogFile(exp2);
            }
            catch (ObjectDisposedException exp3)
            {
                //记录lisStream被释放错误
                ExceptionLog.WriteToLogFile(exp3);
            }
            finally
            {
                // Runs on every path after a stream was obtained, so the stream goes back to the
                // manager even when Write throws.
                lisStramManager.ReleaseStream(lisStream);
                lisStream = null;
                CommunicationLog.WriteToCommuFile("LisCommun", "CommuncationAPP errCode is "+errCode.ToString());
            }
        }
        #endregion

        #region 通信框架中使用的函数

        /// <summary>
        /// 网络环境 通过端口与客户端建立通信连接
        /// </summary>
        /// <returns>返回一个LisEnvironment的实例</returns>
        private LisEnvironment CreateCommuncationEnvironment()
        {
            LisEnvironment lisEnv = new LisEnvironment();
            // Fixed listening port. Only the channel type and port are set here; NakInvoke and
            // Logger are left unset.
            lisEnv.NetPort = 5000;
            lisEnv.ChannelType = LisChannel.TcpServer;

            return lisEnv;
        }

        /// <summary>
        /// 事件处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHandleNetDataParseNakedMessageArrived(object sender, NakedMessageEventArgs e)
        {
            if (e.NakeData == null)
            {
                throw new ArgumentNullException("e.NakeData");
            }

            if (0 >= e.Count || e.NakeData.Length < e.Count)
            {
                throw new ArgumentOutOfRangeException("e.Count");
            }
            // Uses the same lock as Stop and Dispose, so a send finishes before the manager can be
            // disposed, and messages raised on several threads are written one at a time.
            lock (this.SyncObject)
            {
                this.SendMessage(e.NakeData, e.Count);
            }
        }



        /// <summary>
        /// 释放lisStramManager的成员
        /// </summary>
        /// <param name="isDisposing">是否释放</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Checked before the lock is taken. The finalizer passes false, but both paths
            // unsubscribe and dispose the manager if Stop was never called.
            if (this.isDisposed)
            {
                return;
            }
            lock (this.SyncObject)
            {
                if (this.lisStramManager != null)
                {
                    DataGather.DataParseNetNakedMessageArrived -= this.OnHandleNetDataParseNakedMessageArrived;
                    this.lisStramManager.Dispose();
                    this.lisStramManager = null;
                }
            }
            this.isDisposed = true;
        }
        #endregion
    }
}
