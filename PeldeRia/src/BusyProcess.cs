/*
 * Runs a database backup or restore on a worker thread while this borderless dialog shows progress
 * and offers a cancel button. A caller sets info (and IsClearTables for a backup), then calls
 * StartBackUp or StartRestore, which create the window handle and start DbBackUp or DbRestore with
 * info as the thread argument. The worker talks to SQL Server through SMO and touches the form
 * only through the marshaling helpers below, which re-run themselves on the UI thread with
 * BeginInvoke or Invoke. The worker and btn_Cancel_Click share IsCancel, Gback and GRstore, and
 * the worker ends its work by closing the dialog through CloseWindows, which reports
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quavito.DbOperation;
using System.Data.SqlClient;
using System.Data;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Threading;
using System.Configuration;

namespace PeldeRia
{
    public partial class BusyProcess : Form
    {
        /// <summary>
        /// Delegate types that let each helper re-post itself onto the UI thread with the same
        /// arguments when it is called from the worker.
        /// </summary>
        delegate void ProcComplete(object sender, PercentCompleteEventArgs e);   
        delegate void ShowMessageBoxDel(string Text,bool IsDisableCancel);
        delegate void CloseWindowsDele();
        delegate void SetLableTextFunc();
        delegate void SetButtonEnabledProc();

        /// <summary>
        /// using to notify reset DataBase
        /// </summary>
        private ManualResetEvent comEvent;

        /// <summary>
        /// Connection string and backup file path; it must be set before either Start method,
        /// because that is when it is handed to the worker thread.
        /// </summary>
        public DataBaseInfo info;
        /// <summary>
        /// When true, a backup that finished without an exception is followed by a Yes/No prompt
        /// and, on Yes, the ClearTable command.
        /// </summary>
        public bool IsClearTables;

        /// <summary>
        /// The backup in progress, or null when none; btn_Cancel_Click aborts through this field,
        /// and the worker clears it as soon as the backup step ends.
        /// </summary>
        private Backup Gback;
        /// <summary>
        /// The restore in progress, or null; only btn_Cancel_Click reads it, to choose the cancel
        /// message, because a running restore is not aborted.
        /// </summary>
        private Restore GRstore;
        /// <summary>
        /// Set on the UI thread by the cancel button and never reset; the worker reads it only
        /// before starting the backup or restore and when a backup fails.
        /// </summary>
        private bool IsCancel;

        /// <summary>
        /// 所有提示字符串
        /// </summary>
        private String HintCaption;
        private String WarningCaption;
        private String BackUpComplate;
        private String NotEnoughSpace;
        private String RestoreComplete;
        private String ConfirmDeleteDataBase;
        private String DeleteDataFailed;
        /// <summary>
        /// The two failure texts already end with the OrgInfo block (see InitMessageString), so
        /// only the exception message is appended when they are shown.
        /// </summary>
        private String BackUpFailed;
        private String RestoreFailed;

        /// <summary>
        /// Only the cancel button text is localized here; all other messages are cached by
        /// InitMessageString.
        /// </summary>
        public void InitMultiLanguage()
        {
            btn_Cancel.Text = ResourceManager.GetString("BusyProcess.btn_Cancel.Text");
        }

        /// <summary>
        /// 构造函数，初始化界面和消息字符串
        /// </summary>
        public BusyProcess()
        {
            InitializeComponent();
            InitMultiLanguage();
            comEvent = new ManualResetEvent(false);
            // Messages are read once and kept in fields, so the worker thread never has to do a
            // resource lookup itself.
            InitMessageString();
        }

        /// <summary>
        /// Start a thread to do the backup work.
        /// </summary>
        public void StartBackUp()
        {
            // Progress starts at zero, and cancelling stays disabled until the worker has
            // connected and passed the free-space check (see SetButtonEnabled).
            pBar.Value = 0;
            btn_Cancel.Enabled = false;
            lblMessage.Text = ResourceManager.GetString("BusyProcess.ConnectDataBaase.Message.Text");
            // The worker's Invoke/BeginInvoke need the window handle, which ShowDialog would make only later.
            IntPtr handle = this.Handle;
            // A new Thread is a foreground thread by default, so the process stays alive until the
            // worker returns.
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(DbBackUp);
            Thread backupWork = new Thread(threadStart);
            // info is passed as the thread argument, so reassigning the field after this call does
            // not affect the running backup.
            backupWork.Start(this.info);
        }

        /// <summary>
        /// this the thread method to backup database.
        /// </summary>
        /// <param name="dbInfo"></param>
        private void DbBackUp(Object dbInfo)
        {
            DataBaseInfo dbi = (DataBaseInfo)dbInfo;

            Backup sqlBackup = new Backup();
            Gback = sqlBackup;

            Server myServer=null;

            // The builder is used only to read the database name, which the size check, the backup
            // and the clear step all use.
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(dbi.ConnString);

            // Decides the second phase: it stays true only when the space check passed, no cancel
            // was seen and the backup raised no exception.
            bool bContinue = true;
            double dFreeSpace=0;
            
            try
            {
                //check disk space
                dFreeSpace = CommonFunction.GetDiskFreeSpace(dbi.BackUpFileName);
                // The SqlConnection is wrapped in a ServerConnection so SMO works over this
                // connection string; the finally block disconnects it.
                SqlConnection sqlConnection = new SqlConnection(dbi.ConnString);
                ServerConnection svrconn = new ServerConnection(sqlConnection);
                myServer = new Server(svrconn);
                myServer.ConnectionContext.Connect();
                double dDataBaseSize = 0;
                // The SMO collection indexer returns null for an unknown name, so a wrong
                // InitialCatalog ends in a NullReferenceException that the catch reports as a
                // backup failure.
                dDataBaseSize = myServer.Databases[sb.InitialCatalog].Size;
                // Free space and database size are compared as plain numbers, so both must use the
                // same unit; e.g. 500 free against a size of 800 shows NotEnoughSpace and skips
                // both the backup and the clear step, and equal values also count as too little.
                if (dFreeSpace > dDataBaseSize)
                {
                    // Since IsCancel is never reset, a dialog cancelled once skips the backup on
                    // any later StartBackUp call.
                    if (IsCancel == false)
                    {
                        //enable Cancel Button
                        this.SetButtonEnabled();

                        //backup database
                        sqlBackup.Action = BackupActionType.Database;
                        sqlBackup.Database = sb.InitialCatalog;

                        BackupDeviceItem bdItem = new BackupDeviceItem(dbi.BackUpFileName, DeviceType.File);
                        sqlBackup.Devices.Add(bdItem);
                        sqlBackup.BackupSetName = "QuavitoLis";
                        sqlBackup.BackupSetDescription = "Backup Quavitolis";
                        // Initialize = true overwrites any backup sets already in the file instead
                        // of appending to them.
                        sqlBackup.Initialize = true;
                        // Progress events are raised on this worker thread; PercentComplete moves
                        // them onto the progress bar.
                        sqlBackup.PercentComplete += new PercentCompleteEventHandler(this.PercentComplete);
                        // Blocks the worker until the backup finishes; a failure, or an abort from
                        // btn_Cancel_Click, is handled by the catch below.
                        sqlBackup.SqlBackup(myServer);
                        // ShowMessageBox uses Invoke, so the worker waits until the user dismisses
                        // the message; true disables the cancel button first, since Gback is about
                        // to be cleared.
                        ShowMessageBox(BackUpComplate,true);
                    }
                    else
                    {
                        bContinue = false;
                    }
                }
                else
                {
                    ShowMessageBox(NotEnoughSpace,true);
                    bContinue = false;
                }
            }
            catch (Exception e)
            {
                // After a cancel the resulting exception is only logged, so no failure message is
                // shown for an operation the user stopped; this box has no owner and is shown from
                // the worker thread.
                if (IsCancel == false)
                {
                    MessageBox.Show(BackUpFailed + e.Message, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                LogFile.WriteExceptionLog("ManualBackUp Failed", e);
                bContinue = false;
            }

            // From here on a cancel click aborts nothing; a click between btn_Cancel_Click's null
            // check and its Abort call is why that call catches NullReferenceException.
            Gback = null;
            try
            {
                if (bContinue == true)
                {
                    //using clear
                    if (IsClearTables == true)
                    {
                        // Asked on the worker thread with no owner window; only Yes runs the clear
                        // step, any other answer just closes the dialog.
                        if (DialogResult.Yes ==MessageBox.Show(ConfirmDeleteDataBase, HintCaption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            //修改说明
                            this.SetLableText();
                            // myServer is set here, because bContinue can only still be true after
                            // a successful connect.
                            Database myDb = myServer.Databases[sb.InitialCatalog];
                            // Runs the text ClearTable as a batch against the backed-up database,
                            // after SetLableText has queued the label change and disabled
                            // cancelling.
                            myDb.ExecuteNonQuery("ClearTable");
                            CloseWindows();
                        }
                        else
                        {
                            CloseWindows();
                        }
                    }
                    else
                    {
                        CloseWindows();
                    }
                }
                else
                {
                    CloseWindows();
                }
            }
            catch (Exception e)
            {
                LogFile.WriteExceptionLog("ClearTable Failed", e);
                MessageBox.Show(DeleteDataFailed, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Covers failures that happen before the Server object exists, where there is
                // nothing to disconnect.
                if (myServer != null)
                {
                    myServer.ConnectionContext.Disconnect();
                }
            }
        }

        /// <summary>
        /// Start a thread to do the restore work.
        /// </summary>
        public void StartRestore()
        {
            // Same setup as StartBackUp, but nothing in DbRestore enables the cancel button, so it
            // stays disabled for the whole restore.
            pBar.Value = 0;
            btn_Cancel.Enabled = false;
            lblMessage.Text = ResourceManager.GetString("BusyProcess.StartRestore.Message.Text");
            // The worker's Invoke/BeginInvoke need the window handle, which ShowDialog would make only later.
            IntPtr handle = this.Handle;
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(DbRestore);
            Thread backupWork = new Thread(threadStart);
            backupWork.Start(this.info);
        }

        /// <summary>
        /// this the thread method to Restore database.
        /// </summary>
        /// <param name="dbInfo"></param>
        private void DbRestore(Object dbInfo)
        {
            DataBaseInfo dbi = (DataBaseInfo)dbInfo;

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(dbi.ConnString);
            // The name is kept and then cleared from the builder, so the connection does not open
            // the database about to be replaced; e.g. Initial Catalog=Lab leaves orgString = "Lab"
            // and a connection with no catalog.
            string orgString = sb.InitialCatalog;
            sb.InitialCatalog = "";

            Restore sqlRestore = new Restore();

            Server myServer = null;
            GRstore = sqlRestore;
            try
            {

                // This same SqlConnection also carries the update script after the restore.
                SqlConnection sqlConnection = new SqlConnection(sb.ToString());
                ServerConnection svrconn = new ServerConnection(sqlConnection);
                myServer = new Server(svrconn);
                myServer.ConnectionContext.Connect();
                //kill process
                if (myServer.Databases[orgString] != null)
                {
                    // Sessions on the target database are ended first, because a database in use
                    // cannot be restored over; a database that does not exist yet is skipped here.
                    myServer.KillAllProcesses(orgString);

                }
                //restore
                if (IsCancel == false)
                {
                    sqlRestore.Action = RestoreActionType.Database;
                    sqlRestore.Database = orgString;

                    BackupDeviceItem bdItem = new BackupDeviceItem(dbi.BackUpFileName, DeviceType.File);
                    sqlRestore.Devices.Add(bdItem);
                    sqlRestore.PercentComplete += new PercentCompleteEventHandler(this.PercentComplete);
                    // ReplaceDatabase lets the restore overwrite an existing database of the same
                    // name.
                    sqlRestore.ReplaceDatabase = true;
                    // Blocks until the restore finishes; progress reaches the bar through
                    // PercentComplete.
                    sqlRestore.SqlRestore(myServer);
                    
                    //修改数据库脚本
                    string sqlFileName = IsCurrentEnglish() ? "QuavitoLisUpdateEnglish.sql" : "QuavitoLisUpdate.sql";
                    // GetSql returns null when the embedded script is missing or unreadable, and
                    // the update step is then skipped without an error.
                    string sqlString = GetSql(sqlFileName);
                    if (!string.IsNullOrEmpty(sqlString))
                    {
                        this.SetLableTextUpdate();

                        // The whole script is sent as a single command text with a 600-second
                        // timeout on the same connection SMO used.
                        SqlCommand myCommand = new SqlCommand(sqlString, sqlConnection);
                        myCommand.CommandType = CommandType.Text;
                        myCommand.CommandTimeout = 600;
                        myCommand.ExecuteNonQuery(); 
                    }

                    // False leaves the cancel button as it is; it is already disabled throughout a
                    // restore.
                    ShowMessageBox(RestoreComplete,false);
                    CloseWindows();
                }
                else
                {
                    CloseWindows();
                }

            }
            catch (Exception e)
            {
                // Any failure, whether in connecting, ending sessions, restoring or running the
                // script, is logged, shown and then closes the dialog.
                LogFile.WriteExceptionLog("Restore DataBase", e);
                MessageBox.Show(RestoreFailed+e.Message, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                CloseWindows();
            }
            finally
            {
                // GRstore is cleared only here, after both the restore and the script step.
                myServer.ConnectionContext.Disconnect();
                GRstore = null;
            }
        }

        /// <summary>
        /// Matches the Language app setting exactly, case included, against English; a missing key
        /// gives null and any exception gives false, so the non-English script is the fallback.
        /// </summary>
        private static Boolean IsCurrentEnglish()
        {
            try
            {
                string Language = string.Empty;
                Language = ConfigurationManager.AppSettings["Language"];
                return String.Equals("English", Language);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads an embedded resource named after the assembly as UTF-8: for assembly name A and
        /// strName X.sql it opens A.X.sql. A missing resource gives a null stream, the StreamReader
        /// constructor then throws, and the catch returns null.
        /// </summary>
        private String GetSql(string strName)
        {
            try
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                AssemblyName myAssemblyName = myAssembly.GetName();
                Stream sqlFile = myAssembly.GetManifestResourceStream(myAssemblyName.Name + "." + strName);
                StreamReader sr = new StreamReader(sqlFile, Encoding.UTF8);
                return sr.ReadToEnd();
            }
            catch
            {
                return null;
            }
        }   
        
        /// <summary>
        /// Called on the worker thread by SMO; it re-posts itself with BeginInvoke so the worker is
        /// not held up. The bar keeps its default maximum of 100, so higher values are clamped,
        /// e.g. 105 shows as 100.
        /// </summary>
        private void PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            if (pBar.InvokeRequired)
            {
                ProcComplete d = new ProcComplete(PercentComplete);
                object[] objs = new object[]{
                   sender,e
                };
                pBar.BeginInvoke(d, objs);
                return;
            }
            if (e.Percent >= 100)
            {
                pBar.Value = 100;
            }
            else
            {
                pBar.Value = e.Percent;
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void CloseWindows()
        {
            // From the worker it queues itself and returns at once, so the worker reaches its
            // finally block without waiting for the form to close.
            if (this.InvokeRequired)
            {
                CloseWindowsDele d = new CloseWindowsDele(CloseWindows);
                this.BeginInvoke(d);
                return;
            }

            // Every close reports Cancel, successful or not, so a caller of ShowDialog cannot tell
            // the outcome from the result.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="Text">消息</param>
        private void ShowMessageBox(String Text,bool IsDisableCancel)
        {
            // Unlike the other helpers this one uses Invoke, so the worker blocks until OK is
            // pressed and only afterwards queues CloseWindows.
            if (this.InvokeRequired)
            {
                ShowMessageBoxDel d = new ShowMessageBoxDel(ShowMessageBox);
                object[] objs = new object[] { 
                    Text,IsDisableCancel
                };
                this.Invoke(d, objs);
                return;
            }
            if (IsDisableCancel == true)
            {
                btn_Cancel.Enabled = false;
            }
            MessageBox.Show(this, Text, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 设置Label内容
        /// </summary>
        private void SetLableText()
        {
            // Queued with BeginInvoke, so the clear step starts without waiting; cancelling is
            // disabled because a click would no longer abort anything.
            if (this.InvokeRequired)
            {
                SetLableTextFunc d = new SetLableTextFunc(SetLableText);
                this.BeginInvoke(d);
                return;
            }
            String Text = ResourceManager.GetString("BusyProcess.ClearTable.Message.Text");
            lblMessage.Text = Text;
            btn_Cancel.Enabled = false;
        }

        /// <summary>
        /// 设置Label内容
        /// </summary>
        private void SetLableTextUpdate()
        {
            // Same as SetLableText but with the database-update message, shown while the
            // post-restore script runs.
            if (this.InvokeRequired)
            {
                SetLableTextFunc d = new SetLableTextFunc(SetLableTextUpdate);
                this.BeginInvoke(d);
                return;
            }
            String Text = ResourceManager.GetString("BusyProcess.UpDateDataBase.Message.Text");
            lblMessage.Text = Text;
            btn_Cancel.Enabled = false;
        }

        /// <summary>
        /// 启用Cancel按钮
        /// </summary>
        private void SetButtonEnabled()
        {
            // Called only once the free-space check passes, just before the backup starts; it is
            // the only place that enables cancelling.
            if (this.InvokeRequired)
            {
                SetButtonEnabledProc d = new SetButtonEnabledProc(SetButtonEnabled);
                this.BeginInvoke(d);
                return;
            }
            lblMessage.Text = ResourceManager.GetString("BusyProcess.StartBackUp.Message.Text");
            btn_Cancel.Enabled = true;
        }

        /// <summary>
        /// 初始化所有消息
        /// </summary>
        public void InitMessageString()
        {
            HintCaption = ResourceManager.GetString("MainForm.MessageCaption.Hint.Text");
            WarningCaption = ResourceManager.GetString("MainForm.MessageCaption.Warning.Text");
            BackUpComplate = ResourceManager.GetString("BusyProcess.BackUpComplate.Message.Text");
            NotEnoughSpace = ResourceManager.GetString("BusyProcess.NotEnoughSpace.Message.Text");
            RestoreComplete = ResourceManager.GetString("BusyProcess.RestoreComplate.Message.Text");
            ConfirmDeleteDataBase = ResourceManager.GetString("BusyProcess.ConfirmDeleteDataBase.Message.Text");
            DeleteDataFailed = ResourceManager.GetString("BusyProcess.DeleteDataFailed.Message.Text");

            String OrgInfo = ResourceManager.GetString("BusyProcess.OrgInfo.Text");

            BackUpFailed = ResourceManager.GetString("BusyProcess.BackUpFailed.Text");

            // The failure prefix is the failure text, a blank line, OrgInfo and a line break, so
            // the exception message appended when shown lands on its own line.
            BackUpFailed = BackUpFailed +"\r\n\r\n"+ OrgInfo + "\r\n";

            RestoreFailed = ResourceManager.GetString("BusyProcess.RestoreFailed.Text");

            RestoreFailed = RestoreFailed + "\r\n\r\n" + OrgInfo + "\r\n";


        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread; IsCancel is set before Abort so that the worker's catch sees
            // it and does not report the aborted backup as a failure.
            this.IsCancel = true;
            if (Gback != null)
            {
                lblMessage.Text = ResourceManager.GetString("BusyProcess.CancelOperation.Message.Text");
                try
                {

                    // Gback is read again here, so the worker may have set it to null after the
                    // check above; the NullReferenceException from that case is swallowed.
                    Gback.Abort();
                }
                catch(NullReferenceException )
                {
                }
            }
            // A running restore is not aborted; only the label changes.
            if (GRstore != null)
            {
                lblMessage.Text =ResourceManager.GetString("BusyProcess.CancelOperation.Message.Text");
            }     
        }
    }
}
