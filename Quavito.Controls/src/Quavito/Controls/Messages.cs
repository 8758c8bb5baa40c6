/*
 * Win32 message numbers under readable names: paste, copy, character input, and left and right
 * mouse button presses and releases.
 */
namespace Quavito.Controls
{
    public class Messages
    {
        public const int Wmpaste = 0x302;
        public const int Wmchar = 0x102;
        public const int Wmcopy = 0x301;
        public const int Wmlbuttondown = 0x201;
        public const int Wmlbuttonup = 0x202;
        public const int Wmrbuttondown = 0x204;
        public const int Wmrbuttonup = 0x205;
    }
}
