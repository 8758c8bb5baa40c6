/*
 * Fetches picture records for one specimen through a FastPrint data manager, filtering on specimen
 * ID, the calendar day of the inspect time and the exact receive time. On a database error it
 * shows the message and returns null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;

using Quavito.DAL;

namespace LabInfoSystem
{
    /// <summary>
    /// 图片管理操作辅助类
    /// </summary>
    public class PicManagerHelper
    {
        /// <summary>
        /// 获取图片信息
        /// </summary>
        /// <param name="specimenID">样本信息ID</param>
        /// <param name="date">添加图片日期</param>
        /// <param name="receiveTime">申请单接收时间</param>
        /// <returns></returns>
        public static DataTable GetPicData(string specimenID,DateTime date,DateTime receiveTime)
        {
            IDataManager dataConn = DataManagerFactroy.CreateDataManager(ComplexDataEnum.FastPrint);
            // Stays null if the query fails, so callers must check for null.
            DataTable dtResult = null;

            DbParameter pSampleID = DataAccess.CreateParameter();
            pSampleID.DbType = DbType.String;
            pSampleID.ParameterName = "@SpecimenID";
            pSampleID.Value = specimenID;

            DbParameter pTime = DataAccess.CreateParameter();
            pTime.ParameterName = "@InspectTime";
            pTime.DbType = DbType.DateTime;
            // Only the date part counts, because the filter compares day, month and year
            // separately; 10:30 on a date matches any time that day.
            pTime.Value = date;

            DbParameter pTestTicket = DataAccess.CreateParameter();
            pTestTicket.ParameterName = "@ReceiveTime";
            pTestTicket.DbType = DbType.DateTime;
            // Receive time is matched exactly, with no rounding to the day.
            pTestTicket.Value = receiveTime;


            try
            {
                dtResult = dataConn.SynQuery("SpecimenID=@SpecimenID and DAY(InspectTime)=DAY(@InspectTime) and MONTH(InspectTime)=MONTH(@InspectTime) and YEAR(InspectTime)=YEAR(@InspectTime) and ReceiveTime=@ReceiveTime", pSampleID, pTime, pTestTicket);
            }
            catch (DbException db)
            {
                // Only DbException is caught here; other exceptions reach the caller.
                MessageBox.Show(db.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            return dtResult;
        }
    }
}
