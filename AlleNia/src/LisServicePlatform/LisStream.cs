/*
 * A base stream with a lock-guarded state and a last-error slot. Its Read, Write and WriteByte
 * only report StreamDisposed, and transports such as TcpStream override them. Dispose runs the
 * overridable Close under the lock, skipping it if the stream is already disposed, then resets
 * State to None and marks the stream disposed. The finalizer path does no cleanup.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;


namespace Quavito.AlleNia.LisServicePlatform
{
    public class LisStream : IControllableLisStream
    {
        /// <summary>
        /// Shared lock for the State setter and Dispose, also exposed through SyncObject.
        /// </summary>
        private readonly object syncobject;
        private bool isdisposed;
        private int timeOut;
        private bool noDelay;
        private bool isAutoDispose;
        private LisErrorCode lastErrorCode;
        private LisStreamState state;

        public LisStream()
        {
            this.syncobject = new object();
            state = LisStreamState.None;
        }

        ~LisStream()
        {
            this.Dispose(false);
        }

        public object SyncObject
        {
            get { return syncobject; }
        }

        public virtual int TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                timeOut = value;
            }
        }

        public virtual bool NoDelay
        {
            get
            {
                return noDelay;
            }
            set
            {
                noDelay = value;
            }
        }

        public bool IsAutoDispose
        {
            get
            {
                return isAutoDispose;
            }
            set
            {
                isAutoDispose = value;
            }
        }

        public bool IsDisposed
        {
            get
            {
                return isdisposed;
            }
        }

        public LisStreamState State
        {
            get
            {
                return this.state;
            }
            // From None, the new value is taken unless the stream is disposed. From any state
            // other than Fault, any value is taken. From Fault, only None is taken, so for example
            // setting Fault and then any other value leaves Fault until None is set.
            set
            {
                lock (syncobject)
                {
                    if (this.State == LisStreamState.None)
                    {
                        state = isdisposed ? state : value;
                        return;
                    }

                    if (this.State != LisStreamState.Fault)
                    {
                        state = value;
                        return;
                    }

                    if (this.State == LisStreamState.Fault && value == LisStreamState.None)
                    {
                        state = value;
                    }
                }
            }
        }

        public LisErrorCode LastErrorCode
        {
            get
            {
                return lastErrorCode;
            }
            protected set
            {
                lastErrorCode = value;
            }
        }

        /// <summary>
        /// The base returns -1 with StreamDisposed; overrides signal success or failure the same
        /// way, through the return value and LastErrorCode.
        /// </summary>
        public virtual int Read(byte[] buffer, int offset, int size, int timeout)
        {
            LastErrorCode = LisErrorCode.StreamDisposed;
            return -1;
        }

        public virtual LisErrorCode Write(byte[] buffer, int offset, int size)
        {
            LastErrorCode = LisErrorCode.StreamDisposed;
            return LastErrorCode;
        }

        public virtual LisErrorCode WriteByte(byte value)
        {
            LastErrorCode = LisErrorCode.StreamDisposed;
            return LastErrorCode;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Close()
        {
        }

        private void Dispose(bool disposing)
        {
            // Finalizer calls pass false and return here, so Close is reached only through
            // Dispose().
            if (!disposing) return;

            lock (syncobject)
            {
                try
                {
                    if (!isdisposed)
                    {
                        Close();
                    }
                }
                finally
                {
                    // Runs even if Close throws; every state accepts None, so this clears Fault.
                    // Taking the lock again inside the setter works because Monitor locks are
                    // reentrant.
                    State = LisStreamState.None;
                    isdisposed = true;
                }
            }

        }

    }

}
