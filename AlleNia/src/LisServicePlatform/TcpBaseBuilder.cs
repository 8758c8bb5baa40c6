/*
 * Base for TCP stream builders: holds at most one current TcpStream, a manual-reset event that
 * subclasses set when a stream is ready, and a lock guarding both. Subclasses supply
 * OnBeginConnect to start getting a connection and Close to release their resources. Build waits
 * on the event and hands out the current stream if it is connected and Idel, switching it to Work;
 * a dead stream is dropped and a new connect begins. Detroy puts a Work stream back to Idel or
 * disposes it. A stream still in Work when the builder is disposed is flagged IsAutoDispose rather
 * than closed under its user.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Quavito.AlleNia.LisServicePlatform
{
	public class TcpBaseBuilder : IStreamBuilder
	{
		/// <summary>
		/// A shared single byte for Peek, which consumes nothing. Only the returned count is used,
		/// not the content.
		/// </summary>
		private static readonly byte[] PeekBuffer = new byte[1];
		private readonly object syncObject;
		private bool isDisposed;
		private TcpStream curStream;
		private IPAddress address;
		private IAsyncResult asyncResult;
		private EventWaitHandle streamWaiter;
		private int port;
		protected TcpBaseBuilder(string strIP, int port)
		{
			IPAddress ip = null;
			if (string.IsNullOrEmpty(strIP))
				ip = IPAddress.Any;
			else if (!IPAddress.TryParse(strIP, out ip))
			{
				LisRecorder.RecordInfo("TcpBaseBuilder:IP={0} is invalid.", strIP);
				// Null or empty means IPAddress.Any. Any other text that is not an IP throws.
				throw new InvalidOperationException();
			}

			this.syncObject = new object();
			this.streamWaiter = new EventWaitHandle(false, EventResetMode.ManualReset);
			this.Address = ip;
			this.Port = port;
		}

		~TcpBaseBuilder()
		{
			this.Dispose(false);
		}

		public IPAddress Address
		{
			get
			{
				return this.address;
			}
			protected set
			{
				this.address = value;
			}
		}

		public int Port
		{
			get
			{
				return this.port;
			}
			private set
			{
				this.port = value;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return this.isDisposed;
			}
		}

		protected object SyncObject
		{
			get
			{
				return this.syncObject;
			}
		}

		protected IAsyncResult AsyncResult
		{
			get
			{
				return this.asyncResult;
			}
			set
			{
				this.asyncResult = value;
			}
		}


		protected EventWaitHandle StreamWaiter
		{
			get
			{
				return this.streamWaiter;
			}
		}

		protected TcpStream CurStream
		{
			get
			{
				return this.curStream;
			}
			set
			{
				this.curStream = value;
			}
		}

		public void Start()
		{
			this.OnBeginConnect();
		}

		/// <summary>
		/// timeout is in milliseconds for WaitOne. Returns null on timeout, when no stream exists,
		/// when the stream is busy in Work, or after dropping a dead stream.
		/// </summary>
		public IControllableLisStream Build(int timeout)
		{
			TcpStream cur = this.curStream;

			lock (this.syncObject)
				cur = this.curStream;

			if (cur == null)
			{
				this.OnBeginConnect();
			}

			// The event stays set while a stream exists and is reset whenever curStream is
			// cleared, so repeat calls do not block once connected.
			if (!this.streamWaiter.WaitOne(timeout))
				return null;

			lock (this.syncObject)
			{
				if (this.curStream != null)
				{
					cur = this.curStream;
				}
				else
				{
					this.streamWaiter.Reset();
					return null;
				}
			}
			lock (cur.SyncObject)
			{
				bool isConnected = IsConnected(cur);
				// Idel to Work happens under the stream's lock, so two callers cannot take the
				// same stream.
				if (isConnected && cur.State == LisStreamState.Idel)
				{
					cur.State = LisStreamState.Work;
					return cur;
				}

				// Alive but in use: the caller gets null and the stream is kept.
				if (isConnected && cur.State == LisStreamState.Work)
				{
					return null;
				}
			}
			// Only a dead connection reaches here. curStream is cleared only if it is still this
			// stream, since a newer client may already have replaced it.
			lock (this.SyncObject)
			{
				if (cur != null && !cur.IsDisposed)
					cur.Dispose();

				if (cur == this.curStream)
				{
					this.curStream = null;
					this.streamWaiter.Reset();
				}
				this.OnBeginConnect();
			}
			return null;
		}

		/// <summary>
		/// A non-auto-dispose Work stream goes back to Idel. A stream in any other case, or one
		/// that is no longer current, is disposed. Clearing the current stream resets the event and
		/// starts a new connect unless the builder is disposed.
		/// </summary>
		public void Detroy(IControllableLisStream stream)
		{
			if (stream == null)
			{
				return;
			}

			bool keepUsing = false;
			lock (stream.SyncObject)
			{
				if (!stream.IsAutoDispose &&
					!stream.IsDisposed &&
					stream.State == LisStreamState.Work
					)
				{
					keepUsing = true;
					stream.State = LisStreamState.Idel;
				}
			}
			lock (this.SyncObject)
			{
				if ((this.curStream != stream) || !keepUsing)
					stream.Dispose();
				if (this.curStream == stream && !keepUsing && !isDisposed)
				{
					this.curStream = null;
					this.streamWaiter.Reset();
					this.OnBeginConnect();
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected static bool IsConnected(TcpStream stream)
		{
			if (stream == null)
				return false;
			if (stream.IsDisposed)
				return false;

			try
			{
				// A socket that is not writable counts as closed. If it is readable but Peek
				// returns 0 bytes, the peer has closed. If it is not readable, available stays 1
				// and the socket counts as connected.
				if (!stream.Client.Client.Poll(0, SelectMode.SelectWrite))
				{
					return false;
				}
				SocketError success = SocketError.Success;
				int available = 1;
				if (stream.Client.Client.Poll(0, SelectMode.SelectRead))
				{
					available = stream.Client.Client.Receive(PeekBuffer, 0, PeekBuffer.Length, SocketFlags.Peek, out success);
				}
				return available > 0 && success == SocketError.Success;
			}
			catch (SocketException ex)
			{
				LisRecorder.RecordInfo("IsConnected get a 'SocketException' exception.");
				LisRecorder.RecordInfo(ex);
				return false;
			}
			catch (ObjectDisposedException ex)
			{
				LisRecorder.RecordInfo("IsConnected get a 'ObjectDisposedException' exception.");
				LisRecorder.RecordInfo(ex);
				return false;
			}
		}

		protected virtual void OnBeginConnect()
		{
		}
		protected virtual void Close()
		{
		}

		private void Dispose(bool disposing)
		{
			TcpStream cur = null;
			lock (this.syncObject)
			{
				// The finalizer path and a repeated Dispose both return here.
				if (!disposing || this.isDisposed)
					return;

				LisRecorder.RecordInfo("TcpBaseBuilder.Dispose bengin disposing= {0}", disposing);
				try
				{
					cur = this.curStream;
					this.curStream = null;
					this.asyncResult = null;
					this.Close();
				}
				finally
				{
					// Runs in finally, so isDisposed is set and the event closed even if a
					// subclass Close throws.
					this.isDisposed = true;
					this.streamWaiter.Close();
				}
				LisRecorder.RecordInfo("TcpBaseBuilder.Dispose end disposing= {0}", disposing);
			}
			if (cur == null)
				return;
			lock (cur.SyncObject)
			{
				if (cur.IsDisposed)
					return;
				// An in-use stream is flagged IsAutoDispose, so Detroy disposes it when its user
				// returns it.
				if (cur.State != LisStreamState.Work)
					cur.Dispose();
				else
					cur.IsAutoDispose = true;
			}
		}
	}
}
