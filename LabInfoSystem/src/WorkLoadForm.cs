/*
 * Shows a lab workload report: one grid row per office, with a count and price column for each
 * inspection template, filtered by a date range and optionally by item class and template. Load
 * fills the class and template combos, and a class change re-queries the templates. The Statistic
 * button builds a WHERE clause with its parameters, starts the query on one of two data managers
 * and blocks on a modal wait dialog. The completion handler then moves back to the UI thread,
 * where SetDataSource pivots workLoadData into the grid and BusyToIdle detaches the handler and
 * closes the dialog. Grid row 0 is painted as a two-level header, and Print and Preview turn the
 * grid plus the stored condition text into print tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Drawing;
using System.Text;

using JalleTec;
using Quavito.DAL;
using Quavito.Controls;

using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem
{
    public partial class WorkLoadForm : QuavitoForm
    {
        /// <summary>
        /// The layout depends on the column order SetDataSource creates: Office at index 0, then a
        /// Num/Price pair per template, then TotalNumOfDay and TotalPriceOfDay. Each cell is filled
        /// with the grid colour, and lines and captions are drawn on top.
        /// </summary>
        private void dataGridViewList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only grid row 0 gets custom drawing. It stands in for the real column header, whose
            // height the constructor shrinks to 4 pixels.
            if (e.RowIndex != 0)
            {
                return;
            }

            if (e.RowIndex == 0 && e.ColumnIndex == 0)
            {
                using (Brush backgroundBrush = new SolidBrush(this.dataGridViewList.GridColor))
                {
                    using (Brush cellBackground = new SolidBrush(e.CellStyle.BackColor))
                    {
                        using (Pen gridLinePen = new Pen(backgroundBrush))
                        {
                            // The corner cell is drawn as a diagonally split box. The template
                            // caption goes at the top right and the office caption at the bottom
                            // left.
                            e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);

                            // 绘制分隔线
                            e.Graphics.DrawLine(Pens.Black,
                                e.CellBounds.X,
                                e.CellBounds.Y,
                                e.CellBounds.Right,
                                e.CellBounds.Bottom);

                            // The template caption starts 50 pixels left of the cell's right edge
                            // and 3 pixels below its top.
                            e.Graphics.DrawString(strTemplate, SystemFonts.DefaultFont,
                                Brushes.Black, e.CellBounds.Right - 50, e.CellBounds.Top + 3);

                            // The office caption starts 2 pixels right of the left edge and 15
                            // pixels above the bottom.
                            e.Graphics.DrawString(strOffice, SystemFonts.DefaultFont,
                                Brushes.Black, e.CellBounds.Left + 2, e.CellBounds.Bottom - 15);
                        }
                    }
                }

                // Setting Handled stops the grid from drawing over the custom painting.
                e.Handled = true;
            }
            else if (e.RowIndex == 0 && e.ColumnIndex > 0 && e.ColumnIndex < this.dataGridViewList.ColumnCount)
            {
                #region 设置科室的表头格式

                // Every cell after the Office column is split at half of ColumnHeaderHeight, which
                // is 23 of the 46 pixels SetDataSource gives row 0. The upper half holds the
                // pair's name and the lower half holds the count or price caption.
                using (Brush backgroundBrush = new SolidBrush(this.dataGridViewList.GridColor))
                {
                    using (Brush cellBackground = new SolidBrush(e.CellStyle.BackColor))
                    {
                        using (Pen gridLinePen = new Pen(backgroundBrush))
                        {
                            e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);

                            // 绘制分隔线
                            e.Graphics.DrawLine(Pens.Black,
                                e.CellBounds.X,
                                e.CellBounds.Y + ColumnHeaderHeight / 2,
                                e.CellBounds.Right,
                                e.CellBounds.Y + ColumnHeaderHeight / 2);

                            // Odd column indexes are the .Num half of each Num/Price pair. Column
                            // 0 is Office, and pairs are added in the order Num then Price, so
                            // every Num lands on an odd index. The name and the vertical borders
                            // are drawn once per pair on that column.
                            if (e.ColumnIndex % 2 == 1)
                            {
                                // 竖线
                                e.Graphics.DrawLine(Pens.Black,
                                    e.CellBounds.Left,
                                    e.CellBounds.Top,
                                    e.CellBounds.Left,
                                    e.CellBounds.Bottom);

                                // The right border is drawn only over the lower half, so the upper
                                // halves of a Num/Price pair read as one merged name cell.
                                e.Graphics.DrawLine(Pens.Black,
                                    e.CellBounds.Right - 1,
                                    e.CellBounds.Top + ColumnHeaderHeight / 2,
                                    e.CellBounds.Right - 1,
                                    e.CellBounds.Bottom);

                                // 文字
                                if (e.ColumnIndex == this.dataGridViewList.ColumnCount - 2)
                                {
                                    // Index ColumnCount - 2 is TotalNumOfDay, which also falls on
                                    // an odd index, so the totals pair is captioned with strSubSum
                                    // instead of a template name.
                                    e.Graphics.DrawString(strSubSum, SystemFonts.DefaultFont,
                                        Brushes.Black, e.CellBounds.X + 5, e.CellBounds.Y + 5);
                                }
                                else
                                {
                                    // Removes the last 4 characters of the column name, i.e. the
                                    // ".Num" suffix, leaving the template name. For example,
                                    // "CBC.Num" becomes "CBC".
                                    e.Graphics.DrawString(this.dataGridViewList.Columns[e.ColumnIndex].Name.Remove(
                                        this.dataGridViewList.Columns[e.ColumnIndex].Name.Length - 4), SystemFonts.DefaultFont,
                                        Brushes.Black, e.CellBounds.X + 5, e.CellBounds.Y + 5);
                                }

                                // The lower half of each Num column carries the count caption.
                                e.Graphics.DrawString(strSubTotalNum, SystemFonts.DefaultFont,
                                    Brushes.Black, e.CellBounds.X + 5, e.CellBounds.Y + 5 + ColumnHeaderHeight / 2);
                            }
                            else
                            {
                                // Even indexes above 0 are the Price columns, which get only the
                                // price caption in their lower half.
                                e.Graphics.DrawString(strSubTotalPrice, SystemFonts.DefaultFont,
                                    Brushes.Black, e.CellBounds.Left + 5, e.CellBounds.Top + 5 + ColumnHeaderHeight / 2);
                            }
                        }
                    }
                }

                #endregion

                // Without Handled the grid would repaint its default content over the custom
                // header.
                e.Handled = true;
            }
        }
    }

    partial class WorkLoadForm
    {
        /// <summary>
        /// Replaced on each statistic run. SetDataSource and BusyToIdle use this instance, so it
        /// has to be assigned before the query is started.
        /// </summary>
        private BusyWaitingDlg2 waitDlg;

        /// <summary>
        /// Query source for the inspect-item statistic, chosen while radioStatisticByInspectItem is
        /// checked.
        /// </summary>
        private IDataManager workLoadByInspect;
        /// <summary>
        /// Query source for the template-combination statistic. BusyToIdle detaches the completion
        /// handler from both managers.
        /// </summary>
        private IDataManager workLoadByTemplate;
        /// <summary>
        /// Supplies the template list for comboTemplate, either unfiltered or filtered by class
        /// code.
        /// </summary>
        private IDataManager templateManager;

        /// <summary>
        /// Reused on every run and cleared first. The capacity of 9 is only the starting size.
        /// </summary>
        private List<DbParameter> paramList = new List<DbParameter>(9);

        /// <summary>
        /// Height given to grid row 0, which stands in for the header. CellPainting splits it at 23
        /// pixels.
        /// </summary>
        private readonly int ColumnHeaderHeight = 46;

        /// <summary>
        /// Maps the class display text shown in comboItemClass to its class code. It is filled in
        /// WorkLoadForm_Load and read when the selection is turned into a query parameter.
        /// </summary>
        private Dictionary<string, string> classCode = new Dictionary<string, string>();
        private Dictionary<string, string> reverseClassCode = new Dictionary<string, string>();

        /// <summary>
        /// Holds the condition text of the last statistic run. PreparePrintData prints it as the
        /// first table.
        /// </summary>
        private StringBuilder builder = new StringBuilder();

        /// <summary>
        /// 模板列表
        /// </summary>
        private DataTable templates;
        /// <summary>
        /// 按科室查询工作量统计的结果
        /// </summary>
        private DataTable workLoadData = new DataTable();

        /// <summary>
        /// Built in the constructor and checked by ShowWindow through Verify.
        /// </summary>
        IAccessControl iAccess = null;

        /// <summary>
        /// These captions are set at the end of WorkLoadForm_Load and stay null until then.
        /// </summary>
        private string strTemplate;
        private string strOffice;
        private string strSubSum;
        private string strSubTotalNum;
        private string strSubTotalPrice;

        /// <summary>
        /// InitializeComponent must run first, because InitMultiLanguage and InitKeyEnterEvents
        /// touch the controls it creates.
        /// </summary>
        public WorkLoadForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            InitKeyEnterEvents();

            // The pickers switch to a custom format only when the thread culture supplies one.
            // Otherwise they keep the designer's Short format.
            if (!String.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
                this.dateTimePickerStart.CustomFormat = ThreadCulture.DateFormat;
                this.dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
                this.dateTimePickerEnd.CustomFormat = ThreadCulture.DateFormat;

            }

            // Both radio buttons are hidden in the designer. Checking this one makes
            // btnStatistic_Click use workLoadByInspect.
            this.radioStatisticByInspectItem.Checked = true;

            // 防止DataGridView闪烁
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(this.dataGridViewList, true, null);

            // Each factory call is given a different ComplexDataEnum value, which decides the
            // query it runs.
            this.workLoadByInspect = DataManagerFactroy.CreateDataManager(ComplexDataEnum.LabInspectCombine);
            this.workLoadByTemplate = DataManagerFactroy.CreateDataManager(ComplexDataEnum.LabCombineStatis);

            templateManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.LabItemTemplate);

            // The administrator and data-management groups are registered for ShowWindow with a
            // true flag, and ShowWindow verifies the caller's group against these entries.
            iAccess = new FormAccessControl();
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.DataManageGroup, true);
            // The class-combo handler is wired before Load runs, so selections made during Load
            // already trigger it.
            this.Load += new EventHandler(WorkLoadForm_Load);
            comboItemClass.SelectedIndexChanged += new EventHandler(comboItemClass_SelectedIndexChanged);
            dataGridViewList.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridViewList_CellPainting);
            // The real header is hidden, almost 0 pixels tall. Grid row 0 is painted as the header
            // instead.
            dataGridViewList.ColumnHeadersHeight = 4;
        }

        //加载大项目类别类别
        private void WorkLoadForm_Load(object sender, EventArgs e)
        {
            // "All" sits at index 0, ahead of the class names. The code treats index 0 as "no
            // filter" throughout.
            this.comboItemClass.Items.Insert(0, ResourceManager.GetString("Global.All"));

            // Raising the index from -1 to 0 fires comboItemClass_SelectedIndexChanged, which
            // loads the unfiltered template list before the class names are added. Index 0 skips
            // the classCode lookup, which matters here because the dictionary is still empty.
            this.comboItemClass.SelectedIndex = 0;

            // The split is on '\n' alone, so a resource with CRLF line endings would leave a '\r'
            // at the end of each entry.
            string[] classText = ResourceManager.GetString("Global.Class.Text").Split('\n');
            string[] classValue = ResourceManager.GetString("Global.Class.Value").Split('\n');

            // The class names follow "All", so combo index i + 1 corresponds to classText[i] and
            // classValue[i].
            comboItemClass.Items.AddRange(classText);

            // Text and value lists are paired by index, so both resources must have the same
            // number of lines. A duplicate text keeps only its first value.
            for (int i = 0; i < classText.Length; i++)
            {
                if (!classCode.ContainsKey(classText[i]))
                    classCode.Add(classText[i], classValue[i]);
            }

            // 查询模板
            try
            {
                // An empty condition with no parameters returns every template.
                this.templates = this.templateManager.SynQuery(String.Empty, new DbParameter[0]);
            }
            catch (DbException odbcEx)
            {
                // Returning here also skips reading the captions below, so CellPainting and
                // SetDataSource would see null captions.
                MessageBox.Show(odbcEx.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            // Clearing and re-adding "All" at index 0 keeps the same index-0 rule as the class
            // combo.
            comboTemplate.Items.Clear();

            comboTemplate.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboTemplate.SelectedIndex = 0;

            for (int i = 0; i < templates.Rows.Count; i++)
            {
                // Only the TemplateName column of each template row is shown, in the order the
                // query returns the rows.
                comboTemplate.Items.Add(templates.Rows[i]["TemplateName"]);
            }

            // These captions are read in Load and used by CellPainting and SetDataSource, so the
            // grid must not be built before Load runs.
            strTemplate = ResourceManager.GetString("WorkLoadForm.lblTemplate.Text");
            strOffice = ResourceManager.GetString("OfficeWorkLoad.Office");
            strSubSum = ResourceManager.GetString("Global.SubSum");
            strSubTotalNum = ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay");
            strSubTotalPrice = ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay");
        }

        /// <summary>
        /// Re-queries the template list for the selected class and rebuilds comboTemplate, which
        /// resets the template selection to "All".
        /// </summary>
        private void comboItemClass_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The parameter is built even for "All", but it is passed to the query only when a
            // class is selected.
            DbParameter classCodePara = DataAccess.CreateParameter();
            classCodePara.DbType = System.Data.DbType.String;
            classCodePara.ParameterName = "@ClassCode";

            if (comboItemClass.SelectedIndex != 0)
            {

                // Looks up the code through the display text. The text must be one of the keys
                // loaded in WorkLoadForm_Load, or the dictionary lookup throws.
                classCodePara.Value = classCode[comboItemClass.SelectedItem.ToString()];

            }
            // 查询模板
            try
            {
                if (comboItemClass.SelectedIndex == 0)
                {
                    this.templates = this.templateManager.SynQuery(String.Empty, new DbParameter[0]);
                }
                else
                {
                    // The filter text names @ClassCode, which must match the ParameterName set
                    // above.
                    this.templates = this.templateManager.SynQuery(" ClassCode = @ClassCode ", new DbParameter[] { classCodePara });
                }
            }
            catch (DbException odbcEx)
            {
                MessageBox.Show(odbcEx.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }
            // The combo is rebuilt only after a successful query. If the query fails, the old
            // template list stays in place.
            comboTemplate.Items.Clear();

            comboTemplate.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboTemplate.SelectedIndex = 0;

            for (int i = 0; i < templates.Rows.Count; i++)
            {
                comboTemplate.Items.Add(templates.Rows[i]["TemplateName"]);
            }
        }
        /// <summary>
        /// 按用户组权限弹出窗口
        /// </summary>
        /// <param name="opt">窗口操作</param>
        /// <param name="groupId">用户组</param>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            // When verification succeeds, the form is shown modelessly.
            if (iAccess.Verify(opt, groupId))
            {
                this.Show();
            }
            else
            {
                // Sets a dialog result so that a query completing later does not fill the grid.
                this.DialogResult = DialogResult.Cancel;

                // After a refusal the form is not shown. Only the message is displayed.
                MessageBox.Show(
                    CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Builds the WHERE text and the parameter list together, records the readable conditions
        /// in builder, starts the chosen manager's query and blocks on the wait dialog until it
        /// closes.
        /// </summary>
        private void btnStatistic_Click(object sender, EventArgs e)
        {
            // Separates the condition parts in the printed condition text.
            string wideSpace = "   ";
            StringBuilder whereCondition = new StringBuilder();
            // builder collects the condition text that the printed report shows. It is reset on
            // every run so conditions from earlier runs do not build up.
            builder.Remove(0, builder.Length);

            // Cleared so that parameters from an earlier run are not sent again.
            paramList.Clear();

            DbParameter pStart = DataAccess.CreateParameter();
            pStart.DbType = System.Data.DbType.DateTime;
            pStart.ParameterName = "@StartTime";
            // Date drops the time part, so the range starts at midnight of the start day.
            pStart.Value = this.dateTimePickerStart.Value.Date;
            paramList.Add(pStart);

            DbParameter pEnd = DataAccess.CreateParameter();
            pEnd.DbType = System.Data.DbType.DateTime;
            pEnd.ParameterName = "@EndTime";
            // The end bound is the last moment of the chosen end day. Ten thousand ticks is 1 ms,
            // so midnight plus one day minus 1 ms gives 23:59:59.999. This keeps the BETWEEN
            // filter inclusive of the whole end day.
            pEnd.Value = this.dateTimePickerEnd.Value.Date.AddDays(1).AddTicks(-100000);
            paramList.Add(pEnd);

            // The aliases r, p and t are not defined here. The query text the data manager
            // combines with this condition has to provide them.
            whereCondition.Append(" (r.InspectTime) between @StartTime and @EndTime");

            // ToShortDateString follows the thread culture, not the custom picker format.
            builder.Append(this.lblDate.Text).Append(':').Append(this.dateTimePickerStart.Value.ToShortDateString());
            builder.Append(" - ").Append(this.dateTimePickerEnd.Value.ToShortDateString());

            // Index 0 in both combos is the "All" entry, which adds no filter. Each parameter
            // added here must match a placeholder appended to whereCondition.
            if (this.comboItemClass.SelectedIndex != 0)
            {
                DbParameter pClass = DataAccess.CreateParameter();
                pClass.DbType = System.Data.DbType.String;
                pClass.ParameterName = "@ClassCode";
                pClass.Value =TxtConvert.ToDBString(this.classCode[this.comboItemClass.SelectedItem.ToString()]);
                paramList.Add(pClass);

                whereCondition.Append(" and p.ClassCode=@ClassCode ");

                // The printed condition text shows the class display text, while the query uses
                // the mapped code.
                builder.Append(wideSpace).Append(this.lblItemClass.Text).Append(':').Append(this.comboItemClass.SelectedItem.ToString());
            }

            if (this.comboTemplate.SelectedIndex != 0)
            {
                DbParameter pItem = DataAccess.CreateParameter();
                pItem.DbType = System.Data.DbType.String;
                pItem.ParameterName = "@TemplateName";
                pItem.Value = TxtConvert.ToDBString(this.comboTemplate.SelectedItem.ToString());
                paramList.Add(pItem);

                // The template filter matches on the name shown in the combo.
                whereCondition.Append(" and t.TemplateName=@TemplateName ");

                builder.Append(wideSpace).Append(this.lblTemplate.Text).Append(':').Append(this.comboTemplate.SelectedItem.ToString());
            }

            // 查询参数准备完毕
            DbParameter[] paramArray = new DbParameter[paramList.Count];
            // Copies the list into an array because the managers' Query calls take an array of
            // parameters.
            for (int i = 0; i < paramArray.Length; ++i)
            {
                paramArray[i] = paramList[i];
            }

            // 查询
            this.workLoadData = new DataTable();

            // A new wait dialog is made per query. The completion handler closes it through
            // BusyToIdle.
            this.waitDlg = new BusyWaitingDlg2();

            // Clearing the grid before the query keeps old results from showing while the wait
            // dialog is up or after a cancel.
            this.dataGridViewList.Columns.Clear();

            if (this.radioStatisticByInspectItem.Checked)
            {
                // The handler is attached just before the query and detached either on cancel or
                // in BusyToIdle, so repeated runs do not stack handlers.
                this.workLoadByInspect.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                // The result table is handed over by ref. The completion handler then reads it
                // through the workLoadData field.
                this.workLoadByInspect.Query(ref this.workLoadData, whereCondition.ToString(), paramArray);
                // ShowDialog blocks until the query completes and closes the dialog, or until the
                // user cancels. After a cancel the partial grid is cleared.
                if (DialogResult.Cancel == this.waitDlg.ShowDialog())
                {
                    // Detaching here stops a query that finishes after the cancel from filling the
                    // grid.
                    this.workLoadByInspect.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                    this.dataGridViewList.Columns.Clear();
                    return;
                }
            }
            else if (this.radioStatisticByCombo.Checked)
            {
                // Same sequence as the inspect-item branch, run against the template-combination
                // manager.
                this.workLoadByTemplate.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                this.workLoadByTemplate.Query(ref this.workLoadData, whereCondition.ToString(), paramArray);
                if (DialogResult.Cancel == this.waitDlg.ShowDialog())
                {
                    this.workLoadByTemplate.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                    this.dataGridViewList.Columns.Clear();
                    return;
                }
            }
        }

        /// <summary>
        /// Runs when the manager raises QueryCompleted, possibly off the UI thread. Both
        /// SetDataSource and BusyToIdle marshal themselves onto the UI thread.
        /// </summary>
        void workLoadManager_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            // On failure the dialog is closed before the message box, so the box is not hidden
            // behind the modal wait dialog.
            if (e.QueryException != null)
            {
                this.BusyToIdle();

                MessageBox.Show(e.QueryException.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Skips filling the grid once the form has a dialog result, such as after access was
            // refused or Exit was pressed.
            if (this.DialogResult != DialogResult.None)
            {
                return;
            }

            // The grid is filled while the wait dialog is still open. The dialog is closed only
            // afterwards, by BusyToIdle.
            this.SetDataSource(this.workLoadData);
            this.BusyToIdle();
        }

        /// <summary>
        /// Matches BusyToIdle's signature so Invoke can call it again on the UI thread.
        /// </summary>
        private delegate void BusyToIdleCallBack();
        /// <summary>
        /// May be called from the query's completion thread. It re-invokes itself on the UI thread
        /// before touching controls or handlers.
        /// </summary>
        private void BusyToIdle()
        {
            // InvokeRequired is true when the call comes from a thread other than the one that
            // created the form.
            if (this.InvokeRequired)
            {
                BusyToIdleCallBack cb = new BusyToIdleCallBack(this.BusyToIdle);
                // Invoke waits until the UI-thread pass has finished.
                this.Invoke(cb);
            }
            else
            {
                this.UseWaitCursor = false;
                // The handler is removed from both managers because either of them may have been
                // the one queried.
                this.workLoadByInspect.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                this.workLoadByTemplate.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(workLoadManager_QueryCompleted);
                // OK_Close is called only while the dialog is still shown.
                if (this.waitDlg.Visible)
                {
                    this.waitDlg.OK_Close();
                }
            }

        }

        /// <summary>
        /// Matches SetDataSource so it can be re-invoked on the UI thread with the same table.
        /// </summary>
        private delegate void SetDataSourceCallBack(System.Data.DataTable dt);
        /// <summary>
        /// Pivots the result rows into the grid. Rows with TotalOfDay 0 are per-office template
        /// details. A row with an Office, no TemplateName and TotalOfDay 1 ends that office's
        /// group. A row with neither Office nor TemplateName and Total 1 is the grand total. Each
        /// office's detail rows must come before its subtotal row, because the subtotal row closes
        /// the current grid row.
        /// </summary>
        private void SetDataSource(System.Data.DataTable dt)
        {
            // 取得当前区域的小数点分隔符
            string decimalSepar = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Formats the zero shown in empty price cells with the current culture's decimal
            // separator. For example, with a comma separator it becomes "0,00".
            string defaultValueOfDecimal = "0.00".Replace(".", decimalSepar);

            // The callback can arrive off the UI thread, so the work is marshalled back through
            // Invoke. The separator lookup above runs on both passes.
            if (this.dataGridViewList.InvokeRequired)
            {
                SetDataSourceCallBack cb = new SetDataSourceCallBack(this.SetDataSource);
                this.Invoke(cb, dt);
            }
            else
            {
                // Cancel is disabled once filling starts, so the dialog cannot be cancelled midway
                // through building the grid.
                this.waitDlg.btnCancel.Enabled = false;

                this.dataGridViewList.Columns.Clear();
                // Office must be column 0, because CellPainting and PreparePrintData rely on that
                // position.
                int index = this.dataGridViewList.Columns.Add("Office", ResourceManager.GetString("OfficeWorkLoad.Office"));
                // 设置不排序
                this.dataGridViewList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.dataGridViewList.Columns[index].Width = 500;
                // A frozen column stays in view while the template columns scroll horizontally.
                this.dataGridViewList.Columns[index].Frozen = true; ;

                // 先为标题赋值，再为单元格赋值
                lock (dt)
                {
                    // 添加检验模板
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows without a template name are subtotal or total rows, and they add no
                        // columns.
                        if (dr["TemplateName"] != DBNull.Value)
                        {
                            // A template appears once per office in the results, so its column
                            // pair is only added the first time the name is seen. Column names are
                            // the template name plus ".Num" or ".Price".
                            if (!this.dataGridViewList.Columns.Contains(dr["TemplateName"].ToString() + ".Num"))
                            {
                                // The header text is set but not seen, since the real header is
                                // only 4 pixels high. Row 0 shows the captions instead.
                                index = this.dataGridViewList.Columns.Add(dr["TemplateName"].ToString() + ".Num", dr["TemplateName"].ToString() + ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay"));
                                // 设置不排序
                                this.dataGridViewList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                                // 设置单元格的默认值
                                this.dataGridViewList.Columns[index].DefaultCellStyle.NullValue = "0";

                                index = this.dataGridViewList.Columns.Add(dr["TemplateName"].ToString() + ".Price", dr["TemplateName"].ToString() + ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay"));
                                // 设置不排序
                                this.dataGridViewList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                                // 设置金额小数点位数
                                this.dataGridViewList.Columns[index].DefaultCellStyle.Format = "N2";
                                // 设置单元格的默认值
                                this.dataGridViewList.Columns[index].DefaultCellStyle.NullValue = defaultValueOfDecimal;
                            }
                        }
                    }
                    // 添加合计
                    index = this.dataGridViewList.Columns.Add("TotalNumOfDay", this.strSubTotalNum + "     ");
                    this.dataGridViewList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.dataGridViewList.Columns[index].DefaultCellStyle.NullValue = "0";

                    index = this.dataGridViewList.Columns.Add("TotalPriceOfDay", this.strSubTotalPrice);
                    this.dataGridViewList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.dataGridViewList.Columns[index].DefaultCellStyle.Format = "N2";
                    this.dataGridViewList.Columns[index].DefaultCellStyle.NullValue = defaultValueOfDecimal;

                    int rowIndex = 0;

                    // 数据从DataTable中的第一行开始，RowIndex从1开始
                    if (dt.Rows.Count > 0)
                    {
                        // The first grid row becomes the painted header. It is given the full
                        // header height and frozen so it stays visible during vertical scrolling.
                        rowIndex = this.dataGridViewList.Rows.Add();
                        this.dataGridViewList.Rows[rowIndex].Height = ColumnHeaderHeight;
                        this.dataGridViewList.Rows[rowIndex].Frozen = true;

                        // The second row is the first office row. With an empty result, no rows
                        // are added at all, and the grid shows only the hidden header.
                        rowIndex = this.dataGridViewList.Rows.Add();
                    }

                    for (int i = 0; i < dt.Rows.Count; ++i)
                    {
                        // TotalOfDay is read as a byte flag: 0 marks a per-template detail row for
                        // the current office, 1 marks a subtotal row. The unboxing cast throws
                        // InvalidCastException if the column arrives as any other numeric type or
                        // as DBNull, so the query must return it as a byte.
                        if ((byte)(dt.Rows[i]["TotalOfDay"]) == 0)
                        {
                            // Writes into the current office row by column name. This relies on
                            // every detail row carrying a template name, because a missing name
                            // would address a ".Num" column that does not exist.
                            this.dataGridViewList[dt.Rows[i]["TemplateName"].ToString() + ".Num", rowIndex].Value = dt.Rows[i]["Num"];
                            this.dataGridViewList[dt.Rows[i]["TemplateName"].ToString() + ".Price", rowIndex].Value = dt.Rows[i]["Price"];
                        }

                        // 表示科室统计
                        if (dt.Rows[i]["Office"] != DBNull.Value && dt.Rows[i]["TemplateName"] == DBNull.Value && (byte)(dt.Rows[i]["TotalOfDay"]) == 1)
                        {
                            // The office name is written last, once its subtotal arrives. The
                            // detail values were already placed in the same row.
                            this.dataGridViewList["TotalNumOfDay", rowIndex].Value = dt.Rows[i]["Num"];
                            this.dataGridViewList["TotalPriceOfDay", rowIndex].Value = dt.Rows[i]["Price"];

                            this.dataGridViewList["Office", rowIndex].Value = dt.Rows[i]["Office"];
                            // 为下次输出准备
                            rowIndex = this.dataGridViewList.Rows.Add();
                        }

                        // 总合计
                        if (dt.Rows[i]["Office"] == DBNull.Value && dt.Rows[i]["TemplateName"] == DBNull.Value && (byte)(dt.Rows[i]["TotalOfDay"]) == 1 && (byte)(dt.Rows[i]["Total"]) == 1)
                        {
                            // The grand-total row reuses the last added row and labels it with the
                            // Sum caption in the Office column.
                            this.dataGridViewList["Office", rowIndex].Value = ResourceManager.GetString("Global.Sum");
                            this.dataGridViewList["TotalNumOfDay", rowIndex].Value = dt.Rows[i]["Num"];
                            this.dataGridViewList["TotalPriceOfDay", rowIndex].Value = dt.Rows[i]["Price"];

                            // 汇总每列结果

                            double currentValue = 0, tempValue = 0;
                            // The template totals are not taken from the data. They are summed
                            // from the grid column by column.
                            foreach (DataGridViewColumn dgvc in this.dataGridViewList.Columns)
                            {
                                if (dgvc.Name.Equals("Office") || dgvc.Name.Equals("TotalNumOfDay") || dgvc.Name.Equals("TotalPriceOfDay"))
                                {
                                    continue;
                                }

                                currentValue = 0;
                                // Sums each template column over every row except the total row
                                // itself. The header row at index 0 has no values, and cells that
                                // are null or not numeric are skipped, so they count as 0. For
                                // example, Num cells of 3 and 5 in two office rows give a total of
                                // 8.
                                foreach (DataGridViewRow dgvr in this.dataGridViewList.Rows)
                                {
                                    if (dgvr.Cells[dgvc.Name].Value != null && dgvr.Cells[dgvc.Name].Value != DBNull.Value && dgvr.Index != rowIndex)
                                    {
                                        if (!double.TryParse(dgvr.Cells[dgvc.Name].Value.ToString(), out tempValue))
                                        {
                                            continue;
                                        }

                                        currentValue += tempValue;
                                    }

                                    // 合计
                                    this.dataGridViewList[dgvc.Name, rowIndex].Value = currentValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        // 打印 
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Print and Preview build the same PrintData, and here it is queued for printing.
            PrintData data = PreparePrintData();
            PrintQueue.InQueue(data);
        }

        /// <summary>
        /// Builds three print tables: the condition text, the column header row and the grid body.
        /// The header and body must line up column for column with the grid layout.
        /// </summary>
        private PrintData PreparePrintData()
        {
            // Office_Statement selects the report layout the printing layer uses for this data.
            PrintData data = new PrintData();
            data.PrintReportType = ReportType.Office_Statement;

            #region 查询条件表

            // The condition table has one string column and one row.
            StrTableData sTableC = new StrTableData();
            sTableC.PrintTableType = TableType.Constant;
            sTableC.StrTable = new DataTable();
            DataColumn dataColumnC = new DataColumn();
            dataColumnC.DataType = System.Type.GetType("System.String");
            dataColumnC.ColumnName = "StatisCondition";
            sTableC.StrTable.Columns.Add(dataColumnC);
            DataRow dataRowC = sTableC.StrTable.NewRow();
            // This is the condition text of the last statistic run, not the current state of the
            // combos.
            dataRowC[0] = this.builder.ToString();
            sTableC.StrTable.Rows.Add(dataRowC);
            data.StringData.Add(sTableC);

            #endregion

            #region 数据表头行

            // The header table receives three cells per distinct template plus three for the
            // totals.
            StrTableData sTableHead = new StrTableData();
            sTableHead.PrintTableType = TableType.Combine;
            sTableHead.StrTable = new DataTable();

            List<string> templetes = new List<string>();
            DataRow dataRowHead;
            lock (this.workLoadData)
            {
                // The list only tracks template names that have already been seen. It is cleared
                // again before the second pass fills the cells.
                templetes.Clear();

                for (int i = 0; i < this.workLoadData.Rows.Count; i++)
                {
                    if (this.workLoadData.Rows[i]["TemplateName"] != DBNull.Value)
                    {
                        if (!templetes.Contains(this.workLoadData.Rows[i]["TemplateName"].ToString()))
                        {
                            templetes.Add(this.workLoadData.Rows[i]["TemplateName"].ToString());

                            dataColumnC = new DataColumn();
                            dataColumnC.DataType = System.Type.GetType("System.String");
                            // Header column names use the index of the first row where each
                            // template appears, not a running counter. The names only have to be
                            // unique, because they are filled by position below.
                            if (i == 0)
                            {
                                dataColumnC.ColumnName = "TableHead";
                            }
                            else
                            {
                                // Names come from the row index i times 3. For example, a template
                                // first seen at row 4 gets TableHead12, TableHead13 and
                                // TableHead14, and one first seen at row 0 gets TableHead,
                                // TableHead1 and TableHead2.
                                dataColumnC.ColumnName = "TableHead" + (i * 3).ToString();
                            }
                            sTableHead.StrTable.Columns.Add(dataColumnC);

                            dataColumnC = new DataColumn();
                            dataColumnC.DataType = System.Type.GetType("System.String");
                            dataColumnC.ColumnName = "TableHead" + (i * 3 + 1).ToString();
                            sTableHead.StrTable.Columns.Add(dataColumnC);

                            dataColumnC = new DataColumn();
                            dataColumnC.DataType = System.Type.GetType("System.String");
                            dataColumnC.ColumnName = "TableHead" + (i * 3 + 2).ToString();
                            sTableHead.StrTable.Columns.Add(dataColumnC);
                        }
                    }
                }

                // Three fixed columns for the totals triple are appended after all the template
                // triples.
                dataColumnC = new DataColumn();
                dataColumnC.DataType = System.Type.GetType("System.String");
                dataColumnC.ColumnName = "TableHeadn";
                sTableHead.StrTable.Columns.Add(dataColumnC);

                dataColumnC = new DataColumn();
                dataColumnC.DataType = System.Type.GetType("System.String");
                dataColumnC.ColumnName = "TableHeadn＋1";
                sTableHead.StrTable.Columns.Add(dataColumnC);

                dataColumnC = new DataColumn();
                dataColumnC.DataType = System.Type.GetType("System.String");
                dataColumnC.ColumnName = "TableHeadn＋2";
                sTableHead.StrTable.Columns.Add(dataColumnC);

                // A single header row carries all the captions.
                dataRowHead = sTableHead.StrTable.NewRow();

                // 加入模板名称
                templetes.Clear();

                int i2 = 0, j2 = 0;
                // Fills three cells per distinct template in first-seen order, the same order
                // SetDataSource used to add grid columns.
                for (; i2 < this.workLoadData.Rows.Count && j2 * 3 + 2 <= sTableHead.StrTable.Columns.Count; i2++)
                {
                    if (this.workLoadData.Rows[i2]["TemplateName"] != DBNull.Value)
                    {
                        if (!templetes.Contains(this.workLoadData.Rows[i2]["TemplateName"].ToString()))
                        {
                            templetes.Add(this.workLoadData.Rows[i2]["TemplateName"].ToString());

                            dataRowHead[j2 * 3] = this.workLoadData.Rows[i2]["TemplateName"];
                            dataRowHead[j2 * 3 + 1] = ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay");
                            dataRowHead[j2 * 3 + 2] = ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay");

                            ++j2;
                        }
                    }
                }

                // The last three header cells take the total captions, after the template triples.
                dataRowHead[sTableHead.StrTable.Columns.Count - 3] = ResourceManager.GetString("Global.SubSum");
                // With two templates there are 9 header columns, so indexes 6, 7 and 8 receive the
                // subtotal, count and price captions.
                dataRowHead[sTableHead.StrTable.Columns.Count - 2] = ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay");
                dataRowHead[sTableHead.StrTable.Columns.Count - 1] = ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay");
            }

            sTableHead.StrTable.Rows.Add(dataRowHead);
            data.StringData.Add(sTableHead);

            #endregion

            #region 数据表格体

            // The body table has one string column per grid column, taken in grid order.
            StrTableData sTable = new StrTableData();
            sTable.PrintTableType = TableType.Combine;
            sTable.StrTable = new DataTable();
            for (int i = 0; i < this.dataGridViewList.Columns.Count; i++)
            {
                dataColumnC = new DataColumn();
                dataColumnC.DataType = System.Type.GetType("System.String");
                if (i == 0)
                {
                    dataColumnC.ColumnName = "CombineTable";
                }
                else
                {
                    dataColumnC.ColumnName = "CombineTable" + i.ToString();
                }
                sTable.StrTable.Columns.Add(dataColumnC);
            }

            // Starts at 1 to skip the painted header row, which the header table above already
            // covers. Cells in hidden columns stay empty.
            for (int i = 1; i < this.dataGridViewList.Rows.Count; i++)
            {
                // Cells are copied by grid position, so a grid column's index is its column in the
                // body table.
                DataRow dataRow = sTable.StrTable.NewRow();
                for (int j = 0; j < this.dataGridViewList.Columns.Count; j++)
                {
                    if (this.dataGridViewList.Columns[j].Visible)
                    {
                        // FormattedValue carries the displayed text, including the "0" or "0.00"
                        // NullValue and the N2 price format.
                        dataRow[j] = this.dataGridViewList[j, i].FormattedValue.ToString();
                    }
                }

                sTable.StrTable.Rows.Add(dataRow);
            }

            data.StringData.Add(sTable);

            #endregion

            // The result holds the condition, header and body tables in that order.
            return data;
        }

        // 退出
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closing does not stop a running query. The completion handler checks DialogResult
            // before it touches the grid.
            this.Close();
        }

        #region 清空查询条件

        /// <summary>
        /// Resets the pickers to the current date, both combos to "All" and the hidden radio
        /// buttons to the inspect-item statistic.
        /// </summary>
        private void CleanCondition()
        {
            // Resetting comboItemClass raises SelectedIndexChanged, which reloads the template
            // list before the template combo is reset.
            this.dateTimePickerStart.Value = System.DateTime.Now;
            this.dateTimePickerEnd.Value = System.DateTime.Now;
            this.comboItemClass.SelectedIndex = 0;
            // By this point the class reset has already rebuilt the template list with "All" at
            // index 0.
            this.comboTemplate.SelectedIndex = 0;
            this.radioStatisticByInspectItem.Checked = true;

            this.dateTimePickerStart.Focus();
        }

        private void btnClean_Click(object sender, EventArgs e)
        {
            // The grid keeps its current results. Only the inputs are reset.
            this.CleanCondition();
        }

        #endregion

        private void btn_PrintView_Click(object sender, EventArgs e)
        {

            // Preview uses the same data as Print, taken from the grid and the last condition
            // text.
            PrintData data = PreparePrintData();
            MainPrint.PreviewPrint(data);

        }

        //绑定回车切换
        private void InitKeyEnterEvents()
        {
            // Pressing Enter in these inputs moves focus to the next control, through the shared
            // KeyEnterSendTab handler.
            dateTimePickerStart.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            dateTimePickerEnd.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            comboItemClass.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            comboTemplate.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
        }
    }

    partial class WorkLoadForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panelConditions;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnClean;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnStatistic;
        private System.Windows.Forms.DataGridView dataGridViewList;

        private System.Windows.Forms.Button btn_PrintView;
        /// <summary>
        /// 查询条件
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.RadioButton radioStatisticByInspectItem;
        private System.Windows.Forms.RadioButton radioStatisticByCombo;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.ComboBox comboItemClass;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.ComboBox comboTemplate;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, when it
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkLoadForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btn_PrintView = new System.Windows.Forms.Button();
            this.btnClean = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnStatistic = new System.Windows.Forms.Button();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblDate = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.lblItemClass = new System.Windows.Forms.Label();
            this.comboItemClass = new System.Windows.Forms.ComboBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.comboTemplate = new System.Windows.Forms.ComboBox();
            this.radioStatisticByInspectItem = new System.Windows.Forms.RadioButton();
            this.radioStatisticByCombo = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.panelConditions.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.dataGridViewList, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelConditions, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(875, 562);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToResizeColumns = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewList.Location = new System.Drawing.Point(3, 54);
            this.dataGridViewList.Name = "dataGridViewList";
            this.dataGridViewList.RowHeadersWidth = 4;
            this.dataGridViewList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(869, 454);
            this.dataGridViewList.TabIndex = 6;
            this.dataGridViewList.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnClean);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Controls.Add(this.btnStatistic);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 514);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(869, 45);
            this.buttonPanel.TabIndex = 5;
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(409, 3);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(85, 36);
            this.btn_PrintView.TabIndex = 3;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnClean
            // 
            this.btnClean.Image = ((System.Drawing.Image)(resources.GetObject("btnClean.Image")));
            this.btnClean.Location = new System.Drawing.Point(162, 3);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(106, 36);
            this.btnClean.TabIndex = 1;
            this.btnClean.Text = "清空条件";
            this.btnClean.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(522, 3);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(296, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 36);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnStatistic
            // 
            this.btnStatistic.Image = ((System.Drawing.Image)(resources.GetObject("btnStatistic.Image")));
            this.btnStatistic.Location = new System.Drawing.Point(28, 3);
            this.btnStatistic.Name = "btnStatistic";
            this.btnStatistic.Size = new System.Drawing.Size(106, 36);
            this.btnStatistic.TabIndex = 0;
            this.btnStatistic.Text = "统计";
            this.btnStatistic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStatistic.UseVisualStyleBackColor = true;
            this.btnStatistic.Click += new System.EventHandler(this.btnStatistic_Click);
            // 
            // panelConditions
            // 
            this.panelConditions.Controls.Add(this.tableLayoutPanelCondition);
            this.panelConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConditions.Location = new System.Drawing.Point(3, 3);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(869, 45);
            this.panelConditions.TabIndex = 2;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 11;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 129F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 98F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelCondition.Controls.Add(this.lblDate, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerStart, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerEnd, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblItemClass, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboItemClass, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTemplate, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboTemplate, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByInspectItem, 8, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByCombo, 9, 0);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 1;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(869, 45);
            this.tableLayoutPanelCondition.TabIndex = 1;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(29, 16);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(53, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "标本日期";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(88, 12);
            this.dateTimePickerStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(128, 21);
            this.dateTimePickerStart.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(222, 16);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(11, 12);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "-";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(239, 12);
            this.dateTimePickerEnd.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(123, 21);
            this.dateTimePickerEnd.TabIndex = 1;
            // 
            // lblItemClass
            // 
            this.lblItemClass.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItemClass.AutoSize = true;
            this.lblItemClass.Location = new System.Drawing.Point(410, 16);
            this.lblItemClass.Name = "lblItemClass";
            this.lblItemClass.Size = new System.Drawing.Size(65, 12);
            this.lblItemClass.TabIndex = 5;
            this.lblItemClass.Text = "大项目类别";
            // 
            // comboItemClass
            // 
            this.comboItemClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItemClass.FormattingEnabled = true;
            this.comboItemClass.Location = new System.Drawing.Point(481, 12);
            this.comboItemClass.Name = "comboItemClass";
            this.comboItemClass.Size = new System.Drawing.Size(92, 20);
            this.comboItemClass.TabIndex = 6;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(608, 16);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(29, 12);
            this.lblTemplate.TabIndex = 7;
            this.lblTemplate.Text = "模板";
            // 
            // comboTemplate
            // 
            this.comboTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTemplate.FormattingEnabled = true;
            this.comboTemplate.Location = new System.Drawing.Point(643, 12);
            this.comboTemplate.Name = "comboTemplate";
            this.comboTemplate.Size = new System.Drawing.Size(150, 20);
            this.comboTemplate.TabIndex = 8;
            // 
            // radioStatisticByInspectItem
            // 
            this.radioStatisticByInspectItem.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByInspectItem.AutoSize = true;
            this.radioStatisticByInspectItem.Location = new System.Drawing.Point(799, 14);
            this.radioStatisticByInspectItem.Name = "radioStatisticByInspectItem";
            this.radioStatisticByInspectItem.Size = new System.Drawing.Size(8, 16);
            this.radioStatisticByInspectItem.TabIndex = 3;
            this.radioStatisticByInspectItem.TabStop = true;
            this.radioStatisticByInspectItem.Text = "按检验项目价格统计";
            this.radioStatisticByInspectItem.UseVisualStyleBackColor = true;
            this.radioStatisticByInspectItem.Visible = false;
            // 
            // radioStatisticByCombo
            // 
            this.radioStatisticByCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByCombo.AutoSize = true;
            this.radioStatisticByCombo.Location = new System.Drawing.Point(813, 14);
            this.radioStatisticByCombo.Name = "radioStatisticByCombo";
            this.radioStatisticByCombo.Size = new System.Drawing.Size(39, 16);
            this.radioStatisticByCombo.TabIndex = 4;
            this.radioStatisticByCombo.TabStop = true;
            this.radioStatisticByCombo.Text = "按模板组合价格统计";
            this.radioStatisticByCombo.UseVisualStyleBackColor = true;
            this.radioStatisticByCombo.Visible = false;
            // 
            // WorkLoadForm
            // 
            this.ClientSize = new System.Drawing.Size(875, 562);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "WorkLoadForm";
            this.Text = "按科室工作量汇总";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.panelConditions.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region 汉化文本
        /// <summary>
        /// 读取汉化文本
        /// </summary>
        public void InitMultiLanguage()
        {
            // Runs after InitializeComponent and replaces the designer's fixed captions with
            // resource strings for the current language.
            this.btn_PrintView.Text = ResourceManager.GetString("WorkLoadForm.btn_PrintView.Text");
            this.btnClean.Text = ResourceManager.GetString("WorkLoadForm.btnClean.Text");
            this.btnExit.Text = ResourceManager.GetString("WorkLoadForm.btnExit.Text");
            this.btnPrint.Text = ResourceManager.GetString("WorkLoadForm.btnPrint.Text");
            this.btnStatistic.Text = ResourceManager.GetString("WorkLoadForm.btnStatistic.Text");
            // lblDate, lblItemClass and lblTemplate also label the parts of the printed condition
            // text built in btnStatistic_Click.
            this.lblDate.Text = ResourceManager.GetString("WorkLoadForm.lblDate.Text");
            this.lblTo.Text = ResourceManager.GetString("WorkLoadForm.lblTo.Text");
            this.lblItemClass.Text = ResourceManager.GetString("WorkLoadForm.lblItemClass.Text");
            // This key is the same one WorkLoadForm_Load reads into strTemplate for the painted
            // corner cell.
            this.lblTemplate.Text = ResourceManager.GetString("WorkLoadForm.lblTemplate.Text");
            this.radioStatisticByInspectItem.Text = ResourceManager.GetString("WorkLoadForm.radioStatisticByInspectItem.Text");
            this.radioStatisticByCombo.Text = ResourceManager.GetString("WorkLoadForm.radioStatisticByCombo.Text");
            this.Text = ResourceManager.GetString("WorkLoadForm.Text");
        }
        #endregion
    }
}
