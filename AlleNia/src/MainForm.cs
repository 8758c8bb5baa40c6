/*
 * Main window of a tray-resident program that receives instrument results. It registers a
 * communication service, starts the data gatherers, and shows each sample as a block of rows in a
 * list. Raw text goes to a left pane and a newest-first log of saved samples to a right pane. The
 * public Display* methods may be called from other threads; they move to the window's thread with
 * Invoke before touching controls, and they share the per-instrument count table, the running
 * total and the clear-down counter. Two settings are read from the exe config in the constructor
 * and written back only on confirmed exit.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;

using System.Runtime.InteropServices;

namespace Quavito.AlleNia
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// ShowWindowAsync command that maximizes; ShowMaxWindow applies it to the handle it finds
		/// by caption.
		/// </summary>
		private const int SW_SHOWMAXIMIZED = 3;
		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool ShowWindowAsync(IntPtr hwnd, int nCmdShow);

		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetForegroundWindow(IntPtr hwnd);

		[DllImport("User32.dll")]
		private static extern IntPtr FindWindow(String lpClassName, String lpWindowName) ;  

        /// <summary>
        /// Matched in WndProc, and also sent by FormClosing so the window is hidden before the
        /// shutdown steps run.
        /// </summary>
        private const int WM_SYSCOMMAND = 274;
        private const int SC_MINIMIZE = 0xF020;

        /// <summary>
        /// Custom message whose lParam points at a MsgReConnect record naming an instrument;
        /// WndProc turns it into the retry question of ShowRepeatMsg.
        /// </summary>
        private const int WM_MSG_REPEAT = 1025;

        /// <summary>
        /// SendMessage is synchronous, so WndProc has handled the minimize before FormClosing moves
        /// on to stopping the gatherers.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Flashes the caption before the reconnect question is shown, in both branches of
        /// ShowRepeatMsg.
        /// </summary>
        [DllImport("User32")]
        public static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;

		private System.Windows.Forms.RichTextBox rtxtRecvBuf;
		private System.Windows.Forms.RichTextBox rtxtNotify;

		public delegate int ReConnectDelegate(ref InstrumentInfo instrument, out int result);
		/// <summary>
		/// Instrument name to a boxed int: samples received since start or since ResetCount.
		/// InitStatistic seeds a 0 for each instrument, and ModifyParaEventHandle keeps the keys in
		/// step with added, changed and deleted instruments.
		/// </summary>
		private System.Collections.Hashtable hashNameToCount = new System.Collections.Hashtable();

		private System.Windows.Forms.StatusBar statusBar = new System.Windows.Forms.StatusBar();
		private System.Windows.Forms.StatusBarPanel pnlOverlay = new System.Windows.Forms.StatusBarPanel();
		private System.Windows.Forms.StatusBarPanel pnlSampleTotal = new System.Windows.Forms.StatusBarPanel();
		private System.Windows.Forms.StatusBarPanel pnlDeviceInfo = new System.Windows.Forms.StatusBarPanel();

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ToolStripMenuItem tsmiDispMain;
		private System.Windows.Forms.ToolStripMenuItem tsmiExit;

		/// <summary>
		/// Both dialogs are built once and reused. samplePtnDlg collects the sample ID and time of
		/// every displayed block; commStateDlg holds one state row per instrument.
		/// </summary>
		private SamplePositionDlg samplePtnDlg = new SamplePositionDlg();
		private CommStateDlg commStateDlg = new CommStateDlg();

		/// <summary>
		/// When true the overlay panel shows the first line of the OverlayState resource, otherwise
		/// the second; it comes from the SameSampleNoSave setting.
		/// </summary>
		public bool SameNoSave = true;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCommu;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSystem;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPara;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemReadFile;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOverlay;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClearBuf;
		/// <summary>
		/// Samples received from instruments, summed over all instruments and shown in
		/// pnlSampleTotal; only InitStatistic sets it back to 0.
		/// </summary>
		private int totalCount;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPosition;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripButton toolStripBtnPosition;
		
		/// <summary>
		/// Number of display calls allowed before ClearDisplayData wipes the list, the position
		/// dialog and both text panes.
		/// </summary>
		private int MaxRecvCount = 1000;

		/// <summary>
		/// Set when service registration fails, so FormClosing lets the form close without asking.
		/// </summary>
		private bool bExistOne = false;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCommState;
		/// <summary>
		/// Set once exit is confirmed; the InstrumentInfo overload of DisplayData then returns
		/// without touching controls.
		/// </summary>
		private bool hasExit = false;

		private System.Threading.ManualResetEvent[] manualExitEvents = new System.Threading.ManualResetEvent[1];
		private int manualResetCount = 1;
		private System.Windows.Forms.ListView lstvDispData;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDispRecvData;

		/// <summary>
		/// Mirrors the DisplayRecvData menu check. When false, instrument data still updates the
		/// counters but adds no rows or text.
		/// </summary>
		private bool DispRecvData = false;
		/// <summary>
		/// Display calls since the last wipe; compared with MaxRecvCount.
		/// </summary>
		private int dispRecvCount = 0;
		/// <summary>
		/// True while the window is meant to sit in the taskbar. Load and a minimize clear it;
		/// ShowMaxWindow and the reconnect question set it.
		/// </summary>
		private bool showTask = false;

		private int manualIndex = 0;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow InitializeComponent, because it writes the Text of controls that method
			// creates.
			InitMultiLanguage();

			// Turns off the cross-thread check for all controls in the process; the Display
			// methods still marshal with Invoke.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;

			// The form starts out of the taskbar, so until ShowMaxWindow it is reached only
			// through the tray icon.
			this.ShowInTaskbar = false;
			// An empty rectangle at the origin selects the working area of the screen nearest that
			// point, so the form takes that screen's size less the taskbar.
			Rectangle rect = new Rectangle();
			this.Size = new System.Drawing.Size(Screen.GetWorkingArea(rect).Width, Screen.GetWorkingArea(rect).Height);
			
			// Needs the two menu items from InitializeComponent, since it sets their check state.
			LoadMenuSet();
		}

		/// <summary>
		/// Reads SameSampleNoSave and DisplayRecvData from the exe's appSettings. Values match
		/// case-sensitively: only "TRUE" and "FALSE" count, and anything else, such as "true",
		/// gives the default, which is TRUE for the first and FALSE for the second. A missing key
		/// is added with its default, and the file is saved once at the end; a failed save is only
		/// logged.
		/// </summary>
		private void LoadMenuSet()
		{
			bool bSave = false;
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

			//SameSampleNoSave
			if(config.AppSettings.Settings["SameSampleNoSave"] != null)//TRUE
			{
				switch(config.AppSettings.Settings["SameSampleNoSave"].Value)
				{
					case "TRUE":
						this.SameNoSave = true;
						break;
					case "FALSE":
						this.SameNoSave = false;
						break;
					default:
						this.SameNoSave = true;
						break;
				}
			}
			else
			{
				this.SameNoSave = true;
				config.AppSettings.Settings.Add("SameSampleNoSave", "TRUE");
				bSave = true;
			}

			//DisplayRecvData
			if(config.AppSettings.Settings["DisplayRecvData"] != null)//TRUE
			{
				switch(config.AppSettings.Settings["DisplayRecvData"].Value)
				{
					case "TRUE":
						this.DispRecvData = true;
						break;
					case "FALSE":
						this.DispRecvData = false;
						break;
					default:
						this.DispRecvData = false;
						break;
				}
			}
			else
			{
				this.DispRecvData = false;
				config.AppSettings.Settings.Add("DisplayRecvData", "FALSE");
				bSave = true;
			}

			// CreateStatusBar later reads SameNoSave back from this check state, so the check must
			// reflect the loaded value.
			this.ToolStripMenuItemOverlay.CheckState = this.SameNoSave == true ?  CheckState.Checked:CheckState.Unchecked;
			this.ToolStripMenuItemDispRecvData.CheckState = this.DispRecvData == true ?  CheckState.Checked:CheckState.Unchecked;

			if(bSave)
			{
				try
				{
					config.Save(ConfigurationSaveMode.Minimal);
				}
				catch(ConfigurationErrorsException ex)
				{
					ExceptionLog.WriteToLogFile(ex);
				}
			}
		}

		/// <summary>
		/// Writes both flags back as "TRUE" or "FALSE", adding a key again if it has disappeared
		/// since load, so the indexers below never return null. Only the confirmed-exit path of
		/// FormClosing calls it, so menu toggles persist only when the program is left that way.
		/// </summary>
		private void SaveMenuSet()
		{
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

			if(config.AppSettings.Settings["SameSampleNoSave"] == null)
			{
				config.AppSettings.Settings.Add("SameSampleNoSave", "TRUE");
			}
			if(config.AppSettings.Settings["DisplayRecvData"] == null)
			{	
				config.AppSettings.Settings.Add("DisplayRecvData", "FALSE");
			}

			config.AppSettings.Settings["SameSampleNoSave"].Value = this.SameNoSave == true ?  "TRUE":"FALSE";
			config.AppSettings.Settings["DisplayRecvData"].Value = this.DispRecvData == true ?  "TRUE":"FALSE";

			try
			{
				config.Save(ConfigurationSaveMode.Minimal);
			}
			catch(ConfigurationErrorsException ex)
			{
				ExceptionLog.WriteToLogFile(ex);
			}
		}

        private bool hasLoaded = false;

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Mono raises Load again each time the window handle is made anew (ShowInTaskbar set
            // in ShowMaxWindow); the start-up below runs once.
            if (hasLoaded)
            {
                return;
            }
            hasLoaded = true;
            // Starts hidden; the tray icon's double-click or its menu brings it up later.
            this.Visible = false;
            this.showTask = false;
            //-------------------------------有关COMM对象注册
            bool bReg = false;
            
            // Registration either returns false or throws; in both cases bReg stays false and the
            // form closes below without the exit question.
            try
            {
                bReg = RemoteComm.RemoteInterface.SetServiceComm();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
                MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

            if (!bReg)
            {
                // Makes FormClosing return at once instead of asking.
                bExistOne = true;
                Close();
                return;
            }
            //--------main ui

            string strCaptionFrm = ResourceManager.GetString("AlleNia.MainForm.Caption");
            this.Text = strCaptionFrm;

            // Runs after LoadMenuSet has set the overlay check, which it reads.
            CreateStatusBar();

            // The parser and the state dialog get this form before communication and the gatherers
            // are started.
            DataParse.SetMainForm(this);
            commStateDlg.SetMainForm(this);
            CommuncationApp.TheApp.Start();
            // InitStatistic walks InstrumentManager.instrumentList, so the list is read first.
            InstrumentManager.ReadInstrumentInfo();
            InitStatistic();
            commStateDlg.InitState();

            DataLocalSave.SetWorkDir();
            DataLocalSave.DeleteDatFile();

            // Remote message events are passed on to ProcessEvent through StateMessageEvent.
            RemoteComm.CommObjectComm.MessageEvent += new RemoteComm.MessageEventHandlerComm(StateMessageEvent);
            string strMidIP = "127.0.0.1";
            ProcessEvent.Init(strMidIP);
            ProcessEvent.StartSetEvent();

            // Gatherers are created and started last, after the counters, dialogs and event
            // handling are in place.
            DataGather.AddAllClient();
            DataGather.StartAll();
        }

        public void StateMessageEvent(bool isSet)
        {
            ProcessEvent.SetEventState(isSet);
        }

        /// <summary>
        /// Seeds a zero count for every configured instrument and resets the total. Two instruments
        /// with the same name make Hashtable.Add throw on the second; that error is logged and
        /// shown, the first entry stays, and the loop continues.
        /// </summary>
        private void InitStatistic()
		{
			int zero = 0;
			InstrumentInfo instrument;
			for(int i=0;i<InstrumentManager.instrumentList.Count;i++)
			{
				instrument = (InstrumentInfo)InstrumentManager.instrumentList[i];
				try//会抛出重复键 异常
				{
					hashNameToCount.Add(instrument.name, zero);
				}
				catch(Exception ex)
				{
					ExceptionLog.WriteToLogFile(ex);
					string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
					MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
			totalCount = 0;
		}

		/// <summary>
		/// Brings the form out of the tray. It puts the form back in the taskbar, makes it visible,
		/// then finds its top-level window by the Caption resource and maximizes it unless it is
		/// already maximized. FindWindow matches the caption that Form1_Load set; if no window has
		/// that caption the handle is zero and the maximize is skipped.
		/// </summary>
		private void ShowMaxWindow()
		{
            if (!this.ShowInTaskbar)
			{
                this.ShowInTaskbar = true;
			}
            if (!this.Visible)
			{
                this.Visible = true;
			}
			//如果窗口是最小化得到的，使窗口正常化
			string strCaption = ResourceManager.GetString("AlleNia.MainForm.Caption");
			IntPtr ipWindow = FindWindow(null, strCaption);
            if (this.WindowState != FormWindowState.Maximized && ipWindow != IntPtr.Zero)
			{
				ShowWindowAsync(ipWindow, SW_SHOWMAXIMIZED);
			}
			SetForegroundWindow(ipWindow);
			Activate();
            showTask = true;
		}

		private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			ShowMaxWindow();
		}

		/// <summary>
		/// Builds three panels: overlay state, sample total and last instrument (Spring lets the
		/// last fill the width). OverlayState holds two texts split at '\n'. A resource without a
		/// newline makes arrMsg[1] throw when SameNoSave is false; that error is logged and the
		/// panel stays blank. The total panel's tooltip keeps the start time.
		/// </summary>
		private void CreateStatusBar()
		{
			pnlOverlay.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			SameNoSave = (ToolStripMenuItemOverlay.CheckState != CheckState.Unchecked);
			string strMsg = ResourceManager.GetString("AlleNia.MainForm.OverlayState");
			string[] arrMsg;
			arrMsg = strMsg.Split('\n');
			try
			{
				if(SameNoSave)
				{
					pnlOverlay.Text = arrMsg[0];
				}
				else
				{
					pnlOverlay.Text = arrMsg[1];
				}
			}
			catch(Exception ex)
			{
				ExceptionLog.WriteToLogFile(ex);
			}
			pnlOverlay.AutoSize = StatusBarPanelAutoSize.Contents;

			pnlSampleTotal.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			pnlSampleTotal.ToolTipText = DateTime.Now.ToShortTimeString();
			string strSampleTotal = ResourceManager.GetString("AlleNia.MainForm.pnlSampleTotal.Text");
			pnlSampleTotal.Text = strSampleTotal;
			pnlSampleTotal.AutoSize = StatusBarPanelAutoSize.Contents;

			pnlDeviceInfo.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			pnlDeviceInfo.Text = "";
			pnlDeviceInfo.AutoSize = StatusBarPanelAutoSize.Spring;

			statusBar.ShowPanels = true;
			statusBar.Panels.Add(pnlOverlay);
			statusBar.Panels.Add(pnlSampleTotal);
			statusBar.Panels.Add(pnlDeviceInfo);
			this.Controls.Add(statusBar);
		}

		/// <summary>
		/// Flips the check, derives SameNoSave from it and rewrites the overlay panel as
		/// CreateStatusBar does; the new value reaches the config only through SaveMenuSet on exit.
		/// </summary>
		private void ToolStripMenuItemOverlay_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItemOverlay.CheckState = (ToolStripMenuItemOverlay.CheckState == CheckState.Checked)?CheckState.Unchecked:CheckState.Checked;
			SameNoSave = (ToolStripMenuItemOverlay.CheckState != CheckState.Unchecked);

			//update statusbar
			string strMsg = ResourceManager.GetString("AlleNia.MainForm.OverlayState");
			string[] arrMsg;
			arrMsg = strMsg.Split('\n');
			try
			{
				if(SameNoSave)
				{
					pnlOverlay.Text = arrMsg[0];
				}
				else
				{
					pnlOverlay.Text = arrMsg[1];
				}
			}
			catch(Exception ex)
			{
				ExceptionLog.WriteToLogFile(ex);
			}
		}

		private void tsmiDispMain_Click(object sender, System.EventArgs e)
		{
			ShowMaxWindow();
		}

		/// <summary>
		/// Close runs FormClosing, so the tray exit asks for confirmation like the menu exit.
		/// </summary>
		private void tsmiExit_Click(object sender, System.EventArgs e)
		{
			try
			{
                
				Close();
			}
			catch(Exception ex)
			{
				ExceptionLog.WriteToLogFile(ex);
				string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
				MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// On Yes the steps run in order. hasExit blocks later DisplayData updates, the minimize
		/// hides the window through WndProc, gatherers stop, the tray icon is hidden, settings are
		/// saved, then communication and the event thread stop. Environment.Exit(-1) ends the
		/// process without returning here. On No, Cancel keeps the program running.
		/// </summary>
		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(bExistOne)
			{
				return;
			}
		
			string strMessage = ResourceManager.GetString("AlleNia.MainForm.Exit.Message");
			string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exit.Caption");
			MessageBoxButtons btnButtons = MessageBoxButtons.YesNo;
			DialogResult result=MessageBox.Show(this,strMessage,strCaption,btnButtons,System.Windows.Forms.MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				hasExit = true;
				//最小化以实现自动解绑
				SendMessage(this.Handle, WM_SYSCOMMAND, SC_MINIMIZE, 0);
				DataGather.StopAll();
				this.notifyIcon1.Visible = false;
				SaveMenuSet();
                CommuncationApp.TheApp.Stop();
				ProcessEvent.StopThread();
                System.Environment.Exit(-1);
			}
			else
			{
				e.Cancel=true;
			}
		}

		/// <summary>
		/// The designer creates this menu item hidden, so the handler runs only if the item is made
		/// visible.
		/// </summary>
		private void ToolStripMenuItemReadFile_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog openFileDialog=new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Multiselect=false;
			openFileDialog.Filter="Text Files (*.txt)|*.txt";  
			openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath;
			openFileDialog.Title = ResourceManager.GetString("AlleNia.MainForm.ReadFile.Title");
			if(DialogResult.OK == openFileDialog.ShowDialog())
			{
				// The open dialog can change the current directory, so it is set back to the
				// startup path.
				System.IO.Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
				string filename = openFileDialog.FileName;
				if(filename!="")
					ReadDatFile(ref filename);
			}
		}

		/// <summary>
		/// Reads a saved data file. The header is: an int32 that must be 1 to 5, an int32 encode
		/// mode, a 100-byte name, a 300-byte UTF-8 type and 592 reserved bytes, 1000 bytes in all.
		/// Then come records, each an int32 length followed by that many bytes, until the end. Each
		/// record goes to LocalDataPrase with the header fields; if any record returns false, one
		/// warning appears after the whole file.
		/// </summary>
		private void ReadDatFile(ref string fileName)
		{
			bool bTrue = true;
			try
			{
				System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
				//如果文件刚打开，可以从文件中读取数据；但是如果文件刚创建完，
				//可能会出现从空的文件流中读取数据的错误
				fs.Seek(0, System.IO.SeekOrigin.Begin);
				int headSize = 0;
				int dataLen = 0;
				int encodeMode = 0;
				DataParse dataParse = new DataParse();
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				try
				{
					try
					{
						headSize = (int)br.ReadInt32();
				
						// A value outside 1..5 rejects the file before anything more is read; the
						// finally below closes the reader and stream again.
						if(headSize<1 || headSize>5)
						{
							string strErrorCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
							string strErrorString = ResourceManager.GetString("AlleNia.MainForm.ReadFile.Fail");
							System.Windows.Forms.MessageBox.Show(strErrorString, strErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							br.Close();
							fs.Close();
							return;
						}

						int nameLen = 100;
						int typeLen = 300;
						int reservedLen = 592;

						encodeMode = br.ReadInt32();

						byte[] b_name = br.ReadBytes(nameLen);
						// Text ends at the first zero byte: "ABC" then zero gives readposition 3
						// and "ABC". A field with a zero at index 0, or with none, leaves
						// readposition 0 and an empty string.
						int readposition = 0;
						for(int i=0;i<nameLen;i++)
						{
							if(b_name[i]==0)
							{
								readposition = i;
								break;
							}
						}
						string strName = encoding.GetString(b_name, 0, readposition);

						byte[] b_Type = br.ReadBytes(typeLen);
						readposition = 0;

						for(int i=0;i<typeLen;i++)
						{
							if(b_Type[i]==0)
							{
								readposition = i;
								break;
							}
						}
						System.Text.Encoding e_Type = System.Text.Encoding.GetEncoding("utf-8");
						string strType = e_Type.GetString(b_Type, 0, readposition);

						//保留位
						byte[] b_reserve = br.ReadBytes(reservedLen);

						try
						{
							// ReadInt32 throws at a cut-off length field; the catch below shows
							// the failure and the remaining records are not read.
							while(fs.Length!=fs.Position)//判断文件是否读完
							{
								dataLen= (int)br.ReadInt32();
								byte[] content_buffer = br.ReadBytes(dataLen);
				
								LocalDataHead localHead;
								localHead.InstrumentName = strType;
								localHead.InstrumentType = strName;
								localHead.Protocol = (int)headSize;
								localHead.EncodeMode = (int)encodeMode;

								// An exception from one record is logged and shown, and the loop
								// goes on to the next record.
								try
								{
									bool bDBTrue = true;
									bDBTrue = dataParse.LocalDataPrase(ref localHead, content_buffer, dataLen);
									if(bDBTrue == false)
									{
										bTrue = false;
									}
								}
								catch(Exception ex)
								{
									ExceptionLog.WriteToLogFile(ex);
									System.Windows.Forms.MessageBox.Show(ex.Message);
								}
							}
						}
						catch(Exception ex)
						{
							string strErrorCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
							string strErrorString = ResourceManager.GetString("AlleNia.MainForm.ReadFile.Fail");
							System.Windows.Forms.MessageBox.Show(strErrorString, strErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							ExceptionLog.WriteToLogFile(ex);
						}
					}
					catch(Exception ex)
					{
						string strErrorCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
						string strErrorString = ResourceManager.GetString("AlleNia.MainForm.ReadFile.Fail");
						System.Windows.Forms.MessageBox.Show(strErrorString, strErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						ExceptionLog.WriteToLogFile(ex);
					}
				}
				finally
				{
				    br.Close();
				    fs.Close();
				}
			}
			catch(Exception ex)
			{
				string strErrorCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
				string strErrorString = ResourceManager.GetString("AlleNia.MainForm.ReadFile.Fail");
				System.Windows.Forms.MessageBox.Show(strErrorString, strErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				ExceptionLog.WriteToLogFile(ex);
			}
			// Shown once, however many records failed.
			if(bTrue == false)
			{
				string strCaption = ResourceManager.GetString("AlleNia.MainForm.LoadDB.Caption");
				string strErrerMessage = ResourceManager.GetString("AlleNia.MainFrom.LocalDataInputDBError");
				MessageBox.Show(strErrerMessage, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		private void ToolStripMenuItemClearBuf_Click(object sender, System.EventArgs e)
		{
			rtxtRecvBuf.Clear();
		}

		private void ToolStripMenuItemPosition_Click(object sender, System.EventArgs e)
		{
			SamplePosition();
		}

		private void toolStripBtnPosition_Click(object sender, System.EventArgs e)
		{
			SamplePosition();
		}

		/// <summary>
		/// After OK, scans rows from the top for a sample ID and time that match the selection and
		/// a first column that is not blank; only the first row of each block gets the instrument
		/// name. It selects the match at zero-based orderNum. For example, with one sample shown
		/// three times and orderNum 1, the second block's head row is selected. With no match the
		/// selection is unchanged.
		/// </summary>
		private void SamplePosition()
		{
			DialogResult dr=samplePtnDlg.ShowDialog();
			if(dr == DialogResult.OK)
			{
				int num=0;
				for(int i=0;i<this.lstvDispData.Items.Count;i++)
				{
					ListViewItem listViewItem=this.lstvDispData.Items[i];
					if((samplePtnDlg.selSampleID == listViewItem.SubItems[1].Text) && (samplePtnDlg.selTime == listViewItem.SubItems[2].Text) && (listViewItem.SubItems[0].Text != ""))
					{
						if(num == samplePtnDlg.orderNum)
						{
							//自动选择sampleid所对应的数据
							this.lstvDispData.Focus();
							this.lstvDispData.Items[i].Selected = true;
							this.lstvDispData.EnsureVisible(i);
							break;
						}
						else
						{
							num++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Add puts the state row at the current end and starts the gatherer. Change stops and
		/// removes the old gatherer, puts the new state row at the old row's index, and restarts
		/// the count at 0. Del stops, removes and drops the count. A throwing step skips the rest
		/// of its case; the error is logged and shown.
		/// </summary>
		public void ModifyParaEventHandle(ModifyType flag, InstrumentInfo curInstrument, InstrumentInfo oldInstrument)
		{
			//par control add or delete 
			int insCount,i;
			string strMessageBoxCaption;
			try
			{
				switch(flag)
				{
					case ModifyType.Add:
						// A duplicate name throws here, before any row or gatherer is added.
						hashNameToCount.Add(curInstrument.name, 0);
						insCount = commStateDlg.GetInstrumentCount();
						commStateDlg.AddInstrumentToList(ref curInstrument, insCount);
						DataGather.AddClient(ref curInstrument);
						DataGather.StartOne(ref curInstrument);
						break;
					case ModifyType.Change:
						i=0;
						DataGather.StopOne(ref oldInstrument);
						DataGather.RemoveClient(ref oldInstrument);
						i = commStateDlg.RemoveInstrumentFromList(ref oldInstrument);
						// Remove before Add, so a change that keeps the same name does not hit a
						// duplicate key.
						hashNameToCount.Remove(oldInstrument.name);
						hashNameToCount.Add(curInstrument.name, 0);
						commStateDlg.AddInstrumentToList(ref curInstrument, i);
						DataGather.AddClient(ref curInstrument);
						DataGather.StartOne(ref curInstrument);
						break;
					case ModifyType.Del:
						DataGather.StopOne(ref curInstrument);
						DataGather.RemoveClient(ref curInstrument);
						commStateDlg.RemoveInstrumentFromList(ref curInstrument);
						hashNameToCount.Remove(curInstrument.name);
						break;
				}
			}
			catch(Exception ex)
			{
				strMessageBoxCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
				ExceptionLog.WriteToLogFile(ex);
				MessageBox.Show(ex.Message, strMessageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		private void ToolStripMenuItemAbout_Click(object sender, System.EventArgs e)
		{
            LabInfoSystem.UI.About.AboutDialog formAbout = new LabInfoSystem.UI.About.AboutDialog();
			formAbout.ShowDialog();
		}

		private void ToolStripMenuItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    // The base handles the command first, so the minimize itself happens; hiding
                    // afterwards sends the window to the tray.
                    base.WndProc(ref m);
                    // Reached from the title bar and from FormClosing's SendMessage.
                    if (((int)m.WParam) == SC_MINIMIZE)
                    {
                        this.Visible = false;
                        this.showTask = false;
                        return;
                    }
                    break;
                case WM_MSG_REPEAT:             
                    // Mono: its X11 driver sends its own WM_MOUSE_ENTER under this number (WM_USER+1),
                    // from its message loop and with any lParam; that one goes to the base.
                    if (IsFromMonoMessageLoop())
                    {
                        base.WndProc(ref m);
                        break;
                    }
                    IntPtr wParam = (IntPtr)m.WParam;
                    MsgReConnect msgReConnect=new MsgReConnect();
                    Type structType=msgReConnect.GetType();                   
                    // GetLParam marshals the record at lParam into a managed copy. Its name is
                    // then looked up, and unknown names are ignored.
                    msgReConnect = (MsgReConnect)m.GetLParam(structType);
                    InstrumentInfo instrument = new InstrumentInfo();
                    bool bResult = InstrumentManager.GetByName(ref msgReConnect.instrumnetName, ref instrument);
                    if (bResult)
                    {
                        ShowRepeatMsg(ref instrument);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

		/// <summary>
		/// Mono: true when the message being handled came from the message loop (XplatUI's
		/// DispatchMessage calling NativeWindow.WndProc), not from a SendMessage call.
		/// </summary>
		private static bool IsFromMonoMessageLoop()
		{
			// Walks outward from the innermost frame. The first NativeWindow.WndProc frame
			// decides: true only if its caller is DispatchMessage. With no such frame the result
			// is false, and the message is handled as a reconnect request.
			System.Diagnostics.StackFrame[] frames = new System.Diagnostics.StackTrace().GetFrames();
			for (int i = 0; i + 1 < frames.Length; i++)
			{
				if (frames[i].GetMethod().DeclaringType == typeof(NativeWindow) && frames[i].GetMethod().Name == "WndProc")
				{
					return frames[i + 1].GetMethod().Name == "DispatchMessage";
				}
			}
			return false;
		}

		private void ToolStripMenuItemCommState_Click(object sender, System.EventArgs e)
		{
			commStateDlg.ShowDialog();
		}

		/// <summary>
		/// Decodes the bytes as ASCII, so bytes above 0x7F become '?', and appends them to the raw
		/// pane. It does not count or clear anything.
		/// </summary>
		public void DisplayQcData(ref DispDataPara disData)
		{
			// Mono: its X11 driver hangs when a control is changed from a reader thread, so the
			// Display* calls are passed to the window's thread.
			if(InvokeRequired)
			{
				// Invoke blocks the calling thread until the window's thread has run this method.
				Invoke(new DisplayQcDataDelegate(DisplayQcData), disData);
				return;
			}
			lock(this)
			{
				//定义一个ASCII编码的对象       
				System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding();
				//将接收到的数据解码成字符串
				string qcHead;
				qcHead = encoding.GetString(disData.dataBuf, 0, disData.dataLen);
				rtxtRecvBuf.AppendText(qcHead);
			}
		}

		private delegate void DisplayQcDataDelegate(ref DispDataPara disData);
		private delegate void DisplayDataDelegate(ref DispDataPara disData, ref InstrumentInfo instrument);
		private delegate void DisplayDataArgDelegate(ref DispDataPara disData, ProcessArg stArg);
		private delegate void DisplayStateDelegate(ref InstrumentInfo instrument, CommuState state, int errorCode);

		/// <summary>
		/// When DispRecvData is on, it wipes the display if due, adds the rows, records the sample
		/// in the position dialog, appends the raw text and prepends a saved notice. The counters,
		/// status panels and state dialog are updated in either case.
		/// </summary>
		public void DisplayData(ref DispDataPara disData, ref InstrumentInfo instrument)
		{
			if(InvokeRequired)
			{
				Invoke(new DisplayDataDelegate(DisplayData), disData, instrument);
				return;
			}
			if(hasExit)
			{
				return;
			}
			try
			{
				lock(this)
				{
					if(DispRecvData)
					{
						//clear data
						ClearDisplayData();
						this.lstvDispData.BeginUpdate();
						// Each row is inserted at index 0, so walking backwards keeps the original
						// order: paras A,B,C insert C, then B, then A, and show A,B,C on top, with
						// A bold and named.
						for(int i=disData.paras.Length-1; i>=0; i--)
						{
							ListViewItem item=new ListViewItem();
							item.SubItems.Clear();
							if(i == 0)
							{
								item.Font=new System.Drawing.Font(item.Font,item.Font.Style|System.Drawing.FontStyle.Bold);
								item.SubItems[0].Text=disData.instrumentName;
							}
							else
							{
								item.SubItems[0].Text="";
							}
							
							item.SubItems.Add(disData.sampleID);
							item.SubItems.Add(disData.checkTime);
							item.SubItems.Add(disData.paras[i].name);
							item.SubItems.Add(disData.paras[i].value);
							// A null range, or one containing '*', shows as a blank cell.
							if(disData.paras[i].range != null)
							{
								if(disData.paras[i].range.Contains("*"))
								{
									item.SubItems.Add("");
								}
								else
								{
									item.SubItems.Add(disData.paras[i].range);
								}
							}
							else
							{
								item.SubItems.Add("");
							}
							item.SubItems.Add(disData.workMode);

							try
							{
								lstvDispData.Items.Insert(0, item);
							}
							catch(Exception ex)
							{
								ExceptionLog.WriteToLogFile(ex);
								string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
								MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							}
						}
                        this.lstvDispData.EndUpdate();
						samplePtnDlg.AddItem(ref disData.sampleID, ref disData.checkTime);

						//display recv crude data
						string strCurBuf = "";
						try
						{
							// encodeMode 0 decodes as GB2312 and 1 as UTF-8. Any other value, or a
							// decode error (logged), appends an empty string.
							switch(instrument.encodeMode)
							{
								case 0:
									System.Text.Encoding e = System.Text.Encoding.GetEncoding("gb2312");
									strCurBuf = e.GetString(disData.dataBuf, 0, disData.dataLen);
									break;
								case 1:
									System.Text.Encoding e1 = System.Text.Encoding.GetEncoding("utf-8");
									strCurBuf = e1.GetString(disData.dataBuf, 0, disData.dataLen);
									break;
								default:
									break;
							}
						}
						catch(Exception ex)
						{
							ExceptionLog.WriteToLogFile(ex);
						}
						rtxtRecvBuf.AppendText(strCurBuf);

						//saving sampleid
						string strNotify = rtxtNotify.Text;
						rtxtNotify.Clear();
						string strMsg = ResourceManager.GetString("AlleNia.MainFrom.Notify.Sample");
						string strMsg1 = ResourceManager.GetString("AlleNia.MainFrom.Notify.Saved");
						string strAllMsg = strMsg + "(" + disData.sampleID +")"+ strMsg1 + "\r\n";
						rtxtNotify.AppendText(strAllMsg + strNotify);
					}

					int curNameCount = 0;
					try
					{
						// For a name missing from the table the indexer returns null and the
						// unboxing throws; after the log curNameCount is 0, so the device panel is
						// not changed and RefreshState gets 0.
						curNameCount = (int )hashNameToCount[disData.instrumentName];
						curNameCount += 1;
						hashNameToCount[disData.instrumentName]=curNameCount;
					}
					catch(Exception ex)
					{
						ExceptionLog.WriteToLogFile(ex);
					}

					// The total rises even when the name lookup above failed.
					totalCount += 1;
					string strSampleTotal = ResourceManager.GetString("AlleNia.MainFrom.SampleTotal");
					this.pnlSampleTotal.Text= strSampleTotal + totalCount.ToString();
					string strInterface = "";
					// Interface text is "address  port" for network mode and the COM name for
					// serial mode; other modes leave it empty.
					if(instrument.commuMode == CommuMode.NetMode)
					{
						strInterface = instrument.netInterfacePara.ipAddress + "  " + instrument.netInterfacePara.port.ToString();
					}
					if(instrument.commuMode == CommuMode.ComMode)
					{
						strInterface = instrument.comInterfacePara.comNum;
					}
					if(curNameCount!=0)//时间上可能比disdata.paradata快
					{
						this.pnlDeviceInfo.Text = disData.instrumentName + "(" + strInterface + "): " + curNameCount.ToString();
					}
					commStateDlg.RefreshState(ref disData.instrumentName, curNameCount);
				}
			}
			catch(Exception ex)
			{
				ExceptionLog.WriteToLogFile(ex);
			}
		}

		/// <summary>
		/// Rows are shown when the data did not come from an instrument, or when DispRecvData is
		/// on. Counters move only for instrument data. The encoding comes from stArg.encode with
		/// the same 0/1 rule as the overload above.
		/// </summary>
		public void DisplayData(ref DispDataPara disData, ProcessArg stArg)
		{
			if(InvokeRequired)
			{
				Invoke(new DisplayDataArgDelegate(DisplayData), disData, stArg);
				return;
			}
			bool IsDisplay = true;
			if(stArg.bFromInstrument && !DispRecvData)
			{
				IsDisplay = false;
			}

			lock(this)
			{
				//display data
				if(IsDisplay)
				{
					//clear data
					ClearDisplayData();
					this.lstvDispData.BeginUpdate();
					for(int i=disData.paras.Length-1; i>=0; i--)
					{
						ListViewItem item=new ListViewItem();
						item.SubItems.Clear();
						if(i == 0)
						{
							item.Font=new System.Drawing.Font(item.Font,item.Font.Style|System.Drawing.FontStyle.Bold);
							item.SubItems[0].Text=stArg.InstrumentName;
						}
						else
						{
							item.SubItems[0].Text="";
						}
						
						item.SubItems.Add(disData.sampleID);
						item.SubItems.Add(disData.checkTime);
						item.SubItems.Add(disData.paras[i].name);
						item.SubItems.Add(disData.paras[i].value);
						if(disData.paras[i].range != null)
						{
							if(disData.paras[i].range.Contains("*"))
							{
								item.SubItems.Add("");
							}
							else
							{
								item.SubItems.Add(disData.paras[i].range);
							}
						}
						else
						{
							item.SubItems.Add("");
						}
						item.SubItems.Add(disData.workMode);

						try
						{
							this.lstvDispData.Items.Insert(0, item);
						}
						catch(Exception ex)
						{
							string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
							ExceptionLog.WriteToLogFile(ex);
							MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}
					this.lstvDispData.EndUpdate();
					
					samplePtnDlg.AddItem(ref disData.sampleID, ref disData.checkTime);

					//display recv crude data
					string strCurBuf = "";
					try
					{
						switch(stArg.encode)
						{
							case 0:
								System.Text.Encoding e = System.Text.Encoding.GetEncoding("gb2312");
								strCurBuf = e.GetString(disData.dataBuf, 0, disData.dataLen);
								break;
							case 1:
								System.Text.Encoding e1 = System.Text.Encoding.GetEncoding("utf-8");
								strCurBuf = e1.GetString(disData.dataBuf, 0, disData.dataLen);
								break;
							default:
								break;
						}
					}
					catch(Exception ex)
					{
						ExceptionLog.WriteToLogFile(ex);
					}
					rtxtRecvBuf.AppendText(strCurBuf);

					//saving sampleid
					string strNotify = rtxtNotify.Text;
					rtxtNotify.Clear();
					string strMsg = ResourceManager.GetString("AlleNia.MainFrom.Notify.Sample");
					string strMsg1 = ResourceManager.GetString("AlleNia.MainFrom.Notify.Saved");
					string strAllMsg = strMsg + "(" + disData.sampleID +")"+ strMsg1 + "\r\n";
					rtxtNotify.AppendText(strAllMsg + strNotify);
				}

				if(stArg.bFromInstrument)
				{
					int curNameCount = 0;
					try
					{
						curNameCount = (int)hashNameToCount[disData.instrumentName];
						curNameCount += 1;
						hashNameToCount[disData.instrumentName]=curNameCount;
					}
					catch(Exception ex)
					{
						ExceptionLog.WriteToLogFile(ex);
					}
					totalCount += 1;
					string strSampleTotal = ResourceManager.GetString("AlleNia.MainFrom.SampleTotal");
					this.pnlSampleTotal.Text= strSampleTotal + totalCount.ToString();
					string strInterface = "";
					if(stArg.enCommMode == CommuMode.NetMode)
					{
						strInterface = stArg.strIPAddress + "  " + stArg.nPort.ToString();
					}
					if(stArg.enCommMode == CommuMode.ComMode)
					{
						strInterface = stArg.strComNum;
					}
					if(curNameCount!=0)//时间上可能比disdata.paradata快
					{
						this.pnlDeviceInfo.Text = disData.instrumentName + "(" + strInterface + "): " + curNameCount.ToString();
					}
					commStateDlg.RefreshState(ref disData.instrumentName, curNameCount);
				}
			}
		}

		/// <summary>
		/// Used for file data. It has no Invoke check, always displays, and never touches the
		/// counters. The encoding follows the file header's EncodeMode.
		/// </summary>
		public void DisplayData(ref DispDataPara disData, ref LocalDataHead localHead)
		{
			//display data
			lock(this)
			{
				//clear data
				ClearDisplayData();
				this.lstvDispData.BeginUpdate();
				for(int i=disData.paras.Length-1; i>=0; i--)
				{
					ListViewItem item=new ListViewItem();
					item.SubItems.Clear();
					if(i == 0)
					{
						item.Font=new System.Drawing.Font(item.Font,item.Font.Style|System.Drawing.FontStyle.Bold);
						item.SubItems[0].Text=localHead.InstrumentName;
					}
					else
					{
						item.SubItems[0].Text="";
					}
					
					item.SubItems.Add(disData.sampleID);
					item.SubItems.Add(disData.checkTime);
					item.SubItems.Add(disData.paras[i].name);
					item.SubItems.Add(disData.paras[i].value);
					if(disData.paras[i].range != null)
					{
						if(disData.paras[i].range.Contains("*"))
						{
							item.SubItems.Add("");
						}
						else
						{
							item.SubItems.Add(disData.paras[i].range);
						}
					}
					else
					{
						item.SubItems.Add("");
					}
					item.SubItems.Add(disData.workMode);
					try
					{
						this.lstvDispData.Items.Insert(0, item);
					}
					catch(Exception ex)
					{
						string strCaption = ResourceManager.GetString("AlleNia.MainForm.Exception");
						ExceptionLog.WriteToLogFile(ex);
						MessageBox.Show(ex.Message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					}
				}
				this.lstvDispData.EndUpdate();

				samplePtnDlg.AddItem(ref disData.sampleID, ref disData.checkTime);

				//display recv crude data
				string strCurBuf = "";
				try
				{
					switch(localHead.EncodeMode)
					{
						case 0:
							System.Text.Encoding e = System.Text.Encoding.GetEncoding("gb2312");
							strCurBuf = e.GetString(disData.dataBuf, 0, disData.dataLen);
							break;
						case 1:
							System.Text.Encoding e1 = System.Text.Encoding.GetEncoding("utf-8");
							strCurBuf = e1.GetString(disData.dataBuf, 0, disData.dataLen);
							break;
						default:
							break;
					}
				}
				catch(Exception ex)
				{
					ExceptionLog.WriteToLogFile(ex);
				}
				rtxtRecvBuf.AppendText(strCurBuf);

				//saving sampleid
				string strNotify = rtxtNotify.Text;
				rtxtNotify.Clear();
				string strMsg = ResourceManager.GetString("AlleNia.MainFrom.Notify.Sample");
				string strMsg1 = ResourceManager.GetString("AlleNia.MainFrom.Notify.Saved");
				string strAllMsg = strMsg + "(" + disData.sampleID +")"+ strMsg1 + "\r\n";
				rtxtNotify.AppendText(strAllMsg + strNotify);
			}
		}

		/// <summary>
		/// Moves to the window's thread, then hands the state to the state dialog.
		/// </summary>
		public void DisplayState(ref InstrumentInfo instrument, CommuState state, int errorCode)
		{
			if(InvokeRequired)
			{
				Invoke(new DisplayStateDelegate(DisplayState), instrument, state, errorCode);
				return;
			}
			commStateDlg.SetCommuState(ref instrument, state, errorCode);
		}

		/// <summary>
		/// Setting through the indexer adds the key if it is absent, so this also registers an
		/// unknown name with 0.
		/// </summary>
		public void ResetCount(ref string name)
		{
			hashNameToCount[name] = 0;
		}

		/// <summary>
		/// Toggles the check and the flag; it is written to the config only by SaveMenuSet on exit.
		/// </summary>
		private void ToolStripMenuItemDispRecvData_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItemDispRecvData.CheckState = (ToolStripMenuItemDispRecvData.CheckState == CheckState.Checked)?CheckState.Unchecked:CheckState.Checked;
			DispRecvData = (ToolStripMenuItemDispRecvData.CheckState == CheckState.Checked)?true:false;
		}

		/// <summary>
		/// Called before each block is added and counts calls, not rows. On the 1001st call since
		/// the last wipe, the count exceeds 1000: the list, the position dialog entries and both
		/// panes are cleared and the count goes to 0. The block being added then appears alone.
		/// </summary>
		private void ClearDisplayData()
		{
			dispRecvCount++;
			if(dispRecvCount > MaxRecvCount)
			{
			    lstvDispData.Items.Clear();
				samplePtnDlg.Clear();
				rtxtRecvBuf.Clear();
				rtxtNotify.Clear();
				dispRecvCount = 0;
			}		
		}

        /// <summary>
        /// Picks the question text by communication mode; other modes give the name with empty
        /// text. If the state dialog is showing, it owns the question. Otherwise this form owns it
        /// and is first made visible, minimized and in the taskbar when it was hidden or minimized.
        /// Yes resets retryTimes and starts that instrument's gatherer again.
        /// </summary>
        private void ShowRepeatMsg(ref InstrumentInfo instrument)
        {
            string strConnect = "";
            string strCaption = ResourceManager.GetString("AlleNia.CommStateDlg.RepeatConnect.Caption");
            if (instrument.commuMode == CommuMode.ComMode)
            {
                strConnect = ResourceManager.GetString("AlleNia.CommStateDlg.RepeatConnectCom.Message");				
            }
            if (instrument.commuMode == CommuMode.NetMode)
            {
                strConnect = ResourceManager.GetString("AlleNia.CommStateDlg.RepeatConnect.Message");
            }
            DialogResult dr;
            if(commStateDlg.StateShow)
            {
                FlashWindow(this.Handle, true);
                dr = MessageBox.Show(commStateDlg, instrument.name + " " + strConnect, strCaption, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);               				
            }
            else
            {
                if (!this.showTask || this.WindowState == FormWindowState.Minimized)
                {
                    this.Visible = true;
                    this.WindowState = FormWindowState.Minimized;
                    if (!this.ShowInTaskbar)
                    {
                        this.ShowInTaskbar = true;
                    }
                    this.Focus();
                    this.Activate();
                }
                FlashWindow(this.Handle, true);
                dr = MessageBox.Show(this, instrument.name + " " + strConnect, strCaption, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                this.showTask = true;
            }
            if (dr == DialogResult.Yes)
            {
                instrument.retryTimes = 0;
                DataGather.StartOne(ref instrument);
            }
        }

        /// <summary>
        /// Replaces the designer texts with resource strings. The form's Text set here is replaced
        /// in Form1_Load by the Caption resource, and ShowMaxWindow searches for that caption.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.toolStrip1.Text = ResourceManager.GetString("MainForm.toolStrip1.Text");
            this.toolStripLabel1.Text = ResourceManager.GetString("MainForm.toolStripLabel1.Text");
            this.toolStripLabel2.Text = ResourceManager.GetString("MainForm.toolStripLabel2.Text");
            this.toolStripBtnPosition.Text = ResourceManager.GetString("MainForm.toolStripBtnPosition.Text");
            this.rtxtRecvBuf.Text = ResourceManager.GetString("MainForm.rtxtRecvBuf.Text");
            this.columnHeader1.Text = ResourceManager.GetString("MainForm.columnHeader1.Text");
            this.columnHeader2.Text = ResourceManager.GetString("MainForm.columnHeader2.Text");
            this.columnHeader3.Text = ResourceManager.GetString("MainForm.columnHeader3.Text");
            this.columnHeader4.Text = ResourceManager.GetString("MainForm.columnHeader4.Text");
            this.columnHeader5.Text = ResourceManager.GetString("MainForm.columnHeader5.Text");
            this.columnHeader6.Text = ResourceManager.GetString("MainForm.columnHeader6.Text");
            this.columnHeader7.Text = ResourceManager.GetString("MainForm.columnHeader7.Text");
            this.rtxtNotify.Text = ResourceManager.GetString("MainForm.rtxtNotify.Text");
            this.menuStrip1.Text = ResourceManager.GetString("MainForm.menuStrip1.Text");
            this.ToolStripMenuItemCommu.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemCommu.Text");
            this.ToolStripMenuItemReadFile.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemReadFile.Text");
            this.ToolStripMenuItemClearBuf.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemClearBuf.Text");
            this.ToolStripMenuItemPosition.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemPosition.Text");
            this.ToolStripMenuItemSystem.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemSystem.Text");
            this.ToolStripMenuItemCommState.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemCommState.Text");
            this.ToolStripMenuItemAbout.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemAbout.Text");
            this.ToolStripMenuItemExit.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemExit.Text");
            this.ToolStripMenuItemPara.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemPara.Text");
            this.ToolStripMenuItemOverlay.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemOverlay.Text");
            this.ToolStripMenuItemDispRecvData.Text = ResourceManager.GetString("MainForm.ToolStripMenuItemDispRecvData.Text");
            this.tsmiDispMain.Text = ResourceManager.GetString("MainForm.tsmiDispMain.Text");
            this.tsmiExit.Text = ResourceManager.GetString("MainForm.tsmiExit.Text");
            this.notifyIcon1.Text = ResourceManager.GetString("MainForm.notifyIcon1.Text");
            this.Text = ResourceManager.GetString("MainForm.Text");
        }

		/// <summary>
		/// Disposes the designer container with the tray icon and context menu; controls added to
		/// Controls, the status bar included, are disposed by the base call.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripBtnPosition = new System.Windows.Forms.ToolStripButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.rtxtRecvBuf = new System.Windows.Forms.RichTextBox();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.lstvDispData = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.rtxtNotify = new System.Windows.Forms.RichTextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ToolStripMenuItemCommu = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemReadFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemClearBuf = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemCommState = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemPara = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemOverlay = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemDispRecvData = new System.Windows.Forms.ToolStripMenuItem();
			this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiDispMain = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.toolStrip1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.ContextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripLabel2,
            this.toolStripBtnPosition});
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(994, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(276, 22);
			this.toolStripLabel1.Text = "                                                                   ";
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(296, 22);
			this.toolStripLabel2.Text = "                                                                        ";
			// 
			// toolStripBtnPosition
			// 
			this.toolStripBtnPosition.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnPosition.Image")));
			this.toolStripBtnPosition.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnPosition.Name = "toolStripBtnPosition";
			this.toolStripBtnPosition.Size = new System.Drawing.Size(88, 22);
			this.toolStripBtnPosition.Text = "标本定位";
			this.toolStripBtnPosition.Click += new System.EventHandler(this.toolStripBtnPosition_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 49);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.rtxtRecvBuf);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(994, 623);
			this.splitContainer1.SplitterDistance = 268;
			this.splitContainer1.TabIndex = 1;
			// 
			// rtxtRecvBuf
			// 
			this.rtxtRecvBuf.BackColor = System.Drawing.SystemColors.Window;
			this.rtxtRecvBuf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtxtRecvBuf.Location = new System.Drawing.Point(0, 0);
			this.rtxtRecvBuf.Name = "rtxtRecvBuf";
			this.rtxtRecvBuf.ReadOnly = true;
			this.rtxtRecvBuf.Size = new System.Drawing.Size(268, 623);
			this.rtxtRecvBuf.TabIndex = 0;
			this.rtxtRecvBuf.Text = "";
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.lstvDispData);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.rtxtNotify);
			this.splitContainer2.Size = new System.Drawing.Size(722, 623);
			this.splitContainer2.SplitterDistance = 545;
			this.splitContainer2.TabIndex = 0;
			// 
			// lstvDispData
			// 
			this.lstvDispData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
			this.lstvDispData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstvDispData.FullRowSelect = true;
			this.lstvDispData.Location = new System.Drawing.Point(0, 0);
			this.lstvDispData.MultiSelect = false;
			this.lstvDispData.Name = "lstvDispData";
			this.lstvDispData.Size = new System.Drawing.Size(545, 623);
			this.lstvDispData.TabIndex = 1;
			this.lstvDispData.UseCompatibleStateImageBehavior = false;
			this.lstvDispData.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "仪器名称";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "标本号";
			this.columnHeader2.Width = 130;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "检验时间";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "回传标志";
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "检验结果";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "参考范围";
			this.columnHeader6.Width = 100;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "工作模式";
			this.columnHeader7.Width = 140;
			// 
			// rtxtNotify
			// 
			this.rtxtNotify.BackColor = System.Drawing.SystemColors.Window;
			this.rtxtNotify.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtxtNotify.Location = new System.Drawing.Point(0, 0);
			this.rtxtNotify.Name = "rtxtNotify";
			this.rtxtNotify.ReadOnly = true;
			this.rtxtNotify.Size = new System.Drawing.Size(173, 623);
			this.rtxtNotify.TabIndex = 0;
			this.rtxtNotify.Text = "";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCommu,
            this.ToolStripMenuItemSystem,
            this.ToolStripMenuItemPara});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(994, 24);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ToolStripMenuItemCommu
			// 
			this.ToolStripMenuItemCommu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemReadFile,
            this.ToolStripMenuItemClearBuf,
            this.ToolStripMenuItemPosition});
			this.ToolStripMenuItemCommu.Name = "ToolStripMenuItemCommu";
			this.ToolStripMenuItemCommu.Size = new System.Drawing.Size(98, 20);
			this.ToolStripMenuItemCommu.Text = "通信数据(&D)";
			// 
			// ToolStripMenuItemReadFile
			// 
			this.ToolStripMenuItemReadFile.Name = "ToolStripMenuItemReadFile";
			this.ToolStripMenuItemReadFile.Size = new System.Drawing.Size(167, 22);
			this.ToolStripMenuItemReadFile.Text = "&R  读取文件";
			this.ToolStripMenuItemReadFile.Visible = false;
			this.ToolStripMenuItemReadFile.Click += new System.EventHandler(this.ToolStripMenuItemReadFile_Click);
			// 
			// ToolStripMenuItemClearBuf
			// 
			this.ToolStripMenuItemClearBuf.Name = "ToolStripMenuItemClearBuf";
			this.ToolStripMenuItemClearBuf.Size = new System.Drawing.Size(167, 22);
			this.ToolStripMenuItemClearBuf.Text = "&C  清空缓冲区";
			this.ToolStripMenuItemClearBuf.Click += new System.EventHandler(this.ToolStripMenuItemClearBuf_Click);
			// 
			// ToolStripMenuItemPosition
			// 
			this.ToolStripMenuItemPosition.Name = "ToolStripMenuItemPosition";
			this.ToolStripMenuItemPosition.Size = new System.Drawing.Size(167, 22);
			this.ToolStripMenuItemPosition.Text = "&P  标本定位";
			this.ToolStripMenuItemPosition.Click += new System.EventHandler(this.ToolStripMenuItemPosition_Click);
			// 
			// ToolStripMenuItemSystem
			// 
			this.ToolStripMenuItemSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCommState,
            this.ToolStripMenuItemAbout,
            this.ToolStripMenuItemExit});
			this.ToolStripMenuItemSystem.Name = "ToolStripMenuItemSystem";
			this.ToolStripMenuItemSystem.Size = new System.Drawing.Size(68, 20);
			this.ToolStripMenuItemSystem.Text = "系统(&S)";
			// 
			// ToolStripMenuItemCommState
			// 
			this.ToolStripMenuItemCommState.Name = "ToolStripMenuItemCommState";
			this.ToolStripMenuItemCommState.Size = new System.Drawing.Size(185, 22);
			this.ToolStripMenuItemCommState.Text = "&P   通信仪器管理";
			this.ToolStripMenuItemCommState.Click += new System.EventHandler(this.ToolStripMenuItemCommState_Click);
			// 
			// ToolStripMenuItemAbout
			// 
			this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
			this.ToolStripMenuItemAbout.Size = new System.Drawing.Size(185, 22);
			this.ToolStripMenuItemAbout.Text = "&A   关于";
			this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
			// 
			// ToolStripMenuItemExit
			// 
			this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
			this.ToolStripMenuItemExit.Size = new System.Drawing.Size(185, 22);
			this.ToolStripMenuItemExit.Text = "&E   退出";
			this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
			// 
			// ToolStripMenuItemPara
			// 
			this.ToolStripMenuItemPara.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOverlay,
            this.ToolStripMenuItemDispRecvData});
			this.ToolStripMenuItemPara.Name = "ToolStripMenuItemPara";
			this.ToolStripMenuItemPara.Size = new System.Drawing.Size(98, 20);
			this.ToolStripMenuItemPara.Text = "运行参数(&A)";
			// 
			// ToolStripMenuItemOverlay
			// 
			this.ToolStripMenuItemOverlay.Checked = true;
			this.ToolStripMenuItemOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ToolStripMenuItemOverlay.Name = "ToolStripMenuItemOverlay";
			this.ToolStripMenuItemOverlay.Size = new System.Drawing.Size(196, 22);
			this.ToolStripMenuItemOverlay.Text = "相同标本不做保存";
			this.ToolStripMenuItemOverlay.Click += new System.EventHandler(this.ToolStripMenuItemOverlay_Click);
			// 
			// ToolStripMenuItemDispRecvData
			// 
			this.ToolStripMenuItemDispRecvData.Name = "ToolStripMenuItemDispRecvData";
			this.ToolStripMenuItemDispRecvData.Size = new System.Drawing.Size(196, 22);
			this.ToolStripMenuItemDispRecvData.Text = "显示接收数据";
			this.ToolStripMenuItemDispRecvData.Click += new System.EventHandler(this.ToolStripMenuItemDispRecvData_Click);
			// 
			// ContextMenuStrip1
			// 
			this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDispMain,
            this.tsmiExit});
			this.ContextMenuStrip1.Name = "ctmsNotify";
			this.ContextMenuStrip1.Size = new System.Drawing.Size(152, 48);
			// 
			// tsmiDispMain
			// 
			this.tsmiDispMain.Name = "tsmiDispMain";
			this.tsmiDispMain.Size = new System.Drawing.Size(151, 22);
			this.tsmiDispMain.Text = "显示主界面";
			this.tsmiDispMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsmiDispMain.Click += new System.EventHandler(this.tsmiDispMain_Click);
			// 
			// tsmiExit
			// 
			this.tsmiExit.Name = "tsmiExit";
			this.tsmiExit.Size = new System.Drawing.Size(151, 22);
			this.tsmiExit.Text = "退出";
			this.tsmiExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.ContextMenuStrip1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "AlleNia";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(994, 672);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form1";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.Form1_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ContextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
