namespace Quavito.AlleNia
{
    /// <summary>
    /// provide resource.
    /// </summary>
    internal sealed class ResourceManager
    {
        /// <summary>
        /// class variables.
        /// </summary>
        private static FileBaseResourceManager _ResourceManager
            = new FileBaseResourceManager("AlleNia", "./MultiLanguage");
        
        /// <summary>
        /// provide string resource.
        /// </summary>
        /// <param name="name">tag.</param>
        /// <returns>data.</returns>
        public static string GetString(string name)
        {
            // Every lookup shares one static manager, created on the class's first use, for the
            // AlleNia resource set.
            return _ResourceManager.GetString(name);
        }
    }
}
