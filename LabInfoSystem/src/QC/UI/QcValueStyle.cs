/*
 * Names how a QC value is shown: normal, high, low, error or not displayed.
 */
namespace LabInfoSystem.QC.UI
{
    public enum QcValueStyle { Normal, High, Low, Error,NotDisplay}
}
