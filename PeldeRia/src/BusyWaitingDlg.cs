/*
 * Runs the DeleteResult stored procedure for a date range asynchronously while this borderless
 * dialog is shown, then reports the outcome and closes. The caller sets start, end and setting
 * before showing the form; Load starts the command, ADO.NET completes it on another thread through
 * HandleCallback, and CloseWindows marshals back to show the message held in Infomation.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quavito.DbOperation;
using System.Data.SqlClient;
using System.Data;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Xml.Serialization;

namespace PeldeRia
{
    public partial class BusyWaitingDlg : Form
    {
        delegate void CloseWindowsDele();

        /// <summary>
        /// Only the date part of each bound is sent, so a time such as 14:30 becomes midnight of
        /// the same day.
        /// </summary>
        public DateTime end;
        public DateTime start;
        /// <summary>
        /// Must be set before the form loads, because StartClean reads its connection string.
        /// </summary>
        public BackUpSetting setting = null;
        String Infomation="";
        String HintCaption;
        String CleanSuccess;
        String CleanFailed;
        String OrgInfo;

        public BusyWaitingDlg()
        {
            InitializeComponent();
            //init Multi-Language
            lblWaitingNotice.Text = ResourceManager.GetString("BusyWaitingDlg.lblWaitingNotice.Text");
            HintCaption = ResourceManager.GetString("MainForm.MessageCaption.Hint.Text");
            CleanSuccess = ResourceManager.GetString("BusyProcess.ClearResultSuccess.Message.Text");
            CleanFailed = ResourceManager.GetString("BusyProcess.ClearResultFailed.Text");
            OrgInfo = ResourceManager.GetString("BusyProcess.OrgInfo.Text");

            CleanFailed = CleanFailed + "\r\n\r\n" + OrgInfo + "\r\n";
        }

        public void StartClean()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(setting.BaseInfo.ConnString) ;
            // Required in the connection string before BeginExecuteNonQuery may be used on this
            // connection.
            sb.AsynchronousProcessing = true;
            SqlConnection sqlConnection = new SqlConnection(sb.ToString());

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = sqlConnection;
            myCommand.CommandText = "DeleteResult";
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter sp = new SqlParameter();
            sp.SqlDbType = SqlDbType.DateTime;
            sp.ParameterName = "@EndTime";
            sp.SqlValue = this.end.Date;
            myCommand.Parameters.Add(sp);
    
            sp = new SqlParameter();
            sp.SqlDbType = SqlDbType.DateTime;
            sp.ParameterName = "@StartTime";
            sp.SqlValue = this.start.Date;
            myCommand.Parameters.Add(sp);
    
            try {
                myCommand.Connection.Open();
                AsyncCallback callback = new AsyncCallback(HandleCallback);
                // The command is passed as state so the callback can end it and close its
                // connection; this method returns at once and the UI stays responsive.
                myCommand.BeginExecuteNonQuery(callback, myCommand);
            }
            catch (SqlException e) {
                         // Only a SqlException from opening or starting the command is caught
                         // here; the dialog then shows the error and closes.
                         Infomation = CleanFailed + e.Message; 
                CloseWindows();
            }
        }

        /// <summary>
        /// Runs on a background thread when the command ends; any error becomes the failure
        /// message, the connection is closed either way, and CloseWindows moves back to the UI
        /// thread.
        /// </summary>
        private void HandleCallback(IAsyncResult result)
        {
            SqlCommand myCommand = (SqlCommand)result.AsyncState;
            try {
                try {
                                   myCommand.EndExecuteNonQuery(result); 
                Infomation=CleanSuccess;
                }
                catch (Exception e) {
                     Infomation = CleanFailed + e.Message; 
                }
            }
            finally {
                if (myCommand.Connection != null) {
                    myCommand.Connection.Close();
                }
            }
            CloseWindows();
        }

        private void CloseWindows()
        {
            if (this.InvokeRequired)
            {
                CloseWindowsDele d = new CloseWindowsDele(CloseWindows);
                this.BeginInvoke(d);
                return;
            }
            pictureBox1.Enabled = false;
            MessageBox.Show(this, Infomation, HintCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void BusyWaitingDlg_Load(object sender, EventArgs e)
        {
            // Success is assumed until StartClean or the callback replaces the message.
            Infomation = CleanSuccess;
            StartClean();
        }

        /// <summary>
        /// Also sets the window title, which the constructor does not.
        /// </summary>
        public void InitMultiLanguage()
        {
            lblWaitingNotice.Text = ResourceManager.GetString("BusyWaitingDlg.lblWaitingNotice.Text");
            this.Text = ResourceManager.GetString("BusyWaitingDlg.Text");
        }

    }
}
