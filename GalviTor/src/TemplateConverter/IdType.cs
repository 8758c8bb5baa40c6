/*
 * Declares four printable-content options, whose integer values run 0 to 3 in declaration order.
 */
namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// 打印的内容：1静态图;2静态+管数；3静态图+点阵图；4静态图+管数+点阵图
    /// </summary>
    public enum IDType
    {
        IDS,
        IDVSM,
        IDVM,
        IDVS,
    }
}
