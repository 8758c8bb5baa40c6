/*
 * Shows rows of tblModifyRecord for a chosen date range in a read-only grid and can export them.
 * The constructor sets up localisation, the date format, access control, the query object and the
 * empty dtSource table. On Load, each grid column is bound by its Name to a dtSource column of the
 * same name, and the first query runs. Search reruns QueryInfo, which clears and refills dtSource
 * so the grid stays bound to the same table object. Export passes the grid and ColumnLength on.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quavito.Controls;

using System.Data.SqlClient;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.Log
{
    public partial class ModificationLog : QuavitoForm
    {
        ISqlOperation ISql;
        IAccessControl Iacess;
        string DateSpanHint;
        DataTable dtSource = new DataTable("Modify");
        /// <summary>
        /// Select list passed to Query; the names match both the dtSource columns and the grid
        /// column Names, so merged results appear in the matching grid columns.
        /// </summary>
        string[] columns = new string[] 
        {
            "SpecimenDate",         //标本时间
            "SpecimenID",           //标本号
            "Operator",             //操作员
            "ModifyTime",           //修改时间             
            "Target",            //项目简称
            "OrignalValue",         //原值            
            "CurrentValue",         //修改值           
        };

        /// <summary>
        /// One entry per grid column in the same order, seven in all, passed to the export routine.
        /// </summary>
        int[] ColumnLength = new int[] 
        {
            30,
            50,
            20,
            30,
            20,
            10,
            10,
        };

        /// <summary>
        /// InitializeComponent must run first, because InitMultiLanguage and the date-format code
        /// set properties on the controls it creates.
        /// </summary>
        public ModificationLog()
        {
            InitializeComponent();
            InitMultiLanguage();
            if (!String.IsNullOrEmpty(JalleTec.ThreadCulture.DateFormat))
            {
                dtp_Start.Format = DateTimePickerFormat.Custom;
                dtp_Start.CustomFormat = JalleTec.ThreadCulture.DateFormat;
                dtp_End.Format = DateTimePickerFormat.Custom;
                dtp_End.CustomFormat = JalleTec.ThreadCulture.DateFormat;
            }
            Iacess = new FormAccessControl(this.GetType());
            Iacess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.SystemSetUpGroup, true);
            ISql = new CSqlOperation("tblModifyRecord");

            //数据逻辑初始化
            InitDataTable(ref dtSource);

            //提示语言初始化
            DateSpanHint = ResourceManager.GetString("ModificationLogs.DateTimeSpanError.Text");
        }

        /// <summary>
        /// When access is denied the form is never shown; it only sets DialogResult to Cancel and
        /// shows the insufficient-rights message.
        /// </summary>
        public void ShowWindow(UserGroup usGroup)
        {
            if (Iacess.Verify(FormAccessControl.Operation.ShowWindow, usGroup))
            {
                this.WindowState = FormWindowState.Maximized;
                this.Show();
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;// dialogResult = Cancel
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// add the columns of dtSource
        /// </summary>
        /// <param name="dt"></param>
        private void InitDataTable(ref DataTable dt)
        {
            // Names and types here must stay equal to the grid column Names and the query columns,
            // because both the binding in Load and the Merge in QueryInfo match on column name.
            DataColumn dc = new DataColumn();
            dc.ColumnName = "SpecimenDate";
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "SpecimenID";
            dc.DataType = typeof(System.String);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "Operator";
            dc.DataType = typeof(System.String);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "ModifyTime";
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "Target";
            dc.DataType = typeof(System.String);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "OrignalValue";
            dc.DataType = typeof(System.String);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "CurrentValue";
            dc.DataType = typeof(System.String);
            dt.Columns.Add(dc);

        }

        /// <summary>
        /// Binding needs DataPropertyName set before DataSource is assigned, so each designer
        /// column picks up its same-named dtSource column.
        /// </summary>
        private void ModificationLog_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn c in dgv_Modification.Columns)
            {
                c.DataPropertyName = c.Name;
            }
            dgv_Modification.DataSource = dtSource;
            QueryInfo();
        }

        private void btn_Search_Click(object sender, EventArgs e)
        {
            QueryInfo();
        }

        /// <summary>
        /// Exports what the grid currently shows, not a fresh query.
        /// </summary>
        private void btn_Export_Click(object sender, EventArgs e)
        {
            FunctionLayer.LogManager.SystemLog.ExportToLogFile(dgv_Modification, ColumnLength);
        }


        /// <summary>
        /// Times are cut to midnight first, so the span counts whole calendar days.
        /// </summary>
        private void QueryInfo()
        {
            string strCondition;
            DateTime StartTime, EndTime;
            DateTime Temp;
            TimeSpan TempSpan;

            DataTable dtSelect;

            Temp = dtp_Start.Value;
            StartTime = Temp.Date;

            Temp = dtp_End.Value.Date;
            EndTime = Temp.Date;

            TempSpan = EndTime - StartTime;
            // A user whose group may not open the window gets no query, and the grid keeps its
            // previous rows.
            if (!Iacess.Verify(FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId))
            {
                return;
            }
            // For example, 1 Jan to 5 Feb is 35 days, so the hint is shown and the old rows stay,
            // because Clear comes later.
            if (TempSpan.Days > 30 || TempSpan.Days < -30)
            {
                MessageBox.Show(DateSpanHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            strCondition = "(ModifyTime) BETWEEN @StartTime AND @EndTime";

            // From here an end date before the start date within 30 days leaves the grid empty,
            // with no query sent.
            dtSource.Clear();
            if (TempSpan.Days < 0)
            {
                return;
            }

            // Moving the end to the next midnight covers the whole end day: 1 Mar to 3 Mar queries
            // BETWEEN 1 Mar 00:00 and 4 Mar 00:00.
            EndTime = EndTime.AddDays(1);
            SqlParameter paraStartTime = new SqlParameter();
            paraStartTime.ParameterName = "@StartTime";
            paraStartTime.SqlDbType = SqlDbType.DateTime;
            paraStartTime.SqlValue = StartTime;

            SqlParameter paraEndTime = new SqlParameter();
            paraEndTime.ParameterName = "@EndTime";
            paraEndTime.SqlDbType = SqlDbType.DateTime;
            paraEndTime.SqlValue = EndTime;
            try
            {
                dtSelect = ISql.Query(columns, strCondition, paraStartTime, paraEndTime);
                if (dtSelect != null)
                {
                    // Merge copies the result rows into dtSource rather than replacing it, so the
                    // grid's DataSource reference stays valid.
                    dtSource.Merge(dtSelect);
                }
            }
            catch (SqlConnectionErrorException ex)
            {
                // Only connection errors are caught and shown; any other exception from Query
                // propagates to the caller.
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Replaces the designer's texts with resource strings keyed by form and control name; it
        /// is public, so it can be called again later.
        /// </summary>
        public void InitMultiLanguage()
        {
            btn_Export.Text = ResourceManager.GetString("ModificationLog.btn_Export.Text");
            btn_Search.Text = ResourceManager.GetString("ModificationLog.btn_Search.Text");
            lbl_EndTime.Text = ResourceManager.GetString("ModificationLog.lbl_EndTime.Text");
            lbl_StartTime.Text = ResourceManager.GetString("ModificationLog.lbl_StartTime.Text");
            SpecimenDate.HeaderText = ResourceManager.GetString("ModificationLog.SpecimenDate.HeaderText");
            SpecimenID.HeaderText = ResourceManager.GetString("ModificationLog.SpecimenID.HeaderText");
            Operator.HeaderText = ResourceManager.GetString("ModificationLog.Operator.HeaderText");
            ModifyTime.HeaderText = ResourceManager.GetString("ModificationLog.ModifyTime.HeaderText");
            Target.HeaderText = ResourceManager.GetString("ModificationLog.Target.HeaderText");
            OrignalValue.HeaderText = ResourceManager.GetString("ModificationLog.OrignalValue.HeaderText");
            CurrentValue.HeaderText = ResourceManager.GetString("ModificationLog.CurrentValue.HeaderText");
            this.Text = ResourceManager.GetString("ModificationLog.Text");

        }
    }
}
