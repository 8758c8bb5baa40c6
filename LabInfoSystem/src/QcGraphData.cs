/*
 * Builds a quality-control chart for one instrument, item, QC level and month. InitQcrData queries
 * the results of up to two FileNo groups. It then builds display rows in qcrDataView, flagged
 * wherever the lot or file changes, and copies them into qcrPoints with a mean, SD and CV for each
 * run. DrawPic sizes a fresh bitmap and, for each strip of 31 results, draws the SD frame, a date
 * and value table, the plotted points and the scale values. qcrDataView and qcrPoints share one
 * row order, so table column n and point n are the same result. Callers run InitQcrData (and
 * SetImageLabel) before DrawPic and read the bitmap with GetQcrImage; SetValue changes take effect
 * on the next DrawPic.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem
{
	public class QcGraphData
	{
		/// <summary>
		/// The query key set by InitQcrData. Year and month are also printed in the table's first
		/// column as year-month without zero padding.
		/// </summary>
		private string strInstrumentName;
		private int nQcYear = 0;
		private int nQcMonth = 0;
		private string strItemCode;
        private QccLevel nQcLevel;
        /// <summary>
        /// Selects which view InitQcrData queries: QcrPointType.All reads dbo.QcrAllView and
        /// OnePerDay reads dbo.QcrDailyView.
        /// </summary>
        private QcrPointType nQcType = QcrPointType.OnePerDay;
        /// <summary>
        /// Recreated by InitImage on every DrawPic. qcrImageGraphics draws on it without
        /// translation, while each Draw helper makes its own Graphics translated to its strip.
        /// </summary>
        private System.Drawing.Image qcrImage = null;
        private System.Drawing.Graphics qcrImageGraphics = null;
        /// <summary>
        /// Raw result rows; after InitQcrData it holds the merged FileNo groups. GetLotNo,
        /// GetExpDate and CreateQcLabels read lot numbers and expiry dates from here.
        /// </summary>
        private System.Data.DataTable qcrData = null;
        /// <summary>
        /// Display rows, one per qcrData row and in the same order, with the converted value and
        /// the lot or file change flag; DrawQCTable reads from this table.
        /// </summary>
        private System.Data.DataTable qcrDataView = null;
        /// <summary>
        /// A copy of qcrDataView with SD, CalcMean, CV and IsSdValid added; DrawPoints,
        /// DrawQcLabels and the Get and Set value methods use it.
        /// </summary>
        private System.Data.DataTable qcrPoints = null;
        private ISqlOperation ISqlQcrView = null;
        private string strLabel;
        /// <summary>
        /// DrawQcLabels draws the right-hand statistics only when QcLabelRight.strLotNo is
        /// non-empty, and CreateQcLabels sets it only when a second FileNo group was found with
        /// rows after it.
        /// </summary>
        private QcLabesInGraph QcLabelLeft;
        private QcLabesInGraph QcLabelRight;

        /// <summary>
        /// Results per strip; ForPrint mode wraps into a new strip every 31 rows, and screen mode
        /// always leaves room for at least 31 columns.
        /// </summary>
        private readonly int recordPerRow = 31;
        /// <summary>
        /// Pixel width of one table column and the horizontal spacing between plotted points, so
        /// both line up.
        /// </summary>
        private readonly int coloumWidth = 35;
        /// <summary>
        /// Pixel height of each of the three table rows (sequence, date/time, value).
        /// </summary>
        private int rowHeight = 30;
        /// <summary>
        /// Space left and right of the chart frame for the SD names and their numeric values.
        /// </summary>
        private int LeftMargin = 120;
        private int RightMargin = 120;
        private int UpMargin = 10;
        /// <summary>
        /// Offsets of the "+3SD" style names from the borders: on the left at 120 - 35 = 85, on the
        /// right at image width - (120 - 5), that is width - 115.
        /// </summary>
        private int ValueLeft = 35;
        private int ValueRight = 5;
        /// <summary>
        /// Distance in pixels from UpMargin down to the mean line, so yMean = 10 + 70 = 80; it also
        /// sets the table top in the constructor.
        /// </summary>
        private int meanHeight = 70;
        /// <summary>
        /// Pixels per SD on the chart; the band from +3SD to -3SD is 6 × 20 = 120 pixels tall.
        /// </summary>
        private int sdHeight = 20;
        /// <summary>
        /// The 160 given here is replaced in the constructor by meanHeight*2 + 12 = 152.
        /// </summary>
        private int tableStartY = 160;
        private System.Drawing.Size imageSize = new System.Drawing.Size();
        private DrawMeanType meanType;
        private QcGraphDrawType drawType;
        /// <summary>
        /// Both stay 0; each strip in print mode is shifted down by adding i × oneRowGraphHeight.
        /// </summary>
        private int curveFrameStartX = 0;
        private int curveFrameStartY = 0;
        private int tableStartX;
        /// <summary>
        /// Height of one strip (chart plus table), computed in the constructor as 252 and returned
        /// by GetPrintRowHeight.
        /// </summary>
        private int oneRowGraphHeight;
        /// <summary>
        /// 1e-5. It is the default for the SD, CalcMean and CV columns and the tolerance that
        /// treats an SD, mean or scale factor as zero.
        /// </summary>
        private readonly double Epsilon = 0.1e-4;

        /// <summary>
        /// Sizes in pixels, because the constructor creates both fonts with GraphicsUnit.Pixel.
        /// </summary>
        private readonly float FontSize = 12;
        private readonly float levelLabelFontSize = 16;
        private readonly float ThinLineWidth = 1;
        /// <summary>
        /// Side length in pixels of the square drawn at each point.
        /// </summary>
        private readonly float ThickLineWidth = 1.8f;
        private readonly float RectangleLen = 6;

        /// <summary>
        /// Strip-local y coordinates of the mean and SD lines, filled in by the constructor: +3SD
        /// 20, +2SD 40, +1SD 60, mean 80, -1SD 100, -2SD 120, -3SD 140.
        /// </summary>
        private float yMean = 0;
        private float yp3sd = 0;
        private float yp2sd = 0;
        private float yp1sd = 0;
        private float yn1sd = 0;
        private float yn2sd = 0;
        private float yn3sd = 0;
        /// <summary>
        /// Half the scale font height (6 px). Text is drawn this far above a line's y so it sits
        /// centred on the line.
        /// </summary>
        private float halfFontSize = 0;
        private System.Drawing.Font scaleLabelFont;
        private System.Drawing.Font levelLabelFont;

        private readonly System.Drawing.Brush TextBrush = System.Drawing.Brushes.Black;
        private readonly System.Drawing.Brush InControlRectBrush = System.Drawing.Brushes.Black;
        /// <summary>
        /// Red squares mark points clipped at ±3SD, or points that differ from the mean when the SD
        /// is effectively zero.
        /// </summary>
        private readonly System.Drawing.Brush OutOfControlRectBrush = System.Drawing.Brushes.Red;

        private readonly System.Drawing.Color BorderColor = System.Drawing.Color.Blue;
        private readonly System.Drawing.Color CurveColor = System.Drawing.Color.Black;
        private readonly System.Drawing.Color MeanColor = System.Drawing.Color.Black;
        private readonly System.Drawing.Color SDColor = System.Drawing.Color.Green;
        private readonly System.Drawing.Color DoubleSDColor = System.Drawing.Color.Purple;
        private readonly System.Drawing.Color TrinarySDColor = System.Drawing.Color.Red;
        /// <summary>
        /// Created in the constructor and disposed in the finalizer; they are shared by every
        /// drawing helper.
        /// </summary>
        private System.Drawing.Pen MeanLinePen;
        private System.Drawing.Pen SDLinePen;
        private System.Drawing.Pen DoubleSDLinePen;
        private System.Drawing.Pen TrinarySDLinePen;
        private System.Drawing.Pen borderPen;
        private System.Drawing.Pen curvePen;
        private System.Drawing.Pen QcSeparatorPen;

		public QcGraphData()
		{
            // Each display column is non-null with a default. CreateQcrDataView sets IsQcChanged
            // and IsDataValid explicitly on every row it adds, so the defaults of true and false
            // do not reach the drawn data.
            this.qcrDataView = new System.Data.DataTable();

            System.Data.DataColumn dCol = null;

            dCol = new DataColumn("QcDate");
            dCol.DataType = typeof(System.DateTime);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = System.DateTime.Now;
            this.qcrDataView.Columns.Add(dCol);

            dCol = new DataColumn("Value");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0.0;
            this.qcrDataView.Columns.Add(dCol);

            dCol = new DataColumn("Mean");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0.0;
            this.qcrDataView.Columns.Add(dCol);

            dCol = new DataColumn("Range");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 2.0;
            this.qcrDataView.Columns.Add(dCol);

            dCol = new DataColumn("IsQcChanged");
            dCol.DataType = typeof(bool);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = true;
            this.qcrDataView.Columns.Add(dCol);

            dCol = new DataColumn("IsDataValid");
            dCol.DataType = typeof(bool);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = false;
            this.qcrDataView.Columns.Add(dCol);

            // Clone takes only the schema; CreateQcrPoints later replaces this instance with a
            // full copy of qcrDataView.
            this.qcrPoints = new System.Data.DataTable();
            this.qcrPoints = this.qcrDataView.Clone();

            this.QcLabelLeft = new QcLabesInGraph();
            this.QcLabelRight = new QcLabesInGraph();

            this.imageSize = new System.Drawing.Size();

            // 120 - 35/2 = 120 - 17 = 103 by integer division. With the table's inner offset of 2,
            // data column n is centred at 122.5 + 35n, within 3 px of point n-1 at 155 + 35(n-1).
            this.tableStartX = this.LeftMargin - this.coloumWidth/2;

            // 70*2 + 12 = 152, which places the table 12 px below the -3SD line at y 140.
            this.tableStartY = this.meanHeight*2 + 12;
            // 152 + 3 × 30 + 10 = 252, the table bottom plus a 10 px gap, which is the vertical
            // step between print strips.
            this.oneRowGraphHeight = this.tableStartY + this.rowHeight*3 + 10;

            this.scaleLabelFont = new System.Drawing.Font("Times New Roman",this.FontSize , System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel );
            this.levelLabelFont = new System.Drawing.Font("Times New Roman",this.levelLabelFontSize,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Pixel );
            // 12 / 2 = 6; used to centre text vertically on each scale line.
            this.halfFontSize = this.scaleLabelFont.Size/2;

            this.MeanLinePen = new System.Drawing.Pen(this.MeanColor,this.ThinLineWidth);
            this.SDLinePen = new System.Drawing.Pen(this.SDColor,this.ThinLineWidth);
            this.DoubleSDLinePen = new System.Drawing.Pen(this.DoubleSDColor,this.ThinLineWidth);
            this.TrinarySDLinePen = new System.Drawing.Pen(this.TrinarySDColor,this.ThinLineWidth);
            this.borderPen = new System.Drawing.Pen(this.BorderColor,this.ThickLineWidth);
            this.curvePen = new System.Drawing.Pen(this.CurveColor,this.ThickLineWidth);
            // Dashed blue line with 4 px on and 3 px off, drawn where a new lot or file starts.
            this.QcSeparatorPen = new System.Drawing.Pen(System.Drawing.Color.Blue,2.0f);
            this.QcSeparatorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            this.QcSeparatorPen.DashPattern = new float[]{4.0f,3.0f};

            // 10 + 70 = 80. Each SD step moves 20 px, so +3SD = 20 and -3SD = 140; larger values
            // are drawn higher because screen y grows downwards.
            this.yMean = this.UpMargin + this.meanHeight;
            this.yp3sd = this.yMean - 3*this.sdHeight;
            this.yp2sd = this.yMean - 2*this.sdHeight;
            this.yp1sd = this.yMean - this.sdHeight;
            this.yn1sd = this.yMean + this.sdHeight;
            this.yn2sd = this.yMean + 2*this.sdHeight;
            this.yn3sd = this.yMean + 3*this.sdHeight;
		}

        /// <summary>
        /// Doubles each apostrophe so the text can sit inside a single-quoted SQL literal, for
        /// example A'B becomes A''B. Null stays null, which string concatenation then treats as
        /// empty.
        /// </summary>
        private static string EscapeSqlText(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Loads the data for one chart and rebuilds all derived tables. It queries the whole month
        /// sorted by QcDay descending to find the order of FileNo groups, then re-queries the first
        /// two groups one at a time in ascending day order and merges them. It builds display rows,
        /// statistics and labels in that order. Calling it again replaces the previous data.
        /// </summary>
        public void InitQcrData(string instrumentName,int year,int month,string itemCode,QccLevel lv,QcrPointType qt)
        {
            this.strInstrumentName = instrumentName;
            this.nQcYear = year;
            this.nQcMonth = month;
            this.strItemCode = itemCode;
            this.nQcLevel = lv;
            this.nQcType = qt;

            // Only All and OnePerDay choose a view; for any other point type the view chosen by
            // the previous call is reused.
            if( this.nQcType == QcrPointType.All )
            {
               this.ISqlQcrView = new CSqlOperation("dbo.QcrAllView");
            }
            else if( this.nQcType == QcrPointType.OnePerDay )
            {
               this.ISqlQcrView = new CSqlOperation("dbo.QcrDailyView");
            }

            // The resource holds newline-separated level names: entry 0 is low, 1 is medium and 2
            // is high. Each level also matches the single letters L, M or H in QcLevel.
            string[] strQcLevels = ResourceManager.GetString("AlleNia.FivePartDiff.QcLevel").Split(new char[] { '\n' });

            // Fewer than three names shows a message and returns before any query, so qcrData,
            // qcrDataView and qcrPoints keep whatever the previous call left in them.
            if (strQcLevels == null || strQcLevels.Length < 3)
            {
                 MessageBox.Show("resource AlleNia.FivePartDiff.QcLevel is not valid",
                    MDIParent.HintStr, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            string[] columns = 
                {  "LotNo","FileNo","ClassCode","ExpDate",
                "QcDate","QcDay","Value",
                "QrUnit","Mean","Range",
                 "QcUnit"
                };

            // Builds the filter for instrument, month and item. Text values go through
            // EscapeSqlText, and year and month are inserted as integers.
            string where = "Instrument='" + EscapeSqlText(this.strInstrumentName) + "' AND QcYear=" + this.nQcYear + " AND QcMonth=" + this.nQcMonth
                           + " AND ItemCode='" + EscapeSqlText(this.strItemCode) + "'";
            if (this.nQcLevel == QccLevel.High)
            {
                where += " AND (QcLevel='" + strQcLevels[2] + "' OR QcLevel='H') ";
            }
            else if (this.nQcLevel == QccLevel.Midium)
            {
                where += " AND (QcLevel='" + strQcLevels[1] + "' OR QcLevel='M') ";
            }
            else if (this.nQcLevel == QccLevel.Low)
            {
                where += "AND (QcLevel='" + strQcLevels[0] + "' OR QcLevel='L') ";
            }

            // Descending order puts the most recent QcDay first; the loop below uses this only to
            // find which FileNo groups to load and in what order.
            this.qcrData = this.ISqlQcrView.Query(columns, where, "QcDay DESC");

           // prevFileNo starts at -1 so the first row always starts a group. Each time FileNo
           // differs from the previous row, that group is queried again and merged into
           // qrcDataTmp. The result holds the newest group's rows in ascending day order, then the
           // next group's.
           int prevFileNo = -1;
           int fileNoCount = 0;
           bool isExistRight = false;
           DataTable qcrDataHalf = null;
           DataTable qrcDataTmp = this.qcrData.Clone();
            foreach (DataRow dr in this.qcrData.Rows)
            {
                // isExistRight becomes true only when the loop reaches another row after two
                // groups have been merged. If the second group's first row is also the last row,
                // it stays false and the right-hand labels are not drawn.
                if (fileNoCount == 2)
                {
                    isExistRight = true;
                    break;
                }
                
                // FileNo is parsed as an int; a value that is not an integer makes int.Parse throw
                // a FormatException out of InitQcrData.
                if (prevFileNo != int.Parse(dr["FileNo"].ToString()))
                {
                    prevFileNo = int.Parse(dr["FileNo"].ToString());
                    string whereTmp = where + "AND FileNo='" + prevFileNo + "' ";

                    // Re-queries one file's rows in ascending QcDay order. The group's rows then
                    // run in time order from left to right on the chart.
                    qcrDataHalf = this.ISqlQcrView.Query(columns, whereTmp, "QcDay ASC");
                    qrcDataTmp.Merge(qcrDataHalf);
                    fileNoCount++;
                }

            }

            this.qcrData = qrcDataTmp;

            // The order matters: CreateQcrPoints copies qcrDataView and CreateQcLabels reads
            // qcrPoints, so each step needs the one before it.
            this.CreateQcrDataView();
            this.CreateQcrPoints();

            this.CreateQcLabels(isExistRight);
		}

        /// <summary>
        /// Fills qcrDataView with one display row per qcrData row. It copies the date, converts the
        /// value and flags each row that starts a new lot or file. Values at or above 65535 after
        /// conversion are stored as double.MaxValue. Later code treats that value as "no usable
        /// result": it is skipped in statistics and shown as ***.
        /// </summary>
        private void CreateQcrDataView()
        {
            this.qcrDataView.Rows.Clear();

            DataTable qcrT = this.qcrData;

            string LN = "";
            string FN = "";
            int count = 0;

            try
            {
                // Seeding LN and FN from row 0 means row 0 is never flagged as a change. Any later
                // row whose FileNo or LotNo differs from the previous row's is flagged and starts
                // a new run.
                if (qcrT != null && qcrT.Rows.Count > 0)
                {
                    LN = qcrT.Rows[0]["LotNo"].ToString();
                    FN = qcrT.Rows[0]["FileNo"].ToString();
                }

                LabInfoSystem.FunctionLayer.SetManager.UnitConvert unitConv = new LabInfoSystem.FunctionLayer.SetManager.UnitConvert();
                if (qcrT != null && qcrT.Rows.Count > 0)
                {
                    for (count = 0; count < qcrT.Rows.Count; count++)
                    {
                        DataRow drView = this.qcrDataView.NewRow();

                        DataRow dr = qcrT.Rows[count];

                        int qcDay = (int)dr["QcDay"];

                        drView["QcDate"] = dr["QcDate"];

                        // Every row built here is marked valid; DrawQCTable prints the date, time
                        // and value only for valid rows.
                        drView["IsDataValid"] = true;

                        if (FN != dr["FileNo"].ToString() || LN != dr["LotNo"].ToString())
                        {
                            FN = dr["FileNo"].ToString();
                            LN = dr["LotNo"].ToString();
                            drView["IsQcChanged"] = true;
                        }
                        else
                        {
                            drView["IsQcChanged"] = false;
                        }

                        string qcStatus = "***";
                        double Val = (double)dr["Value"];
                        // Both unit arguments are the row's QrUnit. Convert may change Val through
                        // ref and returns a text form of the value.
                        string TmpStr = unitConv.Convert(ref Val,
                            dr["QrUnit"].ToString(), dr["QrUnit"].ToString(), strItemCode, (int)dr["ClassCode"], out qcStatus);
                        // Example: a converted value of 70000 is stored as double.MaxValue, while
                        // Mean and Range are still copied so the run's fallback statistics stay
                        // available.
                        if (Val >= 65535)
                        {
                            drView["Value"] = double.MaxValue;
                            drView["Mean"] = dr["Mean"];
                            drView["Range"] = dr["Range"];
                        }
                        else
                        {
                            // The converted text is preferred. Assigning a string to the double
                            // column makes the DataTable parse it, and text that does not parse
                            // raises an exception that the handler below catches.
                            if (TmpStr == null || TmpStr.Length < 1)
                            {
                                drView["Value"] = dr["Value"];
                            }
                            else
                            {
                                drView["Value"] = TmpStr;
                            }
                            drView["Mean"] = dr["Mean"];
                            drView["Range"] = dr["Range"];
                        }

                        this.qcrDataView.Rows.Add(drView);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the loop. Rows added before it stay in qcrDataView, so it can
                // hold fewer rows than qcrData, and CreateQcLabels then returns without setting
                // labels.
                MessageBox.Show(ex.Message,
                    MDIParent.HintStr, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Copies the display rows and adds run statistics in two passes over runs of rows between
        /// change flags. The first pass sets CalcMean and the second sets SD and CV, or falls back
        /// for runs with fewer than three real values. Example: a run of 10, 12, 14 gives CalcMean
        /// 12, squared deviations 4 + 0 + 4 = 8, SD sqrt(8/2) = 2 and CV 2/12 ≈ 0.17.
        /// </summary>
        private void CreateQcrPoints()
        {
            this.qcrPoints.Clear();

            // Copy takes schema and rows, replacing the cleared table. The columns added below are
            // therefore filled on rows that already exist.
            this.qcrPoints = this.qcrDataView.Copy();

            // A column added to a table that already has rows gives those rows its DefaultValue.
            // Every row starts with SD, CalcMean and CV equal to Epsilon and IsSdValid true.
            DataColumn dCol = new DataColumn("SD");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = this.Epsilon;
            this.qcrPoints.Columns.Add(dCol);

            dCol = new DataColumn("CalcMean");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = this.Epsilon;
            this.qcrPoints.Columns.Add(dCol);

            dCol = new DataColumn("CV");
            dCol.DataType = typeof(double);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = this.Epsilon;
            this.qcrPoints.Columns.Add(dCol);

            dCol = new DataColumn("IsSdValid");
            dCol.DataType = typeof(bool);
            dCol.AllowDBNull = false;
            dCol.DefaultValue = true;
            this.qcrPoints.Columns.Add(dCol);

            int i = 0;

            double tmp = 0;
            int count = 0;

            int curStart = 0;
            int curEnd = 0;

            // Pass one sums real values per run. A run closes when a change row arrives or on the
            // last row, and curStart..curEnd then gets the mean. Example: values 10, 12, 14, then
            // a change row 20, then 22 and 24. At i = 3 rows 0–2 get 12; at i = 5 rows 3–5 get
            // 66/3 = 22.
            for (i = 0; i < this.qcrPoints.Rows.Count; i++)
            {
                DataRow dr1 = this.qcrPoints.Rows[i];

                // Row 0 is never a change row, so the first run always begins with row 0's value.
                bool isSameRun = !((bool)dr1["IsQcChanged"]);
                if (isSameRun)
                {
                    if ((double)dr1["Value"] != double.MaxValue)
                    {
                        tmp += (double)dr1["Value"];
                        count++;
                    }
                    curEnd = i;
                }

                if ( !isSameRun || i == this.qcrPoints.Rows.Count-1 )
                {
                    // A run with fewer than three values other than double.MaxValue keeps the
                    // Epsilon default here; the second pass gives it the stored Mean instead.
                    if (count >= 3)
                    {
                        double calcMean = tmp / count;
                        for (int j = curStart; j <= curEnd; j++)
                        {
                            DataRow dr2 = this.qcrPoints.Rows[j];
                            dr2["CalcMean"] = calcMean;
                        }
                    }

                    // The row that closed the run seeds the next run with its own value and a
                    // count of one, unless it holds the double.MaxValue sentinel, so the first row
                    // of every run with a real value is included in its mean. On the last row this
                    // reset is harmless because the loop ends.
                    tmp = ((double)dr1["Value"] != double.MaxValue) ? (double)dr1["Value"] : 0;
                    count = ((double)dr1["Value"] != double.MaxValue) ? 1 : 0;
                    curStart = i;
                    curEnd = i;
                }
            }

            // Resets the accumulators so pass two starts with an empty first run, just as pass one
            // did.
            tmp = 0;
            count = 0;
            curStart = 0;
            curEnd = 0;

            for (i = 0; i < this.qcrPoints.Rows.Count; i++)
            {
                // As in the first pass, curEnd tracks only continuation rows, so the closing
                // range never covers the row that starts the next run.
                DataRow dr1 = this.qcrPoints.Rows[i];

                bool isSameRun = !((bool)dr1["IsQcChanged"]);
                if (isSameRun)
                {
                    if ((double)dr1["Value"] != double.MaxValue)
                    {
                        tmp += Math.Pow((double)dr1["Value"] - (double)dr1["CalcMean"], 2d);
                        count++;
                    }
                    curEnd = i;
                }

                if ( !isSameRun || i == this.qcrPoints.Rows.Count-1 )
                {
                    if (count >= 3)
                    {
                        for (int j = curStart; j <= curEnd; j++)
                        {
                            DataRow dr2 = this.qcrPoints.Rows[j];

                            // Sample SD with n - 1 in the divisor; it needs at least two values,
                            // which the count of three guarantees. Sentinel rows inside the run
                            // receive the same SD and CV.
                            double sd = Math.Sqrt(tmp / (count - 1));
                            double calcMean = (double)dr2["CalcMean"];
                            double cv1 = 0.0;
                            // CV is a ratio, not a percentage. A mean at or below Epsilon,
                            // including any negative mean, gives a CV of 0.
                            if (calcMean > this.Epsilon)
                            {
                                cv1 = sd / calcMean;
                            }

                            dr2["SD"] = sd;
                            dr2["CV"] = cv1;
                        }

                    }
                    else
                    {
                        // Too few real values: the run shows the stored Mean, half the stored
                        // Range as its SD (Range 4 gives SD 2) and CV 0. IsSdValid false keeps
                        // these values out of the QcLabel objects.
                        for (int j = curStart; j <= curEnd; j++)
                        {
                            DataRow dr2 = this.qcrPoints.Rows[j];

                            dr2["IsSdValid"] = false;
                            dr2["CalcMean"] = dr2["Mean"];
                            dr2["SD"] = (double)dr2["Range"] / 2.0;
                            dr2["CV"] = 0.0;
                        }
                    }

                    tmp = ((double)dr1["Value"] != double.MaxValue) ? Math.Pow((double)dr1["Value"] - (double)dr1["CalcMean"], 2d) : 0;
                    count = ((double)dr1["Value"] != double.MaxValue) ? 1 : 0;
                    curStart = i;
                    curEnd = i;
                    // A new run that starts on the last row never closes in this loop, so it
                    // takes the same stored Mean and Range fallback as other short runs.
                    if (!isSameRun && i == this.qcrPoints.Rows.Count - 1)
                    {
                        dr1["IsSdValid"] = false;
                        dr1["CalcMean"] = dr1["Mean"];
                        dr1["SD"] = (double)dr1["Range"] / 2.0;
                        dr1["CV"] = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the label objects from the first row (left) and, only when a third stretch of data
        /// was seen, the last row (right). The lot number is always set. Mean, SD and CV are set
        /// only when that row's run had enough data; Mean is the stored value, not CalcMean.
        /// </summary>
        private void CreateQcLabels(bool isExistRight)
        {
            this.QcLabelLeft = new QcLabesInGraph();
            this.QcLabelRight = new QcLabesInGraph();

            int count = this.qcrPoints.Rows.Count;
            // A row count that differs from qcrData means the view was built only partly, so both
            // labels stay empty and no right-hand statistics will be drawn.
            if (this.qcrPoints == null || count == 0 || this.qcrData == null || count != this.qcrData.Rows.Count)
            {
                return;
            }

            this.QcLabelLeft.strLotNo = this.qcrData.Rows[0]["LotNo"].ToString();

            if ((bool)this.qcrPoints.Rows[0]["IsSdValid"])
            {
                this.QcLabelLeft.Mean = (double)this.qcrPoints.Rows[0]["Mean"];
                this.QcLabelLeft.SD = (double)this.qcrPoints.Rows[0]["SD"];
                this.QcLabelLeft.CV = (double)this.qcrPoints.Rows[0]["CV"];
            }

            // Without a right-hand group QcLabelRight.strLotNo stays unset, which is the value
            // DrawQcLabels checks to skip the right side.
            if (!isExistRight)
            {
                return;
            }

            this.QcLabelRight.strLotNo = this.qcrData.Rows[count - 1]["LotNo"].ToString();

            if ((bool)this.qcrPoints.Rows[count - 1]["IsSdValid"])
            {
                this.QcLabelRight.Mean = (double)this.qcrPoints.Rows[count - 1]["Mean"];
                this.QcLabelRight.SD = (double)this.qcrPoints.Rows[count - 1]["SD"];
                this.QcLabelRight.CV = (double)this.qcrPoints.Rows[count - 1]["CV"];
            }
        }

        /// <summary>
        /// Text drawn in the left margin at mean-line height by DrawBlankImage; it must be set
        /// before DrawPic to appear.
        /// </summary>
        public void SetImageLabel(string label)
        {
            this.strLabel = label;
        }

		/// <summary>
		/// Releases the fonts and pens created in the constructor when the object is finalized.
		/// </summary>
		~QcGraphData()
		{
            this.scaleLabelFont.Dispose();
            this.levelLabelFont.Dispose();
            this.MeanLinePen.Dispose();
            this.SDLinePen.Dispose();
            this.DoubleSDLinePen.Dispose();
            this.TrinarySDLinePen.Dispose();
            this.borderPen.Dispose();
            this.curvePen.Dispose();
            this.QcSeparatorPen.Dispose();
		}

        /// <summary>
        /// Writes a header line of column names, then each row in table order. Values are written
        /// with their ToString form in the current culture.
        /// </summary>
        private void SaveDataTableToTextFile(DataTable tbl, string filename)
        {
            // Create truncates an existing file, so no tail of an older file is left. Every field
            // is followed by a comma and every line ends in "###".
            System.IO.FileStream MyFileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

            System.IO.StreamWriter MyStreamWriter = new System.IO.StreamWriter(MyFileStream);

            int i = 0;
            for (i = 0; i < tbl.Columns.Count; i++)
            {
                MyStreamWriter.Write(tbl.Columns[i].ColumnName.ToString() + ",");
            }
            MyStreamWriter.WriteLine("###");

            for (i = 0; i < tbl.Rows.Count; i++)
            {
                int j = 0;
                for (j = 0; j < tbl.Columns.Count; j++)
                {
                    MyStreamWriter.Write(tbl.Rows[i][j].ToString() + ",");
                }
                MyStreamWriter.WriteLine("###");
            }

            MyStreamWriter.Close();
            MyFileStream.Close();
        }

        /// <summary>
        /// Draws the three-row table under one strip, translated to (startX, startY). The first
        /// column holds the headings; columns 1..blankcols hold the sequence numbers from startSeq.
        /// Rows rowsStart..rowsEnd fill the columns from the left with day, time and value, and any
        /// extra columns stay blank.
        /// </summary>
        private void DrawQCTable(float startX, float startY, DataTable qcrTable, int rowsStart, int rowsEnd, int blankcols, int startSeq)
        {
            int tableStartX = 2;
            int tableStartY = 2;
            int rowsStartTmp = rowsStart;
            // Only the end is clamped, to the last row. On an empty table rowsEndTmp is -1 and no
            // data columns are filled.
            int rowsEndTmp = (rowsEnd >= qcrTable.Rows.Count - 1) ? (qcrTable.Rows.Count - 1) : rowsEnd;

            System.Drawing.Font qcTableFont = new System.Drawing.Font("Times New Roman", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            System.Drawing.Brush qcTableBrush = System.Drawing.Brushes.Black;

            Graphics graph = Graphics.FromImage(this.qcrImage);

            System.Drawing.Drawing2D.Matrix matrixOld = new System.Drawing.Drawing2D.Matrix();
            matrixOld.Translate(startX, startY, System.Drawing.Drawing2D.MatrixOrder.Append);
            graph.Transform = matrixOld;

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            System.Drawing.Pen qcTableLinePen = System.Drawing.Pens.Black;
            // for horizontal line
            int i = 0;
            // Four horizontal lines bound three rows. The width spans the heading column plus
            // blankcols data columns: 32 × 35 = 1120 px for 31 columns.
            for (i = 0; i < 4; i++)
            {
                 graph.DrawLine(qcTableLinePen, 
                     new System.Drawing.Point(tableStartX, tableStartY  + i*this.rowHeight)
                     , new System.Drawing.Point(tableStartX + (1 + blankcols) * this.coloumWidth, tableStartY + i * this.rowHeight) );
            }
            // for vertical line
            for (i = 0; i < blankcols + 2; i++)
            {
                graph.DrawLine(qcTableLinePen,
                    new System.Drawing.Point(tableStartX + i * this.coloumWidth, tableStartY)
                    , new System.Drawing.Point(tableStartX + i * this.coloumWidth, tableStartY + 3 * this.rowHeight));
            }

            // Column numbers run from startSeq. For the second print strip startSeq is 32, so the
            // columns read 32..62. The x offset assumes each digit is a quarter of the font size
            // wide on each side of the centre.
            for (i = 0; i < blankcols; i++)
            {
                graph.DrawString((i + startSeq).ToString(), qcTableFont, qcTableBrush,
                    new System.Drawing.PointF(tableStartX + (i + 1) * this.coloumWidth + this.coloumWidth / 2 - (i + startSeq).ToString().Length * qcTableFont.Size / 4, this.rowHeight / 2 - qcTableFont.Size / 2));
            }

            // Resource headings are centred as if each character were as wide as the font size,
            // twice the width assumed for digits.
            string s1 = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm.QcTableSequenceText");
            graph.DrawString(s1, qcTableFont, qcTableBrush,
                new System.Drawing.PointF(tableStartX + this.coloumWidth / 2 - s1.Length * qcTableFont.Size / 2, tableStartY + this.rowHeight / 2 - qcTableFont.Size / 2));

            s1 = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm.QcTableTimeText");
            graph.DrawString(s1, qcTableFont, qcTableBrush,
                new System.Drawing.PointF(tableStartX + this.coloumWidth / 2 - s1.Length * qcTableFont.Size / 2, tableStartY + this.rowHeight + this.rowHeight / 2 - qcTableFont.Size));

            s1 = this.nQcYear.ToString() + "-" + this.nQcMonth.ToString();
            graph.DrawString(s1, qcTableFont, qcTableBrush,
                new System.Drawing.PointF(tableStartX + this.coloumWidth / 2 - s1.Length * qcTableFont.Size / 4, tableStartY + this.rowHeight + this.rowHeight / 2 + 1));

            s1 = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm.QcTableValueText");
            graph.DrawString(s1, qcTableFont, qcTableBrush,
                new System.Drawing.PointF(tableStartX + this.coloumWidth / 2 - s1.Length * qcTableFont.Size / 2, tableStartY + this.rowHeight * 2 + this.rowHeight / 2 - qcTableFont.Size / 2));

            int colLine = 0;

            if (qcrTable != null)
            {
                for (colLine = rowsStartTmp; colLine <= rowsEndTmp; colLine++)
                {
                    DataRow dr = qcrTable.Rows[colLine];
                    int i1 = colLine - rowsStartTmp + 1;
                    string s2 = "", s3 = "", s4 = "";
                    // IsDataValid is set on every row by CreateQcrDataView, so every listed row
                    // shows its day, hour:minute and value.
                    if ((bool)dr["IsDataValid"])
                    {
                        DateTime dt = (DateTime)(dr["QcDate"]);
                        s2 = dt.Day.ToString();
                        // Minutes are not zero-padded, so 9:05 prints as "9:5".
                        s3 = dt.Hour.ToString() + ":" + dt.Minute.ToString();
                        if ((double)dr["Value"] != double.MaxValue)
                        {
                            s4 = dr["Value"].ToString();

                        }
                        else
                        {
                            // A custom numeric format made only of literal characters prints them
                            // as they are, so the sentinel shows as "***".
                            s4 = double.MaxValue.ToString("***");
                        }
                    }

                    graph.DrawString(s2, qcTableFont, qcTableBrush,
                        new System.Drawing.PointF(tableStartX + i1 * this.coloumWidth + this.coloumWidth / 2 - s2.Length * qcTableFont.Size / 4, this.rowHeight + this.rowHeight / 2 - qcTableFont.Size));
                    graph.DrawString(s3, qcTableFont, qcTableBrush,
                        new System.Drawing.PointF(tableStartX + i1 * this.coloumWidth + this.coloumWidth / 2 - s3.Length * qcTableFont.Size / 4, this.rowHeight + this.rowHeight / 2 + 1));
                    graph.DrawString(s4, qcTableFont, qcTableBrush,
                        new System.Drawing.PointF(tableStartX + i1 * this.coloumWidth + this.coloumWidth / 2 - s4.Length * qcTableFont.Size / 4, this.rowHeight * 2 + this.rowHeight / 2 - qcTableFont.Size / 2));
                }
            }
        }

        /// <summary>
        /// Plots rows rowsStart..rowsEnd of qcrPoints in one strip. Point k sits at x = 120 + (k+1)
        /// × 35, and its y is scaled from its run's CalcMean and SD so that 1 SD = 20 px. Points
        /// beyond ±3SD are clipped and drawn red. A dashed separator precedes each point that
        /// starts a new lot or file, and a thick line joins consecutive points.
        /// </summary>
        private void DrawPoints(float startX, float startY, DataTable qcrTable, int rowsStart, int rowsEnd, int startSeq, DrawMeanType mt)
        {
            Graphics graph = Graphics.FromImage(this.qcrImage);

            System.Drawing.Drawing2D.Matrix matrixOld = new System.Drawing.Drawing2D.Matrix();
            matrixOld.Translate(startX, startY, System.Drawing.Drawing2D.MatrixOrder.Append);
            graph.Transform = matrixOld;

            int tmp;
            // Swapping lets the range be passed in either order. With an empty table the range
            // becomes -1..0, then the end is clamped to -1 and the Rows.Count check skips drawing.
            if (rowsStart > rowsEnd)
            {
                tmp = rowsStart;
                rowsStart = rowsEnd;
                rowsEnd = tmp;
            }

            if (rowsEnd >= qcrTable.Rows.Count)
            {
                rowsEnd = qcrTable.Rows.Count - 1;
            }

            float colWidth = this.coloumWidth;

            if (qcrTable.Rows.Count > 0)
            {
                int len = rowsEnd - rowsStart + 1;
                float xTemp = 0.0f;

                System.Drawing.PointF[] Pts = new System.Drawing.PointF[len];

                int k = 0;
                for (k = 0; k < Pts.Length; k++)
                {
                    // The first point is at 155 px. The small tick below the -3SD line marks each
                    // column.
                    xTemp = this.LeftMargin + (k + 1) * colWidth;
                    Pts[k].X = xTemp;
                    graph.DrawLine(this.MeanLinePen, xTemp, this.yn3sd - 5, xTemp, this.yn3sd);
                    // The separator sits half a column left of the point, between it and the
                    // previous result.
                    if ((bool)qcrTable.Rows[rowsStart + k]["IsQcChanged"])
                    {
                        graph.DrawLine(this.QcSeparatorPen, xTemp - colWidth / 2, this.yp3sd, xTemp - colWidth / 2, this.yn3sd);
                    }

                    double val = (double)qcrTable.Rows[rowsStart + k]["Value"];
                    double meanAve = (double)qcrTable.Rows[rowsStart + k]["CalcMean"];
                    double sd = (double)qcrTable.Rows[rowsStart + k]["SD"];

                    // When the mean or SD is NaN or infinite no square is drawn, and Pts[k].Y
                    // keeps its default of 0 for the connecting line.
                    if (!double.IsInfinity(meanAve) && !double.IsNaN(meanAve)
                        && !double.IsInfinity(sd) && !double.IsNaN(sd))
                    {
                        if (Math.Abs(sd) > this.Epsilon)
                        {
                            // lv is value units per pixel. Example: mean 12, SD 2 gives lv 0.1; a
                            // value of 14 maps to y = 80 - 2/0.1 = 60, the +1SD line, and 18 maps
                            // to 20, the +3SD line.
                            double lv = sd / (this.sdHeight);
                            if (Math.Abs(val - meanAve) <= Math.Abs(3 * sd) && Math.Abs(lv) > this.Epsilon)
                            {
                                Pts[k].Y = (float)(this.yMean - (val - meanAve) / lv);
                                graph.FillRectangle(this.InControlRectBrush, Pts[k].X - 2, Pts[k].Y - this.RectangleLen / 2, this.RectangleLen, this.RectangleLen);
                            }
                            else
                            {
                                // Outside ±3SD, including the double.MaxValue sentinel, the point
                                // is pinned to the +3SD or -3SD line on its side of the mean and
                                // drawn red.
                                Pts[k].Y = (val > meanAve) ? this.yp3sd : this.yn3sd;
                                graph.FillRectangle(this.OutOfControlRectBrush, Pts[k].X - this.RectangleLen / 2, Pts[k].Y - this.RectangleLen / 2, this.RectangleLen, this.RectangleLen);
                            }
                        }
                        else
                        {
                            // With an SD of about zero no scale exists: any difference from the
                            // mean is drawn red on the +3SD line, and an equal value black on the
                            // -3SD line.
                            if (Math.Abs(val - meanAve) > this.Epsilon)
                            {
                                Pts[k].Y = this.yp3sd;
                                graph.FillRectangle(this.OutOfControlRectBrush, Pts[k].X - this.RectangleLen / 2, Pts[k].Y - this.RectangleLen / 2, this.RectangleLen, this.RectangleLen);
                            }
                            else
                            {
                                Pts[k].Y = this.yn3sd;
                                graph.FillRectangle(this.InControlRectBrush, Pts[k].X - this.RectangleLen / 2, Pts[k].Y - this.RectangleLen / 2, this.RectangleLen, this.RectangleLen);
                            }
                        }
                    }
                }

                // Consecutive points are joined even across a lot or file change; k equals
                // Pts.Length here.
                if (Pts.Length > 1)
                {
                    for (int j = 1; j < k; j++)
                    {
                        graph.DrawLine(this.curvePen, Pts[j - 1], Pts[j]);
                    }
                }
            }

        }

        /// <summary>
        /// Writes the numeric scale for one strip. The top-left statistics and left-side values use
        /// the run of row `left`; the right side uses the run of row `right`, and only when
        /// QcLabelRight has a lot number. Each scale line shows mean + n × SD to two decimals.
        /// Values above 65535 show as ***.
        /// </summary>
        private void DrawQcLabels(float startX, float startY, DataTable qcrTable, int left, int right, DrawMeanType mt)
        {
            if (qcrTable == null || qcrTable.Rows.Count == 0)
            {
                return;
            }

            Graphics graph = Graphics.FromImage(this.qcrImage);

            System.Drawing.Drawing2D.Matrix matrixOld = new System.Drawing.Drawing2D.Matrix();
            matrixOld.Translate(startX, startY, System.Drawing.Drawing2D.MatrixOrder.Append);
            graph.Transform = matrixOld;

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Clamping keeps a print strip's nominal end, such as 61, within the rows that exist.
            if (left > (qcrTable.Rows.Count - 1))
            {
                left = qcrTable.Rows.Count - 1;
            }

            if (right > (qcrTable.Rows.Count - 1))
            {
                right = qcrTable.Rows.Count - 1;
            }

            string cMeanStr = "CalcMean";
            // These statistics come from qcrPoints (CalcMean, SD and CV), not from the QcLabel
            // objects, so overrides made through SetValue show here.
            double mean = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[left][cMeanStr];
            double sd = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[left]["SD"];
            double cv = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[left]["CV"];

            // "0.##" rounds to at most two decimals and drops trailing zeros: 12.3456 prints as
            // 12.35 and 12.5 as 12.5.
            string sMean = (mean > 65535) ? double.MaxValue.ToString("***") : mean.ToString("0.##");
            string sSD = (sd > 65535) ? double.MaxValue.ToString("***") : sd.ToString("0.##");
            string sCV = (cv > 65535) ? double.MaxValue.ToString("***") : cv.ToString("0.##");

            // A short line over the "X" draws the overbar that marks the mean; the text row sits
            // at 10 - 12 + 5 = 3 px.
            graph.DrawLine(System.Drawing.Pens.Black, this.LeftMargin, this.UpMargin - this.scaleLabelFont.Size + 3, this.LeftMargin + this.scaleLabelFont.Size, this.UpMargin - this.scaleLabelFont.Size + 3);
            graph.DrawString("X = " + sMean, this.scaleLabelFont, this.TextBrush, this.LeftMargin, this.UpMargin - this.scaleLabelFont.Size + 5);

            graph.DrawString("SD = " + sSD, this.scaleLabelFont, this.TextBrush, this.LeftMargin + 70, this.UpMargin - this.scaleLabelFont.Size + 5);

            graph.DrawString("CV = " + sCV, this.scaleLabelFont, this.TextBrush, this.LeftMargin + 140, this.UpMargin - this.scaleLabelFont.Size + 5);

            // Example: mean 12, SD 2 gives 18, 16 and 14 above the mean line and 10, 8 and 6 below
            // it, printed at x 50 beside the +3SD..-3SD lines.
            string s3sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 3).ToString("0.##");
            string s2sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 2).ToString("0.##");
            string s1sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 1).ToString("0.##");
            graph.DrawString(s3sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yp3sd - this.halfFontSize);
            graph.DrawString(s2sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yp2sd - this.halfFontSize);
            graph.DrawString(s1sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yp1sd - this.halfFontSize);
            graph.DrawString(sMean, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yMean - this.halfFontSize);

            string n3sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 3).ToString("0.##");
            string n2sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 2).ToString("0.##");
            string n1sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 1).ToString("0.##");
            graph.DrawString(n1sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yn1sd - this.halfFontSize);
            graph.DrawString(n2sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yn2sd - this.halfFontSize);
            graph.DrawString(n3sd, this.scaleLabelFont, this.TextBrush, this.LeftMargin - 70, this.yn3sd - this.halfFontSize);

            // Only CreateQcLabels sets this lot number, and only when a further stretch of data
            // followed the second FileNo group.
            if (this.QcLabelRight.strLotNo == null || this.QcLabelRight.strLotNo.Length == 0)
            {
                return;
            }

            string s = "";
            float xPos = 0.0f;
            mean = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[right][cMeanStr];
            sd = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[right]["SD"];
            cv = (qcrTable == null || qcrTable.Rows.Count == 0) ? 0 : (double)qcrTable.Rows[right]["CV"];

            s = "CV = " + ((cv > 65535) ? double.MaxValue.ToString("***") : cv.ToString("0.##"));
            // The right-hand CV, SD and X texts are placed 70, 140 and 210 px left of the right
            // border, so they read X, SD, CV from left to right.
            xPos = this.qcrImage.Width - this.RightMargin - 70;
            graph.DrawString(s, this.scaleLabelFont, this.TextBrush, xPos, this.UpMargin - this.scaleLabelFont.Size + 5);

            s = "SD = " + ((sd > 65535) ? double.MaxValue.ToString("***") : sd.ToString("0.##"));
            xPos = this.qcrImage.Width - this.RightMargin - 140;
            graph.DrawString(s, this.scaleLabelFont, this.TextBrush, xPos, this.UpMargin - this.scaleLabelFont.Size + 5);

            s = "X = " + ((mean > 65535) ? double.MaxValue.ToString("***") : mean.ToString("0.##"));
            xPos = this.qcrImage.Width - this.RightMargin - 210;
            graph.DrawLine(System.Drawing.Pens.Black, xPos, this.UpMargin - this.scaleLabelFont.Size + 3, xPos + this.scaleLabelFont.Size, this.UpMargin - this.scaleLabelFont.Size + 3);
            graph.DrawString(s, this.scaleLabelFont, this.TextBrush, xPos, this.UpMargin - this.scaleLabelFont.Size + 5);

            // x = width - 115 + 35 = width - 80, to the right of the "+3SD" style names drawn by
            // DrawCurveFrame at width - 115.
            left = this.qcrImage.Width - (this.RightMargin - this.ValueRight) + 35;
            sMean = (mean > 65535) ? double.MaxValue.ToString("***") : mean.ToString("0.##");

            s3sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 3).ToString("0.##");
            s2sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 2).ToString("0.##");
            s1sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean + sd * 1).ToString("0.##");
            n3sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 3).ToString("0.##");
            n2sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 2).ToString("0.##");
            n1sd = (sd > 65535) ? double.MaxValue.ToString("***") : (mean - sd * 1).ToString("0.##");

            graph.DrawString(s3sd, this.scaleLabelFont, this.TextBrush, left, this.yp3sd - this.halfFontSize);
            graph.DrawString(s2sd, this.scaleLabelFont, this.TextBrush, left, this.yp2sd - this.halfFontSize);
            graph.DrawString(s1sd, this.scaleLabelFont, this.TextBrush, left, this.yp1sd - this.halfFontSize);
            graph.DrawString(sMean, this.scaleLabelFont, this.TextBrush, left, this.yMean - this.halfFontSize);
            graph.DrawString(n1sd, this.scaleLabelFont, this.TextBrush, left, this.yn1sd - this.halfFontSize);
            graph.DrawString(n2sd, this.scaleLabelFont, this.TextBrush, left, this.yn2sd - this.halfFontSize);
            graph.DrawString(n3sd, this.scaleLabelFont, this.TextBrush, left, this.yn3sd - this.halfFontSize);
        }

        /// <summary>
        /// Clears the whole bitmap to white and writes the chart label in bold at the mean height
        /// of the first strip; it runs once per DrawPic, before any strip is drawn.
        /// </summary>
        private void DrawBlankImage()
        {
            this.qcrImageGraphics.Clear(System.Drawing.Color.White);

            this.qcrImageGraphics.DrawString(this.strLabel, this.levelLabelFont, this.TextBrush, 5, this.yMean - this.halfFontSize);
        }

        /// <summary>
        /// Draws one strip's frame, translated to (startX, startY): a blue border on each side from
        /// +3SD to -3SD, and horizontal lines between the borders in black for the mean, green for
        /// ±1SD, purple for ±2SD and red for ±3SD. Each line is named on both sides.
        /// </summary>
        private void DrawCurveFrame(float startX, float startY)
        {
            Graphics g = Graphics.FromImage(this.qcrImage);

            System.Drawing.Drawing2D.Matrix matrixOld = new System.Drawing.Drawing2D.Matrix();
            matrixOld.Translate(startX, startY, System.Drawing.Drawing2D.MatrixOrder.Append);
            g.Transform = matrixOld;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // draw the left part of the frame
            g.DrawLine(this.borderPen, this.LeftMargin, this.yp3sd, this.LeftMargin, this.yn3sd);
            g.DrawLine(this.TrinarySDLinePen, this.LeftMargin, this.yp3sd, this.qcrImage.Width - this.RightMargin, this.yp3sd);
            g.DrawLine(this.DoubleSDLinePen, this.LeftMargin, this.yp2sd, this.qcrImage.Width - this.RightMargin, this.yp2sd);
            g.DrawLine(this.SDLinePen, this.LeftMargin, this.yp1sd, this.qcrImage.Width - this.RightMargin, this.yp1sd);
            g.DrawLine(this.MeanLinePen, this.LeftMargin, this.yMean, this.qcrImage.Width - this.RightMargin, this.yMean);
            g.DrawLine(this.SDLinePen, this.LeftMargin, this.yn1sd, this.qcrImage.Width - this.RightMargin, this.yn1sd);
            g.DrawLine(this.DoubleSDLinePen, this.LeftMargin, this.yn2sd, this.qcrImage.Width - this.RightMargin, this.yn2sd);
            g.DrawLine(this.TrinarySDLinePen, this.LeftMargin, this.yn3sd, this.qcrImage.Width - this.RightMargin, this.yn3sd);

            // 120 - 35 = 85, so the names sit between the numeric values at x 50 and the left
            // border at 120.
            float left = this.LeftMargin - this.ValueLeft;
            g.DrawString("+3SD", this.scaleLabelFont, this.TextBrush, left, this.yp3sd - this.halfFontSize);
            g.DrawString("+2SD", this.scaleLabelFont, this.TextBrush, left, this.yp2sd - this.halfFontSize);
            g.DrawString("+SD", this.scaleLabelFont, this.TextBrush, left, this.yp1sd - this.halfFontSize);
            g.DrawLine(System.Drawing.Pens.Black, left,this.yMean-this.halfFontSize-2,left+this.scaleLabelFont.Size,this.yMean-this.halfFontSize-2);
            g.DrawString("X", this.scaleLabelFont, this.TextBrush, left, this.yMean - this.halfFontSize);
            g.DrawString("-SD", this.scaleLabelFont, this.TextBrush, left, this.yn1sd - this.halfFontSize);
            g.DrawString("-2SD", this.scaleLabelFont, this.TextBrush, left, this.yn2sd - this.halfFontSize);
            g.DrawString("-3SD", this.scaleLabelFont, this.TextBrush, left, this.yn3sd - this.halfFontSize);

            // draw the right part of the frame
            g.DrawLine(this.borderPen, this.qcrImage.Width - this.RightMargin, this.yp3sd, this.qcrImage.Width - this.RightMargin, this.yn3sd);
            // Width - (120 - 5) = width - 115, just right of the right border at width - 120.
            float left1 = this.qcrImage.Width - (this.RightMargin - this.ValueRight);
            g.DrawString("+3SD", this.scaleLabelFont, this.TextBrush, left1, this.yp3sd - this.halfFontSize);
            g.DrawString("+2SD", this.scaleLabelFont, this.TextBrush, left1, this.yp2sd - this.halfFontSize);
            g.DrawString("+SD", this.scaleLabelFont, this.TextBrush, left1, this.yp1sd - this.halfFontSize);
            g.DrawLine(System.Drawing.Pens.Black, left1, this.yMean - this.halfFontSize - 2, left1 + this.scaleLabelFont.Size, this.yMean - this.halfFontSize - 2);
            g.DrawString("X", this.scaleLabelFont, this.TextBrush, left1, this.yMean - this.halfFontSize);
            g.DrawString("-SD", this.scaleLabelFont, this.TextBrush, left1, this.yn1sd - this.halfFontSize);
            g.DrawString("-2SD", this.scaleLabelFont, this.TextBrush, left1, this.yn2sd - this.halfFontSize);
            g.DrawString("-3SD", this.scaleLabelFont, this.TextBrush, left1, this.yn3sd - this.halfFontSize);
        }

        /// <summary>
        /// Draws ticks and the numbers 1..markNum along the -3SD line of the first strip. Tick i is
        /// at 120 + i × 35, the x of DrawPoints' point i-1.
        /// </summary>
        private void DrawMark(int markNum)
        {
            float x = 0;

            for (int i = 1; i <= markNum; i++)
            {
                x = this.LeftMargin + i * this.coloumWidth;
                this.qcrImageGraphics.DrawLine(this.MeanLinePen, x, this.yn3sd - 5, x, this.yn3sd);
                this.qcrImageGraphics.DrawString(i.ToString(), this.scaleLabelFont, this.TextBrush, x, this.yn3sd);
            }
        }

        /// <summary>
        /// Disposes the previous bitmap first, so an Image obtained earlier from GetQcrImage cannot
        /// be used after the next DrawPic. Drawing helpers rely on qcrImageGraphics and qcrImage
        /// matching.
        /// </summary>
        private void InitImage(System.Drawing.Size sz)
        {
            if (this.qcrImage != null)
            {
                this.qcrImage.Dispose();
                this.qcrImage = null;
            }
            this.qcrImage = new System.Drawing.Bitmap(sz.Width, sz.Height);
            this.qcrImageGraphics = Graphics.FromImage(this.qcrImage);
            this.qcrImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        }

        /// <summary>
        /// Renders the current data and returns the bitmap size. ForPrint stacks strips of 31
        /// results into a fixed-width image; any other mode draws one strip wide enough for every
        /// result. The DrawMeanType is passed on to DrawPoints and DrawQcLabels.
        /// </summary>
        public SizeF DrawPic(QcGraphDrawType dt, DrawMeanType mt)
        {
            int total = 0;
            if (this.qcrDataView != null && this.qcrDataView.Rows.Count > 0)
            {
                total = this.qcrDataView.Rows.Count;
            }

            // Padding to 31 keeps at least one strip of full width, even with no data.
            if (total < this.recordPerRow)
            {
                total = this.recordPerRow;
            }

            // Rounds up: 40 rows gives (39/31) + 1 = 2 strips, and 31 rows gives 1.
            int times = (((total - 1) / this.recordPerRow) + 1);

            if (dt == QcGraphDrawType.ForPrint)
            {
                // 120 + 120 + 35 × 32 = 1360 px wide. With two strips the height is 2 × 252 = 504.
                this.imageSize.Width = this.LeftMargin + this.RightMargin + this.coloumWidth * (1 + this.recordPerRow);
                this.imageSize.Height = times * this.oneRowGraphHeight;
            }
            else
            {
                // With 40 rows, 240 + 35 × 41 = 1675 px wide and 252 px tall; the extra column is
                // the table's heading column.
                this.imageSize.Width = this.LeftMargin + this.RightMargin + this.coloumWidth * (1 + total);
                this.imageSize.Height = this.oneRowGraphHeight;
            }

            this.InitImage(this.imageSize);

            this.DrawBlankImage();

            int i = 0;

            if (dt == QcGraphDrawType.ForPrint)
            {
                for (i = 0; i < times; i++)
                {
                    this.DrawCurveFrame(this.curveFrameStartX, this.curveFrameStartY + i * this.oneRowGraphHeight);
                    // Strip i covers rows i×31 to i×31+30 and numbers them from i×31+1. The table
                    // always draws 31 columns, so a last partial strip shows blank numbered
                    // columns. The table reads qcrDataView and the points read qcrPoints, which
                    // share one row order.
                    this.DrawQCTable(this.tableStartX, this.tableStartY + i * this.oneRowGraphHeight, this.qcrDataView, i * this.recordPerRow, (i + 1) * this.recordPerRow - 1, this.recordPerRow, i * this.recordPerRow + 1);
                    this.DrawPoints(this.curveFrameStartX, this.curveFrameStartY + i * this.oneRowGraphHeight, this.qcrPoints, i * this.recordPerRow, (i + 1) * this.recordPerRow - 1, i * this.recordPerRow + 1, mt);
                    this.DrawQcLabels(this.curveFrameStartX, this.curveFrameStartY + i * this.oneRowGraphHeight, this.qcrPoints, i * this.recordPerRow, (i + 1) * this.recordPerRow - 1, mt);
                }
            }
            else
            {
                this.DrawCurveFrame(this.curveFrameStartX, this.curveFrameStartY);
                // The table gets at least 31 columns; with fewer rows the remaining columns stay
                // blank.
                this.DrawQCTable(this.tableStartX, this.tableStartY, this.qcrDataView, 0, this.qcrDataView.Rows.Count - 1, this.recordPerRow > this.qcrDataView.Rows.Count ? this.recordPerRow : this.qcrDataView.Rows.Count, 1);

                this.DrawPoints(this.curveFrameStartX, this.curveFrameStartY, this.qcrPoints, 0, this.qcrPoints.Rows.Count - 1, 1, mt);
                this.DrawQcLabels(this.curveFrameStartX, this.curveFrameStartY, this.qcrPoints, 0, this.qcrPoints.Rows.Count - 1, mt);
            }

            return this.imageSize;
        }

        /// <summary>
        /// Returns the bitmap from the last DrawPic, or null before the first one.
        /// </summary>
        public System.Drawing.Image GetQcrImage()
        {
            return this.qcrImage;
        }

        /// <summary>
        /// True when the last InitQcrData produced at least one result row.
        /// </summary>
        public bool HasData()
        {
            if (this.qcrPoints == null || this.qcrPoints.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when any row starts a new lot or file, that is when the data holds more than one
        /// run, because row 0 is never flagged.
        /// </summary>
        public bool IsQcChanged()
        {
            if (this.qcrPoints == null || this.qcrPoints.Rows.Count == 0)
            {
                return false;
            }

            bool ret = false;
            int i = 0;
            for (i = 0; i < this.qcrPoints.Rows.Count; i++)
            {
                if ((bool)(this.qcrPoints.Rows[i]["IsQcChanged"]))
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the statistics at the two ends: "M1" and "S1" return CalcMean and SD of the first
        /// row, "M2" and "S2" those of the last row. Any other name, or no data, returns 0.
        /// </summary>
        public double GetValue(string name)
        {
            double ret = 0;

            if (this.qcrPoints == null || this.qcrPoints.Rows.Count == 0)
            {
                return ret;
            }

            switch (name)
            {
                case "M1":
                    ret = (double)this.qcrPoints.Rows[0]["CalcMean"];
                    break;
                case "M2":
                    ret = (double)this.qcrPoints.Rows[this.qcrPoints.Rows.Count - 1]["CalcMean"];
                    break;
                case "S1":
                    ret = (double)this.qcrPoints.Rows[0]["SD"];
                    break;
                case "S2":
                    ret = (double)this.qcrPoints.Rows[this.qcrPoints.Rows.Count - 1]["SD"];
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// "L1" returns the lot of the first merged row and "L2" the lot of the last; another name
        /// returns "" and no data returns string.Empty.
        /// </summary>
        public string GetLotNo(string name)
        {
            string ret = "";

            if (this.qcrData == null || this.qcrData.Rows.Count == 0)
            {
                return string.Empty;
            }

            switch (name)
            {
                case "L1":
                    ret = this.qcrData.Rows[0]["LotNo"].ToString();
                    break;
                case "L2":
                    ret = this.qcrData.Rows[this.qcrData.Rows.Count - 1]["LotNo"].ToString();
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// "E1" and "E2" return the first or last row's expiry date as yyyy-MM-dd. DateTime.Parse
        /// throws a FormatException for text it cannot read.
        /// </summary>
        public string GetExpDate(string name)
        {
            string ret = "";

            if (this.qcrData == null || this.qcrData.Rows.Count == 0)
            {
                return string.Empty;
            }

            // Year 9898 marks "no name matched" and returns an empty string; a stored expiry date
            // in that year is treated the same way.
            System.DateTime dt = new System.DateTime(9898, 01, 01);
            switch (name)
            {
                case "E1":
                    dt = System.DateTime.Parse(this.qcrData.Rows[0]["ExpDate"].ToString());
                    break;
                case "E2":
                    dt = System.DateTime.Parse(this.qcrData.Rows[this.qcrData.Rows.Count - 1]["ExpDate"].ToString());
                    break;
                default:
                    break;
            }

            if (dt.Year == 9898)
            {
                return string.Empty;
            }

            ret = dt.ToString("yyyy-MM-dd");

            return ret;
        }

        /// <summary>
        /// Overrides CalcMean or SD for the whole first or last run; CV and IsSdValid are left as
        /// they were. The new values are used by the next DrawPic and returned by GetValue.
        /// </summary>
        public void SetValue(string name, double value)
        {
            if (this.qcrPoints == null || this.qcrPoints.Rows.Count == 0)
            {
                return;
            }

            int i = 0;

            switch (name)
            {
                // Walks forward from row 0 up to, but not including, the first change row; with no
                // change row every row is updated.
                case "M1":
                    for (i = 0; i < this.qcrPoints.Rows.Count; i++)
                    {
                        if ((bool)this.qcrPoints.Rows[i]["IsQcChanged"])
                        {
                            break;
                        }
                        this.qcrPoints.Rows[i]["CalcMean"] = value;
                    }
                    break;
                // Walks back from the last row and includes the change row that starts the last
                // run; with no change row every row is updated.
                case "M2":
                    for (i = this.qcrPoints.Rows.Count - 1; i >= 0; i--)
                    {
                        this.qcrPoints.Rows[i]["CalcMean"] = value;
                        if ((bool)this.qcrPoints.Rows[i]["IsQcChanged"])
                        {
                            break;
                        }
                    }
                    break;
                case "S1":
                    for (i = 0; i < this.qcrPoints.Rows.Count; i++)
                    {
                        if ((bool)this.qcrPoints.Rows[i]["IsQcChanged"])
                        {
                            break;
                        }
                        this.qcrPoints.Rows[i]["SD"] = value;

                    }
                    break;
                case "S2":
                    for (i = this.qcrPoints.Rows.Count - 1; i >= 0; i--)
                    {
                        this.qcrPoints.Rows[i]["SD"] = value;
                        if ((bool)this.qcrPoints.Rows[i]["IsQcChanged"])
                        {
                            break;
                        }

                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// One strip's height, 252 px, the same step DrawPic uses between print strips.
        /// </summary>
        public int GetPrintRowHeight()
        {
            return this.oneRowGraphHeight;
        }
	}
}
