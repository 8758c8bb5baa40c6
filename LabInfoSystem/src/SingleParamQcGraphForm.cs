/*
 * Displays a quality-control chart for one test item and prints it. The user picks an instrument,
 * then a month, file number, lot and item, and each choice queries the next list through the data
 * managers. Choosing an item runs DrawPic. DrawPic loads the lot's control rows and the item's
 * results, and keeps only the results within the stored mean ± range to compute mean, SD and CV.
 * It then reloads every result and plots it against fixed ±1/2/3 SD bands on an off-screen bitmap,
 * which the paint and scroll handlers copy into picBody. The DbParameter fields hold the last
 * chosen keys and are shared by drawing, printing and saving the out-of-control notes. qcrData is
 * overwritten with the filtered table and then reloaded unfiltered, so code that reads it depends
 * on the order of these steps. PreparePrintDataEx redoes the same statistics with the mean from
 * the last screen draw. It builds print pages of 30 results each as PNG files, plus a header
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Quavito.Controls;
using Quavito.DAL;
using JalleTec;

using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.UI.QC;

namespace LabInfoSystem
{
    public partial class SingleParamQcGraphForm : Quavito.Controls.QuavitoForm
    {
        #region define

        /// <summary>
        /// Tolerance for treating a double as zero or equal; used for stored mean and range, SD,
        /// and matching a value to the mean.
        /// </summary>
        readonly float Epsilon = 0.00001f;
        /// <summary>
        /// A width of 1 is used for the mean and SD band pens; the axis and the result curve use
        /// the 1.8 width.
        /// </summary>
        readonly float ThinLineWidth = 1;
        readonly float ThickLineWidth = 1.8f;
        /// <summary>
        /// Side length in pixels of the square marker at each result; most markers are placed by
        /// subtracting half of it from the point's x and y.
        /// </summary>
        readonly float RectangleLen = 6;

        /// <summary>
        /// The axis is blue, the ±1SD lines green, the ±2SD lines purple and the ±3SD lines red;
        /// the mean line and the result curve are black.
        /// </summary>
        readonly Color BorderColor = Color.Blue;
        readonly Color CurveColor = Color.Black;
        readonly Color MeanColor = Color.Black;
        readonly Color SDColor = Color.Green;
        readonly Color DoubleSDColor = Color.Purple;
        readonly Color TrinarySDColor = Color.Red;

        /// <summary>
        /// The vertical axis, the start of every band line and the listing under the screen chart
        /// are all measured from x = 120. A RightMargin of 0 lets the band lines run to the
        /// bitmap's right edge.
        /// </summary>
        readonly float LeftMargin = 120;
        readonly float RightMargin = 0;
        readonly float UpMargin = 20;
        /// <summary>
        /// Smallest chart bitmap; DrawPic widens it when there are many results but keeps the 550
        /// px height.
        /// </summary>
        readonly int BodyWidth = 900;
        readonly int BodyHeight = 550;

        /// <summary>
        /// Horizontal pixels between consecutive result points; point i is drawn at LeftMargin +
        /// (i+1)*Step.
        /// </summary>
        readonly float Step = 24;

        /// <summary>
        /// Horizontal distance from LeftMargin back to the "+3SD", "X" and other axis labels.
        /// </summary>
        readonly float ValueX = 35;		//SD的Label位置

        /// <summary>
        /// yMean lies at UpMargin + 160 = 180 px; with 50 px per SD the ±3SD lines fall at 30 and
        /// 330 px.
        /// </summary>
        readonly float meanHeight = 160;
        readonly float sdHeight = 50;

        /// <summary>
        /// Band line heights, set once in the constructor and read by both screen and print
        /// drawing: the mean at 180, +1SD 130, +2SD 80, +3SD 30, -1SD 230, -2SD 280, -3SD 330.
        /// </summary>
        float yMean;
        float yp3sd;
        float yp2sd;
        float yp1sd;
        float yn1sd;
        float yn2sd;
        float yn3sd;

        /// <summary>
        /// The font is created with GraphicsUnit.Pixel, so this is 12 pixels, and halfFontSize is
        /// 6.
        /// </summary>
        readonly float FontSize = 12;
        float halfFontSize;

        /// <summary>
        /// Results plotted within 3 SD get black markers; results clamped to a ±3SD line get red
        /// ones.
        /// </summary>
        readonly Brush TextBrush = Brushes.Black;
        readonly Brush InControlRectBrush = Brushes.Black;
        readonly Brush OutOfControlRectBrush = Brushes.Red;
        readonly Font font;

        /// <summary>
        /// These pens are built in the constructor from the colours and widths above and are
        /// released in the finalizer.
        /// </summary>
        readonly Pen MeanLinePen;
        readonly Pen SDLinePen;
        readonly Pen DoubleSDLinePen;
        readonly Pen TrinarySDLinePen;

        readonly Pen borderPen;
        readonly Pen curvePen;

        /// <summary>
        /// Off-screen bitmap for the screen chart, copied by the paint and scroll handlers. DrawPic
        /// replaces it, so bodyImageGraphics must be recreated for each new bitmap.
        /// </summary>
        Image bodyImage;
        Graphics bodyImageGraphics;

        //质控图数据
        DataTable qccData;			//质控主文件
        /// <summary>
        /// qccData holds the lot's control rows, one per item Name with its stored Mean, Range and
        /// ClassCode. qcrData holds one item's results: DrawPic and the print builders replace it
        /// with the in-range subset for the statistics, then reload it.
        /// </summary>
        DataTable qcrData;			//质控信息

        //质控图显示时所需（影响质控图的参数）
        IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccItem);
        /// <summary>
        /// The result manager runs both the per-item result query and the "1=0" query that yields
        /// an empty table with the result columns.
        /// </summary>
        IDataManager qcrManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.Qcr);
        /// <summary>
        /// These five parameters are passed directly to queries. They stay DBNull until a lot
        /// choice or a draw sets them, and they keep the last drawn chart's keys for printing and
        /// saving.
        /// </summary>
        DbParameter instrument;		//仪器
        DbParameter qcMonth;				//质控月份
        DbParameter fileNo;				//文件号
        DbParameter lotNo;					//批号
        DbParameter itemCode;					//项目
        // The instrument whose months the month list holds.
        private object monthsInstrument;

        /// <summary>
        /// Client point of the previous click, compared with each new click in the click handler.
        /// </summary>
        Point lastMouseLocation = new Point(0, 0);
        /// <summary>
        /// Declared limit on results; none of the drawing paths here read it.
        /// </summary>
        readonly int maxQcrNum = 300;
        /// <summary>
        /// Pixel tolerance for click hit tests and for ignoring repeated clicks near the last one.
        /// </summary>
        readonly int mistyLimit = 5;

        /// <summary>
        /// Rights table for this form, filled in the constructor and checked by ShowWindow.
        /// </summary>
        FunctionLayer.AccessControl.IAccessControl iAccess;

        /// <summary>
        /// Created in code, not in the designer. Their Value is the pixel offset into the chart
        /// bitmap used by the paint and scroll handlers.
        /// </summary>
        VScrollBar vScrollBar;
        HScrollBar hScrollBar;

        /// <summary>
        /// Bitmap position and raw value of each plotted result, filled by DrawPic. qcrNum says how
        /// many entries the click search may scan.
        /// </summary>
        QcPoint[] qcPoints;
        int qcrNum; //质控图上的点个数
        ToolTip qcValueTip = new ToolTip();
        /// <summary>
        /// Mean from the last DrawPic that reached the statistics step, whether calculated or
        /// typed; both print builders reuse it instead of recomputing.
        /// </summary>
        double drawMeanValue;
        /// <summary>
        /// The mean mode of the last completed draw, reused when the chart is redrawn after item
        /// order changes.
        /// </summary>
        DrawMeanType CurrentMeanType = DrawMeanType.cacul;
        #endregion

        #region 代码界面初始化

        /// <summary>
        /// Query parameters start as DBNull; printing refuses to run while any of instrument, file,
        /// lot or item is still DBNull, which means no chart was chosen yet.
        /// </summary>
        public SingleParamQcGraphForm()
        {
            // The designer controls must exist before their texts, key handlers and event
            // subscriptions below are attached.
            InitializeComponent();
            this.InitMultiLanguage();
            this.InitKeyEnterEvents();

            // The click handler is named MouseMove but is attached to MouseClick, so value tips
            // appear only on clicks.
            this.Load += new System.EventHandler(this.QcGraphForm_Load);
            this.picBody.ClientSizeChanged += new EventHandler(picBody_ClientSizeChanged);
            this.picBody.Paint += new System.Windows.Forms.PaintEventHandler(this.picBoxBody_Paint);
            this.picBody.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picBoxBody_MouseMove);

            this.iAccess = new FormAccessControl();
            // Only the administrator and input groups get ShowWindow rights; ShowWindow checks
            // them before displaying the form.
            this.iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            this.iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.InputGroup, true);

            // Each parameter name matches an @ placeholder in the condition strings used by the
            // queries, and the factory creates parameters of the provider's own type.
            instrument = DataAccess.CreateParameter();
            instrument.ParameterName = "@Instrument";
            instrument.DbType = DbType.String;
            instrument.Value = DBNull.Value;

            qcMonth = DataAccess.CreateParameter();
            qcMonth.ParameterName = "@QcMonth";
            qcMonth.DbType = DbType.String;
            qcMonth.Value = DBNull.Value;

            fileNo = DataAccess.CreateParameter();
            fileNo.ParameterName = "@FileNo";
            fileNo.DbType = DbType.String;
            fileNo.Value = DBNull.Value;

            lotNo = DataAccess.CreateParameter();
            lotNo.ParameterName = "@LotNo";
            lotNo.DbType = DbType.String;
            lotNo.Value = DBNull.Value;

            itemCode = DataAccess.CreateParameter();
            itemCode.ParameterName = "@ItemCode";
            itemCode.DbType = DbType.String;
            itemCode.Value = DBNull.Value;

            // Both bars start hidden; DisplayScrollBars decides later whether the chart needs
            // them.
            vScrollBar = new VScrollBar();
            vScrollBar.Dock = DockStyle.Right;
            vScrollBar.Visible = false;

            hScrollBar = new HScrollBar();
            hScrollBar.Dock = DockStyle.Bottom;
            hScrollBar.Visible = false;

            vScrollBar.Scroll += new ScrollEventHandler(HandleVerticalScroll);
            hScrollBar.Scroll += new ScrollEventHandler(HandleHorizonScroll);

            // Added as children of picBody, so they dock over the picture's own right and bottom
            // edges.
            picBody.Controls.Add(this.hScrollBar);
            picBody.Controls.Add(this.vScrollBar);

            //画布
            font = new Font("Times New Roman", FontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            // With the 12 px font this is 6, and subtracting it from a line's y centres a label
            // vertically on that line.
            halfFontSize = font.Size / 2;

            // Each SD level gets its own pen so the band colours differ on screen and in print.
            MeanLinePen = new Pen(MeanColor, ThinLineWidth);
            SDLinePen = new Pen(SDColor, ThinLineWidth);
            DoubleSDLinePen = new Pen(DoubleSDColor, ThinLineWidth);
            TrinarySDLinePen = new Pen(TrinarySDColor, ThinLineWidth);

            borderPen = new Pen(BorderColor, ThickLineWidth);
            curvePen = new Pen(CurveColor, ThickLineWidth);


            // A first 900×550 bitmap exists so DrawBlankImage and the paint handler have an image
            // before any chart is drawn.
            bodyImage = new Bitmap(BodyWidth, BodyHeight);
            bodyImageGraphics = Graphics.FromImage(bodyImage);
            bodyImageGraphics.SmoothingMode = SmoothingMode.HighQuality;

            // All band positions come from one mean line and a fixed 50 px per SD, so screen and
            // print charts share the same vertical layout.
            yMean = UpMargin + meanHeight;
            yp3sd = yMean - 3 * sdHeight;
            yp2sd = yMean - 2 * sdHeight;
            yp1sd = yMean - 1 * sdHeight;
            yn1sd = yMean + 1 * sdHeight;
            yn2sd = yMean + 2 * sdHeight;
            yn3sd = yMean + 3 * sdHeight;

            // txtMean is where DrawPic writes the calculated mean and where Input mode reads a
            // typed one.
            this.txtMean.ReInitFloatBox("F3");
            // Tab from the read-only expiry date jumps focus to the out-of-control notes.
            this.txtExpDate.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Tab)
                {
                    this.richTxtOutofControl.Focus();
                }
            };
        }
        /// <summary>
        /// 多语言显示
        /// </summary>
        public void InitMultiLanguage()
        {
            // Sets every visible text from resource keys named after this form and the control; it
            // runs from the constructor, before Load.
            this.btn_PrintView.Text = ResourceManager.GetString("SingleParamQcGraphForm.btn_PrintView.Text");
            this.btnSave.Text = ResourceManager.GetString("SingleParamQcGraphForm.btnSave.Text");
            this.btnExit.Text = ResourceManager.GetString("SingleParamQcGraphForm.btnExit.Text");
            this.btnPrint.Text = ResourceManager.GetString("SingleParamQcGraphForm.btnPrint.Text");

            this.grpOutOfControl.Text = ResourceManager.GetString("SingleParamQcGraphForm.grpOutOfControl.Text");
            this.richTxtOutofControl.Text = ResourceManager.GetString("SingleParamQcGraphForm.richTxtOutofControl.Text");

            this.lblItem.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblItem.Text");
            this.lblLevel.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblLevel.Text");
            this.lblExpDate.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblExpDate.Text");
            this.lblLotNo.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblLotNo.Text");
            this.lblFileNo.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblFileNo.Text");
            this.lblQcMonth.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblQcMonth.Text");
            this.lblInstrument.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblInstrument.Text");

            this.Text = ResourceManager.GetString("SingleParamQcGraphForm.Text");

            this.btnSetMeanValue.Text = ResourceManager.GetString("SingleParamQcGraphForm.btnSetMeanValue.Text");

            this.lblMeanValue.Text = ResourceManager.GetString("SingleParamQcGraphForm.lblMeanValue.Text");
            this.btnSetQcItemsOrder.Text = ResourceManager.GetString("SingleParamQcGraphForm.btnSetQcItemsOrder.Text");
        }
        #endregion

        #region 窗体及控件事件

        /// <summary>
        /// Reads picBody.Image, which DrawBlankImage and DrawPic keep pointing at the current chart
        /// bitmap.
        /// </summary>
        private void picBoxBody_Paint(object sender, PaintEventArgs e)
        {
            // Copies only the invalidated region from the chart bitmap, offset by the scroll bar
            // values, so the visible window follows the scroll position without repainting the
            // whole image.
            e.Graphics.DrawImage(
                picBody.Image,
                e.ClipRectangle,
                new Rectangle(e.ClipRectangle.X + hScrollBar.Value, e.ClipRectangle.Y + vScrollBar.Value,
                        e.ClipRectangle.Width, e.ClipRectangle.Height),
                GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Takes the cursor position at click time instead of the event's location, and may show
        /// the value of a nearby marker for three seconds.
        /// </summary>
        private void picBoxBody_MouseMove(object sender, EventArgs e)
        {
            double value = 0;
            // Cursor.Position is in screen coordinates; PointToClient makes it relative to
            // picBody.
            Point p = picBody.PointToClient(Cursor.Position);

            // Moves of less than mistyLimit (5 px) on either axis since the last click only update
            // the remembered location and show no tip, so two clicks at nearly the same spot do
            // not both pop the tooltip.
            if (Math.Abs(this.lastMouseLocation.X - p.X) < mistyLimit ||
                Math.Abs(this.lastMouseLocation.Y - p.Y) < mistyLimit)
            {
                this.lastMouseLocation = p;
                return;
            }

            // qcPoints hold bitmap coordinates, so the client point is shifted by the scroll
            // offsets before matching; the tip position is shifted back afterwards and raised 16
            // px so it sits above the point.
            p.Offset(hScrollBar.Value, vScrollBar.Value);

            if (FindNearestPoint(p, out value))
            {
                // ShowAlways lets the tip appear even when this form is not the active window.
                qcValueTip.ShowAlways = true;

                p.Offset(-hScrollBar.Value, -vScrollBar.Value - 16);

                string strValue = null;
                // Values above 65535 or below 0 are shown as "***" in the tip; the chart table
                // uses the same limits at 65535 but the printed tables use 65532.
                if (Math.Abs(value) > 65535 || value < 0)
                {
                    strValue = "***";
                }
                else
                {
                    strValue = value.ToString();
                }
                // The tip stays for 3000 ms at the scroll-adjusted point, above the marker.
                qcValueTip.Show(strValue, picBody,
                    p, 3000);
            }
        }

        /// <summary>
        /// 在该位置找最近的point
        /// 返回该point的value
        /// 
        /// </summary>
        private bool FindNearestPoint(Point p, out double value)
        {
            bool found = false;
            value = 0;

            // qcrNum is 0 until a chart has been drawn, so clicks before then find nothing.
            if (qcrNum <= 0)
            {
                found = false;
            }
            else
            {
                // Returns the first point within mistyLimit on both axes, not the nearest one.
                // Markers are 24 px apart horizontally, so with a 5 px tolerance at most one can
                // match a click.
                for (int i = 0; i < qcrNum; i++)
                {
                    if (Math.Abs(p.X - qcPoints[i].Location.X) <= mistyLimit &&
                        Math.Abs(p.Y - qcPoints[i].Location.Y) <= mistyLimit)
                    {
                        value = qcPoints[i].Value;
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="opt"></param>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            // If the group lacks the right, the form is not shown, DialogResult becomes Cancel and
            // a permission message appears.
            if (this.iAccess.Verify<FormAccessControl.Operation>(opt, groupId))
            {
                this.Show();
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void QcGraphForm_Load(object sender, EventArgs e)
        {
            // The instrument list is loaded before the selections are cleared and before the
            // cascade handlers are attached, so filling the lists does not start queries.
            UpdateInstrument();

            // Paints the empty grid into the first 900×550 bitmap and gives it to picBody, so
            // Paint has an image from the start.
            DrawBlankImage();

            // Setting -1 leaves every combo without a selection, so DrawPic shows the choose-first
            // message until all are picked.
            comboInstrument.SelectedIndex = -1;
            comboQcMonth.SelectedIndex = -1;
            comboFileNo.SelectedIndex = -1;
            comboLotNo.SelectedIndex = -1;
            comboItem.SelectedIndex = -1;

            //验证条件
            this.comboInstrument.SelectionChangeCommitted += new EventHandler(comboInstrument_SelectionChangeCommitted);
            // Mono raises SelectionChangeCommitted for a mouse choice only; a keyboard choice ends with
            // DropDownClosed (open list) or a KeyUp (closed list) alone, where the months are loaded
            // unless they are already listed.
            EventHandler keyboardChoice = (s, ev) => { if (comboInstrument.SelectedValue != null && !comboInstrument.SelectedValue.Equals(monthsInstrument)) UpdateQcMonth(); };
            // DropDownClosed and KeyUp share one check against monthsInstrument, so a mouse choice
            // that already loaded the months through SelectionChangeCommitted is not queried
            // again.
            this.comboInstrument.DropDownClosed += keyboardChoice;
            this.comboInstrument.KeyUp += new KeyEventHandler(keyboardChoice);
            // Value-change events drive the cascade: month fills file numbers, file fills lots,
            // lot fills items, and the item change redraws the chart.
            this.comboQcMonth.SelectedValueChanged += new EventHandler(comboQcMonth_SelectionChangeCommitted);
            this.comboFileNo.SelectedValueChanged += new EventHandler(comboFileNo_SelectedIndexChanged);
            this.comboLotNo.SelectedValueChanged += new EventHandler(comboLotNo_SelectedIndexChanged);
            // The item combo holds plain strings with no ValueMember, so it follows
            // SelectedIndexChanged instead of a value change.
            this.comboItem.SelectedIndexChanged += new EventHandler(comboItem_SelectedIndexChanged);
        }

        #region 滚动条事件
        /// <summary>
        /// Bar visibility and ranges both depend on the box size compared with picBody.Image, so
        /// both are recomputed on every resize.
        /// </summary>
        private void picBody_ClientSizeChanged(object sender, EventArgs e)
        {
            DisplayScrollBars();
            SetScrollBarValues();
        }

        /// <summary>
        /// For example, with a 1560 px chart, an 800 px wide box and a 17 px vertical bar, 800 is
        /// not greater than 1543, so the horizontal bar is shown.
        /// </summary>
        public void DisplayScrollBars()
        {
            // The horizontal bar is shown only when the image is wider than the box after allowing
            // for the vertical bar's width; the vertical bar is decided the same way.
            if (picBody.Width > (picBody.Image.Width - this.vScrollBar.Width))
            {
                hScrollBar.Visible = false;
            }
            else
            {
                hScrollBar.Visible = true;
            }
            if (picBody.Height > (picBody.Image.Height - this.hScrollBar.Height))
            {
                vScrollBar.Visible = false;
            }
            else
            {
                vScrollBar.Visible = true;
            }
        }

        /// <summary>
        /// Example: a 1560 px image in a box whose right edge is at 860 gives Maximum 700,
        /// LargeChange 233 and SmallChange 116, and Maximum becomes 933.
        /// </summary>
        public void SetScrollBarValues()
        {
            vScrollBar.Minimum = 0;
            hScrollBar.Minimum = 0;
            Size s = picBody.Image.Size;

            if (s.Width - picBody.ClientSize.Width > 0)
            {
                // The range is the image width less the box's right edge; LargeChange is then
                // added because a scroll bar's reachable value stops at Maximum - LargeChange + 1.
                hScrollBar.Maximum = picBody.Image.Size.Width - picBody.Right;
            }
            hScrollBar.LargeChange = hScrollBar.Maximum / 3;
            hScrollBar.SmallChange = hScrollBar.Maximum / 6;
            hScrollBar.Maximum += hScrollBar.LargeChange;


            Size s2 = picBody.Image.Size;
            if (s2.Height - picBody.ClientSize.Height > 0)
            {
                // Integer division applies below: a vertical Maximum of 50 gives LargeChange 0 and
                // SmallChange 0, since 50/27 and 50/54 both truncate to 0.
                vScrollBar.Maximum = picBody.Image.Size.Height - picBody.Bottom;
            }
            // The vertical bar moves in 1/27 and 1/54 of its range, much finer steps than the
            // horizontal 1/3 and 1/6.
            vScrollBar.LargeChange = vScrollBar.Maximum / 27;
            vScrollBar.SmallChange = vScrollBar.Maximum / 54;
            vScrollBar.Maximum += vScrollBar.LargeChange;
        }

        /// <summary>
        /// Paints the visible part of the bitmap straight onto the box at the new offset, without
        /// waiting for a Paint event.
        /// </summary>
        private void HandleHorizonScroll(object sender, ScrollEventArgs se)
        {
            // Source and destination rectangles are the same size, so the copy is 1:1 from the
            // scroll offsets. The height excludes the horizontal bar while it is visible.
            Graphics g = picBody.CreateGraphics();

            Rectangle destRect = new Rectangle(0, 0,
                   picBody.Right, picBody.Bottom - (hScrollBar.Visible == true ? hScrollBar.Height : 0));

            Rectangle srcRect = new Rectangle(hScrollBar.Value, vScrollBar.Value,
                    picBody.Right, picBody.Bottom - (hScrollBar.Visible == true ? hScrollBar.Height : 0));

            g.DrawImage(bodyImage, destRect, srcRect, GraphicsUnit.Pixel);
            // Update handles any pending invalidation at once, so areas waiting for Paint are
            // redrawn from the bitmap right away.
            picBody.Update();

        }

        /// <summary>
        /// Same copy as the horizontal handler; either bar's move repaints using both current
        /// offsets.
        /// </summary>
        private void HandleVerticalScroll(object sender, ScrollEventArgs se)
        {
            Graphics g = picBody.CreateGraphics();

            Rectangle destRect = new Rectangle(0, 0,
                   picBody.Right, picBody.Bottom - (hScrollBar.Visible == true ? hScrollBar.Height : 0));

            Rectangle srcRect = new Rectangle(hScrollBar.Value, vScrollBar.Value,
                    picBody.Right, picBody.Bottom - (hScrollBar.Visible == true ? hScrollBar.Height : 0));

            g.DrawImage(bodyImage, destRect, srcRect, GraphicsUnit.Pixel);
            picBody.Update();
        }
        #endregion

        /// <summary>
        /// Requeries the instrument list each time it runs, so instruments added since Load appear.
        /// </summary>
        private void comboInstrument_DropDown(object sender, EventArgs e)
        {
            UpdateInstrument();
        }

        /// <summary>
        /// Committing a choice with the mouse loads the months for that instrument.
        /// </summary>
        private void comboInstrument_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateQcMonth();
        }

        /// <summary>
        /// On a database error the message is shown and the old list stays bound. Here the table is
        /// bound before the display and value members are set, the reverse of the lists that
        /// follow.
        /// </summary>
        private void UpdateInstrument()
        {
            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QcInstrument);
            DataTable returnTable = null;
            try
            {
                // No condition string is passed, so the query is not filtered by any selection.
                returnTable = manager.SynQuery(null);
            }
            catch (DbException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.comboInstrument.DataSource = returnTable;
            this.comboInstrument.DisplayMember = "Instrument";
            this.comboInstrument.ValueMember = "Instrument";
        }

        /// <summary>
        /// Records the instrument before querying, so the keyboard handler in Load can tell that
        /// the month list already belongs to it.
        /// </summary>
        private void UpdateQcMonth()
        {
            monthsInstrument = comboInstrument.SelectedValue;
            // A missing selection becomes an empty string, not DBNull, so the query runs and
            // returns no rows. The lists are queried with their own parameters; the shared ones
            // change only with a chosen lot, so a note is saved under the shown chart's keys.
            DbParameter instrument = QcGraphForm.CreateQueryParameter(this.instrument, comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString());

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QcQcMonthOfInstrument);
            DataTable returnTable = null;
            try
            {
                returnTable = manager.SynQuery(" Instrument=@Instrument", instrument);
            }
            catch (DbException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Members before the source: Mono raises no SelectedValueChanged when ValueMember is set
            // after it, and the chain to the next list would stop at a DataRowView value.
            this.comboQcMonth.DisplayMember = "QcMonth";
            this.comboQcMonth.ValueMember = "QcMonth";
            this.comboQcMonth.DataSource = returnTable;
        }

        /// <summary>
        /// A month change loads the file numbers for the current instrument and month.
        /// </summary>
        private void comboQcMonth_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateFileNo();
        }


        /// <summary>
        /// Reads the instrument and month from the combos, not from the shared fields, so the list
        /// follows what is on screen even before any lot has been chosen.
        /// </summary>
        private void UpdateFileNo()
        {
            DbParameter instrument = QcGraphForm.CreateQueryParameter(this.instrument, comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString());
            DbParameter qcMonth = QcGraphForm.CreateQueryParameter(this.qcMonth, comboQcMonth.SelectedValue == null ? string.Empty : comboQcMonth.SelectedValue.ToString());

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QcFileNoOfQcMonth);
            DataTable returnTable = null;
            try
            {
                returnTable = manager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth", instrument, qcMonth);
            }
            catch (DbException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.comboFileNo.DisplayMember = "FileNo";
            this.comboFileNo.ValueMember = "FileNo";
            this.comboFileNo.DataSource = returnTable;
        }

        private void comboFileNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLotNo();
        }

        /// <summary>
        /// Filters by instrument, month and file; any missing choice becomes an empty string, which
        /// matches no rows.
        /// </summary>
        private void UpdateLotNo()
        {
            DbParameter instrument = QcGraphForm.CreateQueryParameter(this.instrument, comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString());
            DbParameter qcMonth = QcGraphForm.CreateQueryParameter(this.qcMonth, comboQcMonth.SelectedValue == null ? string.Empty : comboQcMonth.SelectedValue.ToString());
            DbParameter fileNo = QcGraphForm.CreateQueryParameter(this.fileNo, comboFileNo.SelectedValue == null ? string.Empty : comboFileNo.SelectedValue.ToString());

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QcLotNoOfQcFileNo);
            DataTable returnTable = null;
            try
            {
                returnTable = manager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo ",
                    instrument, qcMonth, fileNo);
            }
            catch (DbException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.comboLotNo.DisplayMember = "LotNo";
            this.comboLotNo.ValueMember = "LotNo";
            this.comboLotNo.DataSource = returnTable;
        }

        private void comboLotNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item list is rebuilt first; choosing its first entry redraws the chart before
            // the saved out-of-control notes for this lot are loaded.
            UpdateItemCode();
            // GetQcOutliner below queries with these four shared parameters, so they must hold the
            // lot that was just chosen.
            instrument.Value = comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString();
            qcMonth.Value = comboQcMonth.SelectedValue == null ? string.Empty : comboQcMonth.SelectedValue.ToString();
            fileNo.Value = comboFileNo.SelectedValue == null ? string.Empty : comboFileNo.SelectedValue.ToString();
            lotNo.Value = comboLotNo.SelectedValue == null ? string.Empty : comboLotNo.SelectedValue.ToString();

            // Replaces any notes typed for the previous lot with the stored notes for this one, or
            // with an empty string.
            this.richTxtOutofControl.Text = GetQcOutliner();
        }

        /// <summary>
        /// Fills the item list by hand from the Name column instead of binding a table, so
        /// PutToFirst can reorder the plain string entries.
        /// </summary>
        private void UpdateItemCode()
        {
            instrument.Value = comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString();
            qcMonth.Value = comboQcMonth.SelectedValue == null ? string.Empty : comboQcMonth.SelectedValue.ToString();
            fileNo.Value = comboFileNo.SelectedValue == null ? string.Empty : comboFileNo.SelectedValue.ToString();
            lotNo.Value = comboLotNo.SelectedValue == null ? string.Empty : comboLotNo.SelectedValue.ToString();

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccAllItemcode);
            DataTable returnTable = null;
            try
            {
                returnTable = manager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo",
                    instrument, qcMonth, fileNo, lotNo);
            }
            catch (DbException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            comboItem.Items.Clear();
            foreach (DataRow iRow in returnTable.Rows)
            {
                comboItem.Items.Add(iRow["Name"]);
            }

            //放到前面
            PutToFirst(comboItem.Items, "PLT");
            // Each call moves its name to the front, so the last call ends up first. The list
            // becomes WBC, RBC, HGB, HCT, MCV, PLT for those present, then the rest in query
            // order.
            PutToFirst(comboItem.Items, "MCV");
            PutToFirst(comboItem.Items, "HCT");
            PutToFirst(comboItem.Items, "HGB");
            PutToFirst(comboItem.Items, "RBC");
            PutToFirst(comboItem.Items, "WBC");

            // Selecting index 0 raises SelectedIndexChanged, which draws the chart for the first
            // item.
            if (comboItem.Items.Count > 0)
            {
                comboItem.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Does nothing when the name is not in the list.
        /// </summary>
        private void PutToFirst(ComboBox.ObjectCollection items, string item)
        {
            // IndexOf compares by Equals, so a name must match the stored Name exactly to be
            // moved; the found entry is removed and the given string is inserted at index 0.
            int index = items.IndexOf(item);
            if (index >= 0)
            {
                items.RemoveAt(index);
                items.Insert(0, item);
            }
        }
        #endregion

        #region 质控图(显示)
        //只要测试项目发生改变就重画质控图
        private void comboItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception during drawing is shown in a message box instead of escaping the
                // event handler.
                DrawPic(DrawMeanType.cacul);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Redraws in calculated mode, which replaces any typed mean in txtMean.
        /// </summary>
        private void btnDraw_Click(object sender, EventArgs e)
        {
            DrawPic(DrawMeanType.cacul);
        }

        /// <summary>
        /// 绘制质控图
        /// </summary>
        /// <returns></returns>
        private void DrawPic(DrawMeanType meanType)
        {
            // Clears the old chart first, so a failed selection check or missing data leaves a
            // blank grid rather than a stale chart.
            DrawBlankImage();

            // A missing selection stops the draw before the shared parameters are written, so
            // printing and saving still use the keys of the previous chart.
            if (comboInstrument.SelectedValue == null ||
                comboQcMonth.SelectedValue == null ||
                comboFileNo.SelectedValue == null ||
                comboLotNo.SelectedValue == null ||
                comboItem.SelectedIndex < 0)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraphForm.PleaseChooseFileNoorLotNo.Message"),
                    ResourceManager.GetString("QcGraphForm.PleaseChooseFileNoorLotNo.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //选择仪器
            instrument.Value = comboInstrument.SelectedValue == null ? string.Empty : comboInstrument.SelectedValue.ToString();
            qcMonth.Value = comboQcMonth.SelectedValue == null ? string.Empty : comboQcMonth.SelectedValue.ToString();
            fileNo.Value = comboFileNo.SelectedValue == null ? string.Empty : comboFileNo.SelectedValue.ToString();
            lotNo.Value = comboLotNo.SelectedValue == null ? string.Empty : comboLotNo.SelectedValue.ToString();

            // The item parameter holds the item's display name from comboItem, which later matches
            // the Name column of the control rows.
            itemCode.Value = comboItem.SelectedItem == null ? string.Empty : comboItem.SelectedItem.ToString();

            // Fills the level and expiry boxes, which the print header copies later.
            GeQctLevelAndExpDate();

            GetQccData(instrument, qcMonth, fileNo, lotNo);

            // Without control rows for the lot there is no stored mean or range, so the draw stops
            // with the cleared grid.
            if (qccData.Rows.Count <= 0)
            {
                MessageBox.Show(
                     ResourceManager.GetString("QcGraph.QcFileFormatError"),
                     MDIParent.HintStr,
                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //在选择了某个项目（comboItem_SelectedIndexChanged）之后会在这里进行查询质控信息

            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);

            // Fewer than 3 results for the item stops drawing; the range filter may then leave
            // fewer than 3, which only turns off the statistics.
            if (qcrData.Rows.Count < 3)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.LackofData.Message"),
                    ResourceManager.GetString("QcGraph.LackofData.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // qcrNum and qcPoints are sized from this unfiltered count, which is the same query
            // that is reloaded later for plotting.
            qcrNum = qcrData.Rows.Count;
            qcPoints = new QcPoint[qcrNum];

            // The old bitmap is disposed before the new one replaces it; bodyImageGraphics is
            // recreated right after, since the old Graphics still points at the disposed image.
            bodyImage.Dispose();
            // Width grows with the number of results: 24 px per point plus 600, e.g. 40 results
            // give 24*40+600 = 1560 px; below 900 px the fixed BodyWidth is used. Height stays
            // 550.
            int newBodyHeight = (int)Step * qcrData.Rows.Count + 600;
            bodyImage = new Bitmap(newBodyHeight >
                BodyWidth ? newBodyHeight : BodyWidth, BodyHeight);
            // picBody must point at the new bitmap before drawing starts; DrawBlankImage assigns
            // it again.
            picBody.Image = bodyImage;

            bodyImageGraphics = Graphics.FromImage(bodyImage);
            bodyImageGraphics.Clear(Color.White);
            bodyImageGraphics.SmoothingMode = SmoothingMode.HighQuality;
            /***************************************************************/

            DrawBlankImage();

            // Draws a tick and a 1-based number for every result just below the -3SD line.
            DrawMark(qcrNum);
            // Shows the grid and ticks at once; the statistics labels and points are drawn
            // afterwards into the same bitmap.
            picBody.Refresh();

            // Item names are spliced into a DataTable filter expression inside single quotes, so a
            // name containing a quote breaks the Select.
            DataRow[] qccdrs = qccData.Select(" Name = '" + itemCode.Value.ToString() + "'");
            DataTable iqcrDataTable = null;
            try
            {
                // A "1=0" condition returns no rows but gives an empty table with the result
                // schema, used as the container for the filtered results.
                iqcrDataTable = qcrManager.SynQuery(" 1=0");
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


            // Only results within the stored Range of the stored Mean are kept for the statistics;
            // if the item has no row or its Mean or Range is not above Epsilon, nothing is kept.
            for (int i = 0; i < qcrData.Rows.Count; i++)
            {
                // For example, a stored mean of 100 and a range of 10 keep values from 90 to 110
                // inclusive; 111 or 89.9 is left out of the statistics.
                if (qccdrs.Length > 0 &&
                    (double)qccdrs[0]["Mean"] > this.Epsilon &&
                    (double)qccdrs[0]["Range"] > this.Epsilon &&
                    Math.Abs((double)qcrData.Rows[i]["Value"] - (double)qccdrs[0]["Mean"]) <= (double)qccdrs[0]["Range"])
                {
                    DataRow newRow = iqcrDataTable.NewRow();

                    // Only these five columns are copied into the empty-schema table; any other
                    // columns of the new rows keep their defaults.
                    newRow["ID"] = qcrData.Rows[i]["ID"];
                    newRow["ItemCode"] = qcrData.Rows[i]["ItemCode"];
                    newRow["Value"] = qcrData.Rows[i]["Value"];
                    newRow["Unit"] = qcrData.Rows[i]["Unit"];
                    newRow["QcDate"] = qcrData.Rows[i]["QcDate"];

                    iqcrDataTable.Rows.Add(newRow);
                }
            }

            int iqcrNum = iqcrDataTable.Rows.Count;
            // qcrData is replaced by the filtered table so mean and SD use only in-range results;
            // it is reloaded unfiltered further down for plotting.
            this.qcrData = iqcrDataTable;

            //计算综合重现性Sc 和 均值   qcrData 已经是有效质控结果
            double ycf = 0; int validValueCount = 0;
            // Sum and count of the in-range results; the count equals iqcrNum.
            foreach (DataRow iRow in qcrData.Rows)
            {
                validValueCount++;
                ycf += (double)iRow["Value"];
            }

            double mean = 0;
            double sd = 0;
            double cv = 0;
            double qccmean = 0;
            double qccrange = 0;
            double u = 0;

            //提取qccDataTable中的信息
            int classCode = -1;
            // If several control rows share the item name, this loop keeps the last one, while the
            // range filter above used the first row returned by Select.
            foreach (DataRow iRow in qccData.Rows)
            {
                if (iRow["Name"].ToString() == itemCode.Value.ToString())
                {
                    qccmean = (double)iRow["Mean"];
                    qccrange = (double)iRow["Range"];
                    // ClassCode is passed to UnitConvert when an out-of-range value is listed.
                    classCode = (int)iRow["ClassCode"];
                }
            }

            // Statistics need at least 3 in-range results and a positive stored mean and range;
            // otherwise the mean box is cleared and sd stays 0.
            if (iqcrNum >= 3 && qccrange > Epsilon && qccmean > Epsilon)
            {
                switch (meanType)
                {
                    case DrawMeanType.cacul:
                        {
                            // Calculated mode takes the plain average of the in-range results,
                            // e.g. 10, 11, 12 give 33 / 3 = 11.
                            mean = ycf / validValueCount;
                            // Shown with up to three decimals, e.g. 11.33333 appears as 11.333,
                            // but the unrounded mean is used for drawing.
                            txtMean.Text = mean.ToString("0.###");
                        }
                        break;
                    case DrawMeanType.Input:
                        {
                            try
                            {
                                // Input mode uses the typed mean; if it does not parse, the error
                                // is logged and the calculated average is used and written back to
                                // the box.
                                mean = double.Parse(txtMean.Text);
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteToLogFile(ex);
                                mean = ycf / validValueCount;
                                txtMean.Text = mean.ToString("0.###");
                            }

                        }
                        break;
                }

                // Kept so printing and preview use the same mean as the screen, whichever mode
                // drew it.
                drawMeanValue = mean;

                // ycf is reused here as the sum of squared deviations from the chosen mean.
                ycf = 0;
                foreach (DataRow iRow in qcrData.Rows)
                { ycf = ycf + Math.Pow((double)iRow["Value"] - mean, 2); }
                // Sample SD around the chosen mean with n-1 in the divisor, e.g. 10, 11, 12 about
                // 11 give sqrt(2/2) = 1. With a typed mean the deviations are taken from that
                // mean, not from the average.
                sd = Math.Sqrt(ycf / (validValueCount - 1));
                // CV is shown as a ratio, not a percent: SD 1 on mean 11 prints 0.091.
                cv = sd / mean;

                // The 2SD and 3SD labels use SD rounded to three decimals, while the 1SD label
                // uses the unrounded SD, so labels can differ slightly from mean ± k*sd.
                u = double.Parse(sd.ToString("0.###")) * 2;
                double u3 = double.Parse(sd.ToString("0.###")) * 3;

                // Numeric band values go at x = 10, left of the SD names, which start at 120 - 35
                // = 85.
                bodyImageGraphics.DrawString((mean + u3).ToString("0.###"), font, TextBrush, 10, yp3sd - halfFontSize);
                bodyImageGraphics.DrawString((mean + u).ToString("0.###"), font, TextBrush, 10, yp2sd - halfFontSize);
                bodyImageGraphics.DrawString((mean + sd).ToString("0.###"), font, TextBrush, 10, yp1sd - halfFontSize);

                bodyImageGraphics.DrawString(mean.ToString("0.###"), font, TextBrush, 10, yMean - halfFontSize);

                bodyImageGraphics.DrawString((mean - sd).ToString("0.###"), font, TextBrush, 10, yn1sd - halfFontSize);
                bodyImageGraphics.DrawString((mean - u).ToString("0.###"), font, TextBrush, 10, yn2sd - halfFontSize);
                bodyImageGraphics.DrawString((mean - u3).ToString("0.###"), font, TextBrush, 10, yn3sd - halfFontSize);

                // A 12 px line drawn just above the "X" of the summary text turns it into X-bar
                // for the mean; the axis label uses the same line.
                bodyImageGraphics.DrawLine(Pens.Black, LeftMargin, UpMargin - font.Size - 4, LeftMargin + font.Size, UpMargin - font.Size - 4);
                // The summary text sits at y = 20 - 12 - 2 = 6, above the +3SD line at 30.
                bodyImageGraphics.DrawString("X = " + mean.ToString("0.###"), font, TextBrush, LeftMargin, UpMargin - font.Size - 2);
                bodyImageGraphics.DrawString("SD = " + sd.ToString("0.###"), font, TextBrush, LeftMargin + 70, UpMargin - font.Size - 2);
                bodyImageGraphics.DrawString("CV = " + cv.ToString("0.###"), font, TextBrush, LeftMargin + 140, UpMargin - font.Size - 2);
            }
            else
            {
                // When no statistics are possible the mean box is emptied, and drawMeanValue keeps
                // its earlier value.
                txtMean.Text = "";
            }


            // Without positive stored mean and range no points are drawn; only the blank grid with
            // SD lines remains.
            if (qccrange < Epsilon || qccmean < Epsilon) return;

            /*****************画质点及曲线***************************************/

            double stdRangeOfY = 0;
            // Value units per pixel: sdHeight is 50 px per SD, so an SD of 2 gives 0.04 units per
            // pixel.
            stdRangeOfY = sd / sdHeight;

            // Reloads every result for the item, including those outside the stored range, so all
            // results are plotted while the statistics above come only from the in-range ones.
            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);
            // points feeds the connecting curve and is filled in step with qcPoints, one entry per
            // reloaded result.
            PointF[] points = new PointF[qcrData.Rows.Count];	//质控结果的个数不每但不会超过qcrData.Rows.Count

            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = (i + 1) * Step + LeftMargin;
                // A point is scaled to its distance from the mean when SD is non-zero. When SD is
                // zero and in-range results exist, every point sits on the mean line, black only
                // if it equals the mean within Epsilon.
                if (Math.Abs(sd) > Epsilon || (Math.Abs(sd) <= Epsilon && iqcrNum == 0))
                {//在2000次因的时候不会出现此种情况，在常规质控的时候会出现
                    // Points within 3 SD are placed proportionally, e.g. mean 11, SD 1, value 12.5
                    // lands 75 px above yMean; anything farther is clamped to the ±3SD line and
                    // filled red.
                    if (Math.Abs((double)qcrData.Rows[i]["Value"] - mean) <= Math.Abs(3 * sd) && Math.Abs(stdRangeOfY) > Epsilon)
                    {
                        points[i].Y = (float)(yMean - ((double)qcrData.Rows[i]["Value"] - mean) / stdRangeOfY);
                        bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                    }
                    else
                    {
                        // When no result was in range, mean and sd are 0, so this branch takes
                        // every point. Each positive value is then clamped to +3SD and drawn red.
                        points[i].Y = (double)qcrData.Rows[i]["Value"] > mean ? yp3sd : yn3sd;
                        bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                    }
                }
                else
                {
                    // Reached when SD is zero with at least one in-range result. With 1 or 2
                    // in-range results the mean stays 0, so every non-zero value is drawn red on
                    // the mean line.
                    points[i].Y = yMean;
                    if (Math.Abs((double)qcrData.Rows[i]["Value"] - mean) <= Epsilon)
                    {
                        bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                    }
                    else
                    {
                        bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                    }
                }
                // Stores the drawn position and raw value for the click tooltip; the coordinates
                // are truncated to whole pixels.
                qcPoints[i].Location.X = (int)points[i].X;
                // These truncated coordinates are what FindNearestPoint compares against after
                // adding the scroll offsets.
                qcPoints[i].Location.Y = (int)points[i].Y;
                qcPoints[i].Value = (double)qcrData.Rows[i]["Value"];

                // The listing under the chart is 7 rows per column block, 175 px apart: result i
                // goes to block i/7 and row i%7, e.g. result 9 (i=8) lands in block 1, row 1.
                bodyImageGraphics.DrawString((i + 1).ToString(), font, TextBrush, LeftMargin + i / 7 * 175, yn3sd + 18 + (i % 7) * (font.Height + 10));
                // The date uses DateTime's default ToString, so its format follows the current
                // culture.
                bodyImageGraphics.DrawString(((DateTime)qcrData.Rows[i]["QcDate"]).ToString(), font, TextBrush, LeftMargin + i / 7 * 175 + 20, yn3sd + 18 + (i % 7) * (font.Height + 10));
                // Uses the same 65535 and below-zero limits as the click tooltip.
                if ((double)qcrData.Rows[i]["Value"] > 65535 || (double)qcrData.Rows[i]["Value"] < 0)
                {
                    string format = "F0";
                    string strvalue = "***";
                    // The class code from the control row goes to UnitConvert together with the
                    // unit and item.
                    UnitConvert unit = new UnitConvert();
                    // Out-of-range values show "***" unless UnitConvert replaces the text for this
                    // unit, item and class code.
                    unit.GetFormatInfoByUnit(qcrData.Rows[i]["Unit"].ToString(), qcrData.Rows[i]["ItemCode"].ToString(), classCode, ref strvalue, ref format);
                    bodyImageGraphics.DrawString(strvalue, font, TextBrush, LeftMargin + i / 7 * 175 + 140, yn3sd + 18 + (i % 7) * (font.Height + 10));
                }
                else
                {
                    // In-range values are listed with the default double formatting, not rounded
                    // to three decimals.
                    bodyImageGraphics.DrawString(((double)qcrData.Rows[i]["Value"]).ToString(), font, TextBrush, LeftMargin + i / 7 * 175 + 140, yn3sd + 18 + (i % 7) * (font.Height + 10));
                }
            }

            // The connecting line joins the points in row order, including the clamped
            // out-of-control ones.
            if (points.Length > 1)
            {
                // Each segment joins result i-1 to result i in row order.
                for (int i = 1; i < points.Length; i++)
                {
                    bodyImageGraphics.DrawLine(curvePen, points[i - 1], points[i]);
                }
            }
            // AutoSize resizes picBody to the new bitmap, which raises ClientSizeChanged and
            // recomputes the scroll bars.
            picBody.SizeMode = PictureBoxSizeMode.AutoSize;
            picBody.Image = bodyImage;
            // Recorded only when the draw gets this far, so an early return keeps the earlier mode
            // for the item-order redraw.
            this.CurrentMeanType = meanType;
        }
        #endregion


        /// <summary>
        /// Shows the level and expiry date of the first matching control record; an empty expiry is
        /// shown as blank, and no match leaves both boxes unchanged.
        /// </summary>
        private void GeQctLevelAndExpDate()
        {
            DataTable qccTable = null;

            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccDetail);
            try
            {
                // Uses the shared parameters, which DrawPic has just set from the combos.
                qccTable = manager.SynQuery("FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument"
                    , fileNo, lotNo, qcMonth, instrument);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (qccTable != null && qccTable.Rows.Count > 0)
            {
                if (qccTable.Rows[0]["ExpDate"] == DBNull.Value)
                {
                    txtExpDate.Text = string.Empty;
                }
                else
                {
                    // ToShortDateString formats the date in the current culture's short pattern.
                    txtExpDate.Text = ((DateTime)qccTable.Rows[0]["ExpDate"]).ToShortDateString();
                }
                // A DBNull level becomes an empty string through ToString.
                txtLevel.Text = qccTable.Rows[0]["QcLevel"].ToString();
            }

        }

        /// <summary>
        /// On a database error qccData keeps its previous table and the caller goes on with that.
        /// </summary>
        private void GetQccData(DbParameter instrument, DbParameter qcMonth, DbParameter fileNo, DbParameter lotNo)
        {
            try
            {
                // Control rows are fetched for all items of the lot; DrawPic narrows them to one
                // item in memory by Name.
                this.qccData = qccManager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                    instrument, qcMonth, fileNo, lotNo);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same as GetQccData: a failed query leaves the earlier qcrData in place.
        /// </summary>
        private void GetQcrDataOneItem(DbParameter instrument, DbParameter qcMonth, DbParameter fileNo, DbParameter lotNo, DbParameter itemCode)
        {
            try
            {
                // The ItemCode parameter holds the item name from comboItem and is matched against
                // the ItemCode column of the results.
                this.qcrData = qcrManager.SynQuery(
                        " Instrument=@Instrument and QcMonth=@QcMonth " +
                        "and FileNo=@FileNo and LotNo=@LotNo and ItemCode=@ItemCode",
                        instrument, qcMonth, fileNo, lotNo, itemCode);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Narrows the results further to one QC date and receive time, and returns null when the
        /// query fails.
        /// </summary>
        private DataTable GetQcrData(
            DbParameter instrument, DbParameter qcDate,
            DbParameter qcMonth, DbParameter fileNo, DbParameter lotNo,
            DbParameter itemName, DbParameter recTime)
        {
            DataTable returnTable = null;
            try
            {
                returnTable = qcrManager.SynQuery(
                    " Instrument=@Instrument and QcDate=@QcDate and QcMonth=@QcMonth " +
                    "and FileNo=@FileNo and LotNo=@LotNo  and ItemCode=@ItemCode and ReceiveTime=@ReceiveTime",
                    instrument, qcDate, qcMonth, fileNo, lotNo, itemName, recTime);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return returnTable;
        }

        /// <summary>
        /// A null job means a message was already shown or an image failed to save, so nothing is
        /// queued.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintData printData = this.PreparePrintDataEx();
            if (printData != null)
            {
                LabInfoSystem.FunctionLayer.Print.PrintQueue.InQueue(printData);
            }
        }

        /// <summary>
        /// Previews the same job that printing would queue.
        /// </summary>
        private void btn_PrintView_Click(object sender, EventArgs e)
        {
            PrintData printData = this.PreparePrintDataEx();

            if (printData != null)
            {
                LabInfoSystem.FunctionLayer.Print.MainPrint.PreviewPrint(printData);
            }
        }

        /// <summary>
        /// 绘制空白质控图
        /// </summary>
        private void DrawBlankImage()
        {
            //PaperColor
            bodyImageGraphics.Clear(Color.White);

            // The axis runs at x = 120 from the +3SD line at y 30 down to the -3SD line at y 330.
            bodyImageGraphics.DrawLine(borderPen, LeftMargin, yp3sd, LeftMargin, yn3sd);
            // Band lines run to the current bitmap's full width, so a widened chart gets
            // full-length lines.
            bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yp3sd, bodyImage.Width - RightMargin, yp3sd);

            bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yp2sd, bodyImage.Width - RightMargin, yp2sd);
            bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yp1sd, bodyImage.Width - RightMargin, yp1sd);
            bodyImageGraphics.DrawLine(MeanLinePen, LeftMargin, yMean, bodyImage.Width - RightMargin, yMean);
            bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yn1sd, bodyImage.Width - RightMargin, yn1sd);

            bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yn2sd, bodyImage.Width - RightMargin, yn2sd);
            bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yn3sd, bodyImage.Width - RightMargin, yn3sd);

            // Band labels sit at a fixed offset left of the axis, centred on each line by half the
            // font size.
            float labelX = LeftMargin - ValueX;
            bodyImageGraphics.DrawString("+3SD", font, TextBrush, labelX, yp3sd - halfFontSize);
            bodyImageGraphics.DrawString("+2SD", font, TextBrush, labelX, yp2sd - halfFontSize);
            bodyImageGraphics.DrawString("+SD", font, TextBrush, labelX, yp1sd - halfFontSize);
            // The short line over the "X" label marks it as the mean, X-bar.
            bodyImageGraphics.DrawLine(Pens.Black, labelX, yMean - halfFontSize - 2, labelX + font.Size, yMean - halfFontSize - 2);
            bodyImageGraphics.DrawString("X", font, TextBrush, labelX, yMean - halfFontSize);
            bodyImageGraphics.DrawString("-SD", font, TextBrush, labelX, yn1sd - halfFontSize);
            bodyImageGraphics.DrawString("-2SD", font, TextBrush, labelX, yn2sd - halfFontSize);
            bodyImageGraphics.DrawString("-3SD", font, TextBrush, labelX, yn3sd - halfFontSize);

            // Assigning the bitmap here keeps picBody on the current image even when DrawPic stops
            // early.
            picBody.SizeMode = PictureBoxSizeMode.AutoSize;
            picBody.Image = bodyImage;
        }

        /// <summary>
        /// 绘制标识线，从第一个开始
        /// </summary>
        /// <param name="markNum"></param>
        private void DrawMark(int markNum)
        {
            // Tick i sits at 120 + 24*i, the same x as result i-1 in DrawPic. It rises 5 px from
            // the -3SD line, and its number sits just below that line.
            float x = 0;
            for (int i = 1; i <= markNum; i++)
            {
                x = LeftMargin + i * Step;
                bodyImageGraphics.DrawLine(MeanLinePen, x, yn3sd - 5, x, yn3sd);
                bodyImageGraphics.DrawString(i.ToString(), font, TextBrush, x, yn3sd);
            }
        }

        #region define over

        /// <summary>
        /// 准备打印数据
        /// </summary>
        /// <returns></returns>
        private PrintData PreparePrintData(int index, int total)
        {
            // Builds one print page: index selects the window of results from index*30 to
            // index*30+29. It returns chart images saved as BMP, a header table with page number
            // and total, a date/value table and a notes table.
            PrintData returnPrintData = null;
            int autowidth = 300;
            int autoheight = 150;
            if (instrument.Value == DBNull.Value || fileNo.Value == DBNull.Value
                || lotNo.Value == DBNull.Value || itemCode.Value == DBNull.Value)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            PrintSetInfo.GetQcControlSize(ReportType.OnePara_QC, out autowidth, out autoheight);
            // The template size is overwritten with 300×100 mm, so the check below never fails on
            // it.
            autowidth = 300;
            autoheight = 100;
            if (autowidth <= 0 || autoheight <= 0)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Message"),
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }


            // A Graphics object is created only to read the screen DPI for the mm-to-pixel
            // conversion, and is disposed right after.
            Graphics graphics = this.CreateGraphics();

            // Millimetres are turned into pixels at screen DPI: 300 mm at 96 DPI gives 300*96/25.4
            // = 1133 px.
            autowidth = (int)(autowidth * graphics.DpiX / 25.4);
            // At 96 DPI, 100 mm gives 377 px, so the chart image is 1133×377 and the 30–330 band
            // area fits inside it.
            autoheight = (int)(autoheight * graphics.DpiY / 25.4);
            graphics.Dispose();

            returnPrintData = new PrintData();
            returnPrintData.PrintReportType = ReportType.OnePara_QC;
            // Seeded by the current millisecond; only used to make temporary image names unlikely
            // to collide.
            Random rand = new Random(DateTime.Now.Millisecond);
            // Control rows and results are read from the database again with the shared
            // parameters, so printing reflects the stored data for the last drawn chart.
            GetQccData(instrument, qcMonth, fileNo, lotNo);

            if (qccData.Rows.Count <= 0)
            {
                MessageBox.Show(
                     ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                     ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);

            if (qcrData.Rows.Count < 3)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            this.qcrNum = this.qcrData.Rows.Count;
            DataRow[] qccdrs = qccData.Select(" Name = '" + itemCode.Value.ToString() + "'");

            DataTable iqcrDataTable = null;
            try
            {
                iqcrDataTable = qcrManager.SynQuery(" 1=0");
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Same in-range filter as DrawPic: results within the stored Range of the stored Mean
            // go into the table used for the statistics.
            for (int i = 0; i < qcrData.Rows.Count; i++)
            {
                if (qccdrs.Length > 0 &&
                    (double)qccdrs[0]["Mean"] > this.Epsilon &&
                    (double)qccdrs[0]["Range"] > this.Epsilon &&
                    Math.Abs((double)qcrData.Rows[i]["Value"] - (double)qccdrs[0]["Mean"]) <= (double)qccdrs[0]["Range"])
                {
                    DataRow newRow = iqcrDataTable.NewRow();

                    newRow["ID"] = qcrData.Rows[i]["ID"];
                    newRow["ItemCode"] = qcrData.Rows[i]["ItemCode"];
                    newRow["Value"] = qcrData.Rows[i]["Value"];
                    newRow["Unit"] = qcrData.Rows[i]["Unit"];
                    newRow["QcDate"] = qcrData.Rows[i]["QcDate"];

                    iqcrDataTable.Rows.Add(newRow);
                }
            }

            int iqcrNum = iqcrDataTable.Rows.Count;
            this.qcrData = iqcrDataTable;

            //计算综合重现性Sc 和 均值   qcrData 已经是有效质控结果
            double ycf = 0; int validValueCount = 0;
            foreach (DataRow iRow in qcrData.Rows)
            {
                validValueCount++;
                ycf += (double)iRow["Value"];
            }

            double mean = 0;
            double sd = 0;
            double cv = 0;
            double qccmean = 0;
            double qccrange = 0;
            double u = 0;

            //提取qccDataTable中的信息
            int classCode = -1;
            foreach (DataRow iRow in qccData.Rows)
            {
                if (iRow["Name"].ToString() == itemCode.Value.ToString())
                {
                    qccmean = (double)iRow["Mean"];
                    qccrange = (double)iRow["Range"];
                    classCode = (int)iRow["ClassCode"];
                }
            }

            if (iqcrNum >= 3 && qccrange > Epsilon && qccmean > Epsilon)
            {
                // Uses the mean of the last on-screen draw, so a typed mean carries into the
                // printout; SD is then taken around it.
                mean = drawMeanValue;

                ycf = 0;
                foreach (DataRow iRow in qcrData.Rows)
                { ycf = ycf + Math.Pow((double)iRow["Value"] - mean, 2); }
                // Sample SD with n-1 in the divisor, taken around the screen's mean, e.g. values
                // 10, 11, 12 about 11 give 1.
                sd = Math.Sqrt(ycf / (validValueCount - 1));
                cv = sd / mean;
            }
            /*****************画质点及曲线***************************************/

            double stdRangeOfY = 0;
            // Same scale as the screen, 50 px per SD, so the bands mean the same thing in print.
            stdRangeOfY = sd / sdHeight;

            // Reloads every result, out-of-range ones included, for plotting and for the tables
            // below.
            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);

            /**************** 图******************************/
            {
                // These locals hide the screen-chart fields, so drawing here leaves the on-screen
                // bitmap untouched.
                Image bodyImage = new Bitmap(autowidth, autoheight);
                Graphics bodyImageGraphics = Graphics.FromImage(bodyImage);
                bodyImageGraphics.SmoothingMode = SmoothingMode.HighQuality;


                int step = 30;
                // Page index picks a window of 30 results: page 2 starts at result 60.
                int qcIndex = index * step;
                // Each pass draws and saves one image. At 96 DPI, 42 points fit, so one pass
                // covers the page's 30 results; if only 20 fit, the page gets two images of 20 and
                // 10.
                do
                {
                    #region 画曲线背景和图形
                    bodyImageGraphics.Clear(Color.White);

                    bodyImageGraphics.DrawLine(borderPen, LeftMargin, yp3sd, LeftMargin, yn3sd);
                    bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yp3sd, bodyImage.Width - RightMargin, yp3sd);

                    bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yp2sd, bodyImage.Width - RightMargin, yp2sd);
                    bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yp1sd, bodyImage.Width - RightMargin, yp1sd);
                    bodyImageGraphics.DrawLine(MeanLinePen, LeftMargin, yMean, bodyImage.Width - RightMargin, yMean);
                    bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yn1sd, bodyImage.Width - RightMargin, yn1sd);

                    bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yn2sd, bodyImage.Width - RightMargin, yn2sd);
                    bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yn3sd, bodyImage.Width - RightMargin, yn3sd);

                    float labelX = LeftMargin - ValueX;
                    // Same value as halfFontSize, 6 px for the 12 px font.
                    float labelFontsize = font.Size / 2;
                    bodyImageGraphics.DrawString("+3SD", font, TextBrush, labelX, yp3sd - labelFontsize);
                    bodyImageGraphics.DrawString("+2SD", font, TextBrush, labelX, yp2sd - labelFontsize);
                    bodyImageGraphics.DrawString("+SD", font, TextBrush, labelX, yp1sd - labelFontsize);
                    bodyImageGraphics.DrawLine(Pens.Black, labelX, yMean - labelFontsize - 2, labelX + font.Size, yMean - labelFontsize - 2);
                    bodyImageGraphics.DrawString("X", font, TextBrush, labelX, yMean - labelFontsize);
                    bodyImageGraphics.DrawString("-SD", font, TextBrush, labelX, yn1sd - labelFontsize);
                    bodyImageGraphics.DrawString("-2SD", font, TextBrush, labelX, yn2sd - labelFontsize);
                    bodyImageGraphics.DrawString("-3SD", font, TextBrush, labelX, yn3sd - labelFontsize);
                    if (iqcrNum >= 3 && qccrange > Epsilon && qccmean > Epsilon)
                    {
                        u = double.Parse(sd.ToString("0.###")) * 2;
                        double u3 = double.Parse(sd.ToString("0.###")) * 3;
                        bodyImageGraphics.DrawString((mean + u3).ToString("0.###"), font, TextBrush, 10, yp3sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean + u).ToString("0.###"), font, TextBrush, 10, yp2sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean + sd).ToString("0.###"), font, TextBrush, 10, yp1sd - labelFontsize);

                        bodyImageGraphics.DrawString(mean.ToString("0.###"), font, TextBrush, 10, yMean - labelFontsize);

                        bodyImageGraphics.DrawString((mean - sd).ToString("0.###"), font, TextBrush, 10, yn1sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean - u).ToString("0.###"), font, TextBrush, 10, yn2sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean - u3).ToString("0.###"), font, TextBrush, 10, yn3sd - labelFontsize);

                        bodyImageGraphics.DrawLine(Pens.Black, LeftMargin, UpMargin - font.Size - 4, LeftMargin + font.Size, UpMargin - font.Size - 4);
                        bodyImageGraphics.DrawString("X = " + mean.ToString("0.###"), font, TextBrush, LeftMargin, UpMargin - font.Size - 2);
                        bodyImageGraphics.DrawString("SD = " + sd.ToString("0.###"), font, TextBrush, LeftMargin + 70, UpMargin - font.Size - 2);
                        bodyImageGraphics.DrawString("CV = " + cv.ToString("0.###"), font, TextBrush, LeftMargin + 140, UpMargin - font.Size - 2);
                    }

                    // Points are drawn only when results exist and the stored mean and range are
                    // positive; otherwise the image shows just the grid and labels.
                    if (qcrData.Rows.Count > 0 && qccrange > Epsilon && qccmean > Epsilon)
                    {
                        float x = 0;

                        // Points per image are limited by the width: (1133 - 120) / 24 gives 42 at
                        // 96 DPI.
                        int pointsPerImage = (int)((bodyImage.Width - LeftMargin - RightMargin) / Step);
                        // Sized to the results still left or to what fits the width, whichever is
                        // smaller; for example 35 results left with 42 fitting gives 35 slots.
                        PointF[] points = new PointF[qcrData.Rows.Count - qcIndex > pointsPerImage ? pointsPerImage : qcrData.Rows.Count - qcIndex];	//质控结果的个数不每但不会超过qcrData.Rows.Count

                        int i = 0;
                        // Stops at the end of the array, the end of the results or the end of this
                        // page's 30-result window, whichever comes first.
                        for (i = 0; (i < points.Length && qcIndex < qcrData.Rows.Count &&
                            qcIndex < (index * step + step)); i++, qcIndex++)
                        {
                            x = LeftMargin + (i + 1) * Step;
                            bodyImageGraphics.DrawLine(MeanLinePen, x, yn3sd - 5, x, yn3sd);
                            // The shift uses integer division: one-digit numbers move 0 px, and
                            // two- or three-digit numbers move 6 px left.
                            bodyImageGraphics.DrawString((qcIndex + 1).ToString(), font, TextBrush, x - ((qcIndex + 1).ToString().Length / 2 * 6), yn3sd);

                            // x restarts at the first slot for each image, while qcIndex keeps
                            // counting through the results.
                            points[i].X = ((i + 1) * Step + LeftMargin);
                            if (Math.Abs(sd) > Epsilon || (Math.Abs(sd) <= Epsilon && iqcrNum == 0))
                            {//在2000次因的时候不会出现此种情况，在常规质控的时候会出现
                                if (Math.Abs((double)qcrData.Rows[qcIndex]["Value"] - mean) <= Math.Abs(3 * sd) && Math.Abs(stdRangeOfY) > Epsilon)
                                {
                                    points[i].Y = (float)(yMean - ((double)qcrData.Rows[qcIndex]["Value"] - mean) / stdRangeOfY);
                                    bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                                else
                                {
                                    points[i].Y = (double)qcrData.Rows[qcIndex]["Value"] > mean ? yp3sd : yn3sd;
                                    bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                            }
                            else
                            {
                                points[i].Y = yMean;
                                if (Math.Abs((double)qcrData.Rows[qcIndex]["Value"] - mean) <= Epsilon)
                                {
                                    bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                                else
                                {
                                    bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                            }
                        }

                        if (points.Length > 1)
                        {
                            // Only the points actually filled in this pass are joined, so unfilled
                            // array slots at (0,0) are not drawn.
                            int drawnCount = i;
                            for (i = 1; i < drawnCount; i++)
                            {
                                bodyImageGraphics.DrawLine(curvePen, points[i - 1], points[i]);
                            }
                        }
                    }
                    #endregion

                    #region 生成质控图文件

                    // Mono: GDI+ saves and loads pictures by their raw name (MONO_IOMAP does not reach it), so the folder is joined with the platform separator.
                    string picDirectory = Path.Combine(System.Windows.Forms.Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                    // The TemPic folder is created on first use.
                    if (!Directory.Exists(picDirectory))
                    {
                        Directory.CreateDirectory(picDirectory);
                    }
                    ImageData imageData = new ImageData();
                    imageData.PrintImageType = ImageType.Qc;
                    // Files go to a TemPic folder under the startup path and nothing here deletes
                    // them; a failed save returns null and drops the whole job.
                    imageData.ImageFileName = picDirectory + "SingleParam" + rand.Next().ToString() + ".bmp";
                    // The image entry is added to the job before saving, but a failed save returns
                    // null, so the partial job is dropped.
                    returnPrintData.ImageData.Add(imageData);
                    try
                    {
                        // This builder saves BMP files, while PreparePrintDataEx saves PNG.
                        bodyImage.Save(imageData.ImageFileName, ImageFormat.Bmp);
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                        return null;
                    }
                    #endregion
                } while (qcrData.Rows.Count > 2 && qcIndex != qcrData.Rows.Count
                    && qcIndex != (index * step + step) && qccrange > Epsilon && qccmean > Epsilon);
                // The shared bitmap and its Graphics are released once all images for this page
                // are saved.
                bodyImage.Dispose();
                bodyImageGraphics.Dispose();
            }
            /************ 表格 *************************/

            {
                // One-row header table with instrument, month, lot as ControlNo, file, item,
                // level, expiry, period dates and the page fields.
                StrTableData constantStrTableData = new StrTableData();
                constantStrTableData.PrintTableType = TableType.Constant;
                constantStrTableData.StrTable = new DataTable();
                DataColumn instrumentCode = new DataColumn();
                instrumentCode.DataType = System.Type.GetType("System.String");
                instrumentCode.ColumnName = "InstrumentName";
                constantStrTableData.StrTable.Columns.Add(instrumentCode);
                DataColumn colQcMonth = new DataColumn();
                colQcMonth.DataType = System.Type.GetType("System.String");
                colQcMonth.ColumnName = "QcMonth";
                constantStrTableData.StrTable.Columns.Add(colQcMonth);
                DataColumn controlCode = new DataColumn();
                controlCode.DataType = System.Type.GetType("System.String");
                controlCode.ColumnName = "ControlNo";
                constantStrTableData.StrTable.Columns.Add(controlCode);
                DataColumn fileCode = new DataColumn();
                fileCode.DataType = System.Type.GetType("System.String");
                fileCode.ColumnName = "FileNo";
                constantStrTableData.StrTable.Columns.Add(fileCode);
                DataColumn tstItemName = new DataColumn();
                tstItemName.DataType = System.Type.GetType("System.String");
                tstItemName.ColumnName = "ItemName";
                constantStrTableData.StrTable.Columns.Add(tstItemName);
                DataColumn levelCode = new DataColumn();
                levelCode.DataType = System.Type.GetType("System.String");
                levelCode.ColumnName = "Level";
                constantStrTableData.StrTable.Columns.Add(levelCode);
                DataColumn colExpirationDate = new DataColumn();
                colExpirationDate.DataType = System.Type.GetType("System.String");
                colExpirationDate.ColumnName = "ExpirationDate";
                constantStrTableData.StrTable.Columns.Add(colExpirationDate);
                DataColumn colStartDate = new DataColumn();
                colStartDate.DataType = System.Type.GetType("System.String");
                colStartDate.ColumnName = "StartDate";
                constantStrTableData.StrTable.Columns.Add(colStartDate);
                DataColumn colEndDate = new DataColumn();
                colEndDate.DataType = System.Type.GetType("System.String");
                colEndDate.ColumnName = "EndDate";
                constantStrTableData.StrTable.Columns.Add(colEndDate);
                DataColumn TitleCol = new DataColumn();
                TitleCol.DataType = System.Type.GetType("System.String");
                TitleCol.ColumnName = "COMMON_UI";
                constantStrTableData.StrTable.Columns.Add(TitleCol);
                DataColumn TitleCol1 = new DataColumn();
                TitleCol1.DataType = System.Type.GetType("System.String");
                TitleCol1.ColumnName = "COMMON_AUXIUI";
                constantStrTableData.StrTable.Columns.Add(TitleCol1);


                DataRow iRow = constantStrTableData.StrTable.NewRow();
                string temp;
                // Header values come from the shared parameters and from the level and expiry
                // boxes filled during the last draw.
                iRow["InstrumentName"] = instrument.Value.ToString();
                iRow["ControlNo"] = lotNo.Value.ToString();
                iRow["FileNo"] = fileNo.Value.ToString();
                iRow["QcMonth"] = qcMonth.Value.ToString();
                iRow["ItemName"] = itemCode.Value.ToString();
                iRow["Level"] = txtLevel.Text;
                iRow["ExpirationDate"] = txtExpDate.Text;


                iRow["COMMON_UI"] = (index + 1).ToString();
                // Carries the page number and page total into the header table.
                iRow["COMMON_AUXIUI"] = total.ToString(); //质控月份总共 
                IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccPeriod);
                try
                {
                    // The control period is looked up by instrument, file, lot and item without
                    // the month; if no row is found, both dates stay empty.
                    DataTable controlTable = manager.SynQuery(
                        " Instrument=@Instrument and FileNo=@FileNo and LotNo=@LotNo and ItemCode=@ItemCode",
                        instrument, fileNo, lotNo, itemCode);

                    if (controlTable.Rows.Count > 0)
                    {
                        temp = ((DateTime)controlTable.Rows[0]["StartDate"]).ToShortDateString();
                        iRow["StartDate"] = temp;

                        temp = ((DateTime)controlTable.Rows[0]["EndDate"]).ToShortDateString();
                        iRow["EndDate"] = temp;
                    }
                }
                catch (DbException ex)
                {
                    // A database error shows a message but still returns the header, with the
                    // dates empty.
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                }

                constantStrTableData.StrTable.Rows.Add(iRow);

                returnPrintData.StringData.Add(constantStrTableData);

                /*******************************************************/
                StrTableData variableStrTableData = new StrTableData();
                // The date/value table has six string columns named "1" to "6".
                variableStrTableData.PrintTableType = TableType.Varialble;
                variableStrTableData.StrTable = new DataTable();

                int colNum = 6;
                for (int col = 1; col <= colNum; col++)
                {
                    DataColumn c1 = new DataColumn(col.ToString(), System.Type.GetType("System.String"));
                    variableStrTableData.StrTable.Columns.Add(c1);
                }

                #region 画表 与日期
                // firstRow collects the dates and secondRow the values, for the same 30-result
                // window as the chart.
                ArrayList firstRow = new ArrayList();
                ArrayList secondRow = new ArrayList();

                int step = 30;
                int qcIndex = index * step;

                while (qcIndex < (index * step + step)
                    && qcIndex < qcrData.Rows.Count)
                {
                    // The date is converted with the object's default ToString, so its format
                    // follows the current culture.
                    firstRow.Add(qcrData.Rows[qcIndex]["QcDate"].ToString());

                    #region 处理系统数值显示

                    double iResult = (double)qcrData.Rows[qcIndex]["Value"];
                    // Printed values use 65532 as the upper limit, not the 65535 used on screen; a
                    // value UnitConvert cannot format is left out, so that row can become shorter
                    // than the date row.
                    if (iResult < 0 || iResult > 65532)
                    {
                        string iFormat = "F0";
                        string iConvertedResult = "";
                        UnitConvert iHandle = new UnitConvert();
                        if (iHandle.GetFormatInfoByUnit(qcrData.Rows[qcIndex]["Unit"].ToString(), qcrData.Rows[qcIndex]["ItemCode"].ToString(), classCode, ref iConvertedResult, ref iFormat))
                        {
                            secondRow.Add(iConvertedResult);
                        }
                    }
                    else
                    {
                        secondRow.Add(qcrData.Rows[qcIndex]["Value"].ToString());
                    }

                    #endregion
                    qcIndex++;

                }
                #endregion 画表

                // Two table rows per group of 6: dates, then values, e.g. 14 results give 3 groups
                // and 6 rows.
                int i = 0;
                while (i < secondRow.Count)
                {
                    DataRow dataRow = variableStrTableData.StrTable.NewRow();
                    // Dates are bounded by firstRow.Count and values by secondRow.Count, so a
                    // short value row leaves its trailing cells empty.
                    for (int k = 0; k < colNum && i + k < firstRow.Count; k++)
                    {
                        dataRow[k] = firstRow[i + k];
                    }
                    variableStrTableData.StrTable.Rows.Add(dataRow);

                    dataRow = variableStrTableData.StrTable.NewRow();
                    for (int k = 0; k < colNum && i + k < secondRow.Count; k++)
                    {
                        dataRow[k] = secondRow[i + k];
                    }
                    variableStrTableData.StrTable.Rows.Add(dataRow);


                    i += colNum;
                }
                returnPrintData.StringData.Add(variableStrTableData);
                /**************** 表格结束*************************/

                StrTableData outOfControlStrTableData = new StrTableData();
                // A separate one-row table carries the notes label and text.
                outOfControlStrTableData.PrintTableType = TableType.Constant;
                outOfControlStrTableData.StrTable = new DataTable();

                DataColumn outOfControlLabel = new DataColumn();
                outOfControlLabel.DataType = System.Type.GetType("System.String");
                outOfControlLabel.ColumnName = "OutofControlLabel";
                outOfControlStrTableData.StrTable.Columns.Add(outOfControlLabel);

                DataColumn outOfControlRecord = new DataColumn();
                outOfControlRecord.DataType = System.Type.GetType("System.String");
                outOfControlRecord.ColumnName = "OutofControlRecord";
                outOfControlStrTableData.StrTable.Columns.Add(outOfControlRecord);

                DataRow outOfControlRow = outOfControlStrTableData.StrTable.NewRow();
                // The label is the group box's caption followed by a colon.
                outOfControlRow["OutofControlLabel"] = this.grpOutOfControl.Text + ":";
                outOfControlRow["OutofControlRecord"] = this.richTxtOutofControl.Text;

                outOfControlStrTableData.StrTable.Rows.Add(outOfControlRow);

                returnPrintData.StringData.Add(outOfControlStrTableData);

                return returnPrintData;
            }
        }

        #endregion

        #region define over



        /// <summary>
        /// 准备打印数据
        /// </summary>
        /// <returns></returns>
        private PrintData PreparePrintDataEx()
        {
            // Builds a job for all results: a chart, a table image and a notes strip for each 30
            // results, followed by one header table.
            PrintData returnPrintData = null;
            int plot = 30;//30个点一张打印图        
            // Here index is the number of pages, not a page position as in PreparePrintData.
            int index = 0;


            int autowidth = 300;
            int autoheight = 150;
            if (instrument.Value == DBNull.Value || fileNo.Value == DBNull.Value ||
                lotNo.Value == DBNull.Value || itemCode.Value == DBNull.Value)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            PrintSetInfo.GetQcControlSize(ReportType.OnePara_QC, out autowidth, out autoheight);
            // As in PreparePrintData, the template size is replaced by 300×100 mm before
            // conversion.
            autowidth = 300;
            autoheight = 100;
            if (autowidth <= 0 || autoheight <= 0)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Message"),
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            Graphics graphics = this.CreateGraphics();

            // At 96 DPI this gives a 1133×377 px chart, the same width as the table and notes
            // images drawn below.
            autowidth = (int)(autowidth * graphics.DpiX / 25.4);
            autoheight = (int)(autoheight * graphics.DpiY / 25.4);
            graphics.Dispose();

            returnPrintData = new PrintData();
            returnPrintData.PrintReportType = ReportType.OnePara_QC;
            Random rand = new Random(DateTime.Now.Millisecond);
            GetQccData(instrument, qcMonth, fileNo, lotNo);

            if (qccData.Rows.Count <= 0)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);

            if (qcrData.Rows.Count < 3)
            {
                MessageBox.Show(
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            this.qcrNum = this.qcrData.Rows.Count;
            //绘制多张图

            index = qcrNum / plot;
            // Pages are the results divided by 30, rounded up: 61 results give 2 + 1 = 3 pages,
            // and 60 give exactly 2.
            index = qcrNum % plot == 0 ? index : (index + 1);
            DataRow[] qccdrs = qccData.Select(" Name = '" + itemCode.Value.ToString() + "'");

            DataTable iqcrDataTable = null;
            try
            {
                iqcrDataTable = qcrManager.SynQuery(" 1=0");
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Same in-range filter as DrawPic; these rows feed only the statistics.
            for (int i = 0; i < qcrData.Rows.Count; i++)
            {
                if (qccdrs.Length > 0 &&
                    (double)qccdrs[0]["Mean"] > this.Epsilon &&
                    (double)qccdrs[0]["Range"] > this.Epsilon &&
                    Math.Abs((double)qcrData.Rows[i]["Value"] - (double)qccdrs[0]["Mean"]) <= (double)qccdrs[0]["Range"])
                {
                    DataRow newRow = iqcrDataTable.NewRow();

                    newRow["ID"] = qcrData.Rows[i]["ID"];
                    newRow["ItemCode"] = qcrData.Rows[i]["ItemCode"];
                    newRow["Value"] = qcrData.Rows[i]["Value"];
                    newRow["Unit"] = qcrData.Rows[i]["Unit"];
                    newRow["QcDate"] = qcrData.Rows[i]["QcDate"];

                    iqcrDataTable.Rows.Add(newRow);
                }
            }

            int iqcrNum = iqcrDataTable.Rows.Count;
            this.qcrData = iqcrDataTable;

            //计算综合重现性Sc 和 均值   qcrData 已经是有效质控结果
            double ycf = 0; int validValueCount = 0;
            foreach (DataRow iRow in qcrData.Rows)
            {
                validValueCount++;
                ycf += (double)iRow["Value"];
            }

            double mean = 0;
            double sd = 0;
            double cv = 0;
            double qccmean = 0;
            double qccrange = 0;
            double u = 0;

            //提取qccDataTable中的信息
            int classCode = -1;
            foreach (DataRow iRow in qccData.Rows)
            {
                if (iRow["Name"].ToString() == itemCode.Value.ToString())
                {
                    qccmean = (double)iRow["Mean"];
                    qccrange = (double)iRow["Range"];
                    classCode = (int)iRow["ClassCode"];
                }
            }

            // With fewer than 3 in-range results, mean and sd stay 0 and only the unlabelled grid
            // is printed.
            if (iqcrNum >= 3 && qccrange > Epsilon && qccmean > Epsilon)
            {
                mean = drawMeanValue;
                ycf = 0;
                foreach (DataRow iRow in qcrData.Rows)
                { ycf = ycf + Math.Pow((double)iRow["Value"] - mean, 2); }
                // SD comes from the in-range results around the mean last drawn on screen.
                sd = Math.Sqrt(ycf / (validValueCount - 1));
                cv = sd / mean;
            }
            /*****************画质点及曲线***************************************/

            double stdRangeOfY = 0;
            // 50 px per SD, matching the screen chart.
            stdRangeOfY = sd / sdHeight;

            // Reloads all results so every stored result appears on the printed chart and table.
            GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, itemCode);

            /**************** 图******************************/
            {
                // Local bitmap and Graphics hide the screen-chart fields; the one bitmap is
                // cleared and reused for every page.
                Image bodyImage = new Bitmap(autowidth, autoheight);
                Graphics bodyImageGraphics = Graphics.FromImage(bodyImage);
                bodyImageGraphics.SmoothingMode = SmoothingMode.HighQuality;

                // One pass per page, each pass saving three images in this order: chart, result
                // table, notes strip.
                for (int ii = 0; ii < index; ii++)
                {
                    //PaperColor
                    bodyImageGraphics.Clear(Color.White);

                    bodyImageGraphics.DrawLine(borderPen, LeftMargin, yp3sd, LeftMargin, yn3sd);
                    bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yp3sd, bodyImage.Width - RightMargin, yp3sd);

                    bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yp2sd, bodyImage.Width - RightMargin, yp2sd);
                    bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yp1sd, bodyImage.Width - RightMargin, yp1sd);
                    bodyImageGraphics.DrawLine(MeanLinePen, LeftMargin, yMean, bodyImage.Width - RightMargin, yMean);
                    bodyImageGraphics.DrawLine(SDLinePen, LeftMargin, yn1sd, bodyImage.Width - RightMargin, yn1sd);

                    bodyImageGraphics.DrawLine(DoubleSDLinePen, LeftMargin, yn2sd, bodyImage.Width - RightMargin, yn2sd);
                    bodyImageGraphics.DrawLine(TrinarySDLinePen, LeftMargin, yn3sd, bodyImage.Width - RightMargin, yn3sd);

                    float labelX = LeftMargin - ValueX;
                    float labelFontsize = font.Size / 2;
                    bodyImageGraphics.DrawString("+3SD", font, TextBrush, labelX, yp3sd - labelFontsize);
                    bodyImageGraphics.DrawString("+2SD", font, TextBrush, labelX, yp2sd - labelFontsize);
                    bodyImageGraphics.DrawString("+SD", font, TextBrush, labelX, yp1sd - labelFontsize);
                    bodyImageGraphics.DrawLine(Pens.Black, labelX, yMean - labelFontsize - 2, labelX + font.Size, yMean - labelFontsize - 2);
                    bodyImageGraphics.DrawString("X", font, TextBrush, labelX, yMean - labelFontsize);
                    bodyImageGraphics.DrawString("-SD", font, TextBrush, labelX, yn1sd - labelFontsize);
                    bodyImageGraphics.DrawString("-2SD", font, TextBrush, labelX, yn2sd - labelFontsize);
                    bodyImageGraphics.DrawString("-3SD", font, TextBrush, labelX, yn3sd - labelFontsize);
                    if (iqcrNum >= 3 && qccrange > Epsilon && qccmean > Epsilon)
                    {
                        u = double.Parse(sd.ToString("0.###")) * 2;
                        double u3 = double.Parse(sd.ToString("0.###")) * 3;
                        bodyImageGraphics.DrawString((mean + u3).ToString("0.###"), font, TextBrush, 10, yp3sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean + u).ToString("0.###"), font, TextBrush, 10, yp2sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean + sd).ToString("0.###"), font, TextBrush, 10, yp1sd - labelFontsize);

                        bodyImageGraphics.DrawString(mean.ToString("0.###"), font, TextBrush, 10, yMean - labelFontsize);

                        bodyImageGraphics.DrawString((mean - sd).ToString("0.###"), font, TextBrush, 10, yn1sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean - u).ToString("0.###"), font, TextBrush, 10, yn2sd - labelFontsize);
                        bodyImageGraphics.DrawString((mean - u3).ToString("0.###"), font, TextBrush, 10, yn3sd - labelFontsize);

                        bodyImageGraphics.DrawLine(Pens.Black, LeftMargin, UpMargin - font.Size - 4, LeftMargin + font.Size, UpMargin - font.Size - 4);
                        bodyImageGraphics.DrawString("X = " + mean.ToString("0.###"), font, TextBrush, LeftMargin, UpMargin - font.Size - 2);
                        bodyImageGraphics.DrawString("SD = " + sd.ToString("0.###"), font, TextBrush, LeftMargin + 70, UpMargin - font.Size - 2);
                        bodyImageGraphics.DrawString("CV = " + cv.ToString("0.###"), font, TextBrush, LeftMargin + 140, UpMargin - font.Size - 2);
                    }

                    if (qcrData.Rows.Count > 0 && qccrange > Epsilon && qccmean > Epsilon)
                    {
                        float x = 0;

                        // Each page has up to 30 points; the last takes the rest, e.g. 61 results
                        // give 30, 30 and 1.
                        PointF[] points = new PointF[qcrData.Rows.Count - ii * plot > plot ? plot : qcrData.Rows.Count - ii * plot];	//质控结果的个数不每但不会超过qcrData.Rows.Count

                        // Result ii*30+i of the reloaded table goes to slot i of this page.
                        int i = 0;
                        for (i = 0; i < points.Length; i++)
                        {
                            x = LeftMargin + (i + 1) * Step;
                            bodyImageGraphics.DrawLine(MeanLinePen, x, yn3sd - 5, x, yn3sd);
                            // Point labels run on across pages, so page 2 starts at 31; they shift
                            // left by 6 px for each two digits to stay roughly centred.
                            bodyImageGraphics.DrawString((ii * plot + 1 + i).ToString(), font, TextBrush, x - ((ii * plot + 1 + i).ToString().Length / 2 * 6), yn3sd);



                            points[i].X = ((i + 1) * Step + LeftMargin);
                            if (Math.Abs(sd) > Epsilon || (Math.Abs(sd) <= Epsilon && iqcrNum == 0))
                            {//在2000次因的时候不会出现此种情况，在常规质控的时候会出现
                                // Uses the same 3 SD limit as the screen: values within it are
                                // scaled, and values beyond it are clamped.
                                if (Math.Abs((double)qcrData.Rows[ii * plot + i]["Value"] - mean) <= Math.Abs(3 * sd) && Math.Abs(stdRangeOfY) > Epsilon)
                                {
                                    points[i].Y = (float)(yMean - ((double)qcrData.Rows[ii * plot + i]["Value"] - mean) / stdRangeOfY);
                                    bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                                else
                                {
                                    points[i].Y = (double)qcrData.Rows[ii * plot + i]["Value"] > mean ? yp3sd : yn3sd;
                                    bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                            }
                            else
                            {
                                points[i].Y = yMean;
                                if (Math.Abs((double)qcrData.Rows[ii * plot + i]["Value"] - mean) <= Epsilon)
                                {
                                    // With zero SD the printed chart puts matching values on the
                                    // -3SD line and others on +3SD, unlike the screen, which keeps
                                    // all on the mean line.
                                    points[i].Y = yn3sd;
                                    bodyImageGraphics.FillRectangle(InControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                                else
                                {
                                    points[i].Y = yp3sd;
                                    bodyImageGraphics.FillRectangle(OutOfControlRectBrush, points[i].X - RectangleLen / 2, points[i].Y - RectangleLen / 2, RectangleLen, RectangleLen);
                                }
                            }

                        }

                        if (points.Length > 1)
                        {
                            for (i = 1; i < points.Length; i++)
                            {
                                bodyImageGraphics.DrawLine(curvePen, points[i - 1], points[i]);
                            }
                        }
                    }

                    #region 生成质控图文件

                    // Files go to a TemPic folder under the startup directory, created when
                    // missing.
                    string picDirectory = Path.Combine(System.Windows.Forms.Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                    if (!Directory.Exists(picDirectory))
                    {
                        Directory.CreateDirectory(picDirectory);
                    }
                    ImageData imageData = new ImageData();
                    imageData.PrintImageType = ImageType.Qc;
                    // Names use the shared random generator, so the three images of a page get
                    // different numbers.
                    imageData.ImageFileName = picDirectory + "SingleParam" + rand.Next().ToString() + ".png";
                    returnPrintData.ImageData.Add(imageData);
                    try
                    {
                        // A failed save logs the error and returns null, which drops the whole
                        // job.
                        bodyImage.Save(imageData.ImageFileName, ImageFormat.Png);
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                        return null;
                    }
                    #endregion

                    #region  qc数据表格图片

                    Image picQCTable = null;
                    // start is the first result on this page, the same window as the chart's
                    // points.
                    int start = ii * plot;
                    // The table covers the same result range as the chart on this page.
                    int end = start + (qcrNum - ii * plot > plot ? plot : qcrNum - ii * plot);
                    // Example: with 61 results, page 3 has start 60 and end 61, so the table holds
                    // one cell.
                    DrawQCTable(ref picQCTable, qcrData, start, end, classCode);

                    ImageData imageData2 = new ImageData();
                    imageData2.PrintImageType = ImageType.Qc;
                    imageData2.ImageFileName = picDirectory + "SingleParamTable" + rand.Next().ToString() + ".png";
                    returnPrintData.ImageData.Add(imageData2);
                    try
                    {
                        // The table image is disposed after saving because DrawQCTable creates a
                        // new one on each call.
                        picQCTable.Save(imageData2.ImageFileName, ImageFormat.Png);
                        picQCTable.Dispose();
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                        return null;
                    }
                    #endregion

                    #region 失控处理记录图片

                    // Filled by DrawOutofControlRecord through its ref parameter.
                    Image imageOutofControl = null;
                    // Only the last page gets the out-of-control label and text; earlier pages get
                    // a blank strip of the same size so every page has three images.
                    if (index - 1 == ii)
                    {
                        DrawOutofControlRecord(ref imageOutofControl, this.grpOutOfControl.Text + ":", this.richTxtOutofControl.Text);
                    }
                    else
                    {
                        DrawOutofControlRecord(ref imageOutofControl, "", "");
                    }
                    ImageData imageData3 = new ImageData();
                    imageData3.PrintImageType = ImageType.Qc;
                    imageData3.ImageFileName = picDirectory + "SingleParamQCRecord" + rand.Next().ToString() + ".png";
                    returnPrintData.ImageData.Add(imageData3);
                    try
                    {
                        imageOutofControl.Save(imageData3.ImageFileName, ImageFormat.Png);
                        imageOutofControl.Dispose();
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                        return null;
                    }
                    #endregion

                }
                // Released after the last page has been saved.
                bodyImage.Dispose();
                bodyImageGraphics.Dispose();
            }
            /************ 表格 *************************/

            {
                // Unlike PreparePrintData, this header has no page-number or page-total columns,
                // and the notes travel as images.
                StrTableData constantStrTableData = new StrTableData();
                constantStrTableData.PrintTableType = TableType.Constant;
                constantStrTableData.StrTable = new DataTable();

                DataColumn instrumentCode = new DataColumn();
                instrumentCode.DataType = System.Type.GetType("System.String");
                instrumentCode.ColumnName = "InstrumentName";
                constantStrTableData.StrTable.Columns.Add(instrumentCode);

                DataColumn colQcMonth = new DataColumn();
                colQcMonth.DataType = System.Type.GetType("System.String");
                colQcMonth.ColumnName = "QcMonth";
                constantStrTableData.StrTable.Columns.Add(colQcMonth);

                DataColumn controlCode = new DataColumn();
                controlCode.DataType = System.Type.GetType("System.String");
                controlCode.ColumnName = "ControlNo";
                constantStrTableData.StrTable.Columns.Add(controlCode);

                DataColumn fileCode = new DataColumn();
                fileCode.DataType = System.Type.GetType("System.String");
                fileCode.ColumnName = "FileNo";
                constantStrTableData.StrTable.Columns.Add(fileCode);

                DataColumn tstItemName = new DataColumn();
                tstItemName.DataType = System.Type.GetType("System.String");
                tstItemName.ColumnName = "ItemName";
                constantStrTableData.StrTable.Columns.Add(tstItemName);

                DataColumn levelCode = new DataColumn();
                levelCode.DataType = System.Type.GetType("System.String");
                levelCode.ColumnName = "Level";
                constantStrTableData.StrTable.Columns.Add(levelCode);

                DataColumn colExpirationDate = new DataColumn();
                colExpirationDate.DataType = System.Type.GetType("System.String");
                colExpirationDate.ColumnName = "ExpirationDate";
                constantStrTableData.StrTable.Columns.Add(colExpirationDate);

                DataColumn colStartDate = new DataColumn();
                colStartDate.DataType = System.Type.GetType("System.String");
                colStartDate.ColumnName = "StartDate";
                constantStrTableData.StrTable.Columns.Add(colStartDate);

                DataColumn colEndDate = new DataColumn();
                colEndDate.DataType = System.Type.GetType("System.String");
                colEndDate.ColumnName = "EndDate";
                constantStrTableData.StrTable.Columns.Add(colEndDate);

                DataRow iRow = constantStrTableData.StrTable.NewRow();
                string temp;
                iRow["InstrumentName"] = instrument.Value.ToString();
                iRow["ControlNo"] = lotNo.Value.ToString();
                iRow["FileNo"] = fileNo.Value.ToString();
                iRow["QcMonth"] = qcMonth.Value.ToString();
                iRow["ItemName"] = itemCode.Value.ToString();
                iRow["Level"] = txtLevel.Text;
                iRow["ExpirationDate"] = txtExpDate.Text;

                // The period is looked up without the month, as in PreparePrintData.
                IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccPeriod);
                try
                {
                    DataTable controlTable = manager.SynQuery(
                        " Instrument=@Instrument and FileNo=@FileNo and LotNo=@LotNo and ItemCode=@ItemCode",
                        instrument, fileNo, lotNo, itemCode);

                    if (controlTable.Rows.Count > 0)
                    {
                        temp = ((DateTime)controlTable.Rows[0]["StartDate"]).ToShortDateString();
                        iRow["StartDate"] = temp;

                        temp = ((DateTime)controlTable.Rows[0]["EndDate"]).ToShortDateString();
                        iRow["EndDate"] = temp;
                    }
                }
                catch (DbException ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                }
                constantStrTableData.StrTable.Rows.Add(iRow);

                returnPrintData.StringData.Add(constantStrTableData);

                // The header table is the job's only string data; charts, tables and notes are all
                // image files.
                return returnPrintData;
            }
        }

        /// <summary>
        /// 画失控处理记录
        /// </summary>
        /// <param name="imageOutofControl"></param>
        /// <param name="title"></param>
        /// <param name="record"></param>
        private void DrawOutofControlRecord(ref Image imageOutofControl, string title, string record)
        {
            // The strip is 1133×110 px, the same width as the print chart at 96 DPI.
            int outofControlWidth = 1133, outofControlHeight = 110;
            Font font = new Font("Times New Roman", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            Brush brush = Brushes.Black;
            // A new bitmap is created on every call and handed back through the ref parameter for
            // the caller to save and dispose.
            imageOutofControl = new Bitmap(outofControlWidth, outofControlHeight);
            Graphics graphicsOutofControl = Graphics.FromImage(imageOutofControl);
            graphicsOutofControl.SmoothingMode = SmoothingMode.HighQuality;

            StringFormat stringOutofControlFormat = new StringFormat();

            // Text that does not fit its rectangle is cut at a character and ends with an
            // ellipsis.
            stringOutofControlFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Whole lines that fit in the height less 5 px: about 110/14 gives 7 lines at a 12 px
            // font.
            int lineNumber = (int)((outofControlHeight - 5) / font.GetHeight(graphicsOutofControl));
            // The rectangle height is a whole number of lines, so the last visible line is not cut
            // through.
            float stringOutofControlHeight = lineNumber * font.GetHeight(graphicsOutofControl);

            graphicsOutofControl.Clear(Color.White);

            // The title gets a 90 px box at the left; the notes start at x = 95 and get 1133 - 100
            // = 1033 px of width.
            graphicsOutofControl.DrawString(title, font, brush, new RectangleF(1, 2, 90, stringOutofControlHeight), stringOutofControlFormat);
            graphicsOutofControl.DrawString(record, font, brush, new RectangleF(95, 2, outofControlWidth - 100, stringOutofControlHeight), stringOutofControlFormat);

            graphicsOutofControl.Dispose();
            stringOutofControlFormat.Dispose();
        }

        /// <summary>
        /// 画质控表
        /// </summary>
        /// <param name="imageQCTable"></param>
        /// <param name="qcrData"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private void DrawQCTable(ref Image imageQCTable, DataTable qcrData, int start, int end, int classCode)
        {
            // Six cells per row and at most 30 cells per table, matching 30 results per printed
            // page.
            int perLineNum = 6;
            int lineNum = 30;
            // 1133 px wide, like the chart; 335 px tall holds a header row plus five date/value
            // row pairs.
            int qcTableWidth = 1133, qcTableHeight = 335;

            // Despite its name, qcTableRowWidth is the 30 px row height; the six 188 px columns
            // span 1128 px from x = 2.
            int qcTableRowWidth = 30;//每格质控表格的宽度
            int qcTableColumnWidth = 188;//每格质控表格的宽度
            int qcTableRowOffset = 2;
            int qcTableColumnOffset = 2;

            Font font = new Font("Times New Roman", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            Brush brush = Brushes.Black;

            imageQCTable = new Bitmap(qcTableWidth, qcTableHeight);
            Graphics graphicsQCtable = Graphics.FromImage(imageQCTable);
            graphicsQCtable.SmoothingMode = SmoothingMode.HighQuality;
            graphicsQCtable.Clear(Color.White);

            #region 画表
            // A range longer than 30 or negative returns a blank bitmap with no grid.
            if (end - start < 0 || (end - start) > lineNum)
            {
                return;
            };

            Pen qcTablePen = Pens.Black;
            // Twelve horizontal lines at y 2, 32 … 332 enclose eleven rows: the column-number
            // header and five date/value pairs.
            for (int i = 0; i < 12; i++)
            {
                graphicsQCtable.DrawLine(
                    qcTablePen,
                    new Point(qcTableRowOffset, qcTableColumnOffset + i * qcTableRowWidth),
                    new Point(qcTableRowOffset + 6 * qcTableColumnWidth, qcTableColumnOffset + i * qcTableRowWidth));
            }
            // Seven vertical lines at x 2, 190 … 1130 mark the six columns.
            for (int i = 0; i < (6 + 1); i++)
            {
                graphicsQCtable.DrawLine(
                    qcTablePen,
                    new Point(qcTableRowOffset + i * qcTableColumnWidth, qcTableColumnOffset),
                    new Point(qcTableRowOffset + i * qcTableColumnWidth, qcTableColumnOffset + 11 * qcTableRowWidth));
            }
            //画表左上值
            for (int i = 0; i < 6; i++)
            {
                // Header numbers 1 to 6 are roughly centred: x = 2 + i*188 + 94 - digits*3, since
                // a 12 px font gives font.Size/4 = 3.
                graphicsQCtable.DrawString((i + 1).ToString(), font, brush,
                    new PointF(qcTableRowOffset + i * qcTableColumnWidth + qcTableColumnWidth / 2 - (i + 1).ToString().Length * font.Size / 4, qcTableRowWidth / 2 - font.Size / 2));
            }
            #endregion

            #region 表格内容
            // One cell per result in the window, filled left to right and then down.
            for (int i = 0; i < end - start; i++)
            {
                // Cell i goes to row i/6, column i%6; each row pair is 30 px tall, date over
                // value.
                int row = i / perLineNum;
                int col = i % perLineNum;

                string date = "";
                string valueStr = "";
                try
                {
                    // The date uses the object's default ToString, as in the other tables.
                    date = qcrData.Rows[start + i]["QcDate"].ToString();
                    double temVaule = (double)qcrData.Rows[start + i]["Value"];
                    // Out-of-range values are shown only through UnitConvert; if it declines, the
                    // cell value stays empty.
                    if (temVaule < 0 || temVaule > 65532)
                    {
                        // UnitConvert may supply a replacement text for this unit, item and class
                        // code; if it does not, valueStr stays empty.
                        string format = "F0";
                        string strvalue = "";
                        UnitConvert unit = new UnitConvert();
                        if (unit.GetFormatInfoByUnit(qcrData.Rows[start + i]["Unit"].ToString(), qcrData.Rows[start + i]["ItemCode"].ToString(), classCode, ref strvalue, ref format))
                        {
                            valueStr = strvalue;
                        }
                    }
                    else
                    {
                        valueStr = qcrData.Rows[start + i]["Value"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // An error in one cell is shown in a message box, and drawing goes on with
                    // whatever date and value were read.
                    MessageBox.Show(ex.ToString(), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Row pair r puts the date at y = 30 + 60r + 9 and the value 30 px lower: pair 0
                // at 39 and 69, pair 4 at 279 and 309. x is centred by an estimated 3 px per
                // character.
                graphicsQCtable.DrawString(date, font, brush, new PointF(qcTableRowOffset + col * qcTableColumnWidth + qcTableColumnWidth / 2 - date.Length * font.Size / 4, qcTableRowWidth + 2 * row * qcTableRowWidth + qcTableRowWidth / 2 - font.Size / 2));
                graphicsQCtable.DrawString(valueStr, font, brush, new PointF(qcTableRowOffset + col * qcTableColumnWidth + qcTableColumnWidth / 2 - valueStr.Length * font.Size / 4, qcTableRowWidth + qcTableRowWidth + 2 * row * qcTableRowWidth + qcTableRowWidth / 2 - font.Size / 2));
            }
            #endregion
        }


        #endregion

        #region 窗体事件


        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// The finalizer frees the drawing resources; the form's Dispose path does not free them.
        /// </summary>
        ~SingleParamQcGraphForm()
        {
            this.font.Dispose();
            this.MeanLinePen.Dispose();
            this.SDLinePen.Dispose();
            this.DoubleSDLinePen.Dispose();
            this.TrinarySDLinePen.Dispose();
            this.borderPen.Dispose();
            this.curvePen.Dispose();
            this.bodyImage.Dispose();
            this.bodyImageGraphics.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the OutOfControl column is written, through the QC_RESULT manager.
            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_RESULT);
            List<FieldValue> updateFieldsValue = new List<FieldValue>();


            FieldValue fv;
            // default(FieldValue) starts with empty fields before the column name and parameter
            // are set.
            fv = default(FieldValue);

            fv.Field = "OutOfControl";
            fv.param = DataAccess.CreateParameter();
            fv.param.DbType = DbType.String;
            fv.param.ParameterName = "@OutOfControl";
            fv.param.Value = this.richTxtOutofControl.Text;
            updateFieldsValue.Add(fv);

            // Saves the notes to every control record with this instrument, month, file and lot,
            // using the values from the last selection.
            manager.SyncUpdate(null, updateFieldsValue,
                " Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                this.instrument, this.qcMonth, this.fileNo, this.lotNo);
        }

        /// <summary>
        /// 根据条件查失控记录
        /// </summary>
        private string GetQcOutliner()
        {
            // Reads with the shared parameters, so it returns the notes of the lot most recently
            // set.
            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_RESULT);
            DataTable outOfControlEventsTable = null;
            try
            {
                outOfControlEventsTable = manager.SynQuery(
                    "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument"
                    , fileNo, lotNo, qcMonth, instrument);
            }
            catch (DbException ex)
            {
                // After a database error the table stays null and an empty string is returned.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Only the first matching record's notes are shown; none gives an empty string.
            if (outOfControlEventsTable != null && outOfControlEventsTable.Rows.Count > 0)
            {
                return outOfControlEventsTable.Rows[0]["OutOfControl"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 加入回车键发送tab字符,最后一个控件加入跳转到第一个控件事件
        /// </summary>
        private void InitKeyEnterEvents()
        {
            // Enter in each selector or box sends a Tab to move focus on. txtMean is not on this
            // list because Enter there redraws the chart.
            this.comboInstrument.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboQcMonth.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboFileNo.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboLotNo.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.txtLevel.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.txtExpDate.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboItem.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
        }

        /// <summary>
        /// Redraws using the mean typed in txtMean instead of the calculated one.
        /// </summary>
        private void btnSetMeanValue_Click(object sender, EventArgs e)
        {
            this.DrawPic(DrawMeanType.Input);
        }

        private void txtMean_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the mean box redraws with the typed mean, the same as the set-mean button.
            if (e.KeyCode == Keys.Return)
            {
                this.DrawPic(DrawMeanType.Input);
                return;
            }
            // Keys other than Enter go to the form's OnKeyUp, which raises the form's own KeyUp
            // event.
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Looks up the class code of the chosen file and lot, opens the item-order dialog for it,
        /// and redraws after the dialog closes.
        /// </summary>
        private void btnSetQcItemsOrder_Click(object sender, EventArgs e)
        {
            if (this.comboFileNo.SelectedValue != null)
            {
                string fileId = this.comboFileNo.SelectedValue.ToString();
                string lotNo = this.comboLotNo.SelectedValue.ToString();
                string[] colsToQuery = new string[] {"FileNo","LotNo","ClassCode"};

                // Reads FileNo, LotNo and ClassCode from the tblQcc table through the SQL
                // operation helper.
                FunctionLayer.LogManager.ISqlOperation sqlOp = new FunctionLayer.LogManager.CSqlOperation("tblQcc");
                // Quotes are doubled before the names go into the condition string; the lot combo
                // is assumed to have a selection whenever the file combo does.
                DataTable dt = sqlOp.Query(colsToQuery, "FileNo='" + fileId.Replace("'", "''") + "' AND LotNo='" + lotNo.Replace("'", "''") + "'", new System.Data.SqlClient.SqlParameter[0]);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first matching row's class code decides which list the dialog
                    // edits.
                    int classCode =(int)dt.Rows[0]["ClassCode"];
                    // A class code of 0 opens the order dialog for the work list; any other value
                    // opens it for other tests.
                    ClassCode cc = classCode == 0 ? ClassCode.WorkList : ClassCode.OtherTest;
                    // ShowDialog blocks until the order form closes, so the redraw below sees the
                    // new item order.
                    QcItemsOrderForm frm = new QcItemsOrderForm(cc);
                    frm.ShowDialog();
                    //重新绘制图形
                    this.DrawPic(this.CurrentMeanType);
                }
            }
        }

        /// <summary>
        /// The order button is enabled only while a file number is selected.
        /// </summary>
        private void comboFileNo_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.comboFileNo.SelectedValue != null)
            {
                this.btnSetQcItemsOrder.Enabled = true;
            }
            else
            {
                this.btnSetQcItemsOrder.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the order button disabled until a file number is chosen.
        /// </summary>
        private void SingleParamQcGraphForm_Load(object sender, EventArgs e)
        {
            this.btnSetQcItemsOrder.Enabled = false;
        }
    }
}
