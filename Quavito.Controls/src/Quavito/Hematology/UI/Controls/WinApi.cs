/*
 * Imports user32's BringWindowToTop and ShowWindow, with 1 as the normal show command for
 * ShowWindow.
 */
namespace Quavito.Hematology.UI.Controls
{
    using System;
    using System.Runtime.InteropServices;

    public static class WinApi
    {
        public static int cmdShowStyleNormal = 1;
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int BringWindowToTop(IntPtr hwnd);
        [DllImport("user32.dll")]
        public static extern int ShowWindow(IntPtr hwnd, int cmdShow);
    }
}
