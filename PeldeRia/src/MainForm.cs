/*
 * Drives a WinForms tool for backing up, restoring, cleaning and checking a SQL Server database.
 * The constructor loads a shared BackUpSetting through CommonFunction.InitConfigInfo; the Load
 * handler copies it into the controls, the OK button writes it back and restarts the "LisBackUp"
 * service when the schedule or folder changed, and closing the form saves it again. Backup,
 * restore and cleanup hand their work to modal dialogs (BusyProcess, BusyWaitingDlg). Check and
 * repair run DBCC CHECKDB on a worker thread and marshal each server message back to the UI
 * thread, with a running flag that locks the buttons and blocks closing until the worker finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Quavito.DbOperation;
using Quavito.Controls;

namespace PeldeRia
{
    public partial class MainForm : Form
    {
        #region 变量
        /// <summary>
        /// Caption for every message box; filled from resources by InitMessageString, so it is null
        /// until the constructor has run that call.
        /// </summary>
        private string HintCaption;
        public MainForm()
        {
            // InitializeComponent must come first: InitMultiLanguage and the lines after it write
            // to controls it creates, replacing the designer's built-in texts with resource
            // strings.
            InitializeComponent();
            InitMultiLanguage();
            rdo_Auot.CheckedChanged += new EventHandler(rdo_Auot_CheckedChanged);
            // backSetting is already non-null here, since field initializers run before the
            // constructor body; it must be filled now because MainForm_Load reads it.
            CommonFunction.InitConfigInfo(ref backSetting);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            InitMessageString();
            // The culture's short time pattern with ':' turned into '.', e.g. "H:mm" becomes
            // "H.mm", so 9:05 shows as "9.05"; this replaces the designer's "HH:mm" on both time
            // pickers.
            string strCustmerTimeFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern.Replace(":", ".");
            dtp_BackUpTime.CustomFormat = strCustmerTimeFormat;
            dtp_CleanTime.CustomFormat = strCustmerTimeFormat;
        }
        /// <summary>
        /// Closing is refused while a check or repair worker is running. Otherwise the settings are
        /// saved on every close, so directory choices made in the browse dialogs persist even
        /// without pressing OK.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_CheckRepairIsRunning)
            {
                e.Cancel = true;
                return;
            }
            CommonFunction.SaveConfigInfo(ref backSetting);
        }
        /// <summary>
        /// Only the auto button is wired, which is enough: two radios in one group change together,
        /// so unchecking it also fires here. The else branch matches the designer's start state
        /// (manual checked, auto controls disabled).
        /// </summary>
        void rdo_Auot_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo_Auot.Checked)
            {
                txt_Auto.Enabled = true;
                btn_Auto.Enabled = true;
                txt_Manual.Enabled = false;
                btn_Manual.Enabled = false;
            }
            else
            {
                txt_Auto.Enabled = false;
                btn_Auto.Enabled = false;
                txt_Manual.Enabled = true;
                btn_Manual.Enabled = true;
            }
        }
        #endregion
        #region 备份

        /// <summary>
        /// Shared settings object: read at load, updated by the browse, OK and Load handlers, and
        /// saved on OK or close.
        /// </summary>
        private BackUpSetting backSetting = new BackUpSetting();
        private string WarningCaption;
        private string FileNameIsNull;
        private void btn_ChoosePath_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDl = new SaveFileDialog();
            // The manual backup and manual restore dialogs share LastManulBackUpFilePath, so each
            // opens where the other last left off.
            fileDl.InitialDirectory = backSetting.LastManulBackUpFilePath;
            fileDl.Filter = "BackUpFiles (*.bak)|*.bak";
            if (fileDl.ShowDialog() == DialogResult.OK)
            {
                txt_BackupPath.Text = fileDl.FileName;
                // What CommonFunction.GetFilePath returns for the chosen file becomes the next
                // starting directory; the full file name only goes into the read-only text box.
                backSetting.LastManulBackUpFilePath = CommonFunction.GetFilePath(fileDl.FileName);
            }
            //恢复对话框弹出目录
            Directory.SetCurrentDirectory(Application.StartupPath);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            bool isModified = false;
            try
            {
                #region 检查是否进行服务重启
                // Only hour and minute are compared, because the pickers hold a full DateTime and
                // just the time of day matters to the schedule.
                if ((backSetting.backUpDate.Hour != dtp_BackUpTime.Value.Hour) || (backSetting.backUpDate.Minute != dtp_BackUpTime.Value.Minute))
                    isModified = true;
                if (backSetting.LastAutoBackUpFilePath != txt_AutoBackUpPath.Text.Trim())
                    isModified = true;
                if (backSetting.cleanUpTime.Hour != dtp_CleanTime.Value.Hour
                    || backSetting.cleanUpTime.Minute != dtp_CleanTime.Value.Minute)
                    isModified = true;
                #endregion
                // The values are copied into backSetting even when nothing changed; in that case
                // they are saved only later, when the form closes.
                backSetting.LastAutoBackUpFilePath = txt_AutoBackUpPath.Text.Trim();
                backSetting.backUpDate = dtp_BackUpTime.Value;
                backSetting.cleanUpTime = dtp_CleanTime.Value;
                if (isModified)
                {
                    // The service is restarted only on a change: stopped if running, settings
                    // saved, then started. Each wait allows 30 seconds; a timeout during the stop
                    // throws to the generic handler before SaveConfigInfo, so nothing is saved
                    // here. A service that was already stopped is still started after the save.
                    ServiceController sc = new ServiceController("LisBackUp");
                    try
                    {
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                        }
                    }
                    catch (NotImplementedException)
                    {
                        // Mono has no ServiceController (NotImplementedException): the service is left as it is.
                        sc = null;
                    }
                    CommonFunction.SaveConfigInfo(ref backSetting);
                    if (sc != null)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Win32Exception messages are shown to the user; any other failure is only logged
                // under "StartServiec".
                MessageBox.Show(ex.Message, HintCaption, MessageBoxButtons.OK);

            }
            catch (Exception ex1)
            {
                LogFile.WriteExceptionLog("StartServiec", ex1);
            }
        }

        private void btn_BackUp_Click(object sender, EventArgs e)
        {
            // The backup reuses the configured connection info with only the file name replaced by
            // the chosen path.
            DataBaseInfo info = new DataBaseInfo();
            info = backSetting.BaseInfo;
            if (string.IsNullOrEmpty(txt_BackupPath.Text.Trim()) == false)
            {
                BusyProcess busyProcess = new BusyProcess();
                info.BackUpFileName = txt_BackupPath.Text.Trim();
                // When ticked, the dialog is told to clear the tables after the backup; left
                // unticked, IsClearTables is not set here.
                if (chk_IsDeleteData.Checked)
                    busyProcess.IsClearTables = true;
                busyProcess.info = info;
                // The work is started before ShowDialog, which blocks until the dialog closes.
                busyProcess.StartBackUp();
                busyProcess.ShowDialog();
                return;
            }
            // Reached only when the path box is empty or whitespace.
            MessageBox.Show(FileNameIsNull, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btn_Manual_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDl = new OpenFileDialog();
            fileDl.Filter = "BackUpFiles (*.bak)|*.bak";
            fileDl.Multiselect = false;
            fileDl.InitialDirectory = backSetting.LastManulBackUpFilePath;
            if (fileDl.ShowDialog() == DialogResult.OK)
            {
                txt_Manual.Text = fileDl.FileName;
                backSetting.LastManulBackUpFilePath = CommonFunction.GetFilePath(fileDl.FileName);
            }
            //恢复对话框弹出目录
            Directory.SetCurrentDirectory(Application.StartupPath);
        }

        private void btn_Restore_Click(object sender, EventArgs e)
        {
            // The text box is taken from whichever radio is checked, even if the other box also
            // holds a path.
            string strRestoreFile;
            if (rdo_Auot.Checked)
                strRestoreFile = txt_Auto.Text.Trim();
            else
                strRestoreFile = txt_Manual.Text.Trim();

            if (string.IsNullOrEmpty(strRestoreFile) == false)
            {
                DataBaseInfo info = new DataBaseInfo();
                info = backSetting.BaseInfo;
                info.BackUpFileName = strRestoreFile;
                // The warning offers only OK, so it informs and cannot cancel; the restore starts
                // as soon as it is dismissed.
                string strWarningMessages = ResourceManager.GetString("MainForm.RestoringHint.Warning.Text");
                MessageBox.Show(strWarningMessages, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                BusyProcess st2 = new BusyProcess();
                st2.info = info;
                st2.StartRestore();
                st2.ShowDialog();
                // Focus goes to the exit button once the restore dialog closes.
                btn_Eixt.Focus();
                return;
            }
            MessageBox.Show(FileNameIsNull, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btn_AutoChoosePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog DirDl = new FolderBrowserDialog();
            // Only the text box changes here; LastAutoBackUpFilePath is updated when OK is
            // pressed.
            DirDl.SelectedPath = backSetting.LastAutoBackUpFilePath;
            if (DirDl.ShowDialog() == DialogResult.OK)
            {
                txt_AutoBackUpPath.Text = DirDl.SelectedPath;
            }
            //恢复对话框弹出目录
            Directory.SetCurrentDirectory(Application.StartupPath);
        }

        private void btn_Auto_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDl = new OpenFileDialog();
            fileDl.Filter = "BackUpFiles (*.bak)|*.bak";
            fileDl.Multiselect = false;
            // Opens in the configured auto backup folder but, unlike the manual browse, never
            // updates a stored path.
            fileDl.InitialDirectory = backSetting.LastAutoBackUpFilePath;
            if (fileDl.ShowDialog() == DialogResult.OK)
            {
                txt_Auto.Text = fileDl.FileName;
            }
            //恢复对话框弹出目录
            Directory.SetCurrentDirectory(Application.StartupPath);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Eixt_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The pickers are set from the stored values before the folder check, so they are
            // filled even if it fails.
            txt_AutoBackUpPath.Text = backSetting.LastAutoBackUpFilePath;
            dtp_BackUpTime.Value = backSetting.backUpDate;
            dtp_CleanTime.Value = backSetting.cleanUpTime;
            try
            {
                // Makes sure the auto backup folder exists. Failures are swallowed: an empty path
                // gives Exists false, then CreateDirectory throws ArgumentException, which is
                // caught and ignored.
                if (Directory.Exists(txt_AutoBackUpPath.Text.Trim()) == false)
                {
                    Directory.CreateDirectory(txt_AutoBackUpPath.Text.Trim());
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_scancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void InitMessageString()
        {
            HintCaption = ResourceManager.GetString("MainForm.MessageCaption.Hint.Text");
            WarningCaption = ResourceManager.GetString("MainForm.MessageCaption.Warning.Text");
            FileNameIsNull = ResourceManager.GetString("MainForem.FileNameIsNull.Message.Text");
        }
        #endregion
        #region 手动优化

        private void btn_ManualClean_Click(object sender, EventArgs e)
        {
            // The end is moved one day forward, so the end picker's whole day is included.
            DateTime begin = dtpCleanStart.Value;
            TimeSpan span = new TimeSpan(1, 0, 0, 0);
            DateTime end = dtpCleanEnd.Value + span;
            // Worked bounds: start on day 0 and end picker on day 179 gives end on day 180, a
            // 180-day span, accepted; end picker on day 180 gives 181 and shows the range message.
            // An end picker more than a day before the start fails the outer test and does
            // nothing, with no message.
            if (end.Date >= begin.Date)
            {
                if ((end.Date - begin.Date).Days <= 180)
                {
                    BusyWaitingDlg busywaiting = new BusyWaitingDlg();
                    busywaiting.start = begin;
                    busywaiting.end = end;
                    busywaiting.setting = backSetting;
                    busywaiting.ShowDialog();

                    return;
                }
                string TimeDurationMessages = ResourceManager.GetString("BusyProcess.DateTimeWrong.Message.Text");
                MessageBox.Show(TimeDurationMessages, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion
        #region  数据库检查与修复
        /// <summary>
        /// Set and cleared on the worker thread and read on the UI thread by the button handlers
        /// and FormClosing.
        /// </summary>
        bool m_CheckRepairIsRunning;
        /// <summary>
        /// Raised by AppendTextConnInfo for messages of severity 16 or more; read and reset after
        /// the check batch.
        /// </summary>
        bool m_IsFindError;
        /// <summary>
        /// Loaded only by the check button, which is the only path that shows it (IsRepair false).
        /// </summary>
        string m_FidDataBaseError;
        private void btn_Check_Click(object sender, EventArgs e)
        {
            if (m_CheckRepairIsRunning == false)
            {
                // Check runs without confirmation; the bool passed to the thread is false, so
                // CHECKDB runs without a repair option.
                txt_CheckResult.Clear();
                string strMeaage = ResourceManager.GetString("MainForm.CheckRepairHint.Text");
                m_FidDataBaseError = ResourceManager.GetString("MainForm.FindDBError.Text");
                MessageBox.Show(strMeaage, HintCaption, MessageBoxButtons.OK);
                lbl_CheckInfo.Text = ResourceManager.GetString("MainForm.CheckRepairRunning.Text");
                ParameterizedThreadStart thdStart = new ParameterizedThreadStart(CheckRepairDB);
                Thread thd = new System.Threading.Thread(thdStart);
                thd.Start(false);
                // Buttons are locked on the UI thread right after starting; the worker's finally
                // block unlocks them.
                EnableRepairChekcButton(false);
            }
        }

        /// <summary>
        /// Repair asks twice: a hint, then a Yes/No; only Yes starts the worker with true.
        /// </summary>
        private void btn_Repair_Click(object sender, EventArgs e)
        {
            if (m_CheckRepairIsRunning == false)
            {
                txt_CheckResult.Clear();
                string strMeaage = ResourceManager.GetString("MainForm.CheckRepairHint.Text");
                MessageBox.Show(strMeaage, HintCaption, MessageBoxButtons.OK);
                strMeaage = ResourceManager.GetString("MainForm.RepairDBHint.Text");
                if (DialogResult.Yes == MessageBox.Show(strMeaage, HintCaption, MessageBoxButtons.YesNo))
                {
                    lbl_CheckInfo.Text = ResourceManager.GetString("MainForm.CheckCheckRunning.Text");
                    ParameterizedThreadStart thdStart = new ParameterizedThreadStart(CheckRepairDB);
                    Thread thd = new System.Threading.Thread(thdStart);
                    thd.Start(true);
                    EnableRepairChekcButton(false);
                }
            }
        }
        /// <summary>
        /// Worker-thread body; the object argument must be a boxed bool. SqlExceptions are shown
        /// through BeginInvoke because MessageBox must run on the UI thread.
        /// </summary>
        private void CheckRepairDB(object repair)
        {
            bool IsRepair = (bool)repair;
            AppentTextProc ButtonEnableProc = new AppentTextProc(AppendText);
            object[] Args = null;
            m_CheckRepairIsRunning = true;
            try
            {
                SqlInfoMessageEventHandler InfoMsgHandler = new SqlInfoMessageEventHandler(conn_InfoMessage);
                CheckDataBaseStatus("QuavitoLis", IsRepair, InfoMsgHandler);

            }
            catch (SqlException exp)
            {
                ShowMessageBoxProc showMsgBox = new ShowMessageBoxProc(ShowMessageBox);
                object[] Args1 = new object[] { exp.Message };
                this.BeginInvoke(showMsgBox, Args1);

            }
            finally
            {
                // Cleared before the UI is told, then AppendText("", true) appends an empty line
                // and re-enables the buttons on the UI thread.
                m_CheckRepairIsRunning = false;
                Args = new object[] { "", true };
                this.BeginInvoke(ButtonEnableProc, Args);
            }

        }
        private void ShowMessageBox(string Message)
        {
            MessageBox.Show(this, Message, this.HintCaption, MessageBoxButtons.OK);
        }
        private void CheckDataBaseStatus(string dbName, bool IsRepair, SqlInfoMessageEventHandler Proc)
        {
            SqlConnection conn;
            StringBuilder sb = new StringBuilder();
            SqlCommand command;
            // First batch, parameterized and run against master, selects the sessions using the
            // target database.
            sb.Append("Select p.spid from master.dbo.sysprocesses p (nolock) join master..sysdatabases d (nolock) on p.dbid = d.dbid Where d.[name] = @dbName");
            //数据库连接
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(backSetting.BaseInfo.ConnString);
            // The stored connection string is reused with its catalog switched to master, so the
            // ALTER DATABASE statements do not run from inside the database they switch to
            // single-user mode.
            builder.InitialCatalog = "master";
            conn = new SqlConnection(builder.ToString());
            conn.StatisticsEnabled = true;
            command = new SqlCommand(sb.ToString(), conn);
            command.Parameters.AddWithValue("@dbName", (object)dbName ?? DBNull.Value);
            // Zero removes the command timeout, as CHECKDB on a large database can run for a long
            // time.
            command.CommandTimeout = 0;
            conn.InfoMessage += Proc;

            // Two escapings: ']' doubled inside brackets for the identifier, "'" doubled for the
            // string literal, e.g. a]b gives [a]]b] and o'x gives 'o''x'.
            string quotedName = "[" + (dbName ?? string.Empty).Replace("]", "]]") + "]";
            string literalName = (dbName ?? string.Empty).Replace("'", "''");
            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                // Set after the first query: from here on, server errors of severity 16 or lower
                // arrive through InfoMessage instead of throwing, so CHECKDB findings are listed
                // without ending the batch.
                conn.FireInfoMessageEventOnUserErrors = true;
                sb.Remove(0, sb.Length);
                // One batch sets single-user mode, runs CHECKDB, then restores multi-user mode;
                // repair_allow_data_loss needs the single-user mode set first.
                sb.AppendFormat("ALTER DATABASE {0} set SINGLE_USER  ", quotedName);
                if (IsRepair)
                {
                    sb.AppendFormat("DBCC CHECKDB('{0}',repair_allow_data_loss)  ", literalName);
                }
                else
                {
                    sb.AppendFormat("DBCC CHECKDB('{0}')  ", literalName);
                }
                sb.AppendFormat("ALTER DATABASE {0} set MULTI_USER", quotedName);
                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
                // m_IsFindError is complete here because conn_InfoMessage waits on Invoke for each
                // message; a found error is reported only for a plain check.
                if (m_IsFindError && !IsRepair)
                {
                    ShowMessageBoxProc showMsgBox = new ShowMessageBoxProc(ShowMessageBox);
                    object[] Args1 = new object[] { m_FidDataBaseError };
                    this.BeginInvoke(showMsgBox, Args1);
                }
                m_IsFindError = false;
            }
            catch (SqlException exp)
            {
                LogFile.WriteExceptionLog("RestoreDataBase", exp);
                throw;
            }
            finally
            {
                // The handler is removed and the connection closed whether the batch succeeded or
                // threw.
                conn.InfoMessage -= Proc;
                conn.Close();
            }

        }

        /// <summary>
        /// InfoMessage is raised on the worker thread, so the text is handed to the UI thread with
        /// Invoke, which waits: the error flag is set before the check reads it.
        /// </summary>
        private void conn_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            AppendTextConnInfoProc appedProc = new AppendTextConnInfoProc(AppendTextConnInfo);
            object[] Args = new object[] { e };
            this.Invoke(appedProc, Args);
        }
        /// <summary>
        /// Called via BeginInvoke from the worker; with EnableButton true it also unlocks the
        /// buttons.
        /// </summary>
        private void AppendText(string Msg, bool EnableButton)
        {
            this.txt_CheckResult.AppendText(Msg);
            this.txt_CheckResult.AppendText("\r\n");
            if (EnableButton)
            {
                EnableRepairChekcButton(EnableButton);
            }
        }
        /// <summary>
        /// One switch for every button that touches the database, so backup, restore and cleanup
        /// cannot start during a check; the picture box is shown as a busy sign while they are
        /// locked.
        /// </summary>
        private void EnableRepairChekcButton(bool IsEnable)
        {
            btn_Check.Enabled = IsEnable;
            btn_Repair.Enabled = IsEnable;
            pictureBox1.Visible = !IsEnable;
            btn_BackUp.Enabled = IsEnable;
            btn_Restore.Enabled = IsEnable;
            btn_ManualClean.Enabled = IsEnable;
            if (IsEnable)
            {
                // The label gets its result caption back only when unlocking.
                lbl_CheckInfo.Text = ResourceManager.GetString("MainForm.CheckRepairResult.Text");
            }

        }
        /// <summary>
        /// Delegate shape for AppendText so the worker can post it with BeginInvoke.
        /// </summary>
        private delegate void AppentTextProc(string Msg, bool EnableButton);
        void AppendTextConnInfo(SqlInfoMessageEventArgs e)
        {
            if (e.Errors.Count > 0)
            {
                // Any message whose first error has severity (Class) 16 or more is shown in red and
                // marks the run as having found an error.
                if (e.Errors[0].Class >= 16)
                {
                    // The red colour is set before this message's lines are appended.
                    this.txt_CheckResult.SelectionColor = Color.Red;
                    m_IsFindError = true;
                }
            }
            // Each line is taken from its error: under Mono e.Message holds the errors' joined text and then each
            // error's text again, so every line showed twice.
            foreach (SqlError error in e.Errors)
            {
                this.txt_CheckResult.AppendText(error.Message);
                this.txt_CheckResult.AppendText("\r\n");
            }
        }

        private delegate void AppendTextConnInfoProc(SqlInfoMessageEventArgs e);
        private delegate void ShowMessageBoxProc(string Message);

        #endregion

        /// <summary>
        /// Public and called once from the constructor; every label key follows "MainForm." plus
        /// the control name, except the form title and the check label, which shares its key with
        /// EnableRepairChekcButton.
        /// </summary>
        public void InitMultiLanguage()
        {
            #region 数据备份

            tabp_Back.Text = ResourceManager.GetString("MainForm.tabp_Back.Text");
            grp_ManualBackUp.Text = ResourceManager.GetString("MainForm.grp_ManualBackUp.Text");
            lbl_BackUpPath.Text = ResourceManager.GetString("MainForm.lbl_BackUpPath.Text");
            btn_BackUp.Text = ResourceManager.GetString("MainForm.btn_BackUp.Text");
            btn_ChoosePath.Text = ResourceManager.GetString("MainForm.btn_ChoosePath.Text");
            chk_IsDeleteData.Text = ResourceManager.GetString("MainForm.chk_IsDeleteData.Text");
            grp_Clean.Text = ResourceManager.GetString("MainForm.grp_Clean.Text");
            lbl_To.Text = ResourceManager.GetString("MainForm.lbl_To.Text");
            lbl_TimeQuate.Text = ResourceManager.GetString("MainForm.lbl_TimeQuate.Text");
            btn_ManualClean.Text = ResourceManager.GetString("MainForm.btn_ManualClean.Text");
            lblCleanL.Text = ResourceManager.GetString("MainForm.lblCleanL.Text");
            lbl_CleanH.Text = ResourceManager.GetString("MainForm.lbl_CleanH.Text");
            grpb_AutoBackUp.Text = ResourceManager.GetString("MainForm.grpb_AutoBackUp.Text");
            btn_AutoChoosePath.Text = ResourceManager.GetString("MainForm.btn_AutoChoosePath.Text");
            lbl_AutoBackUpFileName.Text = ResourceManager.GetString("MainForm.lbl_AutoBackUpFileName.Text");
            lbl_Text.Text = ResourceManager.GetString("MainForm.lbl_Text.Text");
            lbl_Date.Text = ResourceManager.GetString("MainForm.lbl_Date.Text");
            btn_Cancel.Text = ResourceManager.GetString("MainForm.btn_Cancel.Text");
            btn_OK.Text = ResourceManager.GetString("MainForm.btn_OK.Text");
            #endregion
            #region 数据恢复
            tab_Restore.Text = ResourceManager.GetString("MainForm.tab_Restore.Text");
            rdo_Manul.Text = ResourceManager.GetString("MainForm.rdo_Manul.Text");
            rdo_Auot.Text = ResourceManager.GetString("MainForm.rdo_Auot.Text");
            btn_Manual.Text = ResourceManager.GetString("MainForm.btn_Manual.Text");
            btn_Auto.Text = ResourceManager.GetString("MainForm.btn_Auto.Text");
            btn_Eixt.Text = ResourceManager.GetString("MainForm.btn_Eixt.Text");
            btn_Restore.Text = ResourceManager.GetString("MainForm.btn_Restore.Text");
            #endregion
            #region 工具
            tab_DBCheck.Text = ResourceManager.GetString("MainForm.tab_DBCheck.Text");
            btn_Check.Text = ResourceManager.GetString("MainForm.btn_Check.Text");
            btn_Repair.Text = ResourceManager.GetString("MainForm.btn_Repair.Text");
            lbl_CheckInfo.Text = ResourceManager.GetString("MainForm.CheckRepairResult.Text");
            this.Text = ResourceManager.GetString("MainForm.Text");
            #endregion
        }
    }
}
