/*
 * Shows and prints a multi-parameter quality-control chart. Four cascading lists (instrument,
 * month, file number, lot) each query the next, and choosing a lot calls DrawPic. DrawPic copies
 * the four choices into the shared DbParameter fields and loads each item's Mean and Range. It
 * keeps only runs in which no item leaves its range, computes mean, SD and CV over them, and draws
 * one band per item into off-screen bitmaps. Print, preview and save read those shared parameters,
 * so they act on the chart DrawPic last drew.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quavito.DAL;
using Quavito.Controls;
using JalleTec;

using LabInfoSystem.FunctionLayer.Print;

using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.AccessControl;
using DataAccess = Quavito.DAL;
using LabInfoSystem.FunctionLayer.SetManager;


namespace LabInfoSystem
{
    public partial class QcGraphForm : QuavitoForm
    {
        #region const definations
        /// <summary>
        /// Threshold below which Mean or Range counts as not set. Such items get no limit labels,
        /// no statistics and no plotted points, and never cause a run to be dropped.
        /// </summary>
        readonly float Epsilon = 0.00001f;
        readonly float ThinLineWidth = 1f;
        readonly float ThickLineWidth = 2f;
        readonly Color UpperRangeColor = Color.Black;
        readonly Color LowerRangeColor = Color.Black;
        readonly Color TargetColor = Color.Black;
        readonly Color BorderColor = Color.Black;
        readonly Color CurveColor = Color.Black;
        /// <summary>
        /// Side of the square marker at each point; subtracting half of it (3 px) from the point's
        /// x and y centres the square on the point.
        /// </summary>
        readonly float RectangleLen = 6f;
        /// <summary>
        /// These margins are used only for print images. There the chart runs from x=LeftMargin to
        /// width-RightMargin, the left strip holds the name and limits, and the right strip holds
        /// Mean, SD and CV.
        /// </summary>
        readonly float LeftMargin = 120f;
        readonly float RightMargin = 120f;
        /// <summary>
        /// Height of the three header bitmaps. Their bottom border is drawn at UpMargin -
        /// ThickLineWidth = 98 so the 2 px pen stays inside the image.
        /// </summary>
        readonly float UpMargin = 100f;
        /// <summary>
        /// Starting size of the chart bitmap. DrawPic replaces bodyImage with one sized to the
        /// data, while the side strips keep the BodyHeight of 3000 px.
        /// </summary>
        readonly int BodyWidth = 900;
        readonly int BodyHeight = 3000;
        /// <summary>
        /// Half-height of an item's band in pixels. The limit lines sit 20 px above and below the
        /// target line, so one Range of the item's units spans 20 px.
        /// </summary>
        readonly float Range = 20f;
        /// <summary>
        /// Distance from the target line at which out-of-range points are pinned, 10 px beyond the
        /// limit lines. FindNearestPoint also uses it to widen its vertical search.
        /// </summary>
        readonly float DisControl = 30f;
        /// <summary>
        /// Vertical spacing between item target lines: item n's line is at 90*(n+1), so the lines
        /// fall at 90, 180, 270 and so on.
        /// </summary>
        readonly float Distance = 90f;
        /// <summary>
        /// Horizontal spacing of points. Point j is drawn at x=(j+1)*24 on screen, or at
        /// LeftMargin+(j+1)*24 on a printed page.
        /// </summary>
        readonly float Step = 24f;
        /// <summary>
        /// ParamNameX is the x of the item name. ValueX is how far left of the strip's right edge
        /// (on screen) or of LeftMargin (in print) the limit values start.
        /// </summary>
        readonly float ParamNameX = 8f;
        readonly float ValueX = 40f;
        /// <summary>
        /// Font size in pixels. Half of it (6) is subtracted from a line's y so a label sits
        /// roughly centred on that line.
        /// </summary>
        readonly float FontSize = 12f;
        readonly float XStart = 0f;
        readonly float YStart = 0f;

        /// <summary>
        /// Markers inside the band are filled black and markers outside it red; text is always
        /// black.
        /// </summary>
        readonly Brush TextBrush = Brushes.Black;
        readonly Brush InControlRectBrush = Brushes.Black;
        readonly Brush OutOfControlRectBrush = Brushes.Red;
        #endregion

        #region Data member
        /// <summary>
        /// The font, pens, images and Graphics are made once in the constructor and released in the
        /// finalizer. DrawPic replaces bodyImage and bodyImageGraphics with new ones sized to the
        /// data.
        /// </summary>
        Font font;
        Pen upperRangePen;
        Pen lowerRangePen;
        Pen targetLinePen;
        Pen borderPen;
        Pen curvePen;

        /// <summary>
        /// Six off-screen images, one per picture box. The header row is top-left captions, the top
        /// middle and the top-right Mean/SD/CV captions; the body row is names and limits, the
        /// chart and the statistics.
        /// </summary>
        Image topImage;
        Image bodyImage;
        Image topLeftImage;
        Image topRightImage;
        Image bottomLeftImage;
        Image bottomRightImage;

        /// <summary>
        /// Each Graphics draws into the image of the same name and must be replaced whenever that
        /// image is.
        /// </summary>
        Graphics topImageGraphics;
        Graphics bodyImageGraphics;
        Graphics topLeftImageGraphics;
        Graphics topRightImageGraphics;
        Graphics bottomLeftImageGraphics;
        Graphics bottomRightImageGraphics;

        /// <summary>
        /// The scroll bars are made in code rather than in the designer. Their Value fields offset
        /// every Paint handler and every redraw of the body row while scrolling.
        /// </summary>
        VScrollBar vScrollBar;
        HScrollBar hScrollBar; // Declare the HScrollBar

        /// <summary>
        /// Pixel tolerance for the value tooltip. A click must move at least 5 px on both axes from
        /// the stored location, and a point must lie within 5 px on both axes.
        /// </summary>
        readonly int mistyLimit = 5;
        /// <summary>
        /// Shared tooltip for point values. lastMouseLocation holds the last click that was too
        /// close to the one before it.
        /// </summary>
        ToolTip qcValueTip = new ToolTip();
        Point lastMouseLocation = new Point(0, 0);
        /// <summary>
        /// Data managers kept for the form's life. qccData receives item settings (Name, Mean,
        /// Range, Unit, ClassCode are read from it), and qcrData receives raw values; several
        /// methods overwrite qcrData in turn.
        /// </summary>
        IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCC);//质控初始化规则
        IDataManager qcrManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCR);//质控原始数据表
        DataTable qccData;
        DataTable qcrData;

        //质控查询条件参数
        private DbParameter instrument;
        /// <summary>
        /// Together with instrument, these form the shared query context. DrawPic fills them from
        /// the lists, and printing and saving read them. DBNull means no complete chart has been
        /// drawn, which PreparePrintDataEx checks. Cascade queries use copies, so these keep the
        /// last drawn chart's keys.
        /// </summary>
        private DbParameter qcMonth;
        private DbParameter fileNo;
        private DbParameter lotNo;
        // The instrument whose months the month list holds.
        private object monthsInstrument;

        /// <summary>
        /// Size of yBaseArray, so baselines are stored for at most 30 items.
        /// </summary>
        private readonly int maxItemNum = 30;
        private readonly int maxQcrNum = 300;

        /// <summary>
        /// Rounded screen positions and raw values of plotted points, indexed [item, run]. itemNum
        /// and qcrNum bound the click search and stay 0 until DrawPic reaches its drawing stage.
        /// </summary>
        QcPoint[,] qcPoints;
        int itemNum;
        int qcrNum;
        /// <summary>
        /// Target-line y of each item in body-image coordinates; FindNearestPoint uses it to pick
        /// the items worth searching.
        /// </summary>
        float[] yBaseArray;
        /// <summary>
        /// Access rules consulted by ShowWindow.
        /// </summary>
        private IAccessControl iAccess;
        #endregion

        /// <summary>
        /// Sets up all drawing state in a fixed order. Designer controls come first, because
        /// captions and picture-box sizes must exist. Query parameters, scroll bars, pens and the
        /// six bitmaps follow, and each bitmap gets its own Graphics.
        /// </summary>
        public QcGraphForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            InitKeyEnterEvents();

            // Holds one baseline per item, filled by DrawPic.
            yBaseArray = new float[maxItemNum];

            // register loading event handler
            Load += new System.EventHandler(QcGraphForm_Load);

            // init mouse event handler
            picBoxBody.ClientSizeChanged += new EventHandler(picBoxBody_ClientSizeChanged);
            // The tooltip handler is attached to MouseClick, so values show on clicks on the
            // chart.
            picBoxBody.MouseClick += new MouseEventHandler(picBoxBody_MouseMove);

            // Paint copies the scrolled slice of each body-row image, so any repaint shows the
            // current scroll position.
            picBoxBody.Paint += new PaintEventHandler(picBoxBody_Paint);
            picBoxBottomLeft.Paint += new PaintEventHandler(picBoxBottomLeft_Paint);
            picBoxBottomRight.Paint += new PaintEventHandler(picBoxBottomRight_Paint);

            // Tab from the expiry box moves focus into the note box, which has TabStop turned off
            // and is otherwise skipped.
            this.txtExpDate.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    this.richTxtOutofControl.Focus();
                }
            };

            // Only ShowWindow is adjusted here, with true for the administrator and input groups;
            // ShowWindow checks the caller's group against these rules.
            iAccess=new FormAccessControl();
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow,
                UserGroup.AdministratorGroup , true);
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow,
                UserGroup.InputGroup, true);

            // init parameters
            instrument = DataAccess.DataAccess.CreateParameter();
            // Each template parameter starts as DBNull, the value the print methods read as "no
            // chart drawn yet".
            instrument.ParameterName = "@Instrument";
            instrument.DbType = DbType.String;
            instrument.Value = DBNull.Value;

            qcMonth = DataAccess.DataAccess.CreateParameter();
            qcMonth.ParameterName = "@QcMonth";
            qcMonth.DbType = DbType.String;
            qcMonth.Value = DBNull.Value;

            fileNo = DataAccess.DataAccess.CreateParameter();
            fileNo.ParameterName = "@FileNo";
            fileNo.DbType = DbType.String;
            fileNo.Value = DBNull.Value;

            lotNo = DataAccess.DataAccess.CreateParameter();
            lotNo.ParameterName = "@LotNo";
            lotNo.DbType = DbType.String;
            lotNo.Value = DBNull.Value;

            // create drawing tools
            vScrollBar = new VScrollBar();
            // Both bars start hidden; DisplayScrollBars shows them once the image outgrows the
            // box.
            hScrollBar = new HScrollBar();
            vScrollBar.Dock = DockStyle.Right;
            vScrollBar.Visible = false;
            hScrollBar.Dock = DockStyle.Bottom;
            hScrollBar.Visible = false;
            vScrollBar.Scroll += new ScrollEventHandler(HandleVerticalScroll);
            hScrollBar.Scroll += new ScrollEventHandler(HandleHorizonScroll);
            // Each bar is a child of the box it overlays: the horizontal one docks to the bottom
            // of the chart and the vertical one to the right of the statistics strip.
            picBoxBody.Controls.Add(hScrollBar);
            picBoxBottomRight.Controls.Add(vScrollBar);

            // Font size is in pixels (GraphicsUnit.Pixel), so text keeps the same size in bitmaps
            // whatever the screen DPI.
            font = new Font("Times New Roman", FontSize,
                                            FontStyle.Regular, GraphicsUnit.Pixel);
            upperRangePen = new Pen(UpperRangeColor, ThinLineWidth);
            lowerRangePen = new Pen(LowerRangeColor, ThinLineWidth);
            targetLinePen = new Pen(TargetColor, ThickLineWidth);
            borderPen = new Pen(BorderColor, ThickLineWidth);
            curvePen = new Pen(CurveColor, ThickLineWidth);

            // bodyImage starts at 900 x 3000. The side strips are 3000 px high to hold labels for
            // as many bands as fit, and their widths come from the picture boxes at this point.
            topImage = new Bitmap(BodyWidth, (int)UpMargin);
            bodyImage = new Bitmap(BodyWidth, BodyHeight);
            topLeftImage = new Bitmap(this.picBoxTopLeft.ClientRectangle.Width, (int)UpMargin);
            topRightImage = new Bitmap(this.picBoxTopRight.ClientRectangle.Width, (int)UpMargin);
            bottomLeftImage = new Bitmap(this.picBoxBottomLeft.ClientRectangle.Width, BodyHeight);
            bottomRightImage = new Bitmap(this.picBoxBottomRight.ClientRectangle.Width, BodyHeight);

            // Only the body row is bound here; the header images are given to their boxes by
            // DrawTopLeft, DrawTopImage and DrawTopRight on Load.
            picBoxBody.Image = bodyImage;
            picBoxBottomLeft.Image = bottomLeftImage;
            picBoxBottomRight.Image = bottomRightImage;

            // Graphics objects stay open for the form's life and are reused on every redraw.
            topImageGraphics = Graphics.FromImage(topImage);

            bodyImageGraphics = Graphics.FromImage(bodyImage);
            // HighQuality smoothing is set again whenever DrawPic makes a new body Graphics.
            bodyImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            topLeftImageGraphics = Graphics.FromImage(topLeftImage);
            topRightImageGraphics = Graphics.FromImage(topRightImage);
            bottomLeftImageGraphics = Graphics.FromImage(bottomLeftImage);
            bottomRightImageGraphics = Graphics.FromImage(bottomRightImage);
        }

        /// <summary>
        /// Replaces the designer's fixed captions with strings looked up by key in ResourceManager.
        /// This includes the window title and the starting text of the note box.
        /// </summary>
        public void InitMultiLanguage()
        {
            btn_PrintView.Text = ResourceManager.GetString("QcGraphForm.btn_PrintView.Text");
            btnSave.Text = ResourceManager.GetString("QcGraphForm.btnSave.Text");
            btnExit.Text = ResourceManager.GetString("QcGraphForm.btnExit.Text");
            btnPrint.Text = ResourceManager.GetString("QcGraphForm.btnPrint.Text");
            lblInstrument.Text = ResourceManager.GetString("QcGraphForm.lblInstrument.Text");
            lblQcMonth.Text = ResourceManager.GetString("QcGraphForm.lblQcMonth.Text");
            lblFileNo.Text = ResourceManager.GetString("QcGraphForm.lblFileNo.Text");
            lblLotNo.Text = ResourceManager.GetString("QcGraphForm.lblLotNo.Text");
            lblLevel.Text = ResourceManager.GetString("QcGraphForm.lblLevel.Text");
            lblExpDate.Text = ResourceManager.GetString("QcGraphForm.lblExpDate.Text");
            grpOutOfControl.Text = ResourceManager.GetString("QcGraphForm.grpOutOfControl.Text");
            richTxtOutofControl.Text = ResourceManager.GetString("QcGraphForm.richTxtOutofControl.Text");
            this.Text = ResourceManager.GetString("QcGraphForm.Text");
            btnSetQcItemsOrder.Text = ResourceManager.GetString("QcGraphForm.btnSetQcItemsOrder.Text");
        }

        /// <summary>
        /// Shows the clicked point's value as a tooltip. The cursor position is converted to
        /// picBoxBody client coordinates, then shifted by both scroll values into bodyImage
        /// coordinates, where qcPoints are stored.
        /// </summary>
        private void picBoxBody_MouseMove(object sender, EventArgs e)
        {
            double val = 0;
            // The live cursor position is read here, not the event arguments, which are taken as
            // plain EventArgs.
            Point location = picBoxBody.PointToClient(Cursor.Position);

            // A click less than 5 px from the stored location on either axis only stores the new
            // location and shows nothing. lastMouseLocation is written only on this early return.
            if (Math.Abs(lastMouseLocation.X - location.X) < mistyLimit
                || Math.Abs(lastMouseLocation.Y - location.Y) < mistyLimit)
            {
                lastMouseLocation = location;
                return;
            }
            // need to offset the scroll bars
            location.Offset(hScrollBar.Value, vScrollBar.Value);
            // Searches in image space, because qcPoints were stored before any scrolling.
            if (FindNearestPoint(location, out val)) 
            {
                qcValueTip.ShowAlways = true;
                // Removes the scroll shift so the tip is placed in the box's client space, and
                // lifts it 16 px above the point.
                location.Offset( -hScrollBar.Value, -vScrollBar.Value-16);
                string valString = null;
                // A value above 65535 in magnitude or below zero is shown as ***. For example,
                // -0.5 shows ***, while 12.3 shows 12.3.
                if ((Math.Abs(val) > 65535)||(val<0))
                {
                    valString = "***";
                }
                else
                {
                   valString = val.ToString();
                }
                // The tip disappears after 3000 ms.
                qcValueTip.Show(valString, picBoxBody, location, 3000);
            }
        }

        /// <summary>
        /// Returns the first plotted point within 5 px of p on both axes, scanning items in order.
        /// An item is scanned only when p.Y is within DisControl + mistyLimit = 35 px of its target
        /// line, which covers the farthest a marker can sit (30 px) plus the tolerance.
        /// </summary>
        private bool FindNearestPoint(Point p, out double value)
        {
            bool result = false;
            value = 0;

            // Before any chart is drawn both counts are 0, so this returns false with value 0.
            if ((itemNum <= 0) || (qcrNum <= 0))
            {
                return false;
            }

            for (int itemIndex = 0; itemIndex < itemNum; itemIndex++)
            {
                if (Math.Abs(p.Y - yBaseArray[itemIndex]) < (DisControl + mistyLimit))
                {
                    for (int qcrIndex = 0; qcrIndex < qcrNum; qcrIndex++)
                    {
                        // The first match in run order wins, even when a later point is closer.
                        if ((Math.Abs(p.X - qcPoints[itemIndex, qcrIndex].Location.X) <= mistyLimit)
                            && (Math.Abs(p.Y - qcPoints[itemIndex, qcrIndex].Location.Y) <= mistyLimit))
                        {
                            value = qcPoints[itemIndex, qcrIndex].Value;
                            return true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps scroll-bar visibility and ranges in step with the chart box's size.
        /// </summary>
        private void picBoxBody_ClientSizeChanged(object sender, EventArgs e)
        {
            DisplayScrollBars();
            SetScrollBarValues();
        }

        /// <summary>
        /// Draws the headers and an empty grid, loads instruments and clears all four selections.
        /// All of this happens before any selection handler is attached, so binding the instrument
        /// list starts no queries.
        /// </summary>
        private void QcGraphForm_Load(object sender, EventArgs e)
        {
            DrawTopLeft();
            DrawTopImage();
            DrawTopRight();
            DrawBlankImage();

            UpdateInstrument();
            comboInstrument.SelectedIndex = -1;
            comboQcMonth.SelectedIndex = -1;
            comboFileNo.SelectedIndex = -1;
            comboLotNo.SelectedIndex = -1;

            // From here each list's change loads the next: instrument, then months, then file
            // numbers, then lots, then DrawPic. Binding a new DataSource changes the next list's
            // selection and so runs the next step by itself.
            comboInstrument.SelectionChangeCommitted += new EventHandler(comboInstrument_SelectionChangeCommitted);
            // Mono raises SelectionChangeCommitted for a mouse choice only; a keyboard choice ends with
            // DropDownClosed (open list) or a KeyUp (closed list) alone, where the months are loaded
            // unless they are already listed.
            EventHandler keyboardChoice = (s, ev) => { if (comboInstrument.SelectedValue != null && !comboInstrument.SelectedValue.Equals(monthsInstrument)) UpdateQcMonth(); };
            // Closing the drop-down and releasing a key both run the same guarded reload of
            // months.
            comboInstrument.DropDownClosed += keyboardChoice;
            comboInstrument.KeyUp += new KeyEventHandler(keyboardChoice);
            comboQcMonth.SelectedValueChanged += new System.EventHandler(comboQcMonth_SelectionChangeCommitted);
            comboFileNo.SelectedValueChanged += new System.EventHandler(comboFileNo_SelectedIndexChanged);
            comboLotNo.SelectedIndexChanged += new System.EventHandler(comboLotNo_SelectedIndexChanged);
            // The item-order button stays disabled until a file number is selected (see
            // comboFileNo_SelectedIndexChanged).
            this.btnSetQcItemsOrder.Enabled = false;
        }

        /// <summary>
        /// Shows the form non-modally when iAccess allows opt for groupId. Otherwise the form is
        /// not shown, DialogResult is set to Cancel and the NotEnoughPower message appears.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt,UserGroup groupId)
        {
            if(iAccess.Verify(opt,groupId))
            {
                this.Show();
                return;
            }            
            // DialogResult is set even though Show is not modal, so a caller can read the refusal
            // from it.
            this.DialogResult = DialogResult.Cancel;
            MessageBox.Show(CUserInfo.NotEnoughPower,
                MDIParent.HintStr, 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Asterisk);
        }


        #region Draw methods

        /// <summary>
        /// Copies the part of bottomRightImage under the clip rectangle, shifted down by the
        /// vertical scroll value. For example, with vScrollBar.Value 180, box row 0 shows image row
        /// 180.
        /// </summary>
        private void picBoxBottomRight_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(picBoxBottomRight.Image,
                            e.ClipRectangle,
                            new Rectangle(e.ClipRectangle.X,
                                            e.ClipRectangle.Y + vScrollBar.Value,
                                            e.ClipRectangle.Width,
                                            e.ClipRectangle.Height),
                            GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The same vertical-only copy for names and limit values, so they stay level with their
        /// bands.
        /// </summary>
        private void picBoxBottomLeft_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(picBoxBottomLeft.Image,
                            e.ClipRectangle,
                            new Rectangle(e.ClipRectangle.X,
                                            e.ClipRectangle.Y + vScrollBar.Value,
                                            e.ClipRectangle.Width,
                                            e.ClipRectangle.Height),
                            GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The chart body is shifted on both axes, so horizontal scrolling moves it while the side
        /// strips stay still.
        /// </summary>
        private void picBoxBody_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(picBoxBody.Image,
                            e.ClipRectangle,
                            new Rectangle(e.ClipRectangle.X + hScrollBar.Value,
                                            e.ClipRectangle.Y + vScrollBar.Value,
                                            e.ClipRectangle.Width,
                                            e.ClipRectangle.Height),
                            GraphicsUnit.Pixel);
        }
        #endregion

        
        /// <summary>
        /// Queries the instrument list again before it opens, so instruments added since Load
        /// appear.
        /// </summary>
        private void comboInstrument_DropDown(object sender, EventArgs e)
        {
            UpdateInstrument();
        }

        /// <summary>
        /// A committed mouse choice of instrument reloads the months.
        /// </summary>
        private void comboInstrument_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateQcMonth();
        }

        #region Query to database
        /// <summary>
        /// Binds comboInstrument to the QC_INSTRUMENT query with no filter; the Instrument column
        /// supplies both display text and value.
        /// </summary>
        private void UpdateInstrument()
        {
            IDataManager dm = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_INSTRUMENT);
            DataTable dt = null;
            try
            {
                // On a DbException the message is shown and the old list stays bound.
                dt = dm.SynQuery(string.Empty);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // Binding selects a row, but no instrument handler is attached during Load's first
            // call.
            comboInstrument.DataSource = dt;
            comboInstrument.DisplayMember = "Instrument";
            comboInstrument.ValueMember = "Instrument";
        }

        /// <summary>
        /// Loads the months for the selected instrument. With no instrument selected, the filter
        /// uses an empty string.
        /// </summary>
        private void UpdateQcMonth()
        {
            // Recorded before the query, so the keyboard handler in Load treats this instrument as
            // loaded even if the query then fails.
            monthsInstrument = comboInstrument.SelectedValue;
            DbParameter instrument = CreateQueryParameter(this.instrument,
                                   comboInstrument.SelectedValue != null
                                   ? comboInstrument.SelectedValue.ToString()
                                   : string.Empty);
            IDataManager dm = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_QCMONTH);
            DataTable dt = null;
            try
            {
                dt = dm.SynQuery(" Instrument=@Instrument",
                                             instrument);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // Members before the source: Mono raises no SelectedValueChanged when ValueMember is set
            // after it, and the chain to the next list would stop at a DataRowView value.
            comboQcMonth.DisplayMember = "QcMonth";
            comboQcMonth.ValueMember = "QcMonth";
            comboQcMonth.DataSource = dt;
        }

        /// <summary>
        /// Returns a new parameter with source's name and DbType and the given value, leaving
        /// source unchanged. The cascade queries use it so the shared context keeps the values of
        /// the last drawn chart.
        /// </summary>
        internal static DbParameter CreateQueryParameter(DbParameter source, object value)
        {
            DbParameter p = DataAccess.DataAccess.CreateParameter();
            p.ParameterName = source.ParameterName;
            p.DbType = source.DbType;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// Reached through SelectedValueChanged, so binding a new month list also reloads the file
        /// numbers.
        /// </summary>
        private void comboQcMonth_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateFileNo();
        }

        /// <summary>
        /// Loads file numbers for the chosen instrument and month. A missing selection is sent as
        /// an empty string rather than DBNull.
        /// </summary>
        private void UpdateFileNo()
        {
            DbParameter instrument = CreateQueryParameter(this.instrument,
                                   comboInstrument.SelectedValue != null
                                   ? comboInstrument.SelectedValue.ToString()
                                   : string.Empty);
            DbParameter qcMonth = CreateQueryParameter(this.qcMonth,
                                comboQcMonth.SelectedValue != null
                                ? comboQcMonth.SelectedValue.ToString()
                                : string.Empty);
            IDataManager dm = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_FILENO);
            DataTable dt = null;
            try
            {
                // Both copies are passed in the order their names appear in the filter.
                dt = dm.SynQuery(@" Instrument=@Instrument and QcMonth=@QcMonth",
                                             new DbParameter[] { instrument, qcMonth });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            comboFileNo.DisplayMember = "FileNo";
            comboFileNo.ValueMember = "FileNo";
            comboFileNo.DataSource = dt;
        }

        /// <summary>
        /// Reloads the lots for the new file number and ties the item-order button to whether a
        /// file number is selected.
        /// </summary>
        private void comboFileNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLotNo();
            if (comboFileNo.SelectedValue != null)
            {
                this.btnSetQcItemsOrder.Enabled = true;
            }
            else
            {
                this.btnSetQcItemsOrder.Enabled = false;
            }
        }

        /// <summary>
        /// Loads lots for the instrument, month and file number. Binding them raises
        /// SelectedIndexChanged on comboLotNo, which calls DrawPic.
        /// </summary>
        private void UpdateLotNo()
        {
            DbParameter instrument = CreateQueryParameter(this.instrument,
                                   comboInstrument.SelectedValue != null
                                   ? comboInstrument.SelectedValue.ToString()
                                   : string.Empty);
            DbParameter qcMonth = CreateQueryParameter(this.qcMonth,
                                comboQcMonth.SelectedValue != null
                                ? comboQcMonth.SelectedValue.ToString()
                                : string.Empty);
            DbParameter fileNo = CreateQueryParameter(this.fileNo,
                               comboFileNo.SelectedValue != null
                               ? comboFileNo.SelectedValue.ToString()
                               : string.Empty);
            IDataManager dm = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_LOTNO);
            DataTable dt = null;
            try
            {
                // The filter names the three parameters, which are matched by name.
                dt = dm.SynQuery(@" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo ",
                                             new DbParameter[] { instrument, qcMonth, fileNo });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            comboLotNo.DisplayMember = "LotNo";
            comboLotNo.ValueMember = "LotNo";
            comboLotNo.DataSource = dt;
        }

        /// <summary>
        /// Any exception from drawing is shown in a plain message box, so a failed draw leaves the
        /// form open.
        /// </summary>
        private void comboLotNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DrawPic();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
        #region About Scroll bar
        /// <summary>
        /// Methods to Display Scroll Bars
        /// </summary>
        public void DisplayScrollBars()
        {
            // The horizontal bar appears once the image is at least as wide as the box plus the
            // vertical bar's width.
            if (picBoxBody.Width > (picBoxBody.Image.Width - vScrollBar.Width))
                hScrollBar.Visible = false;
            else
                hScrollBar.Visible = true;

            // The vertical bar follows the same rule for height, allowing for the horizontal bar's
            // height.
            if (picBoxBody.Height > (picBoxBody.Image.Height - hScrollBar.Height))
                vScrollBar.Visible = false;
            else
                vScrollBar.Visible = true;
        }

        /// <summary>
        /// Method to Set ScrollBar Values
        /// </summary>
        public void SetScrollBarValues()
        {
            // Computes both ranges from the image and the box's edge. For example, a 1060 px image
            // with picBoxBody.Right at 719 gives Maximum 341, LargeChange 113 and SmallChange 56.
            // Maximum then becomes 454, so Value can reach 454 - 113 + 1 = 342.
            vScrollBar.Minimum = 0;
            hScrollBar.Minimum = 0;

            // The Maximum value equals to the total size of the image 
            // minus the size of the visible area of the picture box
            if ((picBoxBody.Image.Size.Width - picBoxBody.ClientSize.Width) > 0)
            {
                // When the image is not wider than the box, Maximum keeps its previous value.
                hScrollBar.Maximum = picBoxBody.Image.Size.Width - picBoxBody.Right;
            }

            // Set some reasonable values for LargeChange and SmallChange
            hScrollBar.LargeChange = hScrollBar.Maximum / 3;
            // Integer division, so a range under 6 gives SmallChange 0.
            hScrollBar.SmallChange = hScrollBar.Maximum / 6;

            // The Maximum value never actually reached, the real max value
            // for the scrollbar will be Maximum - LargeChange + 1
            // so we make the Maximum value a little bigger here.
            hScrollBar.Maximum += hScrollBar.LargeChange;

            // The vertical range uses the same rule with picBoxBody.Bottom.
            if ((picBoxBody.Image.Size.Height - picBoxBody.ClientSize.Height) > 0)
            {
                vScrollBar.Maximum = picBoxBody.Image.Size.Height - picBoxBody.Bottom;
            }
            // A vertical page is a 27th of the range and a line a 54th. For example, a range of
            // 2700 gives LargeChange 100 and SmallChange 50.
            vScrollBar.LargeChange = vScrollBar.Maximum / 27;
            vScrollBar.SmallChange = vScrollBar.Maximum / 54;

            // The Maximum value never actually reached, the real max value
            // for the scrollbar will be Maximum - LargeChange + 1
            // so we make the Maximum value a little bigger here.
            vScrollBar.Maximum += vScrollBar.LargeChange;
        }

        /// <summary>
        /// Method to handle Horizontal Scrolling
        /// </summary>
        private void HandleHorizonScroll(object sender, System.Windows.Forms.ScrollEventArgs se)
        {
            // Draws the body straight onto the box without waiting for Paint.
            Graphics g = picBoxBody.CreateGraphics();

            // 底部分割线的宽度和 hScrollBar 一样高.
            Rectangle SourceRectangle = new Rectangle(0, 0, picBoxBody.Right,
                    picBoxBody.Bottom - (hScrollBar.Visible ? hScrollBar.Height : 0));

            // 移动距离.
            Rectangle DestinationRectangle = new Rectangle(hScrollBar.Value, vScrollBar.Value,
                    picBoxBody.Right, picBoxBody.Bottom - (hScrollBar.Visible ? hScrollBar.Height : 0));

            // DrawImage takes the destination first, the box from its origin minus a visible
            // horizontal bar. The source comes second, offset by both scroll values.
            g.DrawImage(bodyImage, SourceRectangle, DestinationRectangle, GraphicsUnit.Pixel);
            // Flushes any pending paint at once so the box does not lag the bar.
            picBoxBody.Update();
        }

        /// <summary>
        /// Method to handle Vertical Scrolling
        /// </summary>
        private void HandleVerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs se)
        {
            // Vertical scrolling must move the chart and both side strips together, so all three
            // are redrawn.
            UpdateBottomPic();
        }

        /// <summary>
        /// Methods to Display all Graphics when scrolling
        /// </summary>
        private void UpdateBottomPic()
        {
            // Draws each body-row image directly at its scroll offset. Only the chart also uses
            // the horizontal value.
            Graphics g = picBoxBody.CreateGraphics();
            Graphics gLeft = picBoxBottomLeft.CreateGraphics();
            Graphics gRight = picBoxBottomRight.CreateGraphics();

            // The source rectangle, the visible area of the image
            Rectangle BodySourceRectangle = new Rectangle(0, 0, picBoxBody.Right,
                    picBoxBody.Bottom - (hScrollBar.Visible ? hScrollBar.Height : 0));

            // The destination rectangle, the area where your image will be shown
            Rectangle BodyDestinationRectangle = new Rectangle(hScrollBar.Value, vScrollBar.Value,
                    picBoxBody.Right, picBoxBody.Bottom - (hScrollBar.Visible ? hScrollBar.Height : 0));

            // The source rectangle, the visible area of the image
            Rectangle LeftSourceRectangle = new Rectangle(0, 0, picBoxBottomLeft.Right,
                    picBoxBottomLeft.Bottom);

            // The destination rectangle, the area where your image will be shown
            Rectangle LeftDestinationRectangle = new Rectangle(0, vScrollBar.Value,
                    picBoxBottomLeft.Right, picBoxBottomLeft.Bottom);

            // The source rectangle, the visible area of the image
            Rectangle RightSourceRectangle = new Rectangle(0, 0,
                    picBoxBottomRight.Right - (vScrollBar.Visible ? vScrollBar.Width : 0),
                    picBoxBottomRight.Bottom);

            // The destination rectangle, the area where your image will be shown
            Rectangle RightDestinationRectangle = new Rectangle(0, vScrollBar.Value,
                    picBoxBottomRight.Right - (vScrollBar.Visible ? vScrollBar.Width : 0),
                    picBoxBottomRight.Bottom);

            // Each call lands the first rectangle in the box and takes the second, scroll-offset
            // rectangle from the image.
            g.DrawImage(bodyImage, BodySourceRectangle, BodyDestinationRectangle, GraphicsUnit.Pixel);
            gLeft.DrawImage(bottomLeftImage, LeftSourceRectangle, LeftDestinationRectangle, GraphicsUnit.Pixel);
            gRight.DrawImage(bottomRightImage, RightSourceRectangle, RightDestinationRectangle, GraphicsUnit.Pixel);

            // Update forces pending repaints now, so the three boxes change together.
            picBoxBody.Update();
            picBoxBottomLeft.Update();
            picBoxBottomRight.Update();
        }
        #endregion
        #region Draw charts

        /// <summary>
        /// Redraws the whole chart for the four current selections. It clears the note and grid,
        /// checks the selections, copies them into the shared parameters and reads the level and
        /// expiry. It then loads item settings, filters runs, resizes bodyImage and draws one band
        /// per item with points and statistics, and finally loads the saved note.
        /// </summary>
        private void DrawPic()
        {
            richTxtOutofControl.Text = string.Empty;
            // The empty grid is drawn first, so an early return still leaves a clean chart.
            DrawBlankImage();
            // With any selection missing, all four shared parameters go back to DBNull, so
            // printing refuses to run until a complete chart is drawn.
            if (comboInstrument.SelectedValue == null ||
                comboQcMonth.SelectedValue == null ||
                comboFileNo.SelectedValue == null ||
                comboLotNo.SelectedValue == null)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraphForm.PleaseChooseFileNoorLotNo.Message"), 
                    ResourceManager.GetString("QcGraphForm.PleaseChooseFileNoorLotNo.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                // The assignment chains right to left, so all four end as DBNull.
                instrument.Value = qcMonth.Value = fileNo.Value = lotNo.Value = DBNull.Value;
                return;
            }
            //scroll bar 初始化
            this.hScrollBar.Value = this.hScrollBar.Minimum;
            // Both scroll bars return to the start before the new image is drawn.
            this.vScrollBar.Value = this.vScrollBar.Minimum;
            // Set Context
            instrument.Value = comboInstrument.SelectedValue != null
                                   ? comboInstrument.SelectedValue.ToString()
                                   : string.Empty;
            qcMonth.Value = comboQcMonth.SelectedValue != null
                                ? comboQcMonth.SelectedValue.ToString()
                                : string.Empty;
            fileNo.Value = comboFileNo.SelectedValue != null
                               ? comboFileNo.SelectedValue.ToString()
                               : string.Empty;
            lotNo.Value = comboLotNo.SelectedValue != null
                              ? comboLotNo.SelectedValue.ToString()
                              : string.Empty;


            // Reads from the shared parameters, so it must follow the assignments above.
            GetQcLevelAndExpDate();

            //获得质控物信息
            GetQccData(instrument, qcMonth, fileNo, lotNo);
            // With no item settings for these keys, the empty grid stays and the note box stays
            // empty.
            if (qccData.Rows.Count <= 0)
            {
                return;
            }

            float distance = 0f;
            // The strips are cleared again and their inner borders redrawn; labels are written
            // below, item by item.
            bodyImageGraphics.Clear(Color.White);
            bottomLeftImageGraphics.Clear(Color.White);
            bottomRightImageGraphics.Clear(Color.White);
            bottomLeftImageGraphics.DrawLine(borderPen,
                                        bottomLeftImage.Width - ThickLineWidth,
                                        this.YStart,
                                        bottomLeftImage.Width - ThickLineWidth,
                                        bottomLeftImage.Height);
            bottomRightImageGraphics.DrawLine(borderPen,
                                        ThickLineWidth,
                                        this.YStart,
                                        ThickLineWidth,
                                        bottomRightImage.Height);

            // qcgData lists the runs, each a row with QcDate and ReceiveTime, for the four keys.
            DataTable qcgData = null;
            DataTable allData = null;
            IDataManager qcMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_ALLDATE);
            try
            {
                qcgData = qcMgr.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                                new DbParameter[] { instrument, qcMonth, fileNo, lotNo });
                            
                // The filter 1=0 matches no row, so allData starts empty; runs that pass the
                // filter below are imported into it.
                allData = qcMgr.SynQuery("1=0", new DbParameter[0]);
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
            // Date parameters reused for every run; the same objects go into each query in the
            // loops below.
            DbParameter param1 = DataAccess.DataAccess.CreateParameter();
            param1.ParameterName = "@ReceiveTime";
            param1.DbType = DbType.DateTime;
            DbParameter param2 = DataAccess.DataAccess.CreateParameter();
            param2.ParameterName = "@QcDate";
            param2.DbType = DbType.DateTime;
            int trueCount = 0;
            // Run filter, from the last row of qcgData to the first. All values of one run are
            // loaded into qcrData. The run is kept only if no item with Mean and Range above
            // Epsilon has |Value - Mean| > Range. For example, with Mean 100 and Range 10, a value
            // of 111 drops the run and 110 keeps it.
            for (int i = qcgData.Rows.Count - 1; i >= 0; i--)
            {
                //参数初始化
                param1.Value = qcgData.Rows[i]["ReceiveTime"];
                param2.Value = qcgData.Rows[i]["QcDate"];
                //获取质控原始数据
                try
                {
                    qcrData = this.qcrManager.SynQuery(" Instrument=@Instrument and QcDate=@QcDate and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo  and ReceiveTime=@ReceiveTime",
                           new DbParameter[] {instrument,param2,
                               qcMonth,fileNo, lotNo,param1});
                }
                catch (DbException ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                bool haveOutOfRange = true;
                foreach (DataRow dr in qccData.Rows)
                {
                    // Only the first value row per ItemCode in the run is compared.
                    DataRow[] rowss = this.qcrData.Select(" ItemCode = '" +
                        dr["Name"].ToString() + "'");
                    if (rowss.Length > 0 &&
                        (double)dr["Mean"] > this.Epsilon &&
                        (double)dr["Range"] > this.Epsilon)
                    {
                        if (Math.Abs((double)rowss[0]["Value"] - (double)dr["Mean"])
                            > (double)dr["Range"])
                        {
                            haveOutOfRange = false;
                            break;
                        }
                    }

                }
                // The flag stays true unless some item broke its range. Kept runs are counted in
                // trueCount and copied into allData.
                if (haveOutOfRange)
                {
                    trueCount++;
                    DataRow newRow = qcgData.Rows[i];
                    allData.ImportRow(newRow);
                }
            }
            // qcPoints gets one row per item and one column per run listed in qcgData, kept or
            // not.
            qcPoints = new QcPoint[qccData.Rows.Count, qcgData.Rows.Count];

            // The old body bitmap is freed and replaced by one sized to the data: 24 px per run
            // plus 100 in width (at least 900), and 25 + 100 per item in height. For example, 40
            // runs and 5 items give 1060 x 525.
            bodyImage.Dispose();

            int imageWidth = (int)Step * qcgData.Rows.Count + 100;
            bodyImage = new Bitmap(imageWidth > BodyWidth ? imageWidth : BodyWidth,
                                   25 + qccData.Rows.Count * 100);
            // The box must point at the new bitmap before the scroll ranges, which read
            // picBoxBody.Image, are computed.
            picBoxBody.Image = bodyImage;
            bodyImageGraphics = Graphics.FromImage(bodyImage);
            bodyImageGraphics.Clear(Color.White);
            bodyImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Scroll ranges are computed from the new image before anything is drawn on it.
            DisplayScrollBars();
            SetScrollBarValues();
            picBoxBody.Refresh();
            // With no runs, the loop above never assigned qcrData this time, so it gets an empty
            // table for the Clear and Merge below.
            if (qcgData.Rows.Count <= 0)
            {
                qcrData = new DataTable();
            }

            // These counts bound FindNearestPoint and are set only after qcPoints has been sized.
            itemNum = qccData.Rows.Count;

            qcrNum = qcgData.Rows.Count;

            DbParameter param = DataAccess.DataAccess.CreateParameter();
            param.ParameterName = "@ItemName";
            param.DbType = DbType.String;

            float yValue = 50f;
            float yText = yValue - FontSize / 2;
            double meanValue = 0;
            double rangeValue = 0;
            double upperValue = 0;
            double lowerValue = 0;
            double yRate = 0;
            // UnitConvert picks the number format for the limit labels from an item's unit, name
            // and class code, starting from F0.
            UnitConvert iUnit = new UnitConvert();
            //统计结果
            double meanQcr;
            double sdQcr;
            double cvQcr;
            for (int n = 0; n < qccData.Rows.Count; n++)
            {
                string itemName = qccData.Rows[n]["Name"].ToString();
                string itemUnit = qccData.Rows[n]["Unit"].ToString();
                // ClassCode is cast straight to int, so the column must hold an int.
                int itemClassCode = (int)qccData.Rows[n]["ClassCode"];
                string itemFormat = "F0";
                string itemClassCode1 = "";

                // itemFormat is replaced by reference; only the format is used here.
                iUnit.GetFormatInfoByUnit(itemUnit, itemName, itemClassCode, ref itemClassCode1, ref itemFormat);

                // Each item's target line is 90 px below the previous one, the first at 90, and is
                // stored for hit-testing.
                distance += Distance;
                yValue =distance;
                yText = yValue - FontSize / 2;
                yBaseArray[n] = distance;

                meanValue = (double)qccData.Rows[n]["Mean"];
                rangeValue = (double)qccData.Rows[n]["Range"];
                upperValue = meanValue + rangeValue;
                lowerValue = meanValue - rangeValue;
                // yRate is value units per pixel. Mean 100 and Range 10 give 0.5, so a value of
                // 105 is drawn 10 px above the target line.
                yRate = rangeValue / Range;
                //获取某一质控物的数据
                param.Value = qccData.Rows[n]["Name"].ToString();
                // Statistics use only kept runs: qcrData is emptied, then this item's value from
                // each run in allData is merged in.
                qcrData.Rows.Clear();
                foreach (DataRow dr in allData.Rows)
                {
                    param2.Value = (DateTime)dr["QcDate"];
                    param1.Value = (DateTime)dr["ReceiveTime"];
                    qcrData.Merge(GetQcrData(instrument, param2, qcMonth, fileNo, lotNo, param, param1));
                }
                //获得质控物的平均质控值,(CV值计算)
                double sumVaule = 0;
		        int valueCountTemp = 0;//质控值的个数
		        foreach (DataRow dr in qcrData.Rows)
                {
			        valueCountTemp += 1;
			        sumVaule += (double)dr["Value"];
		        }
                meanQcr = 0;
                sdQcr = 0;
                cvQcr = 0;
                // Mean, SD and CV are computed and printed only with at least three kept runs and
                // positive Mean and Range. For example, values 98, 100 and 102 give mean 100.
                if (trueCount >= 3 && rangeValue > Epsilon && meanValue > Epsilon)
                {
                    meanQcr = sumVaule / valueCountTemp;
                    sumVaule = 0;
                    foreach (DataRow dr in qcrData.Rows)
                    {
                        sumVaule += Math.Pow(((double)dr["Value"] - meanQcr), 2);
                    }
                    // Sample standard deviation over n - 1. The example values give sqrt(8 / 2) =
                    // 2.
                    sdQcr = Math.Sqrt(sumVaule / (valueCountTemp - 1));
                    // CV is SD over the computed mean, 2 / 100 = 0.02 in the example, printed with
                    // the P format as a percentage.
                    cvQcr = sdQcr / meanQcr;
                    //在结果不为空下打印Mean,SD,CV
                    bottomRightImageGraphics.DrawString(meanQcr.ToString("0.###"),
                                                   font,
                                                   TextBrush,
                                                   10,
                                                   yText - Range);
                    bottomRightImageGraphics.DrawString(sdQcr.ToString("0.###"),
                                                   font,
                                                   TextBrush,
                                                   10,
                                                   yText);
                    bottomRightImageGraphics.DrawString(cvQcr.ToString("P"),
                                                      font,
                                                      TextBrush,
                                                      10,
                                                      yText + Range);
                }

                //打印左侧参数名称
                bottomLeftImageGraphics.DrawString(qccData.Rows[n]["Name"].ToString(),
                                                       font,
                                                       TextBrush,
                                                       ParamNameX,
                                                       yText);
                //打印绘图部分的上中下三条线
                bodyImageGraphics.DrawLine(targetLinePen,
                                                        0,
                                                        distance,
                                                        bodyImage.Width,
                                                        distance);
                // The upper limit line sits 20 px above the target line and the lower one 20 px
                // below. The band is drawn even for items without settings.
                bodyImageGraphics.DrawLine(upperRangePen,
                                                       0,
                                                       distance - Range,
                                                       bodyImage.Width,
                                                       distance - Range);
                bodyImageGraphics.DrawLine(lowerRangePen,
                                                       0,
                                                       distance + Range,
                                                       bodyImage.Width,
                                                       distance + Range);
                // For plotting, qcrData is replaced by every value of this item under the four
                // keys, from all runs, not only the kept ones.
                qcrData.Rows.Clear();
                GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, param);
                // Items with Mean or Range below Epsilon keep an empty band with no limit labels
                // and no points.
                if (rangeValue < Epsilon || meanValue < Epsilon)
                {
                    continue;
                }
                //打印右侧目标均值和上下界值
                bottomLeftImageGraphics.DrawString(upperValue.ToString(itemFormat),
                                                   font,
                                                   TextBrush,
                                                   bottomLeftImage.Width - this.ValueX,
                                                   yText - Range);
                bottomLeftImageGraphics.DrawString(meanValue.ToString(itemFormat),
                                                   font,
                                                   TextBrush,
                                                   bottomLeftImage.Width - this.ValueX,
                                                   yText);
                bottomLeftImageGraphics.DrawString(lowerValue.ToString(itemFormat),
                                                   font,
                                                   TextBrush,
                                                   bottomLeftImage.Width - this.ValueX,
                                                   yText + Range);
                //画曲线，并画圆点
                if (qcrData.Rows.Count > 0)
                {
                    // One point per value, in the order the query returned them.
                    PointF[] pf = new PointF[qcrData.Rows.Count];
                    for (int j = 0; j < pf.Length; ++j)
                    {
                        // Points sit 24 px apart, starting at x=24.
                        pf[j].X = (j + 1) * Step;
                        //如果没有超差则画框，否则标红
                        if ((Math.Abs(yRate) > Epsilon)
                            && (Math.Abs((double)qcrData.Rows[j]["Value"] - meanValue) <= Math.Abs(rangeValue)))
                        {
                            // An in-range value is scaled by yRate around the target line; higher
                            // values are drawn higher.
                            pf[j].Y = (float)(distance - ((double)qcrData.Rows[j]["Value"] - meanValue) / yRate);
                            bodyImageGraphics.FillRectangle(InControlRectBrush,
                                                            pf[j].X - RectangleLen / 2,
                                                            pf[j].Y - RectangleLen / 2,
                                                            RectangleLen,
                                                            RectangleLen);
                        }
                        else
                        {
                            // An out-of-range value is pinned 30 px above or below the target line
                            // and marked red. For example, 130 with Mean 100 and Range 10 sits at
                            // distance - 30 rather than 60 px off.
                            pf[j].Y = ((double)qcrData.Rows[j]["Value"] > meanValue) ?
                                    (distance - DisControl) : (distance + DisControl);
                            bodyImageGraphics.FillRectangle(OutOfControlRectBrush,
                                                            pf[j].X - RectangleLen / 2,
                                                            pf[j].Y - RectangleLen / 2,
                                                            RectangleLen,
                                                            RectangleLen);
                        }

                        // The rounded position and raw value are stored for the click tooltip.
                        qcPoints[n, j].Location.X = (int)pf[j].X;
                        qcPoints[n, j].Location.Y = (int)pf[j].Y;
                        qcPoints[n, j].Value = (double)qcrData.Rows[j]["Value"];
                    }
                    // A line needs at least two points; a single value gets only its marker.
                    if (pf.Length > 1)
                    {
                        bodyImageGraphics.DrawLines(curvePen, pf);
                    }
                }

            }

            // The boxes are bound to the final images, including the new bodyImage.
            picBoxBody.Image = bodyImage;
            picBoxBottomLeft.Image = bottomLeftImage;
            picBoxBottomRight.Image = bottomRightImage;
            // The note saved for the four keys replaces the empty note set at the start.
            string Out = GetQcOutliner();
            richTxtOutofControl.Text = Out;
        }

        //获取质控有效期和等级
        private void GetQcLevelAndExpDate()
        {
            // Reads level and expiry from the first QC_FILEINFO row for the shared parameters. If
            // there is no row, or the query fails, both boxes keep their previous text.
            DataTable dataTable = null;
            IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_FILEINFO);
            try
            {
                dataTable = qccManager.SynQuery("FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument",
                    new DbParameter[] { fileNo, lotNo, qcMonth, instrument });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // An empty expiry cell clears the box instead of failing the DateTime cast.
                if (dataTable.Rows[0]["ExpDate"] == DBNull.Value)//抛出异常，原因：液质控管理中，需求没有给出新增的项目内容所以当此项为空时会报错（特此注释）
                {
                    this.txtExpDate.Text = "";
                }
                else
                {
                    this.txtExpDate.Text = ((DateTime)dataTable.Rows[0]["ExpDate"]).ToShortDateString();
                }
                this.txtLevel.Text = dataTable.Rows[0]["QcLevel"].ToString();
            }
        }

        /// <summary>
        /// Returns the values of one item in one run, selected by QcDate and ReceiveTime. On a
        /// DbException it shows the message and returns null.
        /// </summary>
        private DataTable GetQcrData(DbParameter instrument,
            DbParameter qcDate, DbParameter qcMonth, DbParameter fileNo, DbParameter lotNo, DbParameter itemName, DbParameter recTime)
        {
            DataTable dTable = null;
            try
            {
                dTable = this.qcrManager.SynQuery(" Instrument=@Instrument and QcDate=@QcDate and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo  and ItemName=@ItemName and ReceiveTime=@ReceiveTime",
                    new DbParameter[] {instrument,qcDate,
                        qcMonth,fileNo, lotNo, itemName,recTime});
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

            }
            return dTable;
        }

        /// <summary>
        /// Overwrites the shared qcrData with every value of one item under the four keys. On a
        /// DbException, qcrData keeps its previous content.
        /// </summary>
        private void GetQcrDataOneItem(DbParameter instrument,
             DbParameter qcMonth, DbParameter fileNo,
             DbParameter lotNo, DbParameter itemName)
        {
            try
            {
                qcrData = this.qcrManager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo  and ItemName=@ItemName ",
                                             new DbParameter[] {instrument,qcMonth, fileNo, lotNo,  itemName});
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

            }
        }

        /// <summary>
        /// Loads item settings into qccData. On a DbException the old qccData remains, and callers
        /// then read its Rows.
        /// </summary>
        private void GetQccData(DbParameter instrument,
                DbParameter qcMonth, DbParameter fileNo, DbParameter lotNo)
        {
            try
            {
                qccData = qccManager.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                                                     new DbParameter[] { instrument, qcMonth, fileNo, lotNo });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

            }
        }

        #endregion

        #region Print function
        /// <summary>
        /// Queues the page images and header table from PreparePrintDataEx; nothing is queued when
        /// it returns null.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintData printData = PreparePrintDataEx();
            if (printData != null)
            {
                PrintQueue.InQueue(printData);
            }
        }

        /// <summary>
        /// Previews the same print data that Print would queue.
        /// </summary>
        private void btn_PrintView_Click(object sender, EventArgs e)
        {
            PrintData printData = PreparePrintDataEx();
            if (printData != null)
            {
                MainPrint.PreviewPrint(printData);
            }
        }

        /// <summary>
        /// Builds print data one item at a time. A do-while loop cuts each item's values, in order,
        /// into page images of up to qcDataRowNum points. These are followed by an image of the
        /// out-of-control note and a one-row header table.
        /// </summary>
        private PrintData PreparePrintData()
        {
            //获取模板中设置的打印的绘图区的宽度和高度
            int printWidth = 900;
            int printHeight = 100;
            if (instrument.Value == DBNull.Value || fileNo.Value == DBNull.Value
                || lotNo.Value == DBNull.Value)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return null;
            }
            // The template size comes from the print settings; a zero or negative side stops
            // printing with a message.
            PrintSetInfo.GetQcControlSize(ReportType.MulPara_QC, out printWidth, out printHeight);
            if (printWidth <= 0 || printHeight <= 0)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Message"),
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            Graphics g = this.CreateGraphics();

            // Template sizes are treated as millimetres and converted with the screen DPI. For
            // example, 180 mm at 96 dpi gives (int)(180 * 96 / 25.4) = 680 px.
            printWidth = (int)(printWidth * g.DpiX / 25.4);
            printHeight = (int)(printHeight * g.DpiY / 25.4);

            g.Dispose();

            //Initialize return data structure
            PrintData printData = new PrintData();

            //set routine name
            printData.PrintReportType = ReportType.MulPara_QC;

            //Generate images of each item and their corresponding string tables
            Random ran = new Random(DateTime.Now.Millisecond);
            // Item settings are loaded again rather than reused, so a file deleted since drawing
            // gives the QcFileDeleted message.
            GetQccData(instrument, qcMonth, fileNo, lotNo);
            if (qccData.Rows.Count <= 0)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraphForm.QcFileDeleted"),
                    MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return null;
            }

            //统计原始数据表获得离差有效的个数
            DataTable qcgData = null;
            DataTable allData = null;
            IDataManager qcMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_ALLDATE);
            try
            {
                qcgData = qcMgr.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                                new DbParameter[] { instrument, qcMonth, fileNo, lotNo });
                allData = qcMgr.SynQuery("1=0", new DbParameter[0]);

            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }

            DbParameter param1 = DataAccess.DataAccess.CreateParameter();
            param1.ParameterName = "@ReceiveTime";
            param1.DbType = DbType.DateTime;
            DbParameter param2 = DataAccess.DataAccess.CreateParameter();
            param2.ParameterName = "@QcDate";
            param2.DbType = DbType.DateTime;
            int trueCount = 0;
            // Repeats DrawPic's run filter against the current data, so trueCount and allData
            // reflect the database at print time.
            for (int i = qcgData.Rows.Count - 1; i >= 0; i--)
            {
                //参数初始化
                param1.Value = qcgData.Rows[i]["ReceiveTime"];
                param2.Value = qcgData.Rows[i]["QcDate"];
                //获取质控原始数据
                try
                {
                    qcrData = this.qcrManager.SynQuery(" Instrument=@Instrument and QcDate=@QcDate and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo  and ReceiveTime=@ReceiveTime",
                           new DbParameter[] {instrument,param2,
                               qcMonth,fileNo, lotNo,param1});
                }
                catch (DbException ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                bool haveOutOfRange = true;
                foreach (DataRow dr in qccData.Rows)
                {
                    DataRow[] rowss = this.qcrData.Select(" ItemCode = '" +
                        dr["Name"].ToString() + "'");
                    if (rowss.Length > 0 &&
                        (double)dr["Mean"] > this.Epsilon &&
                        (double)dr["Range"] > this.Epsilon)
                    {
                        if (Math.Abs((double)rowss[0]["Value"] - (double)dr["Mean"])
                            > (double)dr["Range"])
                        {
                            haveOutOfRange = false;
                            break;
                        }
                    }

                }
                if (haveOutOfRange)
                {
                    trueCount++;
                    DataRow newRow = qcgData.Rows[i];
                    allData.ImportRow(newRow);
                }
            }

            DbParameter param = DataAccess.DataAccess.CreateParameter();
            param.ParameterName = "@ItemName";
            param.DbType = DbType.String;

            float yValue = 50f;
            float yText = yValue - FontSize / 2;
            double meanValue = 0;
            double rangeValue = 0;
            double upperValue = 0;
            double lowerValue = 0;
            double yRate = 0;
            //统计结果
            double meanQcr;
            double sdQcr;
            double cvQcr;
            // One reusable page bitmap: each page is drawn into it, saved to its own file, then
            // cleared for the next.
            Image tmpImage = new Bitmap(printWidth, printHeight);
            Graphics tmpGraphics = Graphics.FromImage(tmpImage);
            tmpGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            foreach (DataRow dr in qccData.Rows)
            {
                meanValue = (double)dr["Mean"];
                rangeValue = (double)dr["Range"];
                upperValue = meanValue + rangeValue;
                lowerValue = meanValue - rangeValue;
                // Same scale as on screen: Range units span 20 px.
                yRate = rangeValue / Range;
                param.Value = dr["Name"].ToString();
                qcrData.Rows.Clear();
                foreach (DataRow drAll in allData.Rows)
                {
                    param2.Value = (DateTime)drAll["QcDate"];
                    param1.Value = (DateTime)drAll["ReceiveTime"];
                    qcrData.Merge(GetQcrData(instrument, param2, qcMonth, fileNo, lotNo, param, param1));
                }
                //获得质控物的平均质控值,(CV值计算)
                double sumVaule = 0;
                int valueCountTemp = 0;//质控值的个数
                foreach (DataRow drQcr in qcrData.Rows)
                {
                    valueCountTemp += 1;
                    sumVaule += (double)drQcr["Value"];
                }
                meanQcr = 0;
                sdQcr = 0;
                cvQcr = 0;
                if (trueCount >= 3 && rangeValue > Epsilon && meanValue > Epsilon)
                {
                    meanQcr = sumVaule / valueCountTemp;
                    sumVaule = 0;
                    foreach (DataRow drQcr in qcrData.Rows)
                    {
                        sumVaule += Math.Pow(((double)drQcr["Value"] - meanQcr), 2);
                    }
                    sdQcr = Math.Sqrt(sumVaule / (valueCountTemp - 1));
                    cvQcr = sdQcr / meanQcr;
                }
                // allDataRowNum indexes the next value to print. The do-while ends once every
                // value of the item is on a page.
                int allDataRowNum = 0;
                qcrData.Rows.Clear();
                GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, param);
                do
                {
                    // Each pass draws one page image: borders, band lines, name, limits and
                    // statistics, then up to qcDataRowNum points.
                    tmpGraphics.Clear(Color.White);
                    //打印左边线和右边线
                    tmpGraphics.DrawLine(borderPen,
                                       this.LeftMargin,
                                       this.YStart,
                                       this.LeftMargin,
                                       tmpImage.Height);
                    tmpGraphics.DrawLine(borderPen,
                                       tmpImage.Width - this.RightMargin,
                                       this.YStart,
                                       tmpImage.Width - this.RightMargin,
                                       tmpImage.Height);
                    //打印绘图部分的上中下三条线
                    tmpGraphics.DrawLine(targetLinePen,
                                           this.LeftMargin,
                                           yValue,
                                           tmpImage.Width - this.RightMargin,
                                           yValue);
                    tmpGraphics.DrawLine(upperRangePen,
                                         this.LeftMargin,
                                         yValue - Range,
                                         tmpImage.Width - this.RightMargin,
                                         yValue - this.Range);
                    tmpGraphics.DrawLine(lowerRangePen,
                                         this.LeftMargin,
                                         yValue + Range,
                                         tmpImage.Width - this.RightMargin,
                                         yValue + this.Range);
                    //打印左侧参数名称
                    tmpGraphics.DrawString(dr["Name"].ToString(),
                                               font,
                                               TextBrush,
                                               ParamNameX,
                                               yText);

                    // Mono: GDI+ saves and loads pictures by their raw name (MONO_IOMAP does not reach it), so the folder is joined with the platform separator.
                    string strPath = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                    // An item without Mean or Range gets one page showing its band and name only,
                    // and the loop is then left.
                    ImageData imageData = new ImageData();
                    //如果设定的阀值为空，则不打印原始数据
                    if (rangeValue < Epsilon || meanValue < Epsilon)
                    {
                        if (!Directory.Exists(strPath))
                        {
                            Directory.CreateDirectory(strPath);
                        }
                        imageData.PrintImageType = ImageType.Qc;
                        imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".bmp";
                        printData.ImageData.Add(imageData);

                        try
                        {
                            tmpImage.Save(imageData.ImageFileName, ImageFormat.Bmp);
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                        }
                        // Leaves the do-while, so such an item never reaches its values.
                        break;
                    }
                    //打印右侧目标均值和上下界值
                    tmpGraphics.DrawString(upperValue.ToString("0.##"),
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText - Range);
                    tmpGraphics.DrawString(meanValue.ToString("0.##"),
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText);
                    tmpGraphics.DrawString(lowerValue.ToString("0.##"),
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText + Range);
                    // Statistics follow the same three-run rule as the screen.
                    if (trueCount >= 3 && rangeValue > Epsilon && meanValue > Epsilon)
                    {
                        tmpGraphics.DrawString(meanQcr.ToString("0.###"),
                                               font,
                                               TextBrush,
                                               tmpImage.Width - RightMargin + 10,
                                               yText - Range);
                        tmpGraphics.DrawString(sdQcr.ToString("0.###"),
                                               font,
                                               TextBrush,
                                               tmpImage.Width - RightMargin + 10,
                                               yText);
                        tmpGraphics.DrawString(cvQcr.ToString("P"),
                                               font,
                                               TextBrush,
                                               tmpImage.Width - RightMargin + 10,
                                               yText + Range);
                    }

                    //计算每页显示的条数
                    int qcDataRowNum = (int)((tmpImage.Width - this.LeftMargin - this.RightMargin) / Step);
                    // Each page holds (width - 240) / 24 points. For example, 680 px gives 18, so
                    // 40 values fill pages of 18, 18 and 4.
                    PointF[] pf = new PointF[(qcrData.Rows.Count - allDataRowNum) > qcDataRowNum ? qcDataRowNum : (qcrData.Rows.Count - allDataRowNum)];

                    // An item without values leaves before its page is saved, so it gets no image.
                    if (qcrData.Rows.Count <= 0)
                    {
                        break;
                    }

                    // allDataRowNum moves on with count2, so the next page continues where this
                    // one stopped.
                    for (int count2 = 0; count2 < pf.Length && allDataRowNum < qcrData.Rows.Count; allDataRowNum++, count2++)
                    {
                        pf[count2].X = this.LeftMargin + (count2 + 1) * Step;
                        if ((Math.Abs(yRate) > Epsilon)
                            && (Math.Abs((double)qcrData.Rows[allDataRowNum]["Value"] - meanValue) <= Math.Abs(rangeValue)))
                        {
                            pf[count2].Y = (float)(yValue - ((double)qcrData.Rows[allDataRowNum]["Value"] - meanValue) / yRate);
                            tmpGraphics.FillRectangle(InControlRectBrush,
                                                      pf[count2].X - RectangleLen / 2,
                                                      pf[count2].Y - RectangleLen / 2,
                                                      RectangleLen,
                                                      RectangleLen);
                        }
                        else
                        {
                            pf[count2].Y = ((double)qcrData.Rows[allDataRowNum]["Value"] > meanValue) ?
                                    (yValue - this.DisControl) : (yValue + this.DisControl);
                            tmpGraphics.FillRectangle(OutOfControlRectBrush,
                                                      pf[count2].X - RectangleLen / 2,
                                                      pf[count2].Y - RectangleLen / 2,
                                                      RectangleLen,
                                                      RectangleLen);
                        }
                    }
                    if (pf.Length > 1)
                    {
                        tmpGraphics.DrawLines(this.curvePen, pf);
                    }

                    if (!Directory.Exists(strPath))
                    {
                        Directory.CreateDirectory(strPath);
                    }

                    imageData.PrintImageType = ImageType.Qc;
                    imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".bmp";
                    printData.ImageData.Add(imageData);

                    try
                    {
                        tmpImage.Save(imageData.ImageFileName, ImageFormat.Bmp);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                    }
                } while (allDataRowNum != qcrData.Rows.Count);
            }

            //打印失控分析所在的图片
            tmpGraphics.Clear(Color.White);

            // The last image puts the note box's caption in the left margin and its text, wrapped,
            // in the chart area, 10 px from the top.
            tmpGraphics.DrawString(this.grpOutOfControl.Text + ":",
                                   this.font,
                                   TextBrush,
                                   new RectangleF(0, 10,
                                    this.LeftMargin, tmpImage.Height));

            tmpGraphics.DrawString(richTxtOutofControl.Text,
                                   this.font,
                                   TextBrush,
                                   new RectangleF(this.LeftMargin, 10,
                                   tmpImage.Width - this.RightMargin - this.LeftMargin,
                                   tmpImage.Height));
            {
                string strPath = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                }

                ImageData imageData = new ImageData();
                imageData.PrintImageType = ImageType.Qc;
                imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".bmp";
                printData.ImageData.Add(imageData);

                try
                {
                    tmpImage.Save(imageData.ImageFileName, ImageFormat.Bmp);
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
                // The page bitmap and its Graphics are freed only after the last image is saved.
                tmpImage.Dispose();
                tmpGraphics.Dispose();
            }

            #region stringTable传入值
            //获取其他打印数据的编辑框的数据
            StrTableData strTableData = new StrTableData();
            // A one-row header table of string columns InstrumentName through EndDate, filled from
            // the shared parameters and the two read-only boxes.
            strTableData.PrintTableType = TableType.Constant;
            strTableData.StrTable = new DataTable();
            DataColumn dtcolumn1 = new DataColumn();
            dtcolumn1.DataType = System.Type.GetType("System.String");
            dtcolumn1.ColumnName = "InstrumentName";
            strTableData.StrTable.Columns.Add(dtcolumn1);
            DataColumn dtcolumn2 = new DataColumn();
            dtcolumn2.DataType = System.Type.GetType("System.String");
            dtcolumn2.ColumnName = "QcMonth";
            strTableData.StrTable.Columns.Add(dtcolumn2);
            DataColumn dtcolumn3 = new DataColumn();
            dtcolumn3.DataType = System.Type.GetType("System.String");
            dtcolumn3.ColumnName = "ControlNo";
            strTableData.StrTable.Columns.Add(dtcolumn3);
            DataColumn dtcolumn4 = new DataColumn();
            dtcolumn4.DataType = System.Type.GetType("System.String");
            dtcolumn4.ColumnName = "FileNo";
            strTableData.StrTable.Columns.Add(dtcolumn4);
            DataColumn dtcolumn5 = new DataColumn();
            dtcolumn5.DataType = System.Type.GetType("System.String");
            dtcolumn5.ColumnName = "Level";
            strTableData.StrTable.Columns.Add(dtcolumn5);
            DataColumn dtcolumn6 = new DataColumn();
            dtcolumn6.DataType = System.Type.GetType("System.String");
            dtcolumn6.ColumnName = "ExpirationDate";
            strTableData.StrTable.Columns.Add(dtcolumn6);
            DataColumn dtcolumn7 = new DataColumn();
            dtcolumn7.DataType = System.Type.GetType("System.String");
            dtcolumn7.ColumnName = "StartDate";
            strTableData.StrTable.Columns.Add(dtcolumn7);
            DataColumn dtcolumn8 = new DataColumn();
            dtcolumn8.DataType = System.Type.GetType("System.String");
            dtcolumn8.ColumnName = "EndDate";
            strTableData.StrTable.Columns.Add(dtcolumn8);

            DataRow infoRow = strTableData.StrTable.NewRow();
            // Values come from the shared parameters, which hold what DrawPic last used; the lot
            // number goes into ControlNo.
            infoRow["InstrumentName"] = instrument.Value.ToString();
            infoRow["ControlNo"] = lotNo.Value.ToString();
            infoRow["FileNo"] = fileNo.Value.ToString();
            infoRow["QcMonth"] = qcMonth.Value.ToString();
            infoRow["Level"] = this.txtLevel.Text;
            infoRow["ExpirationDate"] = this.txtExpDate.Text;

            IDataManager dataManager =
                DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_DATERANGE);
            DataTable dt = null;
            try
            {
                dt = dataManager.SynQuery(@"FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument",
                   new DbParameter[] { fileNo, lotNo, qcMonth, instrument });
                // Start and end dates are filled only when the first QC_DATERANGE row has both;
                // otherwise the two cells stay empty.
                if (dt.Rows.Count > 0 && dt.Rows[0]["StartDate"] != DBNull.Value
                    && dt.Rows[0]["EndDate"] != DBNull.Value)
                {
                    infoRow["StartDate"] = ((DateTime)dt.Rows[0]["StartDate"]).ToShortDateString();
                    infoRow["EndDate"] = ((DateTime)dt.Rows[0]["EndDate"]).ToShortDateString();

                }
            }

            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }

            // The row is added even when the date query failed.
            strTableData.StrTable.Rows.Add(infoRow);
            printData.StringData.Add(strTableData);

            #endregion
            return printData;
        }

        /// <summary>
        /// Builds the print data used by Print and Preview. A first pass stores, per item, the
        /// formatted limits, the statistics and every point's y on the page. Pages are then laid
        /// out slice by slice: one image per item for each group of qcDataRowNum runs, blank
        /// padding between slices, and finally the note image and header table.
        /// </summary>
        private PrintData PreparePrintDataEx()
        {
            //获取模板中设置的打印的绘图区的宽度和高度
            int printWidth = 900;
            int printHeight = 100;
            // The shared parameters stay DBNull until DrawPic has run with all four selections,
            // and this check requires that.
            if (instrument.Value == DBNull.Value || fileNo.Value == DBNull.Value
                || lotNo.Value == DBNull.Value)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraph.DrawPicFirst.Message"),
                    ResourceManager.GetString("QcGraph.DrawPicFirst.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return null;
            }
            PrintSetInfo.GetQcControlSize(ReportType.MulPara_QC, out printWidth, out printHeight);
            if (printWidth <= 0 || printHeight <= 0)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Message"),
                    ResourceManager.GetString("QcGraph.PrintTemplateInvalid.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            Graphics g = this.CreateGraphics();

            // Same millimetre-to-pixel conversion as PreparePrintData, using the form's own DPI.
            printWidth = (int)(printWidth * g.DpiX / 25.4);
            printHeight = (int)(printHeight * g.DpiY / 25.4);

            g.Dispose();

            //Initialize return data structure
            PrintData printData = new PrintData();

            //set routine name
            printData.PrintReportType = ReportType.MulPara_QC;

            //Generate images of each item and their corresponding string tables
            Random ran = new Random(DateTime.Now.Millisecond);
            // Item settings are loaded again here, so a file removed since drawing is reported
            // instead of printed.
            GetQccData(instrument, qcMonth, fileNo, lotNo);
            if (qccData.Rows.Count <= 0)
            {
                MessageBox.Show(ResourceManager.GetString("QcGraphForm.QcFileDeleted"),
                    MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return null;
            }


            //统计原始数据表获得离差有效的个数
            DataTable qcgData = null;
            DataTable allData = null;
            IDataManager qcMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_ALLDATE);
            try
            {
                qcgData = qcMgr.SynQuery(" Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
                                new DbParameter[] { instrument, qcMonth, fileNo, lotNo });
                allData = qcMgr.SynQuery("1=0", new DbParameter[0]);

            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }



            DbParameter param1 = DataAccess.DataAccess.CreateParameter();
            param1.ParameterName = "@ReceiveTime";
            param1.DbType = DbType.DateTime;
            DbParameter param2 = DataAccess.DataAccess.CreateParameter();
            param2.ParameterName = "@QcDate";
            param2.DbType = DbType.DateTime;
            int trueCount = 0;
            // Same run filter as DrawPic: trueCount and allData are rebuilt from the database.
            for (int i = qcgData.Rows.Count - 1; i >= 0; i--)
            {
                //参数初始化
                param1.Value = qcgData.Rows[i]["ReceiveTime"];
                param2.Value = qcgData.Rows[i]["QcDate"];
                //获取质控原始数据
                try
                {
                    qcrData = this.qcrManager.SynQuery(" Instrument=@Instrument and QcDate=@QcDate and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo  and ReceiveTime=@ReceiveTime",
                           new DbParameter[] {instrument,param2,
                               qcMonth,fileNo, lotNo,param1});
                }
                catch (DbException ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                bool haveOutOfRange = true;
                foreach (DataRow dr in qccData.Rows)
                {
                    DataRow[] rowss = this.qcrData.Select(" ItemCode = '" +
                        dr["Name"].ToString() + "'");
                    if (rowss.Length > 0 &&
                        (double)dr["Mean"] > this.Epsilon &&
                        (double)dr["Range"] > this.Epsilon)
                    {
                        if (Math.Abs((double)rowss[0]["Value"] - (double)dr["Mean"])
                            > (double)dr["Range"])
                        {
                            haveOutOfRange = false;
                            break;
                        }
                    }

                }
                if (haveOutOfRange)
                {
                    trueCount++;
                    DataRow newRow = qcgData.Rows[i];
                    allData.ImportRow(newRow);
                }
            }
           

            DbParameter param = DataAccess.DataAccess.CreateParameter();
            param.ParameterName = "@ItemName";
            param.DbType = DbType.String;

            float yValue = 50f;
            float yText = yValue - FontSize / 2;
            double meanValue = 0;
            double rangeValue = 0;
            double upperValue = 0;
            double lowerValue = 0;
            double yRate = 0;
            Image tmpImage;
            Graphics tmpGraphics;
            //统计结果
            double meanQcr;
            double sdQcr;
            double cvQcr;

            //计算每页显示的条数
            int qcDataRowNum = (int)((printWidth - this.LeftMargin - this.RightMargin) / Step);
            tmpImage = new Bitmap(printWidth, printHeight);
            tmpGraphics = Graphics.FromImage(tmpImage);
            tmpGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // One OneItemQcResult per item, filled in the first pass; rowMax tracks the item with
            // the most values, for paging.
            List<OneItemQcResult> oneItemResultList = new List<OneItemQcResult>();
            int rowMax = 0;
            UnitConvert iUnit = new UnitConvert();
            // First pass: nothing is drawn here, only values and positions are gathered.
            foreach (DataRow dr in qccData.Rows)
            {

                OneItemQcResult oneItem = new OneItemQcResult();
                oneItem.qcValues = new List<StructItemValue>();

                oneItem.itemName = dr["Name"].ToString();
                
            
                meanValue = (double)dr["Mean"];
                rangeValue = (double)dr["Range"];
                upperValue = meanValue + rangeValue;
                lowerValue = meanValue - rangeValue;
                yRate = rangeValue / Range;
                param.Value = dr["Name"].ToString();
                // Statistics use only kept runs, gathered through allData.
                qcrData.Rows.Clear();
                foreach (DataRow drAll in allData.Rows)
                {
                    param2.Value = (DateTime)drAll["QcDate"];
                    param1.Value = (DateTime)drAll["ReceiveTime"];
                    qcrData.Merge(GetQcrData(instrument, param2, qcMonth, fileNo, lotNo, param, param1));
                }

                //获得质控物的平均质控值,(CV值计算)
                double sumVaule = 0;
                int valueCountTemp = 0;//质控值的个数
                foreach (DataRow drQcr in qcrData.Rows)
                {
                    valueCountTemp += 1;
                    sumVaule += (double)drQcr["Value"];
                }
                meanQcr = 0;
                sdQcr = 0;
                cvQcr = 0;
                if (trueCount >= 3 && rangeValue > Epsilon && meanValue > Epsilon)
                {
                    meanQcr = sumVaule / valueCountTemp;
                    sumVaule = 0;
                    foreach (DataRow drQcr in qcrData.Rows)
                    {
                        sumVaule += Math.Pow(((double)drQcr["Value"] - meanQcr), 2);
                    }
                    sdQcr = Math.Sqrt(sumVaule / (valueCountTemp - 1));
                    cvQcr = sdQcr / meanQcr;

                }
                // For points, qcrData is replaced by every value of the item from all runs.
                qcrData.Rows.Clear();
                GetQcrDataOneItem(instrument, qcMonth, fileNo, lotNo, param);




                //获取单位和格式化
                string itemName = dr["Name"].ToString();
                string itemUnit = dr["Unit"].ToString();
                int itemClassCode = (int)dr["ClassCode"];
                string itemFormat = "F0";
                string itemClassCode1 = "";
                // Limit strings use the unit-based format from UnitConvert, as the screen does.
                iUnit.GetFormatInfoByUnit(itemUnit, itemName, itemClassCode, ref itemClassCode1, ref itemFormat);

                oneItem.targetValue = meanValue.ToString(itemFormat);
                oneItem.upRange = upperValue.ToString(itemFormat);
                oneItem.lowRange = lowerValue.ToString(itemFormat);

                // Statistic strings are set, and isInlineNumberValid is made true, only under the
                // screen's rule: at least three kept runs and positive Mean and Range.
                if (trueCount >= 3 && rangeValue > Epsilon && meanValue > Epsilon)
                {
                    oneItem.caculateMean = meanQcr.ToString("0.###");
                    oneItem.sdValue = sdQcr.ToString("0.###");
                    oneItem.cvValue = cvQcr.ToString("P");

                    oneItem.isInlineNumberValid = true;
                }
                else
                {
                    oneItem.isInlineNumberValid = false;
                }



                // Each value becomes its y on the page, with the target line at 50. In-range
                // values are scaled by yRate; others are pinned at 20 (above Mean) or 80 (below).
                // An item without Mean or Range that has values gets blank limit strings and no
                // points, though rowMax still counts its rows.
                for (int i = 0; i < qcrData.Rows.Count; i++)
                {
                    //如果设定的阀值为空，则不打印原始数据
                    if (rangeValue < Epsilon || meanValue < Epsilon)
                    {
                        oneItem.targetValue = "";
                        oneItem.lowRange = "";
                        oneItem.upRange = "";
                        continue;
                    }
                    StructItemValue iItemValue = new StructItemValue();

                    if ((Math.Abs(yRate) > Epsilon)
                            && (Math.Abs((double)qcrData.Rows[i]["Value"] - meanValue) <= Math.Abs(rangeValue)))
                    {
                        iItemValue.qcValue = (double)(yValue - ((double)qcrData.Rows[i]["Value"] - meanValue) / yRate);
                        iItemValue.isInControl = true;
                    }
                    else
                    {
                        iItemValue.qcValue = ((double)qcrData.Rows[i]["Value"] > meanValue) ?
                                 (yValue - this.DisControl) : (yValue + this.DisControl);
                        iItemValue.isInControl = false;
                    }
                    oneItem.qcValues.Add(iItemValue);

                }
                // rowMax decides how many slices every item gets.
                if (qcrData.Rows.Count > rowMax)
                {
                    rowMax = qcrData.Rows.Count;
                }
                oneItemResultList.Add(oneItem);
            }

            // Number of slices is rowMax / qcDataRowNum rounded up. For example, 40 values at 18
            // per slice give 3.
            int thisRowNumber = (rowMax % qcDataRowNum == 0) ? (rowMax / qcDataRowNum) : ((rowMax / qcDataRowNum) + 1);
            int thisItemNumber = oneItemResultList.Count;
            // Slice padding works in groups of five item images.
            int printCount = 5;
            // Each slice gives one image per item, in item order, even for items with fewer
            // values; their image then shows only the band and labels.
            for (int i = 0; i < thisRowNumber; i++)
            {
                for (int j = 0; j < thisItemNumber; j++)
                {
                    // The shared page bitmap is wiped before each item image.
                    tmpGraphics.Clear(Color.White);

                    //质控曲线打印

                    tmpGraphics.DrawLine(borderPen,
                                       this.LeftMargin,
                                       this.YStart,
                                       this.LeftMargin,
                                       tmpImage.Height);
                    tmpGraphics.DrawLine(borderPen,
                                       tmpImage.Width - this.RightMargin,
                                       this.YStart,
                                       tmpImage.Width - this.RightMargin,
                                       tmpImage.Height);

                    tmpGraphics.DrawLine(targetLinePen,
                                           this.LeftMargin,
                                           yValue,
                                           tmpImage.Width - this.RightMargin,
                                           yValue);
                    tmpGraphics.DrawLine(upperRangePen,
                                         this.LeftMargin,
                                         yValue - Range,
                                         tmpImage.Width - this.RightMargin,
                                         yValue - this.Range);
                    tmpGraphics.DrawLine(lowerRangePen,
                                         this.LeftMargin,
                                         yValue + Range,
                                         tmpImage.Width - this.RightMargin,
                                         yValue + this.Range);
                    //打印左侧参数名称
                    tmpGraphics.DrawString(oneItemResultList[j].itemName,
                                           font,
                                           TextBrush,
                                           ParamNameX,
                                           yText);

                    // Limit strings are drawn as stored; they are empty for items without Mean or
                    // Range.
                    tmpGraphics.DrawString(oneItemResultList[j].upRange,
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText - Range);
                    tmpGraphics.DrawString(oneItemResultList[j].targetValue,
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText);
                    tmpGraphics.DrawString(oneItemResultList[j].lowRange,
                                           font,
                                           TextBrush,
                                           this.LeftMargin - ValueX,
                                           yText + Range);

                    //右侧目标均值和上下界值（计算出来的中间3个值）
                    if (oneItemResultList[j].isInlineNumberValid)
                    {
                        tmpGraphics.DrawString(oneItemResultList[j].caculateMean,
                                                   font,
                                                   TextBrush,
                                                   tmpImage.Width - RightMargin + 10,
                                                   yText - Range);
                        tmpGraphics.DrawString(oneItemResultList[j].sdValue,
                                                       font,
                                                       TextBrush,
                                                       tmpImage.Width - RightMargin + 10,
                                                       yText);
                        tmpGraphics.DrawString(oneItemResultList[j].cvValue,
                                                          font,
                                                          TextBrush,
                                                          tmpImage.Width - RightMargin + 10,
                                                          yText + Range);
                    }

                    // This item's values for slice i start at qcDataRowNum * i. points has exactly
                    // as many entries as fall in the slice, and 0 once the item has run out.
                    int startNum = qcDataRowNum * i;
                    int endNum = 0;
                    if (oneItemResultList[j].qcValues.Count - startNum > 0)
                    {
                        endNum = (oneItemResultList[j].qcValues.Count - startNum) > qcDataRowNum ? qcDataRowNum : oneItemResultList[j].qcValues.Count - startNum;
                    }
                    // An empty array draws no points and no line.
                    PointF[] points = new PointF[endNum];

                    //打印曲线
                    for (int dataIndex = 0, dataRowStart = startNum; dataIndex < qcDataRowNum && dataRowStart < oneItemResultList[j].qcValues.Count; dataIndex++, dataRowStart++)
                    {
                        // x restarts at LeftMargin + 24 on every slice.
                        points[dataIndex].X = this.LeftMargin + (dataIndex + 1) * Step;

                        if (oneItemResultList[j].qcValues[dataRowStart].isInControl)
                        {
                            points[dataIndex].Y = (float)(oneItemResultList[j].qcValues[dataRowStart].qcValue);
                            tmpGraphics.FillRectangle(InControlRectBrush,
                                                      points[dataIndex].X - RectangleLen / 2,
                                                      points[dataIndex].Y - RectangleLen / 2,
                                                      RectangleLen,
                                                      RectangleLen);
                        }
                        else
                        {
                            points[dataIndex].Y = ((float)(oneItemResultList[j].qcValues[dataRowStart].qcValue));
                            tmpGraphics.FillRectangle(OutOfControlRectBrush,
                                                      points[dataIndex].X - RectangleLen / 2,
                                                      points[dataIndex].Y - RectangleLen / 2,
                                                      RectangleLen,
                                                      RectangleLen);
                        }
                    }
                    // A line needs at least two points in the slice.
                    if (points.Length > 1)
                    {
                        tmpGraphics.DrawLines(this.curvePen, points);
                    }

                    string strPath = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                    if (!Directory.Exists(strPath))
                    {
                        Directory.CreateDirectory(strPath);
                    }

                    ImageData imageData = new ImageData();

                    imageData.PrintImageType = ImageType.Qc;
                    // Item images are saved as PNG under a random name in TemPic below the
                    // start-up folder; blank and note images use BMP.
                    imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".png";
                    printData.ImageData.Add(imageData);

                    try
                    {
                        tmpImage.Save(imageData.ImageFileName, ImageFormat.Png);

                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                    }
                }
                // Between slices, but not after the last, blank images pad the slice to a multiple
                // of printCount.
                if (i < thisRowNumber - 1)
                {
                    // For example, 7 items leave 7 % 5 = 2, so 3 blanks follow; with 5 or 10 items
                    // none are added.
                    int printNumber = oneItemResultList.Count % printCount;
                    if (printNumber == 0)
                    {
                        continue;
                    }
                    // Each pass saves one cleared, all-white image.
                    while (printNumber < printCount)
                    {
                        tmpGraphics.Clear(Color.White);
                        //打印空白图：保证页面数量相同
                        string strPath = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;

                        ImageData imageData = new ImageData();
                        if (!Directory.Exists(strPath))
                        {
                            Directory.CreateDirectory(strPath);
                        }
                        imageData.PrintImageType = ImageType.Qc;
                        imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".bmp";
                        printData.ImageData.Add(imageData);

                        try
                        {
                            tmpImage.Save(imageData.ImageFileName, ImageFormat.Bmp);

                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                        }
                        printNumber++;
                    }
                }
            }

            //打印失控分析所在的图片
            int count = (int)((tmpImage.Height - 10) / this.font.GetHeight(tmpGraphics));
            float height = count * this.font.GetHeight(tmpGraphics);
            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;

            tmpGraphics.Clear(Color.White);

            // The caption and the note share the same trimmed height and StringFormat.
            tmpGraphics.DrawString(this.grpOutOfControl.Text + ":",
                                   this.font,
                                   TextBrush,
                                   new RectangleF(0, 10,
                                    this.LeftMargin, height), format);

            tmpGraphics.DrawString(richTxtOutofControl.Text,
                                   this.font,
                                   TextBrush,
                                   new RectangleF(this.LeftMargin, 10,
                                   tmpImage.Width - this.RightMargin - this.LeftMargin,
                                   height),
                                    format);
            {
                string strPath = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                }

                ImageData imageData = new ImageData();
                imageData.PrintImageType = ImageType.Qc;
                imageData.ImageFileName = strPath + "MultiParam" + ran.Next().ToString() + ".bmp";
                printData.ImageData.Add(imageData);

                try
                {
                    tmpImage.Save(imageData.ImageFileName, ImageFormat.Bmp);

                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
                // The page bitmap and its Graphics are freed once the note image is saved.
                tmpImage.Dispose();
                tmpGraphics.Dispose();
            }

            #region stringTable传入值
            //获取其他打印数据的编辑框的数据
            StrTableData strTableData = new StrTableData();
            strTableData.PrintTableType = TableType.Constant;
            strTableData.StrTable = new DataTable();
            DataColumn dtcolumn1 = new DataColumn();
            dtcolumn1.DataType = System.Type.GetType("System.String");
            dtcolumn1.ColumnName = "InstrumentName";
            strTableData.StrTable.Columns.Add(dtcolumn1);
            DataColumn dtcolumn2 = new DataColumn();
            dtcolumn2.DataType = System.Type.GetType("System.String");
            dtcolumn2.ColumnName = "QcMonth";
            strTableData.StrTable.Columns.Add(dtcolumn2);
            DataColumn dtcolumn3 = new DataColumn();
            dtcolumn3.DataType = System.Type.GetType("System.String");
            dtcolumn3.ColumnName = "ControlNo";
            strTableData.StrTable.Columns.Add(dtcolumn3);
            DataColumn dtcolumn4 = new DataColumn();
            dtcolumn4.DataType = System.Type.GetType("System.String");
            dtcolumn4.ColumnName = "FileNo";
            strTableData.StrTable.Columns.Add(dtcolumn4);
            DataColumn dtcolumn5 = new DataColumn();
            dtcolumn5.DataType = System.Type.GetType("System.String");
            dtcolumn5.ColumnName = "Level";
            strTableData.StrTable.Columns.Add(dtcolumn5);
            DataColumn dtcolumn6 = new DataColumn();
            dtcolumn6.DataType = System.Type.GetType("System.String");
            dtcolumn6.ColumnName = "ExpirationDate";
            strTableData.StrTable.Columns.Add(dtcolumn6);
            DataColumn dtcolumn7 = new DataColumn();
            dtcolumn7.DataType = System.Type.GetType("System.String");
            dtcolumn7.ColumnName = "StartDate";
            strTableData.StrTable.Columns.Add(dtcolumn7);
            DataColumn dtcolumn8 = new DataColumn();
            dtcolumn8.DataType = System.Type.GetType("System.String");
            dtcolumn8.ColumnName = "EndDate";
            strTableData.StrTable.Columns.Add(dtcolumn8);

            // Same header row as in PreparePrintData, drawn from the shared parameters and the two
            // read-only boxes.
            DataRow infoRow = strTableData.StrTable.NewRow();
            infoRow["InstrumentName"] = instrument.Value.ToString();
            infoRow["ControlNo"] = lotNo.Value.ToString();
            infoRow["FileNo"] = fileNo.Value.ToString();
            infoRow["QcMonth"] = qcMonth.Value.ToString();
            infoRow["Level"] = this.txtLevel.Text;
            infoRow["ExpirationDate"] = this.txtExpDate.Text;

            IDataManager dataManager =
                DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_DATERANGE);
            DataTable dt = null;
            try
            {
                // Date range for the header, read with the shared parameters.
                dt = dataManager.SynQuery(@"FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument",
                   new DbParameter[] { fileNo, lotNo, qcMonth, instrument });
                if (dt.Rows.Count > 0 && dt.Rows[0]["StartDate"] != DBNull.Value
                    && dt.Rows[0]["EndDate"] != DBNull.Value)
                {
                    infoRow["StartDate"] = ((DateTime)dt.Rows[0]["StartDate"]).ToShortDateString();
                    infoRow["EndDate"] = ((DateTime)dt.Rows[0]["EndDate"]).ToShortDateString();

                }
            }

            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }

            strTableData.StrTable.Rows.Add(infoRow);
            printData.StringData.Add(strTableData);

            #endregion
            // The result holds image file entries in print order, then the header table.
            return printData;
        }

        /// <summary>
        /// Per-item print values from the first pass of PreparePrintDataEx. The strings are already
        /// formatted for the page, and isInlineNumberValid decides whether Mean, SD and CV are
        /// drawn.
        /// </summary>
        public class OneItemQcResult
        {
            public string itemName;
            public string targetValue;//目标均值
            public string upRange;//上界值
            public string lowRange;//下界值
            /// <summary>
            /// Page-space points of the item in value order, empty for items without Mean or Range.
            /// </summary>
            public List<StructItemValue> qcValues;

            public string caculateMean;//计算得到的均值
            public string sdValue;//SD
            public string cvValue;//CV
            /// <summary>
            /// True only with at least three kept runs and positive Mean and Range.
            /// </summary>
            public bool isInlineNumberValid;
        }
        /// <summary>
        /// qcValue holds the point's y on the page image, not the measured value; isInControl picks
        /// the black or red marker.
        /// </summary>
        public struct StructItemValue
        {
            public double qcValue;
            public bool isInControl;
        }
        #endregion

      
        /// <summary>
        /// Composes the six images into one bitmap, with the header row above the body row, in the
        /// order of the picture boxes.
        /// </summary>
        private void SaveBmp()
        {
            Bitmap bmp = new Bitmap(topLeftImage.Width +
                                        topImage.Width + topRightImage.Width,
                                     topImage.Height + bodyImage.Height);
            Graphics g = Graphics.FromImage(bmp);
            // Each DrawImage takes the destination rectangle first and the source second.
            g.DrawImage(topLeftImage,
                        new Rectangle(0, 0, topLeftImage.Width, topLeftImage.Height),
                        new Rectangle(0, 0, topLeftImage.Width, topLeftImage.Height),
                        GraphicsUnit.Pixel);

            g.DrawImage(topImage,
                        new Rectangle(topLeftImage.Width, 0, topLeftImage.Width + topImage.Width, topImage.Height),
                        new Rectangle(0, 0, topImage.Width, topImage.Height),
                        GraphicsUnit.Pixel);

            g.DrawImage(topRightImage,
                        new Rectangle(topLeftImage.Width + topImage.Width,
                        0,
                        topLeftImage.Width + topImage.Width + bottomRightImage.Width,
                        topRightImage.Height), new Rectangle(0, 0,
                        topRightImage.Width,
                        topRightImage.Height),
                        GraphicsUnit.Pixel);

            g.DrawImage(bottomLeftImage,
                        new Rectangle(0, topImage.Height, bottomLeftImage.Width,
                        topImage.Height + bottomLeftImage.Height),
                        new Rectangle(0, 0, bottomLeftImage.Width,
                        bottomLeftImage.Height),
                        GraphicsUnit.Pixel);

            g.DrawImage(bodyImage,
                        new Rectangle(bottomLeftImage.Width, topImage.Height,
                        bottomLeftImage.Width + bodyImage.Width, topImage.Height + bodyImage.Height),
                        new Rectangle(0, 0,
                        bodyImage.Width,
                        bodyImage.Height), GraphicsUnit.Pixel);

            g.DrawImage(bottomRightImage,
                        new Rectangle(bottomLeftImage.Width + bodyImage.Width, topImage.Height,
                        bottomLeftImage.Width + bodyImage.Width + bottomRightImage.Width, topImage.Height + bodyImage.Height),
                        new Rectangle(0, 0,
                        bodyImage.Width, bodyImage.Height),
                        GraphicsUnit.Pixel);
            // The result is written to a fixed file path.
            bmp.Save("c:\\bmp.bmp");
        }

        /// <summary>
        /// Header over the label strip. The parameter caption sits at the left, and the
        /// upper-limit, target and lower-limit captions at x=width-70, 20 px apart like a band's
        /// lines. Right and bottom borders are drawn last.
        /// </summary>
        private void DrawTopLeft()
        {
            float yValue = 50f;
            topLeftImageGraphics.Clear(Color.White);
            topLeftImageGraphics.DrawString(ResourceManager.GetString("QcGraphForm.Parameter"),
                                       this.font,
                                       TextBrush,
                                       this.ParamNameX, yValue);
            // The upper caption is 20 px above, and the lower one 20 px below, the target caption
            // at y=50.
            topLeftImageGraphics.DrawString(ResourceManager.GetString("QcGraphForm.UpperRange"),
                                       this.font,
                                       TextBrush,
                                       this.topLeftImage.Width - 70,
                                       yValue - this.Range);
            topLeftImageGraphics.DrawString(ResourceManager.GetString("QcGraphForm.TargetValue"),
                                       this.font,
                                       TextBrush,
                                       this.topLeftImage.Width - 70,
                                       yValue);
            topLeftImageGraphics.DrawString(ResourceManager.GetString("QcGraphForm.LowRange"),
                                       this.font,
                                       TextBrush,
                                       this.topLeftImage.Width - 70,
                                       yValue + this.Range);
            // The right border is drawn 2 px in so the thick pen stays inside the image.
            topLeftImageGraphics.DrawLine(this.borderPen,
                                        this.topLeftImage.Width-this.ThickLineWidth,
                                        this.YStart,
                                        this.topLeftImage.Width - this.ThickLineWidth,
                                       this.topLeftImage.Height);
            topLeftImageGraphics.DrawLine(this.borderPen,
                                        this.XStart,
                                       this.UpMargin - this.ThickLineWidth,
                                       this.topLeftImage.Width,
                                       this.UpMargin - this.ThickLineWidth);
            picBoxTopLeft.Image = topLeftImage;
        }

        /// <summary>
        /// The middle header holds only its bottom border, drawn across bodyImage's width.
        /// </summary>
        private void DrawTopImage()
        {
            topImageGraphics.Clear(Color.White);
            topImageGraphics.DrawLine(this.borderPen,
                                        this.XStart,
                                       this.UpMargin - this.ThickLineWidth,
                                       this.bodyImage.Width,
                                       this.UpMargin - this.ThickLineWidth);
            this.picBoxTopMid.Image = topImage;
        }

        /// <summary>
        /// Header over the statistics strip: Mean, SD and CV captions on the rows where DrawPic
        /// writes those values (20 px apart), plus left and bottom borders.
        /// </summary>
        private void DrawTopRight()
        {
            float yValue = 50f;
            topRightImageGraphics.Clear(Color.White);
            topRightImageGraphics.DrawString("Mean",
                                       this.font,
                                       TextBrush,
                                       10,
                                       yValue - this.Range);
            topRightImageGraphics.DrawString("SD",
                                       this.font,
                                       TextBrush,
                                       10,
                                       yValue);
            topRightImageGraphics.DrawString("CV",
                                       this.font,
                                       TextBrush,
                                       10,
                                       yValue + this.Range);
            // The left border runs the full header height, 100 px.
            topRightImageGraphics.DrawLine(this.borderPen,
                                        this.ThickLineWidth,
                                        this.YStart,
                                        this.ThickLineWidth,
                                       this.topLeftImage.Height);
            topRightImageGraphics.DrawLine(this.borderPen,
                                        this.XStart,
                                       this.UpMargin - this.ThickLineWidth,
                                        this.topRightImage.Width,
                                       this.UpMargin - this.ThickLineWidth);
            this.picBoxTopRight.Image = topRightImage;
        }

        /// <summary>
        /// Draws an empty grid of 19 bands into the current body image and clears both strips.
        /// </summary>
        private void DrawBlankImage()
        {
            // Nineteen bands 90 px apart put target lines at 90 through 1710, well within the 3000
            // px strips.
            int itemCount = 19;
            float yValue = 0f;
            float yText = 0f;
            bodyImageGraphics.Clear(Color.White);
            bottomLeftImageGraphics.Clear(Color.White);
            bottomRightImageGraphics.Clear(Color.White);
            bottomLeftImageGraphics.DrawLine(borderPen,
                                        bottomLeftImage.Width - ThickLineWidth,
                                        this.YStart,
                                        bottomLeftImage.Width - ThickLineWidth,
                                        bottomLeftImage.Height);
            bottomRightImageGraphics.DrawLine(borderPen,
                                        ThickLineWidth,
                                        this.YStart,
                                        ThickLineWidth,
                                        bottomRightImage.Height);
            //half height of STRING 
            float tmpstrH = FontSize / 2;

            // Each band gets target, upper and lower lines, with no labels.
            for (int n = 0; n < itemCount; n++)
            {
                yValue += Distance;
                yText = yValue - tmpstrH;
                bodyImageGraphics.DrawLine(targetLinePen,
                                            0,
                                            yValue,
                                            bodyImage.Width,
                                            yValue);
                bodyImageGraphics.DrawLine(upperRangePen,
                                           0,
                                           yValue - Range,
                                           bodyImage.Width,
                                           yValue - Range);
                bodyImageGraphics.DrawLine(lowerRangePen,
                                           0,
                                           yValue + Range,
                                           bodyImage.Width,
                                           yValue + Range);
            }
            // AutoSize makes picBoxBody take the size of its image.
            picBoxBody.SizeMode = PictureBoxSizeMode.AutoSize;
            picBoxBody.Image = bodyImage;
            picBoxBottomLeft.Image = bottomLeftImage;
            picBoxBottomRight.Image = bottomRightImage;

        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the note text into OutOfControl of the QC_RESULT rows matching the shared
        /// parameters. Before any complete chart, those parameters hold DBNull.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_RESULT);
            List<FieldValue> fieldList = new List<FieldValue>();
            FieldValue field = new FieldValue();
            field.Field = "OutOfControl";
            field.param = DataAccess.DataAccess.CreateParameter();
            field.param.DbType = DbType.String;
            field.param.ParameterName = "@OutOfControl";
            field.param.Value = this.richTxtOutofControl.Text;

            fieldList.Add(field);
            // Only the OutOfControl field is written, through the field list.
            dataManager.SyncUpdate(
                null,
                fieldList,
                " Instrument=@Instrument and QcMonth=@QcMonth and FileNo=@FileNo and LotNo=@LotNo ",
               new DbParameter[] { instrument, qcMonth, fileNo, lotNo });

        }

        /// <summary>
        /// Returns the saved note of the first matching QC_RESULT row, or an empty string when
        /// there is no row or the query fails.
        /// </summary>
        private string GetQcOutliner()
        {
            IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_RESULT);
            DataTable dataTable = null;
            try
            {
                dataTable = qccManager.SynQuery("FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument",
                    new DbParameter[] { fileNo, lotNo, qcMonth, instrument });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
            // A failed query leaves dataTable null, which falls through to the empty string.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return dataTable.Rows[0]["OutOfControl"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 回车键移位
        /// </summary>
        private void InitKeyEnterEvents()
        {
            // Attaches KeyEnterProcess.KeyEnterSendTab to the four selector lists and the two
            // read-only boxes.
            comboInstrument.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            comboQcMonth.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            comboFileNo.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            comboLotNo.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);

            this.txtLevel.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.txtExpDate.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
        }

        /// <summary>
        /// Releases the font, pens, six images and their Graphics when the form is finalized;
        /// bodyImage here is whichever one DrawPic made last.
        /// </summary>
        ~QcGraphForm()
        {
            font.Dispose();
            upperRangePen.Dispose();
            lowerRangePen.Dispose();
            targetLinePen.Dispose();
            borderPen.Dispose();
            curvePen.Dispose();

            bodyImage.Dispose();
            bodyImageGraphics.Dispose();
            topImage.Dispose();
            topImageGraphics.Dispose();
            topLeftImage.Dispose();
            topLeftImageGraphics.Dispose();
            topRightImage.Dispose();
            topRightImageGraphics.Dispose();
            bottomLeftImage.Dispose();
            bottomLeftImageGraphics.Dispose();
            bottomRightImage.Dispose();
            bottomRightImageGraphics.Dispose();
        }

        /// <summary>
        /// Opens the item-order dialog for the selected file and lot, then redraws the chart.
        /// Nothing happens when no file number is selected or no tblQcc row matches.
        /// </summary>
        private void btnSetQcItemsOrder_Click(object sender, EventArgs e)
        {
            if (this.comboFileNo.SelectedValue != null)
            {
                string thisFileNo = this.comboFileNo.SelectedValue.ToString();
                // The lot key is read as well, so a lot must be selected too.
                string thisLotNo = this.comboLotNo.SelectedValue.ToString();

                string[] itemsNameArray = { "FileNo", "LotNo", "ClassCode" };
                LabInfoSystem.FunctionLayer.LogManager.ISqlOperation ISql = 
                   new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("tblQcc");
                System.Data.DataTable tempTable = ISql.Query(itemsNameArray,
                    "FileNo='" + thisFileNo.Replace("'", "''") + "' AND LotNo='" + thisLotNo.Replace("'", "''") + "'");
                if (tempTable != null && tempTable.Rows.Count > 0)
                {
                    // The class code comes from the first tblQcc row for the file and lot, with
                    // single quotes in the keys doubled.
                    int intTempClassCode =(int)tempTable.Rows[0]["ClassCode"];
                    LabInfoSystem.UI.QC.QcItemsOrderForm QcItemsOrderForm1;
                    Quavito.DAL.ClassCode theQcClassCode =
                        (intTempClassCode == 0) ? Quavito.DAL.ClassCode.CC_BSD : Quavito.DAL.ClassCode.CC_BCD;
                    // ClassCode 0 opens the dialog with CC_BSD, and any other value with CC_BCD.
                    QcItemsOrderForm1 = new LabInfoSystem.UI.QC.QcItemsOrderForm(theQcClassCode);
                    QcItemsOrderForm1.ShowDialog();
                    // The dialog is modal, so the chart is redrawn only after it closes, picking
                    // up the new item order.
                    DrawPic();
                }
            }
        }
    }
}
