/*
 * Lazily loads the alarm flag texts of one specimen, identified by specimen ID, inspection date
 * and receive time. The first read of any of the three flag properties finds its backing field
 * null and calls GetFlagData, which fills all three fields from a single query, so later reads of
 * any property return the stored strings. Result rows are sorted by their AbnormalKind into WBC,
 * RBC and PLT texts.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Quavito.DAL;

namespace LabInfoSystem
{
    /// <summary>
    /// 报警信息
    /// </summary>
    public class FlagData
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="specimenID">标本号</param>
        /// <param name="date">检验日期</param>
        /// <param name="receiveTime">接收时间</param>
        public FlagData(string specimenID, DateTime date, DateTime receiveTime)
        {
            _specimenID = specimenID;
            _date = date;
            _receiveTime = receiveTime;
        }

        /// <summary>
        /// Key fields, set only in the constructor and used as the query parameters.
        /// </summary>
        string _specimenID;
        DateTime _date;                                     
        DateTime _receiveTime;
        /// <summary>
        /// Null means the flags have not been loaded yet; after GetFlagData runs, each field is a
        /// string, possibly empty.
        /// </summary>
        string _WbcFlag;
        string _RbcFlag;
        string _PltFlag;
       
        /// <summary>
        /// WBC报警信息
        /// </summary>
        public string WbcFlag
        {
            get
            {
                if (_WbcFlag == null)
                {
                    GetFlagData();
                }

                return _WbcFlag;
            }
        }

        /// <summary>
        /// RBC报警信息
        /// </summary>
        public string RbcFlag
        {
            get
            {
                if (_RbcFlag == null)
                {
                    GetFlagData();
                }

                return _RbcFlag;
            }
        }

        /// <summary>
        /// Plt报警信息
        /// </summary>
        public string PltFlag
        {
            get
            {
                if (_PltFlag == null)
                {
                    GetFlagData();
                }

                return _PltFlag;
            }
        }

        //获得指定标本的报警信息,并为内部变量赋值
        private void GetFlagData()
        {
            // Setting all three fields to empty first means that even a failed query leaves none
            // of them null, so the properties do not query again.
            _WbcFlag = string.Empty;
            _RbcFlag = string.Empty;
            _PltFlag = string.Empty;

            IDataManager mgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.CDS_FLAG);
            DataTable dt = null;
            try
            {
                //生成查询参数
                DbParameter specimenID = DataAccess.CreateParameter();
                specimenID.DbType = DbType.String;
                specimenID.ParameterName = "@SpecimenID";
                specimenID.Value = _specimenID;

                DbParameter insDate = DataAccess.CreateParameter();
                insDate.ParameterName = "@InspectTime";
                insDate.DbType = DbType.DateTime;
                insDate.Value = _date;

                DbParameter recTime = DataAccess.CreateParameter();
                recTime.ParameterName = "@ReceiveTime";
                recTime.DbType = DbType.DateTime;
                recTime.Value = _receiveTime;

                //获得检验数据
                dt = mgr.SynQuery("SpecimenID=@SpecimenID and "
                    + "DAY(InspectTime)=DAY(@InspectTime) and "
                    + "MONTH(InspectTime)=MONTH(@InspectTime) and "
                    + "YEAR(InspectTime)=YEAR(@InspectTime) and "
                    + "ReceiveTime=@ReceiveTime",
                    specimenID, insDate, recTime);
            }
            catch (DbException ex)
            {
                // On a database error, the message is shown and the method returns, leaving all
                // three flags empty.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            StringBuilder wbcFlags = new StringBuilder();
            StringBuilder rbcFlags = new StringBuilder();
            StringBuilder pltFlags = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                // The comparison is case-sensitive, and rows of any other kind are skipped. Each
                // text is followed by a newline, so two WBC rows "A" and "B" give "A\nB\n".
                if (((string)dr["AbnormalKind"]).Equals("WBC"))
                {
                    wbcFlags.Append(dr["AbnormalText"]).Append('\n');
                }
                else if (((string)dr["AbnormalKind"]).Equals("RBC"))
                {
                    rbcFlags.Append(dr["AbnormalText"]).Append('\n');
                }
                else if (((string)dr["AbnormalKind"]).Equals("PLT"))
                {
                    pltFlags.Append(dr["AbnormalText"]).Append('\n');
                }
            }
            _WbcFlag = wbcFlags.ToString();
            _RbcFlag = rbcFlags.ToString();
            _PltFlag = pltFlags.ToString();
        }
    }                                        
}
