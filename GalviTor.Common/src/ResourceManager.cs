/*
 * Looks up localized strings from file-based GalviTor resources in a MultiLanguage folder relative
 * to the current working directory. A failing lookup shows its message in a message box. A missing
 * or empty string comes back as an empty string, never null.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace GalviTor.Common
{
    /// <summary>
    /// 多语言字符串：读取当前目录 MultiLanguage 文件夹下的 GalviTor.resources
    /// </summary>
    public static class ResourceManager
    {
        private static System.Resources.ResourceManager rm =
            System.Resources.ResourceManager.CreateFileBasedResourceManager("GalviTor", "./MultiLanguage", null);

        public static string GetString(string name)
        {
            string str = null;
            try
            {
                str = rm.GetString(name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str;
        }
    }
}
