using System.Drawing;

namespace Quavito.DAL
{
    /// <summary>
    /// Layout in pixels for a histogram bitmap. The defaults fit a 150x99 image: the origin at
    /// (5,82) plus a Width of 138 reaches x 143, and a Height of 64 reaches y 18.
    /// </summary>
    public class HistoDisplayConfig
    {
        #region data memeber
        /// <summary>
        /// start value of curve on horizax
        /// </summary>
        public float StartValue;
        /// <summary>
        /// background color
        /// </summary>
        public Color BackgroundColor = Color.Black;
        /// <summary>
        /// axis color
        /// </summary>
        public Color AxisColor = Color.White;
        /// <summary>
        /// curve color
        /// </summary>
        public Color CurveColor = Color.Yellow;
        /// <summary>
        /// dash color
        /// </summary>
        public Color DashColor = Color.White;
        /// <summary>
        /// filled brush
        /// </summary>
        public Brush FillBrush = Brushes.Red;
        /// <summary>
        /// text brush
        /// </summary>
        public Brush TextBrush = Brushes.White;
        /// <summary>
        /// text color
        /// </summary>
        public Color TextColor = Color.White;
        /// <summary>
        /// location of caption
        /// </summary>
        public PointF CaptionLocation = new PointF(3, 3);
        /// <summary>
        /// location of unit
        /// </summary>
        public PointF UnitLocation = new PointF(140, 84);
        /// <summary>
        /// font of text
        /// </summary>
        public Font Font = new Font("Times New Roman", 10, FontStyle.Regular, GraphicsUnit.Pixel);
        /// <summary>
        /// size of histogram
        /// </summary>
        public Size Size = new Size(150, 99);
        /// <summary>
        /// ValueGran of horizax
        /// </summary>
        public float ValueGran = 50;
        /// <summary>
        /// blank of mark and horizax
        /// </summary>
        public float Blank = 4;

        /// <summary>
        /// width of horizax
        /// </summary>
        public float Width = 138;
        /// <summary>
        /// height of x,y axis of histogram
        /// </summary>
        public float Height = 64;
        /// <summary>
        /// height of unitary of Y axis
        /// </summary>
        public float UnitaryHeight = 64;
        /// <summary>
        /// origin of histogram
        /// </summary>
        public PointF Origin = new PointF(5, 82);
        /// <summary>
        /// height of scale on X axis
        /// </summary>
        public float ScaleHeight = 4;
        #endregion
    }
}
