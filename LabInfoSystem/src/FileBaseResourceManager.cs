/*
 * Wraps a file-based System.Resources.ResourceManager that reads compiled .resources files for one
 * base name from a given directory, and offers a string lookup that never returns null. Lookup
 * errors are shown to the user in a message box and turned into an empty string, so callers can
 * display or split the result without checking it first.
 */
using System;
using System.Runtime.CompilerServices; 
using System.Text;
using System.Resources;
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 类名：FileBaseResourceManager
    /// 功能：根据资源名获取资源文件中对应的资源字符串
    /// 修改：在构造函数中使用CreateFileBasedResourceManager构造多语言文件
    /// </summary>
    public class FileBaseResourceManager
    {
        private System.Resources.ResourceManager rm = null;
        private StringResourceNotFoundException exception = null;

        /// <summary>
        /// 构造函数（已得到相应的多语言文件夹下的资源文件）
        /// </summary>
        /// <param name="baseName"></param>
        /// <param name="strResourcesDir"></param>
        public FileBaseResourceManager(string baseName, string strResourcesDir)
        {
            exception = new StringResourceNotFoundException();
            // Passing null as the resource set type makes the manager use the default ResourceSet,
            // and the files are looked up in strResourcesDir rather than in assembly manifests.
            rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(baseName, strResourcesDir, null);
        }

        /// <summary>
        /// 功能：根据资源名获取资源文件中对应的资源字符串
        /// </summary>
        /// <param name="name"> 资源名</param>
        /// <returns>资源字符串</returns>
        public string GetString(string name)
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
            // A missing key makes ResourceManager.GetString return null, and a failed lookup
            // leaves str null, so both cases end up as an empty string here.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str;
        }
    }

    /// <summary>
    /// 资源名未找到异常
    /// </summary>
    public class StringResourceNotFoundException : System.Exception
    {
        public StringResourceNotFoundException()
            : base("String Resource Not Found Exception Happend.")
        {

        }
    }
}
