/*
 * Drives data collection for every configured instrument through the MidCommLib libraries, keyed
 * by instrument name. AddClient creates a library client for each instrument according to its
 * libType string and stores the returned ushort ID in the static name-to-ID table. StartOne and
 * StopOne later look up that ID to open or close the serial or network connection, and
 * RemoveClient drops it. StartOne also launches a DataParse reader thread per instrument, and its
 * messages are forwarded through the static DataParseNetNakedMessageArrived event. The *All
 * methods run the single-instrument methods over InstrumentManager.instrumentList, so clients must
 * be added before instruments are started or stopped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quavito.MidCommLib;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 数据采集的起始类
    /// </summary>
    public class DataGather
    {
        /// <summary>
        /// Maps each instrument name to the boxed ushort client ID returned by the library. Names
        /// must be unique, because Hashtable.Add throws ArgumentException on a duplicate key.
        /// Reading a missing name yields null, and the (ushort) unbox cast then throws.
        /// </summary>
        public static Hashtable hashStrtoID = new Hashtable();

        /// <summary>
        /// Static, so one set of subscribers receives messages from every instrument's DataParse,
        /// and the sender argument tells them apart.
        /// </summary>
        public static event EventHandler<NakedMessageEventArgs> DataParseNetNakedMessageArrived;

        public static void OnHandleDataParseNetNakedMessageArrived(object sender, NakedMessageEventArgs e)
        {
            // Count must be between 1 and the length of NakeData. For example, Count 10 with a
            // 10-byte array passes, while Count 0 or 11 throws.
            if (0 >= e.Count || e.NakeData.Length < e.Count)
            {
                throw new ArgumentOutOfRangeException("e.Count");
            }

            if (null == e.NakeData)
            {
                throw new ArgumentNullException("e.NakeData");
            }

            // With no subscribers, the message is logged and dropped rather than thrown.
            if (null == DataParseNetNakedMessageArrived)
            {
                CommunicationLog.WriteToCommuFile("LisCommun", "DataGather OnHandleDataParseNetNakedMessageArrived DataParseNetNakedMessageArrived is null");
                return;
            }
            DataParseNetNakedMessageArrived(sender, e);
        }

        /// <summary>
        /// 判断仪器是否是有心跳通讯
        /// </summary>
        /// <param name="stInfo">仪器信息</param>
        /// <returns>是否有心跳通讯</returns>
        private static bool HasHeartBeatComm(InstrumentInfo stInfo)
        {
            // Both conditions must hold. A BC-5500 on port 5500 returns true, while the same model
            // on port 5000, or another model on 5500, returns false.
            if (5500 != stInfo.netInterfacePara.port)
            {
                return false;
            }
            if ("BC-5200" != stInfo.instrumModel
                && "BC-5500" != stInfo.instrumModel
                && "BC-5600" != stInfo.instrumModel
                && "BC-5800" != stInfo.instrumModel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断仪器是否是Server端通信
        /// </summary>
        /// <param name="stInfo">仪器信息</param>
        /// <returns>是否作为Server端通信</returns>
        public static bool IsNetServer(InstrumentInfo stInfo)
        {
            if (null == stInfo)
            {
                throw new ArgumentNullException("stInfo");
            }

            // The list names the models this program connects to as a client. Any model not in it,
            // including an unknown name, makes this method return true, so that instrument gets a
            // listening server instead. Comparisons are exact and case-sensitive, so "bc-5500"
            // counts as unlisted.
            if ("BC-5200" != stInfo.instrumModel
                && "BC-5500" != stInfo.instrumModel
                && "BC-5600" != stInfo.instrumModel
                && "BC-5800" != stInfo.instrumModel
                && "BC-3600" != stInfo.instrumModel
                && "BC-20s" != stInfo.instrumModel
                && "BC-21s" != stInfo.instrumModel
                && "BC-30s" != stInfo.instrumModel
                && "BC-31s" != stInfo.instrumModel
                && "BC-5000" != stInfo.instrumModel
                && "BC-5150" != stInfo.instrumModel
                && "BC-5000Vet" != stInfo.instrumModel
                && "BC-30Vet" != stInfo.instrumModel)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 把所有的仪器放到Client端
        /// </summary>
        public static void AddAllClient()
        {
            // Creates clients in list order. A repeated name makes AddClient throw, which ends the
            // loop and leaves the remaining instruments without clients.
            for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
            {
                InstrumentInfo stInfo = (InstrumentInfo)InstrumentManager.instrumentList[i];
                AddClient(ref stInfo);
            }
        }

        /// <summary>
        /// 给每台仪器创建Client端并
        /// 把Client端的ID保存在哈希表中，方便采取使用
        /// </summary>
        /// <param name="instruInfo">References to the instrument information</param>
        public static void AddClient(ref InstrumentInfo instruInfo)
        {
            // Stays 0 when libType matches no case, and that 0 is still stored for the name below.
            ushort clientID = 0;

            // libType selects the library and its protocol family. The first string passed to each
            // Create call picks the ID format, and the 8ID and 10ID families both go through
            // MidCommLib_XXID.
            switch (instruInfo.libType)
            {
                case "3_15ID+2_Net":
                case "3_15ID_Net":
                case "5_15ID_Net":
                    clientID = MidCommLib_15ID.CreateNetClient("15ID", instruInfo.instrumModel); //联网仪器创建Net的Client端
                    break;
                case "3_15ID_Com":
                case "3_15ID+2_Com":
                    clientID = MidCommLib_15ID.CreateComClient("15ID", instruInfo.instrumModel); //联网仪器创建Com的Client端
                    break;
                case "3_8ID_Com":
                case "3_3001_Com":
                case "3_VetID_Com":
                    clientID = MidCommLib_XXID.CreateComClient("8ID", instruInfo.instrumModel);  //8ID以上的仪器使用Com的Client端
                    break;
                case "3_10ID_Com":
                case "3_3005_Com":
                    clientID = MidCommLib_XXID.CreateComClient("10ID", instruInfo.instrumModel);  //10ID以上的仪器使用Com的Client端
                    break;
                case "3_HL7_Net":
                case "5_HL7_Net":
                    // Only the HL7 clients receive the instrument's encodeMode.
                    clientID = MidCommLib_Common.CreateNetClient("HL7", instruInfo.instrumModel, instruInfo.encodeMode);  //HL7协议的Net的Client端
                    // The heartbeat can only be enabled after the client exists, because it is set
                    // by the new clientID.
                    if (HasHeartBeatComm(instruInfo))  //针对有心跳的仪器
                    {
                        MidCommLib_Common.SetHeartBeat(clientID);
                    }
                    break;
                case "3_HL7_Com":
                    clientID = MidCommLib_Common.CreateComClient("HL7", instruInfo.instrumModel, instruInfo.encodeMode);  //HL7协议的Client端
                    break;
            }

            // Throws for a name already in the table, so calling AddClient twice for one
            // instrument without RemoveClient in between fails.
            hashStrtoID.Add(instruInfo.name, clientID);
            //MidComLib_API(15(8)ID)_CreateNetClient/MidComLib_API(15(8)ID)_CreateComClient创建成功后返回相应的ClientID 
            //保存到Hashtable中 以后就用此ClientID来代表相应的仪器的Client端 
            //用到此clientID的函数如下：
            //     MidCommLib_15ID.BeginNetComm 
            //     MidCommLib_15ID.BeginComComm
            //     MidCommLib_XXID.BeginComComm
            //     MidCommLib_15ID.EndNetComm 
            //     MidCommLib_15ID.EndComComm  
            //     MidCommLib_XXID.EndComComm    
        }

       
        /// <summary>
        /// 开始所有客户端的通讯
        /// </summary>
        public static void StartAll()
        {
            // Each instrument needs an entry from AddClient first, and StartOne logs and skips any
            // instrument that lacks one.
            for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
            {
                InstrumentInfo stInfo = (InstrumentInfo)InstrumentManager.instrumentList[i];
                StartOne(ref stInfo);
            }
        }

        /// <summary>
        /// 启动单台仪器的通讯
        /// </summary>
        /// <param name="instruInfo">仪器信息</param>
        public static void StartOne(ref InstrumentInfo instruInfo)
        {
            // Disabled instruments get neither a connection nor a reader thread.
            if (!instruInfo.disabled)
            {
                //-----Open connection---start-----------

                ushort clientID = 0;
                try
                {
                    // A missing name gives null, and unboxing null throws. The catch logs this and
                    // returns before any connection or thread is started.
                    clientID = (ushort)hashStrtoID[instruInfo.name];
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    return;
                }
                CommunicationLog.WriteToCommuFile(instruInfo.name, "Start Connecting...");
                switch (instruInfo.libType)
                {
                    case "3_15ID+2_Net":
                    case "3_15ID_Net":
                    case "5_15ID_Net":
                        MidCommLib_15ID.BeginNetComm(clientID, instruInfo.netInterfacePara.ipAddress, instruInfo.netInterfacePara.port);
                        break;
                    case "3_15ID_Com":
                    case "3_15ID+2_Com":
                        MidCommLib_15ID.BeginComComm(clientID, instruInfo.comInterfacePara.comNum, instruInfo.comInterfacePara.bps, instruInfo.comInterfacePara.parity, instruInfo.comInterfacePara.hand);
                        break;
                    case "3_8ID_Com":
                    case "3_3001_Com":
                    case "3_VetID_Com":
                        MidCommLib_XXID.BeginComComm(clientID, instruInfo.comInterfacePara.comNum, instruInfo.comInterfacePara.bps, instruInfo.comInterfacePara.parity, instruInfo.comInterfacePara.hand);
                        break;
                    case "3_10ID_Com":
                    case "3_3005_Com":
                        MidCommLib_XXID.BeginComComm(clientID, instruInfo.comInterfacePara.comNum, instruInfo.comInterfacePara.bps, instruInfo.comInterfacePara.parity, instruInfo.comInterfacePara.hand);
                        break;
                    case "3_HL7_Net":
                    case "5_HL7_Net":
                        //服务端类型开启服务端监听，其他类型开启客户端连接.
                        if (IsNetServer(instruInfo))
                        {
                            MidCommLib_Common.BeginNetServerComm(clientID, instruInfo.netInterfacePara.ipAddress, instruInfo.netInterfacePara.port);
                        }
                        else
                        {
                            MidCommLib_Common.BeginNetClientComm(clientID, instruInfo.netInterfacePara.ipAddress, instruInfo.netInterfacePara.port);
                        }
                        break;
                    case "3_HL7_Com":
                        MidCommLib_Common.BeginComComm(clientID, instruInfo.comInterfacePara.comNum, instruInfo.comInterfacePara.bps, instruInfo.comInterfacePara.parity, instruInfo.comInterfacePara.hand);
                        break;
                }
                //-----Open connection---end-----------


                DataParse dataParse = new DataParse();
                dataParse.clientID = clientID;
                dataParse.Instrument = instruInfo;
                // Routes this instrument's messages into the static forwarder, which checks them
                // and raises DataParseNetNakedMessageArrived.
                dataParse.NakedMessageArrived += new EventHandler<NakedMessageEventArgs>(OnHandleDataParseNetNakedMessageArrived);

                try
                {
                    System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(dataParse.ReadDataThread);
                    // Every successful StartOne call starts one more thread for that instrument,
                    // and IsBackground keeps its default value of false.
                    System.Threading.Thread dataParseThread = new System.Threading.Thread(threadStart);
                    dataParseThread.Start();
                }
                catch (Exception e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    return;
                }
            }
        }



        /// <summary>
        /// 停止所有客户端的通讯
        /// </summary>
        public static void StopAll()
        {
            // Covers every listed instrument, including disabled ones that StartOne skipped.
            for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
            {
                InstrumentInfo stInfo = (InstrumentInfo)InstrumentManager.instrumentList[i];
                StopOne(ref stInfo);
            }
        }


        /// <summary>
        /// 停止单台仪器的通讯
        /// </summary>
        /// <param name="instruInfo">仪器信息</param>
        public static void StopOne(ref InstrumentInfo instruInfo)
        {
            // The flag is set before the lookup, so it stays set even when a missing name makes
            // the unbox below throw. That exception is not caught here, so it also ends StopAll's
            // loop.
            instruInfo.isStop = true;

            ushort clientID = (ushort)hashStrtoID[instruInfo.name];

            CommunicationLog.WriteToCommuFile(instruInfo.name, "Stop!");
            switch (instruInfo.libType)
            {
                case "3_15ID+2_Net":
                case "3_15ID_Net":
                case "5_15ID_Net":
                    MidCommLib_15ID.EndNetComm(clientID);
                    break;
                case "3_15ID_Com":
                case "3_15ID+2_Com":
                    MidCommLib_15ID.EndComComm(clientID);
                    break;
                case "3_8ID_Com":
                case "3_3001_Com":
                case "3_VetID_Com":
                    MidCommLib_XXID.EndComComm(clientID);
                    break;
                case "3_10ID_Com":
                case "3_3005_Com":
                    MidCommLib_XXID.EndComComm(clientID);
                    break;
                case "3_HL7_Net":
                case "5_HL7_Net":
                    //HL7服务端，停止服务端监听;HL7客户端，停止客户端连接.
                    if (IsNetServer(instruInfo))
                    {
                        MidCommLib_Common.EndNetServerComm(clientID);
                    }
                    else
                    {
                        MidCommLib_Common.EndNetClientComm(clientID);
                    }
                    break;
                case "3_HL7_Com":
                    MidCommLib_Common.EndComComm(clientID);
                    break;
            }
        }

        /// <summary>
        /// 从开启的客户端ID列表中删去对应仪器ClientID
        /// </summary>
        /// <param name="instruInfo">要删去的仪器</param>
        public static void RemoveClient(ref InstrumentInfo instruInfo)
        {
            try
            {
                // Hashtable.Remove does nothing for a name that is absent, while a null name
                // throws ArgumentNullException, which is logged. Removing the entry lets AddClient
                // register the same name again.
                hashStrtoID.Remove(instruInfo.name);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }
    }
}
