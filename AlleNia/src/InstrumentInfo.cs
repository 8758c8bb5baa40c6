using System.Xml.Serialization;

namespace Quavito.AlleNia
{
    public class InstrumentInfo
    {
        public string name;        
        public string itemType;
        public string instrumModel;
        public string instrumRemarks;
        public bool disabled;
        public NetPara netInterfacePara;
        public ComPara comInterfacePara;
        public CommuMode commuMode;
        public string libType;
        public int retryTimes; //标记仪器retry的次数, 不需要保存
        public bool isStop; //标记仪器是否停止, 不需要保存
        /// <summary>
        /// If the encodeMode element is missing from the XML, the value stays 0.
        /// </summary>
        public int encodeMode = 0;

        /// <summary>
        /// Only ComMode reads comInterfacePara; every other mode reads netInterfacePara. The selected
        /// set must be non-null or this throws.
        /// </summary>
        public string Protocol
        {
            get 
            {
                if(CommuMode.ComMode == commuMode)
                {
                    return this.comInterfacePara.protocol;
                }
                else
                {
                    return this.netInterfacePara.protocol;
                }
            }
        }
    }
}
