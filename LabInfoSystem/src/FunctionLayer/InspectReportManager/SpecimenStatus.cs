/*
 * Lists the filter states for the specimen list: match, audit and print status, patient type, or
 * all.
 */
using System.Windows.Forms;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public enum SpecimenStatus
    {
        All,
        Matched,
        NotMatched,
        IsAudited,
        NotAudited,
        IsPrinted,
        NotPrinted,
        PatientType
    }
}
