/*
 * Each converter hands ValueConverter its enum values, the static Names array and Chinese display
 * texts in matching order, so entries pair up by index. Names is static and is not assigned here,
 * so the constructor passes whatever it holds at that moment.
 */
using GalviTor.DrawObjs;

namespace GalviTor.TemplateManager
{
    public class DirectionConverter : ValueConverter
    {
        /// <summary>
        /// 顺序：Horizontal, Vertical
        /// </summary>
        public static string[] Names;

        public DirectionConverter()
            : base(new Direction[] { Direction.Horizontal, Direction.Vertical }, Names, new string[] { "横向", "纵向" })
        {
        }
    }

    public class PrintTypeConverter : ValueConverter
    {
        /// <summary>
        /// 顺序：Paginal, Serial
        /// </summary>
        public static string[] Names;

        public PrintTypeConverter()
            : base(new PrintType[] { PrintType.Paginal, PrintType.Serial }, Names, new string[] { "分页", "连续" })
        {
        }
    }
}
