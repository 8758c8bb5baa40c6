/*
 * Lets one process raise events in another over .NET Remoting on TCP. A server calls SetServiceLab
 * or SetServiceComm to open a port and publish a singleton. A client calls the matching Get method
 * to get a proxy and then calls SetMessage on it. That call runs in the server process and fires
 * that class's static MessageEvent to the handlers subscribed there. EventData is serializable, so
 * the server receives a copy.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;


namespace Quavito.RemoteComm
{
    /// <summary>
    /// Serialized by value when passed through the proxy, so changes made by the server's handlers
    /// are not seen by the sender.
    /// </summary>
    [Serializable]
    public class EventData
    {
        public int ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }
        public DateTime InspectDate
        {
            get { return _inspectDate; }
            set { _inspectDate = value; }
        }
        public DateTime ReceiveTime
        {
            get { return _receiveTime; }
            set { _receiveTime = value; }
        }
        public string SampleId
        {
            get { return _sampleId; }
            set { _sampleId = value; }
        }
        private int _itemType;
        private string _machineName;
        private string _sampleId;
        private DateTime _inspectDate;
        private DateTime _receiveTime;
    }

    public delegate void MessageEventHandlerComm(bool IsLabStart);
    public delegate void MessageEventHandlerLab(EventData evtData);

    public class CommObjectLab : MarshalByRefObject
    {
        public void SetMessage(EventData evtData)
        {
            if (null != MessageEvent)
            {
                MessageEvent(evtData);
            }
        }

        /// <summary>
        /// Because the event is static, server code can subscribe without holding the singleton
        /// instance that remoting creates. With no subscribers, SetMessage does nothing.
        /// </summary>
        public static event MessageEventHandlerLab MessageEvent;
    }

    public class CommObjectComm : MarshalByRefObject
    {
        public void SetMessage(bool IsLabStart)
        {
            if (null != MessageEvent)
            {
                MessageEvent(IsLabStart);
            }
        }

        public static event MessageEventHandlerComm MessageEvent;
    }




    public class RemoteInterface
    {
        #region methods for LabRemoteComm
        /// <summary>
        /// Returns true on every path. Failures, such as the port already being in use or a second
        /// call in the same process, surface as exceptions instead.
        /// </summary>
        public static bool SetServiceLab()
        {
            bool _retStatus = true;
            TcpChannel cha = new
                TcpChannel(3003);
            // Mono: a tcp channel is not securable, so ensureSecurity=true throws; register unsecured.
            ChannelServices.RegisterChannel(cha, false);
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(CommObjectLab), "RemotingCommObjLab", WellKnownObjectMode.Singleton);
            return _retStatus;
        }

        public static CommObjectLab GetCommObjLab(ref string ipAddress)
        {
            // Only builds a proxy and makes no connection, so a wrong address fails at the first
            // SetMessage call. The ref address is only read.
            return (CommObjectLab)Activator.GetObject(
                typeof(CommObjectLab), "tcp://" + ipAddress +
                ":3003/RemotingCommObjLab");
        }
        #endregion

        #region methods for ClinicRemoteComm
        public static bool SetServiceComm()
        {
            bool _retStatus = true;
            TcpChannel cha = new
                TcpChannel(3001);
            // Mono: a tcp channel is not securable, so ensureSecurity=true throws; register unsecured.
            ChannelServices.RegisterChannel(cha, false);
            // This port and URI must match those in GetCommObjComm, 3001 and
            // RemotingCommObjLabComm.
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(CommObjectComm), "RemotingCommObjLabComm", WellKnownObjectMode.Singleton);
            return _retStatus;
        }

        public static CommObjectComm GetCommObjComm(ref string ipAddress)
        {
            return (CommObjectComm)Activator.GetObject(
                typeof(CommObjectComm), "tcp://" + ipAddress +
                ":3001/RemotingCommObjLabComm");
        }
        #endregion

    }
}
