// Stand-in for Lyquidity.UtilityLibrary.Controls.RulerControl (a ruler along the template page)
// used by the template designer's MakeTemplateForm: only the members it sets. It draws a scale in
// millimetres (scmmm) or centimetres: a mark every 1/Divisions of a major interval, longer marks
// at the middle and major positions, and the major numbers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lyquidity.UtilityLibrary.Controls
{
    public enum enumOrientation { eHorizontal, eVertical }
    public enum enumRulerAlignment { roBelowOrLeft, roMiddle, roAboveOrRight }
    public enum enumScaleMode { scmPoints, scmPixel, scmCentimetres, scmInches, scmmm }

    public class RulerControl : Control
    {
        private bool actualSize = true;
        private short divisionMarkFactor = 5;
        private short divisions = 10;
        private short majorInterval = 1;
        private short middleMarkFactor = 3;
        private bool mouseTrackingOn;
        private enumOrientation orientation;
        private enumRulerAlignment rulerAlignment;
        private enumScaleMode scaleMode = enumScaleMode.scmmm;
        private double startValue;
        private bool verticalNumbers = true;
        private double zoomFactor = 1;

        public RulerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public bool ActualSize { get { return actualSize; } set { actualSize = value; Invalidate(); } }
        public short DivisionMarkFactor { get { return divisionMarkFactor; } set { divisionMarkFactor = value; Invalidate(); } }
        public short Divisions { get { return divisions; } set { divisions = value; Invalidate(); } }
        public short MajorInterval { get { return majorInterval; } set { majorInterval = value; Invalidate(); } }
        public short MiddleMarkFactor { get { return middleMarkFactor; } set { middleMarkFactor = value; Invalidate(); } }
        /// <summary>
        /// MouseTrackingOn is only stored in this stub, so no mark follows the pointer, unlike the
        /// library's ruler, which tracks the mouse position along the scale when this is set.
        /// </summary>
        public bool MouseTrackingOn { get { return mouseTrackingOn; } set { mouseTrackingOn = value; } }
        public enumOrientation Orientation { get { return orientation; } set { orientation = value; Invalidate(); } }
        public enumRulerAlignment RulerAlignment { get { return rulerAlignment; } set { rulerAlignment = value; Invalidate(); } }
        public enumScaleMode ScaleMode { get { return scaleMode; } set { scaleMode = value; Invalidate(); } }
        public double StartValue { get { return startValue; } set { startValue = value; Invalidate(); } }
        public bool VerticalNumbers { get { return verticalNumbers; } set { verticalNumbers = value; Invalidate(); } }
        public double ZoomFactor { get { return zoomFactor; } set { zoomFactor = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            bool horizontal = orientation == enumOrientation.eHorizontal;
            float dpi = horizontal ? g.DpiX : g.DpiY;
            // Pixels of one major interval: majorInterval centimetres (mm and cm scales).
            float major = (float)(majorInterval * dpi / 2.54 * zoomFactor);
            // Only inches get their own scale here: scmPoints and scmPixel are drawn like
            // centimetres, unlike the library, which scales each mode by its own unit.
            if (scaleMode == enumScaleMode.scmInches) major = (float)(majorInterval * dpi * zoomFactor);
            if (major <= 0 || divisions <= 0) return;
            int depth = horizontal ? Height : Width;
            int length = horizontal ? Width : Height;
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                float step = major / divisions;
                int count = (int)(length / step) + 1;
                for (int i = 0; i <= count; i++)
                {
                    float pos = i * step;
                    int markLength = depth / divisionMarkFactor;
                    if (i % divisions == 0) markLength = depth;
                    else if (divisions % 2 == 0 && i % (divisions / 2) == 0) markLength = depth / middleMarkFactor;
                    int start = rulerAlignment == enumRulerAlignment.roBelowOrLeft ? depth - markLength : 0;
                    if (horizontal) g.DrawLine(pen, pos, start, pos, start + markLength);
                    else g.DrawLine(pen, start, pos, start + markLength, pos);
                    if (i % divisions == 0)
                    {
                        string number = ((int)(startValue + i / divisions * majorInterval)).ToString();
                        if (horizontal) g.DrawString(number, Font, brush, pos + 1, 0);
                        else g.DrawString(number, Font, brush, 0, pos + 1);
                    }
                }
            }
        }
    }
}
