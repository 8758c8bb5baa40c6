/*
 * Wraps a file-based ResourceManager that reads .resources files from a directory, and returns
 * string lookups that never come back as null.
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;


namespace PeldeRia
{
    public class FileBaseResourceManager
    {
        private System.Resources.ResourceManager rm;
        private StringResourceNotFoundException exception;
        /// <summary>
        /// Initialize Object
        /// </summary>
        public FileBaseResourceManager(String baseName, String strResourcesDir)
        {
            exception = new StringResourceNotFoundException();

            // Files are looked up as baseName plus any culture suffix inside strResourcesDir; null
            // selects the default resource set type.
            rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(baseName, strResourcesDir, null);
        }
        /// <summary>
        /// Return a string according to its key
        /// </summary>
        /// <param name="name">String Key</param>
        /// <returns>Matched String</returns>
        public string GetString(String name)
        {
            // A lookup error is shown in a message box and treated like a missing key; missing and
            // empty values both return an empty string.
            string text=null;
            try
            {
                text = rm.GetString(name);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            if (String.IsNullOrEmpty(text))
            {
                return "";
            }
            return text;
        }
    }

    public class StringResourceNotFoundException:Exception
    {
        public StringResourceNotFoundException()
            :base("String Resource Not Found Exception Happend.")
        {
        }

    }
}
