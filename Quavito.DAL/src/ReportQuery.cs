using System.Data;
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// 检验报告查询列表：tblReport关联标本信息和所选结果，只读
    /// </summary>
    class ReportQuery : DataManagerHelpler
    {
        protected override void DoQuery(string where, params DbParameter[] param)
        {
            StringBuilder query = new StringBuilder("select r.ID,r.SpecimenID,r.InspectTime,s.PatientID,s.PatientName,s.OwnerName,");
            query.Append("s.PatientGender,s.PatientAge,s.AgeUnit,s.Species,s.DeliverOffice,s.SpecimenDeliverer,s.Inspector,");
            query.Append("r.Auditor,r.IsAudited,r.IsPrinted,r.IsSended,r.IsCharged,s.BedNo,s.PatientType,s.RefGroupID,");
            query.Append("p.Instrument,p.InstrumentModel,p.ClassCode,r.ReceiveTime,r.DisplayTemplate");
            // The LEFT JOINs keep reports that have no specimen info or result; their s. and p.
            // columns come back as DBNull.
            query.Append(" from tblReport as r LEFT JOIN tblSpecimenInfo as s on r.SpecimenInfoID = s.ID ");
            query.Append(" LEFT JOIN tblPicResult as p on r.ResultID = p.ID ");
            if (!string.IsNullOrEmpty(where))
            {
                query.Append(" where (").Append(where).Append(')');
            }
            // Specimen ID orders reports that share the same inspection time.
            query.Append(" order by r.InspectTime,r.SpecimenID");
            FillData(query.ToString(), param);
        }
    }
}
