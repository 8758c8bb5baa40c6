/*
 * Renders a histogram into a new bitmap sized by a HistoDisplayConfig. It draws the caption, axis
 * ticks, value marks, the unit label, a filled curve, dotted divider lines and the two axes. The
 * Histogram fields supply the data and labels, and the config supplies colours, font and geometry.
 * Ticks and marks are placed by Width / MaxDisp, while the curve and divider lines advance one
 * step per data point. Each point is a 32-bit count taken from HistogramData and clamped to
 * 0..MaxValue before it is scaled.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quavito.DAL
{
    public class Histogram
    {
        #region 字段信息
        /// <summary>
        /// caption of histogram
        /// </summary>
        public string Caption;
        /// <summary>
        /// unit of histogram
        /// </summary>
        public string Unit;
        /// <summary>
        /// max value of histogram
        /// </summary>
        public int MaxValue;
        /// <summary>
        /// max count of display in histogram
        /// </summary>
        public int MaxDisp;

        
        /// <summary>
        /// WBC direct histogram points
        /// </summary>
        public byte[] HistogramData;

        /// <summary>
        /// histogram lines
        /// </summary>
        public int[] HistLines;
        /// <summary>
        /// scale of histogram
        /// </summary>
        public int[] Scales;
        /// <summary>
        /// mark of value on horizaxis
        /// </summary>
        public string[] Marks;
        #endregion
        
        /// <summary>
        /// 处理数据，生成图形
        /// </summary>
        /// <param name="cfg">配置信息</param>
        public Bitmap Print(HistoDisplayConfig cfg)
        {
            Bitmap bitMap = new Bitmap(cfg.Size.Width, cfg.Size.Height);
            Graphics g = Graphics.FromImage(bitMap);

            #region fill background
            g.Clear(cfg.BackgroundColor);
            #endregion
            #region draw caption
            g.DrawString(Caption, cfg.Font, cfg.TextBrush, cfg.CaptionLocation);
            #endregion
            #region draw scale
            float x, y;
            // Horizontal step per data point, where each point takes 4 bytes. Example: a Width of
            // 138 with 1024 bytes gives 256 points and a step of 138 / 256 ≈ 0.54 px.
            float gran = (float)((cfg.Width) / (this.HistogramData.Length  / 4)); // WBC直方图的gran
            // Pixels per count. A UnitaryHeight of 64 with a MaxValue of 128 gives 0.5, so a count
            // at MaxValue rises exactly UnitaryHeight above the axis.
            float unitaryHeight = (cfg.UnitaryHeight / (float)MaxValue);
            for (int i = 0; i < Scales.Length; i++)
            {
                // Scale values are in display units, not point indexes. With Width 138, MaxDisp
                // 300 and Origin.X 5, a scale of 150 lands at 5 + 150 * 0.46 = 74. Ticks hang
                // below the axis because Y grows downward.
                x = cfg.Origin.X + (float)Scales[i] * (cfg.Width / MaxDisp);
                y = cfg.Origin.Y;
                g.DrawLine(new Pen(cfg.AxisColor), x, y, x, y + cfg.ScaleHeight);
            }
            #endregion
            #region draw mark
            SizeF sizeMark;
            float xMark, yMark;
            RectangleF rect;
            for (int i = 0; i < Marks.Length; i++)
            {
                sizeMark = g.MeasureString(Marks[i], cfg.Font);
                // Places the mark for value StartValue + i * ValueGran and shifts it left by about
                // half its text. Length / 2 is integer division, so "100" with a 10 px font shifts
                // by 1 * 10 / 2 = 5 px.
                xMark = cfg.Origin.X + (cfg.StartValue + (float)i * cfg.ValueGran) * (cfg.Width / MaxDisp) - (float)(Marks[i].Length / 2) * cfg.Font.Size / 2.0f;
                yMark = cfg.Origin.Y + cfg.Blank;
                rect = new RectangleF(xMark, yMark, sizeMark.Width, sizeMark.Height);
                // When the unit label's X falls inside the mark's box, the mark is moved left so
                // its right edge ends at the unit label and the two texts do not overlap.
                if (cfg.UnitLocation.X > rect.Left && cfg.UnitLocation.X < rect.Right)
                {
                    rect.Offset(cfg.UnitLocation.X - rect.Right, 0);
                    g.DrawString(Marks[i], cfg.Font, cfg.TextBrush, rect.Left, rect.Top);
                }
                else
                {
                    g.DrawString(Marks[i], cfg.Font, cfg.TextBrush, xMark, yMark);
                }
            }
            #endregion
            #region draw unit
            g.DrawString(Unit, cfg.Font, cfg.TextBrush, cfg.UnitLocation);
            #endregion
            #region draw histogram
            PointF[] points = new PointF[this.HistogramData.Length / 4];// WBC直方图的数据点数
            int ichiDataValue = 0;
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = cfg.Origin.X + i * gran ;
                // Reads the i-th count as a 32-bit integer at byte offset i * 4. Trailing bytes
                // beyond a multiple of 4 are ignored.
                ichiDataValue = BitConverter.ToInt32(this.HistogramData, i * 4);
                points[i].Y = cfg.Origin.Y - GetUnitaryHeight(ichiDataValue) * unitaryHeight;
            }

            // Builds a polygon from the origin, every curve point and a point on the axis under
            // the last curve point, so the fill closes down to the baseline. HistogramData must
            // hold at least 4 bytes, or reading the last point throws.
            PointF[] vertexs = new PointF[points.Length + 2];
            vertexs[0] = cfg.Origin;
            Array.Copy(points, 0, vertexs, 1, points.Length);
            vertexs[vertexs.Length - 1].X = points[points.Length - 1].X;
            vertexs[vertexs.Length - 1].Y = cfg.Origin.Y;

            // Tension 0 gives straight edges, so the fill matches the polyline drawn over it next.
            g.FillClosedCurve(cfg.FillBrush, vertexs, FillMode.Alternate, 0f);
            g.DrawLines(new Pen(cfg.CurveColor), points);
            #endregion
            #region draw histogram lines
            Pen p = new Pen(cfg.DashColor);
            p.DashStyle = DashStyle.Dot;

            foreach (int iLine in HistLines)
            {
                // Divider positions are point indexes scaled by the same step as the curve. Values
                // of zero or below are skipped.
                if (iLine > 0)
                {
                    g.DrawLine(p, cfg.Origin.X + iLine * gran, cfg.Origin.Y - cfg.Height, cfg.Origin.X + iLine * gran, cfg.Origin.Y);
                }
            }
            #endregion
            #region draw origin
            // The axes are drawn last so the fill and divider lines do not cover them.
            g.DrawLine(new Pen(cfg.AxisColor), new PointF(cfg.Origin.X, cfg.Origin.Y - cfg.Height), cfg.Origin);
            g.DrawLine(new Pen(cfg.AxisColor), cfg.Origin, new PointF(cfg.Origin.X + cfg.Width, cfg.Origin.Y));
            #endregion
            return bitMap;
        }


        /// <summary>
        /// get unitary height
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private int GetUnitaryHeight(int value)
        {
            // Clamps a count into 0..MaxValue. With a MaxValue of 100, -5 gives 0, 60 gives 60 and
            // 150 gives 100.
            int height = 0;

            if (0 > value)
            {
                height = 0;
            }
            else if (MaxValue >= value)
            {
                height = value;
            }
            else
            {
                height = MaxValue;
            }

            return height;
        }
    }
}
