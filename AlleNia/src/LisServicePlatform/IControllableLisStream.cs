/*
 * Extends the LIS stream contract with disposal, a lock object that callers can share, an
 * auto-dispose flag and a settable LisStreamState.
 */
using System;

namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义可控制的ILisStream接口
    /// </summary>
    public interface IControllableLisStream : ILisStream, IDisposable
    {
        /// <summary>
        /// 获取同步对象
        /// </summary>
        object SyncObject
        {
            get;
        }

        /// <summary>
        /// 获取并且设置是否自动释放流
        /// </summary>
        bool IsAutoDispose
        {
            get;
            set;
        }

        LisStreamState State
        {
            get;
            set;
        }
    }
}
