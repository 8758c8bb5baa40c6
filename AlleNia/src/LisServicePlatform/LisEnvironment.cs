/*
 * Holds the settings for one LIS connection: protocol, channel type, auto-acknowledge flag,
 * receive timeout, network address and port, and the text encoding. Instances are mutable and
 * compared by value. The copy constructor, Clone, Equals, GetHashCode and the ==/!= operators all
 * work from the same seven values. The encoding is compared by its EncodingName rather than by
 * instance.
 */
namespace Quavito.AlleNia.LisServicePlatform
{
    using System;
    using System.Text;
    /// <summary>
    /// 传输LIS连接参数类。
    /// </summary>
    public class LisEnvironment : ICloneable, IEquatable<LisEnvironment>
    {
        /// <summary>
        /// Starts as UTF-8 and can only be replaced through the Encoder setter, which rejects null,
        /// so Equals and GetHashCode can read EncodingName without a null check.
        /// </summary>
        private Encoding coder;
        private LisProtocol protocol;
        private LisChannel channelType;
        private bool canAck;
        /// <summary>
        /// Stored exactly as given; zero or negative values are not rejected here.
        /// </summary>
        private int timeout;
        private string netIP;
        private int netPort;

        /// <summary>
        /// 传输环境类构造。
        /// </summary>
        public LisEnvironment()
        {
            // Only the encoding gets a default; the other fields keep their type defaults (enum
            // zero, false, 0, null).
            coder = Encoding.UTF8;
        }

        /// <summary>
        /// 根据提供的传输环境值，构造传输环境对象。
        /// </summary>
        public LisEnvironment(LisEnvironment src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // Values are copied through the property setters, so the Encoder setter's null check
            // also applies to copies. The Encoding itself is assigned by reference, so the copy
            // shares the same Encoding instance as src.
            this.Protocol = src.Protocol;
            this.ChannelType = src.ChannelType;
            this.CanAck = src.CanAck;
            this.Timeout = src.Timeout;
            this.NetIP = src.NetIP;
            this.NetPort = src.NetPort;
            this.Encoder = src.Encoder;
        }

        /// <summary>
        /// 协议类型。
        /// </summary>
        public LisProtocol Protocol
        {
            get
            {
                return this.protocol;
            }
            set
            {
                this.protocol = value;
            }
        }

        /// <summary>
        /// 通道类型。
        /// </summary>
        public LisChannel ChannelType
        {
            get
            {
                return this.channelType;
            }
            set
            {
                this.channelType = value;
            }
        }

        /// <summary>
        /// 编码器（默认 UTF-8）。
        /// </summary>
        public Encoding Encoder
        {
            get
            {
                return this.coder;   
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.coder = value;
            }
        }

        /// <summary>
        /// 是否支持自动应答。
        /// </summary>
        public bool CanAck
        {
            get
            {
                return this.canAck;
            }
            set
            {
                this.canAck = value;
            }
        }

        /// <summary>
        /// 接收超时时间( 以秒为单位 )。
        /// </summary>
        public int Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        /// 网络IP。
        /// </summary>
        public string NetIP
        {
            get
            {
                return this.netIP;
            }
            set
            {
                this.netIP = value;
            }
        }

        /// <summary>
        /// 网络端口。
        /// </summary>
        public int NetPort
        {
            get
            {
                return this.netPort;
            }
            set
            {
                this.netPort = value;
            }
        }

        /// <summary>
        /// 判等操作符重载。
        /// </summary>
        public static bool operator ==(LisEnvironment obj1, LisEnvironment obj2)
        {
            // This also covers both arguments being null, which therefore compare equal.
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // Exactly one side is null at this point. Returning early avoids calling Equals on a
            // null reference.
            if (object.ReferenceEquals(obj1, null) ||
                object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        /// <summary>
        /// 判不等操作符重载。
        /// </summary>
        public static bool operator !=(LisEnvironment obj1, LisEnvironment obj2)
        {
            return !(obj1 == obj2);
        }

        #region ICloneable 成员

        /// <summary>
        /// 克隆传输环境对象实例。
        /// </summary>
        public object Clone()
        {
            // Produces an independent object with equal settings, so original == clone is true
            // until either one is changed.
            return new LisEnvironment(this);
        }

        #endregion

        #region Object 成员

        /// <summary>
        /// 获取哈希值。
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                // Each field is folded in as hash*31 + fieldHash, starting from 17. For example,
                // after the first step the hash is 17*31 + protocolHash = 527 + protocolHash. The
                // unchecked block lets the value wrap on overflow instead of throwing.
                hash = hash * 31 + this.protocol.GetHashCode();
                hash = hash * 31 + this.channelType.GetHashCode();
                hash = hash * 31 + this.canAck.GetHashCode();
                hash = hash * 31 + this.timeout;
                hash = hash * 31 + (this.netIP == null ? 0 : this.netIP.GetHashCode());
                hash = hash * 31 + this.netPort;
                // The name is hashed instead of the instance, to stay consistent with Equals: two
                // distinct Encoding objects with the same EncodingName give the same hash.
                hash = hash * 31 + this.coder.EncodingName.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// 判等操作符重载。
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any object that is not a LisEnvironment becomes null through the "as" cast and so
            // compares unequal.
            return this.Equals(obj as LisEnvironment);
        }

        #endregion

        #region IEquatable<LisEnvironment> 成员
        /// <summary>
        /// 判等操作符重载。
        /// </summary>
        public bool Equals(LisEnvironment other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // NetIP uses string value equality, so two null addresses match. Encodings match
            // whenever their EncodingName strings are equal, even if they are different instances.
            return this.Protocol == other.Protocol &&
                   this.ChannelType == other.ChannelType &&
                   this.CanAck == other.CanAck &&
                   this.Timeout == other.Timeout &&
                   this.NetIP == other.NetIP &&
                   this.NetPort == other.NetPort &&
                   this.coder.EncodingName == other.coder.EncodingName;
        }

        #endregion
    }
}
