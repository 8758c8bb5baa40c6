/*
 * Holds the shared array of print IDs used by `PrintIDConverter`. Entries are blanked to ""
 * instead of removed, so the array's length and indexes stay the same.
 */
namespace GalviTor.DrawObjs
{
    public class PrintID_GlobalVars
    {
        /// <summary>
        /// 列表数据源
        /// </summary>
        public static string[] listOfPrintID;

        /// <summary>
        /// 重置其中某个元素，改为"",相当于 从数据源删去
        /// </summary>
        public static void SetItemValue(int index,string value)
        {
            // The array must be assigned, and `index` must lie within its bounds.
            listOfPrintID[index] = value;
        }
        /// <summary>
        /// 重置所有PrintID，相当于清空。
        /// </summary>
        public static void Clear()
        {
            // Blanks every entry but keeps the array, so it still has the same length.
            for (int i = 0, j = listOfPrintID.Length; i < j; i++)
            {
                listOfPrintID[i] = "";
            }
        }
    }
}
