/*
 * Draws a one-month QC chart for a chosen instrument, item and level, and prints or previews it.
 * On load the form fills the instrument list, and each instrument change reloads the item list
 * filtered by that instrument. Draw, Print and Preview all go through InitGraphData, which refills
 * the shared graphData from the current selections and stops when a selection is missing or no
 * data exists. Drawing shows the screen image. Printing renders a print image, saves it as a
 * bitmap file and wraps it, together with a one-row header table, in a PrintData.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.Print;

namespace LabInfoSystem
{
    /// <summary>
    /// 单参数质控图（月份）（MDI 子窗体）：按仪器、月份、项目、水平由 QcGraphData 画一个月的质控图，
    /// 打印为 ReportType.OnePara_QC_Monthly。
    /// </summary>
    public class SingleParamQcMonthlyGraphFormForm : Form
    {
        private FlowLayoutPanel panelQuery;
        private Label lblInstrument, lblMonth, lblItem, lblLevel;
        private ComboBox comboInstrument, comboItem, comboLevel;
        private DateTimePicker dtpMonth;
        private Button btnDraw, btnPrint, btnPrintView, btnExit;
        private Panel panelGraph;
        private PictureBox picGraph;
        /// <summary>
        /// One QcGraphData is reused across draws; each InitGraphData call reloads it from the
        /// current selections.
        /// </summary>
        private QcGraphData graphData = new QcGraphData();
        private IAccessControl iAccess;

        public SingleParamQcMonthlyGraphFormForm()
        {
            panelQuery = new FlowLayoutPanel();
            panelQuery.Dock = DockStyle.Top;
            panelQuery.Height = 34;
            lblInstrument = NewLabel("lblInstrument");
            comboInstrument = new ComboBox();
            comboInstrument.DropDownStyle = ComboBoxStyle.DropDownList;
            comboInstrument.SelectedIndexChanged += new EventHandler(comboInstrument_SelectedIndexChanged);
            lblMonth = NewLabel("lblMonth");
            dtpMonth = new DateTimePicker();
            // Only year and month are shown and used; the day part of the value plays no role when
            // the chart data is loaded.
            dtpMonth.Format = DateTimePickerFormat.Custom;
            dtpMonth.CustomFormat = "yyyy-MM";
            dtpMonth.ShowUpDown = true;
            dtpMonth.Width = 90;
            lblItem = NewLabel("lblItem");
            comboItem = new ComboBox();
            comboItem.DropDownStyle = ComboBoxStyle.DropDownList;
            lblLevel = NewLabel("lblLevel");
            comboLevel = new ComboBox();
            comboLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            // 资源中依次为低、中、高三个水平
            comboLevel.Items.AddRange(ResourceManager.GetString("AlleNia.FivePartDiff.QcLevel").Split('\n'));
            btnDraw = NewButton("btnDraw", new EventHandler(btnDraw_Click));
            btnPrint = NewButton("btnPrint", new EventHandler(btnPrint_Click));
            btnPrintView = NewButton("btnPrintView", new EventHandler(btnPrintView_Click));
            btnExit = NewButton("btnExit", new EventHandler(btnExit_Click));
            panelQuery.Controls.AddRange(new Control[] { lblInstrument, comboInstrument, lblMonth, dtpMonth,
                lblItem, comboItem, lblLevel, comboLevel, btnDraw, btnPrint, btnPrintView, btnExit });
            picGraph = new PictureBox();
            picGraph.SizeMode = PictureBoxSizeMode.AutoSize;
            panelGraph = new Panel();
            panelGraph.Dock = DockStyle.Fill;
            panelGraph.AutoScroll = true;
            panelGraph.Controls.Add(picGraph);
            // The Fill panel is added before the Top toolbar, so WinForms docks the toolbar first
            // and the chart panel takes only the space below it.
            this.Controls.Add(panelGraph);
            this.Controls.Add(panelQuery);
            this.ClientSize = new Size(1000, 500);
            this.Text = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm.Text");
            iAccess = new FormAccessControl();
            // Administrators and input users are allowed; ShowWindow checks the caller's group
            // against these.
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.InputGroup, true);
            this.Load += new EventHandler(SingleParamQcMonthlyGraphFormForm_Load);
        }

        /// <summary>
        /// Text comes from the key prefix plus the name, so lblMonth reads
        /// SingleParamQcMonthlyGraphFormForm.lblMonth.Text. The top margin of 8 lines the label up
        /// with the combo boxes in the flow panel.
        /// </summary>
        private static Label NewLabel(string name)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Margin = new Padding(3, 8, 0, 0);
            lbl.Text = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm." + name + ".Text");
            return lbl;
        }

        private static Button NewButton(string name, EventHandler click)
        {
            Button btn = new Button();
            btn.AutoSize = true;
            btn.Text = ResourceManager.GetString("SingleParamQcMonthlyGraphFormForm." + name + ".Text");
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// Opens the form non-modally when the group passes. Otherwise it sets DialogResult to
        /// Cancel and shows the rights message without showing the form.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            if (iAccess.Verify(opt, groupId))
            {
                this.Show();
                return;
            }
            this.DialogResult = DialogResult.Cancel;
            MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void SingleParamQcMonthlyGraphFormForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Display and value members are set before DataSource, so SelectedValue is already
                // the Instrument string when the selection handler reads it.
                comboInstrument.DisplayMember = "Instrument";
                comboInstrument.ValueMember = "Instrument";
                comboInstrument.DataSource = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_INSTRUMENT).SynQuery(string.Empty);
            }
            catch (DbException ex)
            {
                // A database error only shows its message; the level combo still defaults to its
                // first entry, the low level.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (comboLevel.Items.Count > 0)
            {
                comboLevel.SelectedIndex = 0;
            }
        }

        private void comboInstrument_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When no instrument is selected, for example because the list is empty, the item list
            // is left as it is.
            if (comboInstrument.SelectedValue == null)
            {
                return;
            }
            try
            {
                comboItem.DisplayMember = "Name";
                comboItem.ValueMember = "Name";
                // The instrument is passed as a string parameter rather than being joined into the
                // filter text.
                comboItem.DataSource = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QccAllItemcode).SynQuery("Q.Instrument=@Instrument",
                    DataAccess.CreateParameter("@Instrument", DbType.String, comboInstrument.SelectedValue.ToString()));
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 取当前条件的质控数据；没有数据时提示并返回false
        /// </summary>
        private bool InitGraphData()
        {
            // A missing selection returns false without a message, so the buttons simply do
            // nothing.
            if (comboInstrument.SelectedValue == null || comboItem.SelectedValue == null || comboLevel.SelectedIndex < 0)
            {
                return false;
            }
            // 下拉框依次为低、中、高，QccLevel 依次为 High、Midium、Low
            graphData.InitQcrData(comboInstrument.SelectedValue.ToString(), dtpMonth.Value.Year, dtpMonth.Value.Month,
                comboItem.SelectedValue.ToString(), (QccLevel)(2 - comboLevel.SelectedIndex), QcrPointType.OnePerDay);
            // The item name is passed as the image label.
            graphData.SetImageLabel(comboItem.SelectedValue.ToString());
            if (!graphData.HasData())
            {
                MessageBox.Show(ResourceManager.GetString("QcGraph.LackofData.Message"),
                    ResourceManager.GetString("QcGraph.LackofData.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        private void btnDraw_Click(object sender, EventArgs e)
        {
            // Renders for the screen with input means and shows the result in the auto-sizing
            // picture box, which the scrolling panel lets the user pan.
            if (InitGraphData())
            {
                graphData.DrawPic(QcGraphDrawType.ForView, DrawMeanType.Input);
                picGraph.Image = graphData.GetQcrImage();
            }
        }

        /// <summary>
        /// 打印数据：质控图图片（StartupPath\TemPic\）和表头信息
        /// </summary>
        private PrintData PreparePrintData()
        {
            if (!InitGraphData())
            {
                return null;
            }
            // The print rendering is requested here with ForPrint, so Print and Preview work
            // without a prior Draw.
            graphData.DrawPic(QcGraphDrawType.ForPrint, DrawMeanType.Input);
            // Mono: GDI+ saves and loads pictures by their raw name (MONO_IOMAP does not reach it), so the folder is joined with the platform separator.
            string picDirectory = Path.Combine(Application.StartupPath, "TemPic") + Path.DirectorySeparatorChar;
            // The folder is created on first use.
            if (!Directory.Exists(picDirectory))
            {
                Directory.CreateDirectory(picDirectory);
            }
            PrintData printData = new PrintData();
            printData.PrintReportType = ReportType.OnePara_QC_Monthly;
            ImageData imageData = new ImageData();
            imageData.PrintImageType = ImageType.Qc;
            // A random non-negative number makes up the name, for example
            // SingleParamMonthly123456.bmp in TemPic.
            imageData.ImageFileName = picDirectory + "SingleParamMonthly" + new Random().Next().ToString() + ".bmp";
            graphData.GetQcrImage().Save(imageData.ImageFileName, ImageFormat.Bmp);
            printData.ImageData.Add(imageData);

            StrTableData constant = new StrTableData();
            constant.PrintTableType = TableType.Constant;
            constant.StrTable = new DataTable();
            // There are eight string columns. The single row below fills them by position, so both
            // lists must keep the same order.
            foreach (string name in new string[] { "InstrumentName", "QcMonth", "ControlNo", "ItemName", "Level", "ExpirationDate", "COMMON_UI", "COMMON_AUXIUI" })
            {
                constant.StrTable.Columns.Add(name, typeof(string));
            }
            // The level column gets the combo's displayed text, the month is formatted as yyyy-MM,
            // and the last two fields are the literal "1".
            constant.StrTable.Rows.Add(comboInstrument.SelectedValue.ToString(), dtpMonth.Value.ToString("yyyy-MM"),
                graphData.GetLotNo("L1"), comboItem.SelectedValue.ToString(), comboLevel.Text, graphData.GetExpDate("E1"), "1", "1");
            printData.StringData.Add(constant);
            return printData;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // A null result means nothing was prepared, so nothing is queued.
            PrintData printData = PreparePrintData();
            if (printData != null)
            {
                PrintQueue.InQueue(printData);
            }
        }

        private void btnPrintView_Click(object sender, EventArgs e)
        {
            // Uses the same preparation as Print, but the result is shown in a preview instead of
            // being queued.
            PrintData printData = PreparePrintData();
            if (printData != null)
            {
                MainPrint.PreviewPrint(printData);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
