using System;
using System.Xml.Serialization;

namespace Quavito.DbOperation
{
    /// <summary>
    /// 数据库连接与备份文件
    /// </summary>
    public class DataBaseInfo
    {
        /// <summary>
        /// 连接字符串，取自程序配置文件的 QuavitoLis 连接（不保存到设置文件）
        /// </summary>
        [XmlIgnore]
        public string ConnString;

        /// <summary>
        /// 本次备份或恢复的文件
        /// </summary>
        [XmlIgnore]
        public string BackUpFileName;
    }

    /// <summary>
    /// 备份设置：自动备份目录与时间、自动清理时间、上次手动备份目录
    /// </summary>
    public class BackUpSetting
    {
        public DataBaseInfo BaseInfo = new DataBaseInfo();
        public string LastAutoBackUpFilePath = "";
        public string LastManulBackUpFilePath = "";
        /// <summary>
        /// 自动备份时间（只用时、分）
        /// </summary>
        public DateTime backUpDate = DateTime.Today.AddHours(12);
        /// <summary>
        /// 自动清理时间（只用时、分）
        /// </summary>
        public DateTime cleanUpTime = DateTime.Today.AddHours(12).AddMinutes(30);
    }
}
