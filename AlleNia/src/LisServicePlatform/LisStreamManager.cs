/*
 * Owns one stream builder derived from a LisEnvironment and hands out and takes back LIS streams
 * through it under a single lock. Setting Environment rebuilds the builder only when the channel
 * type, IP or port changes. Only a TcpServer channel yields a builder, which is started at once.
 * CreateStream replaces a builder that has been disposed. It returns null when the manager is
 * disposed (LastErrorCode becomes StreamDisposed), when no builder exists, or when the builder
 * times out. Dispose clears the builder under the lock and disposes it outside it.
 */
using System;
using System.Threading;

namespace Quavito.AlleNia.LisServicePlatform
{
	public sealed class LisStreamManager : IDisposable
	{
		private readonly object SyncObject;
		private LisEnvironment envir;
		private IStreamBuilder builder;
		private bool isDisposed;
		private LisErrorCode lastErrorCode;

		public LisStreamManager(LisEnvironment environment)
		{
			if (null == environment)
				throw new ArgumentNullException("environment");

			this.SyncObject = new object();
			this.ChangeBuilder(environment);
		}

		/// <summary>
		/// Dispose(false) does nothing, so only an explicit Dispose releases the builder.
		/// </summary>
		~LisStreamManager()
		{
			this.Dispose(false);
		}

		public LisEnvironment Environment
		{
			get { return this.envir; }
			set
			{
				lock (this.SyncObject)
					this.ChangeBuilder(value);
			}
		}

		public LisErrorCode LastErrorCode
		{
			get { return this.lastErrorCode; }
			private set { this.lastErrorCode = value; }
		}

		public bool IsDisposed
		{
			get
			{
				IStreamBuilder curBuilder = this.builder;
				// Also true when the current builder was disposed on its own, although
				// CreateStream can still replace it.
				return this.isDisposed
					|| (curBuilder != null && curBuilder.IsDisposed);
			}
		}

		public ILisStream CreateStream(int timeout)
		{
			// Set outside the lock, so with concurrent callers it holds whichever call wrote it
			// last.
			this.LastErrorCode = LisErrorCode.Success;
			lock (this.SyncObject)
			{
				if (!this.isDisposed)
					return this.Build(timeout);

				this.LastErrorCode = LisErrorCode.StreamDisposed;
				return null;
			}
		}

		public void ReleaseStream(ILisStream stream)
		{
			this.LastErrorCode = LisErrorCode.Success;
			lock (this.SyncObject)
			{
				this.Destroy(stream);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				LisRecorder.RecordInfo("LisEnvironment.Dispose bengin disposing= {0}", disposing);

				IStreamBuilder temp = this.builder;

				lock (this.SyncObject)
				{
					this.builder = null;
					this.isDisposed = true;
				}
				// The builder is disposed after leaving SyncObject, so its Dispose never runs
				// while that lock is held.
				if (temp != null)
					temp.Dispose();
				LisRecorder.RecordInfo("TcpServerBuilder.Dispose end disposing= {0}", disposing);
			}
		}
		private ILisStream Build(int timeout)
		{
			IStreamBuilder curBuilder = this.builder;
			// A builder disposed elsewhere is replaced here. Without a TcpServer environment the
			// replacement is null and Build returns null.
			if (curBuilder == null || curBuilder.IsDisposed)
				this.CreateNewBuilder();
			curBuilder = this.builder;

			if (curBuilder == null)
				return null;

			return curBuilder.Build(timeout);
		}

		private void Destroy(ILisStream stream)
		{
			// Streams that are not IControllableLisStream are ignored, as is every stream when no
			// builder exists.
			IControllableLisStream controllableStream = stream as IControllableLisStream;
			if (controllableStream == null)
				return;
			IStreamBuilder curBuilder = this.builder;
			if (curBuilder != null)
				curBuilder.Detroy(controllableStream);
		}

		private void ChangeBuilder(LisEnvironment value)
		{
			if (!this.IsChanged(value))
				return;
			this.envir = value;
			this.CreateNewBuilder();
		}

		private void CreateNewBuilder()
		{
			IStreamBuilder newBuilder = null;

			if (this.builder != null)
			{
				this.builder.Dispose();
				this.builder = null;
			}

			// Only TcpServer yields a builder. Any other channel type, or no environment, leaves
			// builder null, and then CreateStream returns null.
			if (this.envir != null && this.envir.ChannelType == LisChannel.TcpServer)
			{
				newBuilder = new TcpServerBuilder(this.envir.NetIP, this.envir.NetPort);
			}

			newBuilder = Interlocked.Exchange<IStreamBuilder>(ref this.builder, newBuilder);
			// Start runs only when a builder was created. For TcpServerBuilder it begins the first
			// accept.
			if (this.builder != null)
				this.builder.Start();
		}

		private bool IsChanged(LisEnvironment value)
		{
			// These two checks also guard the property compare below against a null value, and
			// against a null envir when no builder exists yet.
			if (value != null && this.builder == null)
				return true;
			if (value == null)
				return true;
			// For example, if only the port changes, this is true, so the old builder is disposed
			// and a new one is started.
			return value.ChannelType != this.envir.ChannelType
				|| value.NetIP != this.envir.NetIP
				|| value.NetPort != this.envir.NetPort;
		}
	}
}
