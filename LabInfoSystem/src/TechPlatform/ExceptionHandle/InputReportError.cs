/*
 * Names the input report errors: none, or a report that must be checked before printing.
 */
namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    public enum InputReportError { None, ReportMustChekedBeforePrint }
}
