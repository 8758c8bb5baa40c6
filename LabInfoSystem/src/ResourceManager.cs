/*
 * Wraps one static file-based resource manager over ./MultiLanguage, so callers fetch
 * LabInfoSystem strings by name through GetString.
 */
using System.Text;

namespace LabInfoSystem
{
    sealed class ResourceManager
    {
        private static FileBaseResourceManager _ResourceManager =
            new FileBaseResourceManager("LabInfoSystem", "./MultiLanguage");

        public static string GetString(string name)
        {
            return _ResourceManager.GetString(name);
        }
    }
}
