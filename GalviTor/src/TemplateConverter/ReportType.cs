/*
 * Declares two report kinds, Count and Review, with integer values 0 and 1.
 */
namespace GalviTor.TemplateConverter
{
    public enum ReportType
    {
        Count,
        Review
    }
}
