/*
 * Declares two picture kinds, Hist and Scatter, with integer values 0 and 1.
 */
namespace GalviTor.TemplateConverter
{
    public enum PicType
    {
        Hist, Scatter
    }
}
