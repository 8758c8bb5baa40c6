/*
 * Reads, without writing, the history results of the items flagged as selected for comparison. It
 * builds one SQL join from reports through specimen info, picture results and test results to item
 * definitions. It then hands that SQL and the caller's parameters to the inherited FillData.
 */
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// 病人历史结果：病人各次检验中选为对比项目的结果，只读
    /// </summary>
    class PatientHistory : DataManagerHelpler
    {
        protected override void DoQuery(string where, params DbParameter[] param)
        {
            StringBuilder query = new StringBuilder("select t.strValue,t.ReceiveTime,r.SpecimenID,r.InspectTime,t.Value,i.IsSystem,");
            query.Append("i.QualitativeRefValue,t.ClassCode,t.Unit as tUnit,i.Unit,t.ItemCode,i.ID,i.ItemName,i.ItemShortName");
            query.Append(" from tblReport as r inner join tblSpecimenInfo as s on r.SpecimenInfoID = s.ID");
            // Picture results match a report by specimen and by calendar day only. DATEDIFF(day) =
            // 0 ignores the time of day.
            query.Append(" inner join tblPicResult as p on p.SpecimenID = r.SpecimenID and DATEDIFF(day, p.InspectTime, r.InspectTime) = 0");
            // Test rows must carry the exact ReceiveTime of the picture result, which keeps one
            // run's values apart from another's.
            query.Append(" inner join tblTestResult as t on t.SpecimenID = p.SpecimenID and t.ReceiveTime = p.ReceiveTime");
            // Item definitions are chosen per instrument model, so the same ItemCode can resolve
            // to different rows for different models.
            query.Append(" inner join tblInspectItems as i on i.ItemCode = t.ItemCode and i.ClassName = p.InstrumentModel");
            // Only items marked IsSelected = 1 in the view appear in the result.
            query.Append(" inner join dbo.PatientHistoryItemsView as h on h.ItemCode = i.ItemCode and h.ClassCode = i.ClassCode and h.IsSelected = 1");
            if (!string.IsNullOrEmpty(where))
            {
                query.Append(" where (").Append(where).Append(')');
            }
            // Sorted so each inspection's results appear in time order and by item ID within a
            // run.
            query.Append(" order by r.InspectTime,t.ReceiveTime,i.ID");
            FillData(query.ToString(), param);
        }
    }
}
