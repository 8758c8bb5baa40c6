/*
 * A LisStream over a TcpClient's NetworkStream. Read keeps at most one BeginRead outstanding into
 * a private 4096-byte buffer and waits up to timeout for it. If the wait expires, the pending read
 * stays in result and the next Read waits on it again, so late data is not lost. Write and
 * WriteByte write straight to the stream. IO and disposal errors become error codes, mostly with
 * Fault state; other exceptions set Fault and Unknown and are rethrown.
 */
using System;
using System.Linq;
using System.Net.Sockets;

namespace Quavito.AlleNia.LisServicePlatform
{
    public class TcpStream : LisStream
    {
        private NetworkStream stream;
        private TcpClient client;
        IAsyncResult result;
        private byte[] readBuffer;

        public TcpStream(TcpClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            this.client = client;
            readBuffer = new byte[4096];// get the data from the board immediately every time.
            this.stream = this.client.GetStream();
        }

        internal TcpClient Client
        {
            get
            {
                return client;
            }
        }

        public override int Read(byte[] buffer, int offset, int size, int timeout)
        {
            try
            {
                this.LastErrorCode = LisErrorCode.Success;
                if (buffer == null)
                {
                    this.LastErrorCode = LisErrorCode.NullObject;
                    return -1;
                }
                NetworkStream networkStream = this.stream;
                if (networkStream == null)
                {
                    this.LastErrorCode = LisErrorCode.NullObject;
                    LisRecorder.RecordInfo("TcpStream.Read:stream is disposed.");
                    return -1;
                }
                int count = 0;
                if (result == null)//If result is not NULL, will not repeat the operation BeginRead to receive the data.
                {
                    // The byte count is fixed when the read starts: size 10000 asks for 4096
                    // bytes, size 100 for 100.
                    count = Math.Min(readBuffer.Length, size);
                    result = networkStream.BeginRead(readBuffer, 0, count, null, this.stream);
                }
                // A timeout returns 0 with LastErrorCode still Success, which keeps "no data yet"
                // apart from -1 errors.
                if (!result.AsyncWaitHandle.WaitOne(timeout))
                {
                    return 0;
                }
                // result is cleared before EndRead, so a throwing EndRead leaves no finished read
                // to be waited on again.
                IAsyncResult temp = result;
                result = null;
                count = networkStream.EndRead(temp);
                // EndRead returning 0 means the peer closed the connection, which is reported as
                // Fault with StreamAbort.
                if (count > 0)
                {
                    Array.Copy(readBuffer, 0, buffer, offset, count);
                    return count;
                }
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return -1;
            }
            catch (ObjectDisposedException ex)
            {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                LisRecorder.RecordInfo(ex);
            }
            catch (System.IO.IOException ex)
            {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.StreamAbort;
                LisRecorder.RecordInfo(ex);
            }
            catch (Exception ex)
            {
                this.LastErrorCode = LisErrorCode.Unknown;
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(ex);
                throw;
            }
            // Reached only after the ObjectDisposedException or IOException handler.
            LisRecorder.RecordInfo("TcpStream.Read:stream is aborted.");
            return -1;
        }

        public override LisErrorCode WriteByte(byte value)
        {
            try
            {
                this.LastErrorCode = LisErrorCode.Success;
                NetworkStream networkStream = this.stream;
                if (networkStream != null)
                {
                    networkStream.WriteByte(value);
                    return LisErrorCode.Success;
                }
                this.LastErrorCode = LisErrorCode.NullObject;
                LisRecorder.RecordInfo("TcpStream.Read:stream is disposed.");
                return this.LastErrorCode;
            }
            catch (System.IO.IOException ex)
            {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
            }
            catch (ObjectDisposedException ex)
            {
                LisRecorder.RecordInfo(ex);
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                return LisErrorCode.StreamDisposed;
            }
            catch (Exception ex)
            {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.Unknown;
                LisRecorder.RecordInfo(ex);
                throw;
            }
        }

        public override LisErrorCode Write(byte[] buffer, int offset, int size)
        {
            try
            {
                this.LastErrorCode = LisErrorCode.Success;
                NetworkStream networkStream = this.stream;
                if (networkStream != null)
                {
                    networkStream.Write(buffer, offset, size);
                    return LisErrorCode.Success;
                }
                this.LastErrorCode = LisErrorCode.NullObject;
                LisRecorder.RecordInfo("TcpStream.Read:stream is disposed.");
                return this.LastErrorCode;
            }
            catch (System.IO.IOException ex)
            {
                this.State = LisStreamState.Fault;
                LisRecorder.RecordInfo(ex);
                this.LastErrorCode = LisErrorCode.StreamAbort;
                return this.LastErrorCode;
            }
            catch (ObjectDisposedException ex)
            {
                LisRecorder.RecordInfo(ex);
                this.LastErrorCode = LisErrorCode.StreamDisposed;
                return LisErrorCode.StreamDisposed;
            }
            catch (Exception ex)
            {
                this.State = LisStreamState.Fault;
                this.LastErrorCode = LisErrorCode.Unknown;
                LisRecorder.RecordInfo(ex);
                throw;
            }
        }

        protected override void Close()
        {
            // The fields are cleared before the client closes, so later Read and Write calls find
            // a null stream and return NullObject.
            TcpClient tempClient = this.client;
            this.stream = null;
            this.client = null;
            if (tempClient != null)
            {
                tempClient.Close();
            }
        }
    }
}
