/*
 * Wraps a file-based ResourceManager, built from a base name and a directory, so that string
 * lookups never throw to the caller: a failed lookup is logged and shown in a message box, and a
 * missing or empty string is returned as an empty string.
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
namespace Quavito.AlleNia
{
    public class FileBaseResourceManager
    {
        private System.Resources.ResourceManager rm;
        private StringResourceNotFoundException exception;

        public FileBaseResourceManager(string baseName, string strResourcesDir)
        {
            this.exception = new StringResourceNotFoundException();
            // The null third argument makes the manager use the default ResourceSet type to read
            // the resource files.
            rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(baseName, strResourcesDir, null);
        }

        /// <summary>
        /// 从资源文件中获取资源
        /// </summary>
        /// <param name="name">资源名称</param>
        /// <returns>资源对应的语言文字</returns>
        public string GetString(string name)
        {
            string resourceString = null;
            try
            {
                resourceString = rm.GetString(name);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message);
            }
            if (string.IsNullOrEmpty(resourceString))
            {
                return "";
            }
            return resourceString;
        }

    }
}
