/*
 * Print-settings dialog that reads and writes the static PrintSetInfo settings. On load it lists
 * report types in the order of a newline-separated resource string, keeping only those that have
 * templates in PrintSetInfo.templateCfgList, and then loads the printer list, hospital name and
 * copy count. Choosing a report type refills the template list view and the default-template
 * combo. The bReportChange flag lets the combo handler tell that refill apart from a user pick,
 * and a user pick moves the default flag from the old template ID to the new one. OK writes the
 * default templates, printer, colour, hospital name and copy count back through PrintSetInfo.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlClient;

using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.UI.Print
{
    /// <summary>
    /// 打印设置窗体类
    /// </summary>
    #region PrintSetDialog
    public class PrintSetDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lstReportType;
        private System.Windows.Forms.ComboBox comboDefaultTemplate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView lstvReportTemplate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox comboDefaultPrinter;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnPreviewTemplate;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private TextBox txtHospName;
        private Label label1;
        private Label lblPrintNum;
        private NumericUpDown numUDPrintCopiesNum;

        /// <summary>
        /// Name of the selected report's default template as last shown in comboDefaultTemplate; it
        /// serves as the old default when the user picks a new one, and as the fallback for preview
        /// when no row is selected.
        /// </summary>
        string curTemplateName;
        /// <summary>
        /// Set while lstReportType refills the template views, so the combo handler treats the next
        /// change as part of that refill and not as a user choice of default template.
        /// </summary>
        bool bReportChange = false;
        
        public PrintSetDialog()
        {
            // The controls must exist before InitMultiLanguage assigns their localized texts, so
            // InitializeComponent has to run first.
            InitializeComponent();
            InitMultiLanguage();
        }


        //窗体初始化事件
        private void PrintSetDialog_Load(object sender, System.EventArgs e)
        {
            // The report list is built first, because selecting its first item fills the template
            // views before the printer, hospital name and copy count are loaded.
            InitReportList();

            LoadPrinter();
            LoadHospitalName();
            LoadPrintCopiesNum();
        }

        //初始化报告类型列表
        private void InitReportList()
        {
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.ClearHashID();

            //添加lstReportType排序功能
            string[] MyArray;
            // The resource holds one report name per line and fixes the display order: for
            // "A\r\nB" the split gives "A\r" and "B", Trim removes the carriage return, and each
            // name is listed only if some template carries it, in resource order rather than
            // templateCfgList order.
            string reportType = ResourceManager.GetString("LabInfoSystem.MainPrint.ReportType");
            MyArray = reportType.Split('\n');
            for (int i = 0; i < MyArray.Length; i++)
            {
                for (int j = 0; j < LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList.Count; j++)
                {
                    MyArray[i] = MyArray[i].Trim();
                    // On the first template whose report name matches, the name is listed once and
                    // the scan stops, so a report with several templates adds a single entry;
                    // templates scanned before the match have their default flag registered here
                    // as well.
                    if (MyArray[i].Trim() == LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_bstrReportName.Trim())
                    {
                        lstReportType.Items.Add((object)LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_bstrReportName);
                        break;
                    }
                    //添加到默认数组中
                    LabInfoSystem.FunctionLayer.Print.PrintSetInfo.AddDefaultTemplateFlag(LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_uiIndexID,
                             LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_bIsDefault);
                }
            }

            // Registers the ID and default flag of every template, including those whose report
            // name is absent from the resource list.
            for (int j = 0; j < LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList.Count; j++)
            {
                //添加到默认数组中
                LabInfoSystem.FunctionLayer.Print.PrintSetInfo.AddDefaultTemplateFlag(LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_uiIndexID,
                             LabInfoSystem.FunctionLayer.Print.PrintSetInfo.templateCfgList[j].m_bIsDefault);
            }
            if (lstReportType.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the template list and
                // combo for the first report; with no reports they stay empty.
                lstReportType.SelectedIndex = 0;
            }
        }
         

        //预览模板按钮
        private void btnPreviewTemplate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only the first selected row is used. Its first cell is the template name written
                // by lstReportType_SelectedIndexChanged, and with no row selected the current
                // default template is previewed instead.
                System.Windows.Forms.ListView.SelectedIndexCollection index = lstvReportTemplate.SelectedIndices;
                string TmplName = null;
                foreach (int i in index)
                {
                    ListViewItem lvi = lstvReportTemplate.Items[i];
	                TmplName = lvi.SubItems[0].Text;
	                break;                	
                }
                if(TmplName != null)
                {
                    LabInfoSystem.FunctionLayer.Print.MainPrint.PreviewTemplate(TmplName);
                }
                else
                {
                    LabInfoSystem.FunctionLayer.Print.MainPrint.PreviewTemplate(curTemplateName);
                }
  
            }
            catch (Exception ex)
            {
                // Preview errors are shown to the user instead of propagating out of the click
                // handler.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);   
            }
        }

        //确定按钮事件
        private void btnSure_Click(object sender, System.EventArgs e)
        {
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.RefreshDefaultTemplate();

            // Setting DialogResult on a modal form closes it only after this handler returns, so
            // the saves below still run.
            this.DialogResult = DialogResult.OK;

            //设置默认打印机
            string strPrinter = comboDefaultPrinter.Text;
            // The printer name is passed by ref, so PrintSetInfo can change the local copy; the
            // combo text is not updated from it.
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetDefaultPrinter(ref strPrinter);

            //设置打印颜色
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetSupportColor();

            //设置医院名称
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetHospitalName(txtHospName.Text);

            //设置打印份数
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetPrintCopiesNum(Convert.ToInt32(numUDPrintCopiesNum.Value));
        }


        private void lstReportType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bReportChange = true;
            // Precondition: an item is selected. The items are the report-name strings added by
            // InitReportList, so the cast to string holds.
            string strReportName = (string)lstReportType.Items[lstReportType.SelectedIndex];

            // Each returned template becomes one combo entry and one list-view row in the same
            // order, since Insert(i) after Clear appends.
            List<LabInfoSystem.FunctionLayer.Print.TemplateInfo> btmp = LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetSameTypeTemplate(ref strReportName);

                comboDefaultTemplate.Items.Clear();
                lstvReportTemplate.Items.Clear();

                for (int i = 0; i < btmp.Count; i++)
                {
                    comboDefaultTemplate.Items.Add((object)btmp[i].m_bstrTemplName);
                    //判断是否默认模板
                    ListViewItem newItem = new ListViewItem();
                    newItem.SubItems.Clear();

                    // Writing Text with the default template's name selects it in the combo, which
                    // raises comboDefaultTemplate_SelectedIndexChanged; bReportChange makes that
                    // handler only record the name as curTemplateName, without changing any
                    // default flag. The default row is also shown in bold.
                    if (LabInfoSystem.FunctionLayer.Print.PrintSetInfo.IsDefaultTemplate(btmp[i].m_bstrTemplName))
                    {
                        comboDefaultTemplate.Text = btmp[i].m_bstrTemplName;
                        newItem.Font = new Font(newItem.Font, newItem.Font.Style | FontStyle.Bold);
                    }

                    // Cell 0 holds the template name, which btnPreviewTemplate_Click reads back.
                    newItem.SubItems[0].Text = btmp[i].m_bstrTemplName;

                    string[] mytemp;
                    try
                    {
                        // The PrintType resource has one label per line: m_byPrintType 0 takes the
                        // first line, 1 takes the second, and any other value adds no cell.
                        string myStr = ResourceManager.GetString("LabInfoSystem.PrinterSetDialog.PrintType");
                        mytemp = myStr.Split('\n');
                        switch (btmp[i].m_byPrintType)
                        {
                            case 0:
                                {
                                    newItem.SubItems.Add(mytemp[0]);
                                }
                                break;
                            case 1:
                                {
                                    newItem.SubItems.Add(mytemp[1]);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup, such as a resource with too few lines, is logged, and
                        // the row is still added without this cell.
                        ExceptionLog.WriteToLogFile(ex);
                    }

                    try
                    {
                        string myStr = ResourceManager.GetString("LabInfoSystem.PrinterSetDialog.Pager");
                        mytemp = myStr.Split('\n');
                        switch (btmp[i].m_byPaperType)
                        {
                            case 0:
                                {
                                    newItem.SubItems.Add("A3");
                                }
                                break;
                            case 1:
                                {
                                    newItem.SubItems.Add("A4");
                                }
                                break;
                            case 2:
                                {
                                    newItem.SubItems.Add("A5");
                                }
                                break;
                            case 3:
                                {
                                    newItem.SubItems.Add("B4");
                                }
                                break;
                            case 4:
                                {
                                    newItem.SubItems.Add("B5");
                                }
                                break;
                            case 5:
                                {
                                    newItem.SubItems.Add("A4/2");
                                }
                                break;
                            case 6:
                                {
                                    newItem.SubItems.Add(mytemp[0]);
                                }
                                break;
                            case 7:
                                {
                                    newItem.SubItems.Add(mytemp[1]);
                                }
                                break;
                            case 8:
                                {
                                    newItem.SubItems.Add(mytemp[2]);
                                }
                                break;
                            case 9:
                                {
                                    newItem.SubItems.Add(mytemp[3]);
                                }
                                break;
                            case 10:
                                {
                                    newItem.SubItems.Add(mytemp[4]);
                                }
                                break;
                            case 11:
                                {
                                    newItem.SubItems.Add(mytemp[5]);
                                }
                                break;
                            case 12:
                                {
                                    newItem.SubItems.Add(mytemp[6]);
                                }
                                break;
                            case 13:
                                {
                                    newItem.SubItems.Add(mytemp[7]);
                                }
                                break;
                            case 14:
                                {
                                    newItem.SubItems.Add(mytemp[8]);
                                }
                                break;
                            case 15:
                                {
                                    newItem.SubItems.Add(mytemp[9]);
                                }
                                break;
                            case 16:
                                {
                                    newItem.SubItems.Add(mytemp[10]);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                    }
                    
                    // Width and height are shown as the template's raw numbers.
                    newItem.SubItems.Add(btmp[i].m_uiPaperWidth.ToString());
                    newItem.SubItems.Add(btmp[i].m_uiPaperHeight.ToString());

                    lstvReportTemplate.Items.Insert(i, newItem);
                }
        }


        //默认模板下拉列表事件
        private void comboDefaultTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string name = comboDefaultTemplate.Text;

            // Refill case: the selection came from lstReportType_SelectedIndexChanged, so only the
            // flag is cleared and the name recorded.
            if (bReportChange == true)
            {
                this.bReportChange = false;
            }
            else if (curTemplateName != name)
            {
                // User pick of a different template: the old default's ID is set to 0 and the new
                // one's to 1, so moving from T1 to T2 clears T1 and marks T2. Picking the same
                // name again changes nothing.
                uint id = LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetIdByTemplateName(curTemplateName);
                LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetDefaultTemplate(id, 0);

                id = LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetIdByTemplateName(name);
                LabInfoSystem.FunctionLayer.Print.PrintSetInfo.SetDefaultTemplate(id, 1);
            }
            // Updated in every branch so that later picks and previews compare against the name
            // now shown.
            curTemplateName = name;
        }


        private void LoadPrinter()
        {
            ArrayList printerList = new ArrayList();

            // Fills printerList in place through the ref parameter.
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetPrinterList(ref printerList);

            //加载打印机列表
            comboDefaultPrinter.Items.Clear();

            for (int i = 0; i < printerList.Count; i++)
            {
                comboDefaultPrinter.Items.Add((object)printerList[i].ToString());
            }

            string defaultPrinter = null;
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetDefaultPrinter(out defaultPrinter);
            // Shows the default printer stored in PrintSetInfo as the initial choice.
            comboDefaultPrinter.Text = defaultPrinter;

            string drivename;
            LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetDefaultPrintInfo("PrinterName", out drivename);
        }

        private void LoadHospitalName()
        {
            //读取医院名称
            string name = LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetHospitalName();
            txtHospName.Text = name;
        }

        private void LoadPrintCopiesNum()
        {
            int numb = LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetPrintCopiesNum();

            // Clamped into the control's range of 1 to 999, because assigning NumericUpDown.Value
            // outside Minimum..Maximum throws ArgumentOutOfRangeException; a stored 0 shows as 1
            // and 1500 as 999.
            if (numb < Convert.ToInt32(numUDPrintCopiesNum.Minimum))
            {
                numb = Convert.ToInt32(numUDPrintCopiesNum.Minimum);
            }
            if (numb > Convert.ToInt32(numUDPrintCopiesNum.Maximum))
            {
                numb = Convert.ToInt32(numUDPrintCopiesNum.Maximum);
            }
             numUDPrintCopiesNum.Value = Convert.ToDecimal(numb);
        }



        #region 窗体设计
        /// <summary>
        /// Releases the designer components when disposing from code, then lets the base form free
        /// its handle and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with Chinese default texts, most of which InitMultiLanguage overwrites
        /// right after; the handlers wired here drive the dialog's logic. Cancel closes the dialog
        /// through its DialogResult.Cancel and CancelButton without saving anything.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSetDialog));
            this.lstReportType = new System.Windows.Forms.ListBox();
            this.comboDefaultTemplate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lstvReportTemplate = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.numUDPrintCopiesNum = new System.Windows.Forms.NumericUpDown();
            this.lblPrintNum = new System.Windows.Forms.Label();
            this.txtHospName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboDefaultPrinter = new System.Windows.Forms.ComboBox();
            this.btnPreviewTemplate = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPrintCopiesNum)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstReportType
            // 
            this.lstReportType.FormattingEnabled = true;
            this.lstReportType.Location = new System.Drawing.Point(10, 23);
            this.lstReportType.Name = "lstReportType";
            this.lstReportType.Size = new System.Drawing.Size(203, 420);
            this.lstReportType.TabIndex = 0;
            this.lstReportType.SelectedIndexChanged += new System.EventHandler(this.lstReportType_SelectedIndexChanged);
            // 
            // comboDefaultTemplate
            // 
            this.comboDefaultTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDefaultTemplate.FormattingEnabled = true;
            this.comboDefaultTemplate.Location = new System.Drawing.Point(115, 20);
            this.comboDefaultTemplate.Name = "comboDefaultTemplate";
            this.comboDefaultTemplate.Size = new System.Drawing.Size(340, 21);
            this.comboDefaultTemplate.TabIndex = 2;
            this.comboDefaultTemplate.SelectedIndexChanged += new System.EventHandler(this.comboDefaultTemplate_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "默认模板";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lstvReportTemplate
            // 
            this.lstvReportTemplate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lstvReportTemplate.FullRowSelect = true;
            this.lstvReportTemplate.Location = new System.Drawing.Point(14, 48);
            this.lstvReportTemplate.Name = "lstvReportTemplate";
            this.lstvReportTemplate.Size = new System.Drawing.Size(441, 278);
            this.lstvReportTemplate.TabIndex = 4;
            this.lstvReportTemplate.UseCompatibleStateImageBehavior = false;
            this.lstvReportTemplate.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "模板名称";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "连续与分页";
            this.columnHeader3.Width = 72;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "纸张";
            this.columnHeader4.Width = 53;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "页宽";
            this.columnHeader5.Width = 45;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "页高";
            this.columnHeader6.Width = 56;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstReportType);
            this.groupBox1.Location = new System.Drawing.Point(5, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(226, 458);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "报告类型";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstvReportTemplate);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboDefaultTemplate);
            this.groupBox2.Location = new System.Drawing.Point(255, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(473, 332);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "报告模板";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.numUDPrintCopiesNum);
            this.groupBox4.Controls.Add(this.lblPrintNum);
            this.groupBox4.Controls.Add(this.txtHospName);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(255, 363);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(473, 51);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "打印标题和份数设置";
            // 
            // numUDPrintCopiesNum
            // 
            this.numUDPrintCopiesNum.Location = new System.Drawing.Point(405, 19);
            this.numUDPrintCopiesNum.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUDPrintCopiesNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUDPrintCopiesNum.Name = "numUDPrintCopiesNum";
            this.numUDPrintCopiesNum.Size = new System.Drawing.Size(50, 20);
            this.numUDPrintCopiesNum.TabIndex = 2;
            this.numUDPrintCopiesNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblPrintNum
            // 
            this.lblPrintNum.Location = new System.Drawing.Point(336, 18);
            this.lblPrintNum.Name = "lblPrintNum";
            this.lblPrintNum.Size = new System.Drawing.Size(63, 20);
            this.lblPrintNum.TabIndex = 0;
            this.lblPrintNum.Text = "打印份数";
            this.lblPrintNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtHospName
            // 
            this.txtHospName.Location = new System.Drawing.Point(115, 19);
            this.txtHospName.Name = "txtHospName";
            this.txtHospName.Size = new System.Drawing.Size(214, 20);
            this.txtHospName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "医院名称";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.comboDefaultPrinter);
            this.groupBox5.Location = new System.Drawing.Point(255, 420);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(473, 51);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "打印机设置";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 18);
            this.label7.TabIndex = 2;
            this.label7.Text = "默认打印机";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboDefaultPrinter
            // 
            this.comboDefaultPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDefaultPrinter.FormattingEnabled = true;
            this.comboDefaultPrinter.Location = new System.Drawing.Point(115, 18);
            this.comboDefaultPrinter.Name = "comboDefaultPrinter";
            this.comboDefaultPrinter.Size = new System.Drawing.Size(340, 21);
            this.comboDefaultPrinter.TabIndex = 0;
            // 
            // btnPreviewTemplate
            // 
            this.btnPreviewTemplate.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviewTemplate.Image")));
            this.btnPreviewTemplate.Location = new System.Drawing.Point(126, 480);
            this.btnPreviewTemplate.Name = "btnPreviewTemplate";
            this.btnPreviewTemplate.Size = new System.Drawing.Size(92, 39);
            this.btnPreviewTemplate.TabIndex = 11;
            this.btnPreviewTemplate.Text = "预览模板";
            this.btnPreviewTemplate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPreviewTemplate.UseVisualStyleBackColor = true;
            this.btnPreviewTemplate.Click += new System.EventHandler(this.btnPreviewTemplate_Click);
            // 
            // btnSure
            // 
            this.btnSure.Image = ((System.Drawing.Image)(resources.GetObject("btnSure.Image")));
            this.btnSure.Location = new System.Drawing.Point(309, 480);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(85, 39);
            this.btnSure.TabIndex = 12;
            this.btnSure.Text = "确定";
            this.btnSure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSure.UseVisualStyleBackColor = true;

            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(499, 480);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 39);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PrintSetDialog
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(740, 529);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnPreviewTemplate);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印设置";
            this.Load += new System.EventHandler(this.PrintSetDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPrintCopiesNum)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 初始化多语言
        /// </summary>
        public void InitMultiLanguage()
        {
            // Keys follow the pattern PrintSetDialog.<control name>.Text, with PrintSetDialog.Text
            // for the window title, so giving a new control a localized caption means adding a
            // matching key.
            label2.Text = ResourceManager.GetString("PrintSetDialog.label2.Text");
            columnHeader2.Text = ResourceManager.GetString("PrintSetDialog.columnHeader2.Text");
            columnHeader3.Text = ResourceManager.GetString("PrintSetDialog.columnHeader3.Text");
            columnHeader4.Text = ResourceManager.GetString("PrintSetDialog.columnHeader4.Text");
            columnHeader5.Text = ResourceManager.GetString("PrintSetDialog.columnHeader5.Text");
            columnHeader6.Text = ResourceManager.GetString("PrintSetDialog.columnHeader6.Text");
            groupBox1.Text = ResourceManager.GetString("PrintSetDialog.groupBox1.Text");
            groupBox2.Text = ResourceManager.GetString("PrintSetDialog.groupBox2.Text");
            groupBox4.Text = ResourceManager.GetString("PrintSetDialog.groupBox4.Text");
            label1.Text = ResourceManager.GetString("PrintSetDialog.label1.Text");
            groupBox5.Text = ResourceManager.GetString("PrintSetDialog.groupBox5.Text");
            label7.Text = ResourceManager.GetString("PrintSetDialog.label7.Text");
            btnPreviewTemplate.Text = ResourceManager.GetString("PrintSetDialog.btnPreviewTemplate.Text");
            btnSure.Text = ResourceManager.GetString("PrintSetDialog.btnSure.Text");
            btnCancel.Text = ResourceManager.GetString("PrintSetDialog.btnCancel.Text");
            this.Text = ResourceManager.GetString("PrintSetDialog.Text");
            lblPrintNum.Text = ResourceManager.GetString("PrintSetDialog.lblPrintNum.Text");
        }
    }
    #endregion
}
