/*
 * Exposes one letter in upper and lower case as shared static strings.
 */
using System.Windows.Forms;


namespace LabInfoSystem
{
    public class EditFlage
    {
        public EditFlage() { }
        public static string UpperCase="E";
        public static string LowerCase = "e";
    }
}
