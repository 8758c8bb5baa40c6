/*
 * Converts whole millimetres to and from screen pixels using the screen DPI, which is read once
 * from a temporary control. Conversion to printer pixels uses a DPI that the caller passes in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviTor.Common
{
    /// <summary>
    /// 单位换算：毫米与屏幕像素、打印像素之间的转换
    /// </summary>
    public static class UnitChange
    {
        private const double MmPerInch = 25.4;
        private static float dpiX;
        private static float dpiY;

        static UnitChange()
        {
            using (Control control = new Control())
            using (Graphics g = control.CreateGraphics())
            {
                dpiX = g.DpiX;
                dpiY = g.DpiY;
            }
        }

        public static int MmToPixX(int mm)
        {
            // At 96 DPI, 10 mm gives 10*96/25.4 = 37.8, which rounds to 38 pixels; PixToMmX(38)
            // gives 10.05, which rounds back to 10.
            return (int)Math.Round(mm * dpiX / MmPerInch);
        }

        public static int MmToPixY(int mm)
        {
            return (int)Math.Round(mm * dpiY / MmPerInch);
        }

        public static int PixToMmX(int pix)
        {
            return (int)Math.Round(pix * MmPerInch / dpiX);
        }

        public static int PixToMmY(int pix)
        {
            return (int)Math.Round(pix * MmPerInch / dpiY);
        }

        public static int MmToPrintPixel(int dpi, int mm)
        {
            // At 600 DPI, 10 mm gives 6000/25.4 = 236.2, so 236 printer pixels.
            return (int)Math.Round(mm * dpi / MmPerInch);
        }

        public static Point MmToPixPoint(Point mm)
        {
            return new Point(MmToPixX(mm.X), MmToPixY(mm.Y));
        }
    }
}
