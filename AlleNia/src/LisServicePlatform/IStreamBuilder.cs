using System;

namespace Quavito.AlleNia.LisServicePlatform
{
	/// <summary>
	/// 定义流创建工厂接口
	/// </summary>
	/// <remarks>
	/// 该接口的实现对象在系统中只允许存在一个
	/// </remarks>
	public interface IStreamBuilder : IDisposable
	{
		/// <summary>
		/// 获取一个值，它指示了当前是否已被释放
		/// </summary>
		bool IsDisposed
		{
			// The remarks allow only one instance of the implementation in the system.
			get;
		}
		/// <summary>
		/// 执行创建流信道侦听
		/// </summary>
		void Start();
		/// <summary>
		/// 创建通讯流对象
		/// </summary>
		/// <param name="timeout">对象创建超时时间，单位为毫秒</param>
		/// <returns>成功返回IControllableILisStream实例，失败抛出异常；超时返回null</returns>
		IControllableLisStream Build(int timeout);
		/// <summary>
		/// 释放从工厂中生产出来的通讯流
		/// </summary>
		/// <param name="stream">需要释放的通讯流</param>
		void Detroy(IControllableLisStream stream);
	}
}
