/*
 * Listens for TCP clients on the port on all interfaces and keeps at most one asynchronous accept
 * pending. Each accepted client becomes the base's current TcpStream in state Idel, and
 * StreamWaiter is set so a waiting Build can return it. The previous stream is disposed, or
 * flagged IsAutoDispose if it is in Work, so the newest client replaces the older one. The
 * callback then starts the next accept. Close stops the listener during the base Dispose.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Quavito.AlleNia.LisServicePlatform
{
	public class TcpServerBuilder : TcpBaseBuilder
	{
		private TcpListener listener;
		public TcpServerBuilder(string strip, int port)
			: base(strip, port)
		{
			// The strip IP is still checked by the base constructor, then replaced by
			// IPAddress.Any, so the listener binds to all interfaces.
			this.Address = IPAddress.Any;
			this.listener = new TcpListener(this.Address, this.Port);
		}
		protected override void Close()
		{
			try
			{
				if (this.listener != null)
				{
					this.listener.Stop();
					this.listener = null;
				}
			}
			catch (SocketException ex)
			{
				LisRecorder.RecordInfo("TcpServerBuilder.Close get a 'SocketException'");
				LisRecorder.RecordInfo(ex);
			}
			finally
			{
				base.Close();
			}
			LisRecorder.RecordInfo("TcpServerBuilder.Disposed");
		}

		protected override void OnBeginConnect()
		{
			lock (this.SyncObject)
			{
				// A non-null AsyncResult marks an accept in flight, which keeps pending accepts to
				// one. The lock is reentrant, so calls from the callback while it holds the lock
				// work.
				if (this.IsDisposed || this.AsyncResult != null)
					return;

				LisRecorder.RecordInfo("wait tcp client connect!");
				this.BeginAcceptTcpClient();
			}
		}

		private void BeginAcceptTcpClient()
		{
			try
			{
				if (!this.listener.Server.IsBound)
					this.listener.Start(1);
				if (this.listener.Server.IsBound)
					this.AsyncResult = this.listener.BeginAcceptTcpClient(
						new AsyncCallback(this.DoAcceptTcpClientCallback),
						this.listener);
			}
			catch (SocketException ex)
			{
				LisRecorder.RecordInfo("BeginAcceptTcpClient get a 'SocketException'.");
				LisRecorder.RecordInfo(ex);
			}
			catch (ObjectDisposedException ex)
			{
				LisRecorder.RecordInfo("BeginAcceptTcpClient get a 'ObjectDisposedException'.");
				LisRecorder.RecordInfo(ex);
			}
			catch (ArgumentException ex)
			{
				LisRecorder.RecordInfo("BeginAcceptTcpClient get a 'ArgumentException'.");
				LisRecorder.RecordInfo(ex);
			}
			catch (Exception ex)
			{
				LisRecorder.RecordInfo(ex);
				throw;
			}
		}

		private void DoAcceptTcpClientCallback(IAsyncResult ar)
		{
			TcpClient client = null;
			TcpListener listener = (TcpListener)ar.AsyncState;
			try
			{
				LisRecorder.RecordInfo("to handle tcp client accept:begin");
				lock (this.SyncObject)
				{
					// Cleared first so the OnBeginConnect below can start the next accept. After
					// Dispose it returns without EndAcceptTcpClient.
					this.AsyncResult = null;

					if (this.IsDisposed)
					{
						LisRecorder.RecordInfo("to handle tcp client accept:end, because of the disposed.");
						return;
					}
					client = listener.EndAcceptTcpClient(ar);
					this.OnHandleConnected(client);
					LisRecorder.RecordInfo("to handle tcp client accept:end");
					this.OnBeginConnect();
				}
			}
			catch (SocketException ex)
			{
				// A failed accept is logged and another is started. OnBeginConnect returns at once
				// once disposed, so stopping the listener during Dispose ends the cycle.
				LisRecorder.RecordInfo("to handle tcp client accept:end");
				LisRecorder.RecordInfo(ex);
				this.OnBeginConnect();
			}
			catch (ObjectDisposedException ex)
			{
				LisRecorder.RecordInfo("DoAcceptTcpClientCallback get a 'ObjectDisposedException'.");
				LisRecorder.RecordInfo(ex);
				this.OnBeginConnect();
			}
			catch (InvalidOperationException ex)
			{
				LisRecorder.RecordInfo("DoTcpClientConnectCallback get a 'InvalidOperationException'.");
				LisRecorder.RecordInfo(ex);
				this.OnBeginConnect();
			}
			catch (ArgumentException ex)
			{
				LisRecorder.RecordInfo("DoAcceptTcpClientCallback get a 'ArgumentException'.");
				LisRecorder.RecordInfo(ex);
				this.OnBeginConnect();
			}
			catch (Exception ex)
			{
				LisRecorder.RecordInfo("DoAcceptTcpClientCallback get a 'Exception'.");
				LisRecorder.RecordInfo(ex);
				// Other exceptions are logged and rethrown on the callback's thread.
				throw;
			}
		}


		private void OnHandleConnected(TcpClient client)
		{
			// Runs under SyncObject from the callback. StreamWaiter is set only after the new
			// stream is installed.
			TcpStream oldOne = this.CurStream;
			this.CurStream = new TcpStream(client);
			this.CurStream.State = LisStreamState.Idel;

			LisRecorder.RecordInfo("accept tcp client connected!");
			this.StreamWaiter.Set();

			if (oldOne == null)
				return;
			else if (oldOne.State == LisStreamState.Work)
				oldOne.IsAutoDispose = true;
			else
			{
				oldOne.Dispose();
				LisRecorder.RecordInfo("close the old tcp client.");
			}
		}
	}
}
