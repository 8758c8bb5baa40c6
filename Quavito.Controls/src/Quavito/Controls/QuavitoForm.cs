/*
 * Gives each derived form a lazily built lookup over resource files in the MultiLanguage folder,
 * named after the assembly that defines the form's runtime type, and returns an empty string for
 * any missing entry.
 */
using System;
using System.Windows.Forms;

namespace Quavito.Controls
{
    /// <summary>
    /// 窗体基类：ResourceManager读取派生窗体所在程序的多语言字符串（./MultiLanguage/程序集名.resources）
    /// </summary>
    public class QuavitoForm : Form
    {
        private FormResourceManager resourceManager;

        protected FormResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    // GetType() is the derived form's type, so a form in another assembly reads
                    // that assembly's resources; the manager is built on first use and reused
                    // afterwards.
                    resourceManager = new FormResourceManager(GetType().Assembly.GetName().Name);
                }
                return resourceManager;
            }
        }
    }

    /// <summary>
    /// 多语言字符串：找不到的资源返回空串
    /// </summary>
    public class FormResourceManager
    {
        private System.Resources.ResourceManager rm;

        public FormResourceManager(string baseName)
        {
            // The folder is a relative path, so it resolves against the process's current working
            // directory rather than the program folder.
            rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(baseName, "./MultiLanguage", null);
        }

        public string GetString(string name)
        {
            string str = rm.GetString(name);
            // Missing names come back as an empty string, so the result can go straight into a
            // Text property.
            return str == null ? "" : str;
        }
    }
}
