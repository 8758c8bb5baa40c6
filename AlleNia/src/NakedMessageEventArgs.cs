using System;

namespace Quavito.AlleNia
{
    /// <summary>
    /// naked message event arg.
    /// </summary>
    public class NakedMessageEventArgs : EventArgs
    {
        /// <summary>
        /// variables.
        /// </summary>
        private byte[] nakeData;

        /// <summary>
        ///  count.
        /// </summary>
        private int count;

        /// <summary>
        /// to get an set naked data.
        /// </summary>
        public byte[] NakeData
        {
            get
            {
                return nakeData;
            }

            private set
            {
                nakeData = value;
            }
        }

        /// <summary>
        /// to get or set the count of data.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }

            set
            {
                count = value;
            }
        }
        
        /// <summary>
        /// naked event messageargs construct.
        /// </summary>
        /// <param name="data">data.</param>
        /// <param name="dataCount">dataCount</param>
        public NakedMessageEventArgs(byte[] data, int dataCount)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Count must be 1 through data.Length. The array may be longer than the valid data: a
            // 1024-byte buffer with Count 37 means only the first 37 bytes count.
            if (0 >= dataCount || data.Length < dataCount)
            {
                throw new ArgumentOutOfRangeException("dataCount");
            }

            this.Count = dataCount;
            // The array is stored as given, not copied, so later writes to that buffer by the
            // sender show through here.
            this.NakeData = data;
        }
    }
}
