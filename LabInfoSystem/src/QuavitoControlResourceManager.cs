/*
 * Exposes one shared file-based resource manager that reads the QuavitoControls resources from
 * ./Resources.
 */
namespace LabInfoSystem
{
    sealed class QuavitoControlResourceManager
    {
        public static FileBaseResourceManager ResourceManager = 
            new FileBaseResourceManager("QuavitoControls", "./Resources");
    }
}
