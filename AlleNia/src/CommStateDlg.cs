/*
 * Shows a dialog listing every configured instrument with its communication state, port or address
 * settings and a running record count. From it the user can connect, disconnect, add, edit or
 * delete instruments. Rows are built from InstrumentManager.instrumentList in the same order, and
 * a parallel name list keeps row positions so that state and count updates can find their row by
 * instrument name. Button availability follows the selected rows' state text, which is compared
 * against newline-separated localized resource strings. Connect and disconnect go through
 * DataGather, while add, edit, delete and reconnect go to the main form, which must be supplied
 * through SetMainForm first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quavito.AlleNia
{
	public class CommStateDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Imports the ANSI SendMessage so a MsgReConnect structure can be handed by reference to
		/// the main form's window; the call blocks until that window has processed the message.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="SendMessageA")]
		static extern  int  SendMessage(IntPtr hwnd,int wMsg,IntPtr wParam,ref MsgReConnect lParam);

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lstvState;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.Button btnConnect;
		private System.Windows.Forms.Button btnDisconnect;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.ToolTip toolTipConnect;
		private System.Windows.Forms.ToolTip toolTipDisconnect;

		/// <summary>
		/// Instrument names in the same order as the rows of lstvState, so an index found here is
		/// used directly as a row index; every insert or removal must touch both lists to keep them
		/// aligned.
		/// </summary>
		ArrayList instrStateList = new System.Collections.ArrayList();
		/// <summary>
		/// Used without a null check by add, edit, delete and the reconnect path, so SetMainForm
		/// has to run before any of them.
		/// </summary>
		MainForm mainForm;
		/// <summary>
		/// Set to true in Load and false once the dialog closes, so other code can tell whether the
		/// dialog is on screen.
		/// </summary>
		public bool StateShow=false;
		/// <summary>
		/// Number of automatic restarts allowed after an unexpected drop before the main form is
		/// sent the reconnect message.
		/// </summary>
		private const int MaxRetryTimes = 2;
		/// <summary>
		/// Message id sent to the main form's window once automatic retries are used up.
		/// </summary>
		private const int WM_MSG_REPEAT = 0X0401;

		/// <summary>
		/// Replaces the designer's fixed captions with localized ones; it needs the controls
		/// created by InitializeComponent, so it must run after it.
		/// </summary>
		public void InitMultiLanguage()
		{
			columnHeader1.Text=ResourceManager.GetString("CommStateDlg.columnHeader1.Text");
			columnHeader2.Text=ResourceManager.GetString("CommStateDlg.columnHeader2.Text");
			columnHeader3.Text=ResourceManager.GetString("CommStateDlg.columnHeader3.Text");
			columnHeader4.Text=ResourceManager.GetString("CommStateDlg.columnHeader4.Text");
			columnHeader5.Text=ResourceManager.GetString("CommStateDlg.columnHeader5.Text");
			columnHeader6.Text=ResourceManager.GetString("CommStateDlg.columnHeader6.Text");
			columnHeader7.Text=ResourceManager.GetString("CommStateDlg.columnHeader7.Text");
			columnHeader8.Text=ResourceManager.GetString("CommStateDlg.columnHeader8.Text");
			columnHeader9.Text=ResourceManager.GetString("CommStateDlg.columnHeader9.Text");
			columnHeader10.Text=ResourceManager.GetString("CommStateDlg.columnHeader10.Text");
			btnConnect.Text=ResourceManager.GetString("CommStateDlg.btnConnect.Text");
			btnDisconnect.Text=ResourceManager.GetString("CommStateDlg.btnDisconnect.Text");
			btnExit.Text=ResourceManager.GetString("CommStateDlg.btnExit.Text");
			btnAdd.Text=ResourceManager.GetString("CommStateDlg.btnAdd.Text");
			btnEdit.Text=ResourceManager.GetString("CommStateDlg.btnEdit.Text");
			btnDel.Text=ResourceManager.GetString("CommStateDlg.btnDel.Text");
			this.Text=ResourceManager.GetString("CommStateDlg.Text");
		}

		public CommStateDlg()
		{
			InitializeComponent();
			InitMultiLanguage();
			// The same tooltip texts are applied again on each MouseLeave of the two buttons.
			string sConnectTipContent    = ResourceManager.GetString("AlleNia.CommStateDlg.ConnectBtn.Tips");
			string sDisConnectTipContent = ResourceManager.GetString("AlleNia.CommStateDlg.DisconnectBtn.Tips");
			toolTipConnect.SetToolTip(this.btnConnect,sConnectTipContent);
			toolTipDisconnect.SetToolTip(this.btnDisconnect,sDisConnectTipContent);			
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lstvState = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.btnConnect = new System.Windows.Forms.Button();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.toolTipConnect = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipDisconnect = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lstvState
			// 
			this.lstvState.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4,
																						this.columnHeader5,
																						this.columnHeader6,
																						this.columnHeader7,
																						this.columnHeader8,
																						this.columnHeader9,
																						this.columnHeader10});
			this.lstvState.FullRowSelect = true;
			this.lstvState.Location = new System.Drawing.Point(-1, -1);
			this.lstvState.Name = "lstvState";
			this.lstvState.Size = new System.Drawing.Size(748, 367);
			this.lstvState.TabIndex = 0;
			this.lstvState.UseCompatibleStateImageBehavior = false;
			this.lstvState.View = System.Windows.Forms.View.Details;
			this.lstvState.SelectedIndexChanged += new System.EventHandler(this.lstvState_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "状态";
			this.columnHeader1.Width = 63;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "仪器名称";
			this.columnHeader2.Width = 86;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "仪器备注";
			this.columnHeader3.Width = 76;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "大项目";
			this.columnHeader4.Width = 73;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "通信端口";
			this.columnHeader5.Width = 92;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "累计通信条目数";
			this.columnHeader6.Width = 100;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "协议";
			this.columnHeader7.Width = 65;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "波特率";
			this.columnHeader8.Width = 71;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "握手";
			this.columnHeader9.Width = 67;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "校验";
			this.columnHeader10.Width = 48;
			// 
			// btnConnect
			// 
			this.btnConnect.Location = new System.Drawing.Point(12, 379);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(92, 32);
			this.btnConnect.TabIndex = 1;
			this.btnConnect.Text = "连接(&C)";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.MouseLeave += new System.EventHandler(this.btnConnect_MouseLeave);
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Location = new System.Drawing.Point(117, 379);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(92, 32);
			this.btnDisconnect.TabIndex = 2;
			this.btnDisconnect.Text = "断开连接(&B)";
			this.btnDisconnect.UseVisualStyleBackColor = true;
			this.btnDisconnect.MouseLeave += new System.EventHandler(this.btnDisconnect_MouseLeave);
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(637, 379);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(92, 32);
			this.btnExit.TabIndex = 6;
			this.btnExit.Text = "退出(&X)";
			this.btnExit.UseVisualStyleBackColor = true;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(300, 379);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(92, 32);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "新增(&A)";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(403, 379);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(92, 32);
			this.btnEdit.TabIndex = 4;
			this.btnEdit.Text = "编辑(&E)";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDel
			// 
			this.btnDel.Location = new System.Drawing.Point(506, 379);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(92, 32);
			this.btnDel.TabIndex = 5;
			this.btnDel.Text = "删除(&D)";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// toolTipConnect
			// 
			this.toolTipConnect.ShowAlways = true;
			// 
			// toolTipDisconnect
			// 
			this.toolTipDisconnect.ShowAlways = true;
			// 
			// CommStateDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(748, 419);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnDisconnect);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.lstvState);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommStateDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "通信仪器管理";
			this.Load += new System.EventHandler(this.CommStateDlg_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CommStateDlg_FormClosed);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Stores the owner form, which is used as the change handler for the parameter dialog and
		/// for count resets, state display and the reconnect message.
		/// </summary>
		public void SetMainForm(MainForm form)
		{
			mainForm=form;
		}
		/// <summary>
		/// Every action button starts disabled; selecting the first row may then raise
		/// SelectedIndexChanged, which re-enables buttons according to that row's state.
		/// </summary>
		private void CommStateDlg_Load(object sender, System.EventArgs e)
		{
			btnConnect.Enabled=false;
			btnDisconnect.Enabled=false;
			btnDel.Enabled=false;
			btnEdit.Enabled=false;
			SetFirstFocus();
			StateShow=true;
		}
		/// <summary>
		/// Inserts a row for each managed instrument at its own list position, so row i matches
		/// instrumentList[i], which btnDel_Click relies on; each call inserts all instruments
		/// again, so it expects an empty view.
		/// </summary>
		public void InitState()
		{
			InstrumentInfo instrument;
			for(int i=0;i<InstrumentManager.instrumentList.Count;i++)
			{
				instrument=(InstrumentInfo)InstrumentManager.instrumentList[i];
				AddInstrumentToList(ref instrument,i);
			}
		}

		/// <summary>
		/// 取得状态列表中通信仪器的数目
		/// </summary>
		/// <returns>整数，表示通信仪器的数目</returns>
		public int GetInstrumentCount()
		{
			return lstvState.Items.Count;
		}

		/// <summary>
		/// 增加一个新的通信仪器到通信仪器列表中
		/// </summary>
		/// <param name="instrument">待增加的仪器</param>
		/// <param name="indexPosition">插入的位置</param>
		public void AddInstrumentToList(ref InstrumentInfo instrument,int indexPosition)
		{
			// The item's first subitem is its own text and serves as the state column; the later
			// Add calls fill columns in header order: name, remarks, item type, port or address,
			// record count, protocol, then for serial rows baud rate, handshake and parity.
			ListViewItem item=new ListViewItem();
			item.SubItems.Clear();
			switch(instrument.commuMode)
			{
				case CommuMode.ComMode:
					string sComState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.ComState");
					string[] strComState = sComState.Split('\n');
					try 
					{
						item.SubItems[0].Text = strComState[0];//"等待连接";
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
					}
					item.SubItems.Add(instrument.name);
					item.SubItems.Add(instrument.instrumRemarks);
					item.SubItems.Add(instrument.itemType);
					item.SubItems.Add(instrument.comInterfacePara.comNum);
					// The record count starts at 0 and is later updated through RefreshState.
					item.SubItems.Add("0");
					item.SubItems.Add(instrument.comInterfacePara.protocol);
					item.SubItems.Add(instrument.comInterfacePara.bps.ToString());
					string sHandState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.HandState");
					string[] strHandState = sHandState.Split('\n');
					try 
					{
						item.SubItems.Add(instrument.comInterfacePara.hand ? strHandState[1] : strHandState[0]);
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
					}
					string sParity = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.Parity");
					string[] strParity = sParity.Split('\n');
					try
					{
						// Parity codes 0, 1 and 2 pick the matching resource line; any other code
						// adds no subitem, so the parity cell stays blank.
						switch(instrument.comInterfacePara.parity)
						{
							case 0:
								item.SubItems.Add(strParity[0]);
								break;
							case 1:
								item.SubItems.Add(strParity[1]);
								break;
							case 2:
								item.SubItems.Add(strParity[2]);
								break;
						}
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
					}

					// Gray text is the only sign of a disabled instrument that
					// lstvStateSelectChange checks, so it has to stay in step with
					// instrument.disabled.
					if (instrument.disabled)
					{
						item.ForeColor = Color.Gray;
					}

					try
					{
						// Insertion throws when indexPosition is greater than the current row
						// count; the error is logged and shown, and the row is not added.
						lstvState.Items.Insert(indexPosition,item);
						instrStateList.Insert(indexPosition,instrument.name);					
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
						string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
						MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					}
				break;
				case CommuMode.NetMode:
					string sNetState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetState"); 
					string[] strNetState = sNetState.Split('\n');
					string sNetStateForTcpSvr = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetStateForSvr"); 
					string[] strNetStateForTcpSvr = sNetStateForTcpSvr.Split('\n');
					string sItemType = ResourceManager.GetString("AlleNia.SetCommuParaDlg.ItemType"); 
					string[] strItemType = sItemType.Split('\n');

					try 
					{
						if(DataGather.IsNetServer(instrument) && instrument.itemType==strItemType[1])
						{
							item.SubItems[0].Text=strNetStateForTcpSvr[1];
						}
						else
						{
							item.SubItems[0].Text=strNetState[0];
						}
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
					}

					item.SubItems.Add(instrument.name);
					item.SubItems.Add(instrument.instrumRemarks);
					item.SubItems.Add(instrument.itemType);
					// Shows the IP address followed by the port in parentheses, so port 5000
					// appears as "(5000)" after the address.
					item.SubItems.Add(instrument.netInterfacePara.ipAddress+"("+instrument.netInterfacePara.port+")");
					// Network rows stop at the protocol column; their baud rate, handshake and
					// parity cells stay empty.
					item.SubItems.Add("0");
					item.SubItems.Add(instrument.netInterfacePara.protocol);
					if (instrument.disabled)
					{
						item.ForeColor = Color.Gray;
					}

					try
					{
						lstvState.Items.Insert(indexPosition,item);
						instrStateList.Insert(indexPosition,instrument.name);					
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
						string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
						MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					}
				break;
			}
		}

		/// <summary>
		/// 从通信仪器列表中删除一个仪器
		/// </summary>
		/// <param name="instrument">要删除的仪器</param>
		/// <returns>整数，表示要删除的仪器的索引</returns>
		public int RemoveInstrumentFromList(ref InstrumentInfo instrument)
		{
			// Finds the first row whose name column matches and removes it, then drops the first
			// matching name from instrStateList; ArrayList.Remove does nothing when the name is
			// absent.
			ListViewItem item;
			int pos=0;
			for(pos=0;pos<lstvState.Items.Count;pos++)
			{
				item=lstvState.Items[pos];
				if(instrument.name==item.SubItems[1].Text)
				{
					try
					{
						lstvState.Items.Remove(item);
					} 
					catch(Exception exp) 
					{
						ExceptionLog.WriteToLogFile(exp);
						string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
						MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					}
					break;
				}
			}

			try
			{
				instrStateList.Remove(instrument.name);
			} 
			catch(Exception exp) 
			{
				ExceptionLog.WriteToLogFile(exp);
				string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
				MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			// Returns the removed row's former index, or the row count when nothing matched
			// because the loop runs to its end; with three rows and no match the result is 3.
			return pos;
		}

		/// <summary>
		/// 刷新状态
		/// </summary>
		/// <param name="name">仪器名称</param>
		/// <param name="count">仪器通信的条目数</param>
		public void RefreshState(ref string name,int count)
		{
			// Finds the row through instrStateList and writes count into column 5; an unknown name
			// is ignored.
			try
			{
				int index=instrStateList.IndexOf(name);
				if(index>=0)
				{
					ListViewItem item=lstvState.Items[index];
					item.SubItems[5].Text=count.ToString();
				}	
			} 
			catch(Exception exp)
			{
				ExceptionLog.WriteToLogFile(exp);
				string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
				MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Linear scan over InstrumentManager.instrumentList using
		/// InstrumentManager.IsSameInstrument; an error is logged and shown, and the result is then
		/// false unless a match was already found.
		/// </summary>
		bool IsRealizeExist(ref InstrumentInfo instrument)
		{
			bool isExist=false;
			InstrumentInfo instrumentTemp=new InstrumentInfo();
			try
			{
				for(int i=0;i<InstrumentManager.instrumentList.Count;i++)
				{
					instrumentTemp=(InstrumentInfo)InstrumentManager.instrumentList[i];
					if(InstrumentManager.IsSameInstrument(ref instrumentTemp,ref instrument))
					{
						isExist=true;
						break;
					}
				}
			} 
			catch(Exception exp) 
			{
				ExceptionLog.WriteToLogFile(exp);
				string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
				MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}

			return isExist;
		}

		/// <summary>
		/// 集中显示所有仪器的通信状态
		/// </summary>
		/// <param name="instrument">仪器</param>
		/// <param name="state">通信状态</param>
		/// <param name="errorCode">错误号</param>
		public void SetCommuState(ref InstrumentInfo instrument,CommuState state,int errorCode)
		{	
			// States for instruments no longer in the manager's list are dropped, and so is the
			// reconnect logic below.
			if(!IsRealizeExist(ref instrument))
			{
				return;
			}
			int index=0;
			try
			{
				index=instrStateList.IndexOf(instrument.name);
				if(index>=0)
				{
					ListViewItem item=lstvState.Items[index];
					string sNetState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetState"); 
					string[] strNetState = sNetState.Split('\n');
					string sNetStateForSvr = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetStateForSvr"); 
					string[] strNetStateForSvr = sNetStateForSvr.Split('\n');

					if(instrument.commuMode==CommuMode.NetMode)
					{
						try
						{
							switch(state)
							{
								case CommuState.Connected:
									item.SubItems[0].Text=strNetState[2];
								break;
								case CommuState.DisConnected:
									item.SubItems[0].Text=strNetState[0]+"("+errorCode.ToString()+")";
								break;
								case CommuState.Connecting:
									item.SubItems[0].Text=strNetState[1];
								break;
								case CommuState.Listening:
									item.SubItems[0].Text=strNetStateForSvr[1];
								break;
								case CommuState.DisListened:
									item.SubItems[0].Text=strNetStateForSvr[0];
								break;
							}
						} 
						catch(Exception exp) 
						{
							ExceptionLog.WriteToLogFile(exp);
						}
					}

					// Only Connected and DisConnected change a serial row's text; other states
					// leave it as it is.
					if(instrument.commuMode==CommuMode.ComMode)
					{
						string sComState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.ComState"); 
						string[] strComState = sComState.Split('\n');
						try
						{
							switch(state)
							{
								case CommuState.Connected:
									item.SubItems[0].Text=strComState[1];
								break;
								case CommuState.DisConnected:
									item.SubItems[0].Text=strComState[0];
								break;
							}
						} 
						catch(Exception exp) 
						{
							ExceptionLog.WriteToLogFile(exp);
						}
					}
				}
			}
			catch(Exception exp) 
			{
				ExceptionLog.WriteToLogFile(exp);
				string sWrongCaption = ResourceManager.GetString("AlleNia.CommStateDlg.Exception");
				MessageBox.Show(exp.Message,sWrongCaption,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			//如果通信超时或者远端断开连接则重连
			if((state==CommuState.DisConnected && !instrument.isStop) ||
				(state==CommuState.DisListened && !instrument.isStop)
				)
			{
				// A retry happens only while isStop is false, so an instrument stopped by the user
				// is not restarted. btnConnect_Click resets retryTimes to 0, so the first two
				// unexpected drops each wait one second on the calling thread and restart the
				// instrument. The third drop, with retryTimes at 2, sends the reconnect message
				// instead. The counter changes on the caller's instrument through the ref
				// parameter.
				if(instrument.retryTimes<MaxRetryTimes)
				{
					instrument.retryTimes++;
					System.Threading.Thread.Sleep(1000);
                    
					DataGather.StartOne(ref instrument);
					// A server that stopped listening is shown as listening again, through the
					// main form, right after its restart.
					if(state==CommuState.DisListened)
					{
						mainForm.DisplayState(ref instrument,CommuState.Listening,0);
					}
				}
				else
				{
					// The message carries the instrument name, and SendMessage waits until the
					// main form has handled it.
					MsgReConnect msg	= new MsgReConnect();
					msg.i				= 0;
					msg.instrumnetName	= instrument.name;
					SendMessage(mainForm.Handle,WM_MSG_REPEAT,IntPtr.Zero,ref msg);
				}
			}
		}

		/// <summary>
		/// 连接通信仪器
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void btnConnect_Click(object sender, System.EventArgs e)
		{
			// Each selected row is started only if its state text still shows a not-connected
			// state. Network texts are matched with Contains because a disconnected network row
			// has the error code appended, while serial text must match exactly.
			ListView.SelectedIndexCollection indices=lstvState.SelectedIndices;
			InstrumentInfo instrument=new InstrumentInfo();
			string name="";
			string itemState="";
			foreach(int index in indices)
			{
				name=lstvState.Items[index].SubItems[1].Text;
				itemState=lstvState.Items[index].SubItems[0].Text;
				string	sComState		= ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.ComState"); 
				string[]   strComState		= sComState.Split('\n');
				string	sNetState		= ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetState"); 
				string[]   strNetState		= sNetState.Split('\n');
				string	sNetStateForSvr	= ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetStateForSvr"); 
				string[]   strNetStateForSvr	= sNetStateForSvr.Split('\n');
				try 
				{
					if(itemState.Contains(strNetState[0]) || itemState.Contains(strNetStateForSvr[0]) ||itemState==strComState[0])
					{
						InstrumentManager.GetByName(ref name,ref instrument);
						if(!instrument.disabled)
						{
							// Clearing the count, isStop and retryTimes before starting gives the
							// instrument a fresh run and a full set of automatic retries in
							// SetCommuState.
							mainForm.ResetCount(ref name);
							lstvState.Items[index].SubItems[5].Text="0";
							instrument.isStop=false;
							instrument.retryTimes=0;
							DataGather.StartOne(ref instrument);
							// For network instruments the state cell is set at once: the listed
							// models show the listening text and all others the connected text.
							// Serial rows keep their text until SetCommuState reports a change.
							if(instrument.commuMode==CommuMode.NetMode)
							{
                                if(instrument.instrumModel == "BC-5300" || instrument.instrumModel == "BC-5380" || 
                                   instrument.instrumModel == "BC-5100" || instrument.instrumModel == "BC-5180" ||
                                   instrument.instrumModel == "BC-5390" || instrument.instrumModel == "BC-5310" 
                                   )
                                {
                                   lstvState.Items[index].SubItems[0].Text=strNetStateForSvr[1];
                                }
                                else
                                {
                                   lstvState.Items[index].SubItems[0].Text=strNetState[2];
                                }
							}
						}
					}
				}
				catch(Exception exp) 
				{
					ExceptionLog.WriteToLogFile(exp);
				}
			}
			// These buttons stay disabled until the selection changes again.
			btnConnect.Enabled=false;
			btnDel.Enabled=false;
			btnEdit.Enabled=false;
		}

		/// <summary>
		/// 断开选中的通信仪器的通信连接
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void btnDisconnect_Click(object sender, System.EventArgs e)
		{
			// Mirrors btnConnect_Click: only rows whose state text is not a not-connected text are
			// stopped, and disabled instruments are skipped.
			ListView.SelectedIndexCollection indices=lstvState.SelectedIndices;
			InstrumentInfo instrument=new InstrumentInfo();
			string name="";
			string itemState="";
			foreach(int index in indices)
			{
				name=lstvState.Items[index].SubItems[1].Text;
				itemState=lstvState.Items[index].SubItems[0].Text;
				string sComState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.ComState"); 
				string[] strComState = sComState.Split('\n');
				string sNetState = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetState"); 
				string[] strNetState = sNetState.Split('\n');
				string sNetStateForSvr = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetStateForSvr"); 
				string[] strNetStateForSvr = sNetStateForSvr.Split('\n');
				try 
				{
					if(!itemState.Contains(strNetState[0]) && !itemState.Contains(strNetStateForSvr[0]) && itemState!=strComState[0])
					{
						InstrumentManager.GetByName(ref name,ref instrument);
						if(!instrument.disabled)
						{
							DataGather.StopOne(ref instrument);
						}
					}
				}
				catch(Exception exp) 
				{
					ExceptionLog.WriteToLogFile(exp);
				}
			}
			btnDisconnect.Enabled=false;
			btnDel.Enabled=false;
			btnEdit.Enabled=false;
		}

		/// <summary>
		/// 当列表选中状态变化时，处理该事件
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>
		private void lstvState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lstvStateSelectChange();
		}

		/// <summary>
		/// 当列表选中状态变化时，处理该事件
		/// </summary>
		private void lstvStateSelectChange()
		{
			// With several rows selected, connect, disconnect and delete are all enabled without
			// checking each row, because the click handlers check every row themselves; edit needs
			// exactly one row.
			if(lstvState.SelectedIndices.Count>1)
			{
				btnDisconnect.Enabled=true;
				btnConnect.Enabled=true;
				btnDel.Enabled=true;
				btnEdit.Enabled=false;
			}
			if(lstvState.SelectedIndices.Count==1)
			{
				int index=lstvState.SelectedIndices[0];
				string  itemState=lstvState.Items[index].SubItems[0].Text;
				btnDel.Enabled=true;
				btnEdit.Enabled=true;
				// A gray row is a disabled instrument: it can still be edited or deleted but not
				// connected or disconnected.
				if(lstvState.Items[index].ForeColor==Color.Gray)
				{
					btnConnect.Enabled=false;
					btnDisconnect.Enabled=false;
					return;
				}
				string	sComState		= ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.ComState"); 
				string[]   strComState		= sComState.Split('\n');
				string	sNetState		= ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetState"); 
				string[]   strNetState		= sNetState.Split('\n');
				string	sNetStateForSvr = ResourceManager.GetString("AlleNia.CommStateDlg.lstvState.NetStateForSvr"); 
				string[]   strNetStateForSvr = sNetStateForSvr.Split('\n');
				try 
				{
					// Uses the same not-connected test as the connect and disconnect handlers to
					// decide which of the two buttons is offered.
					if(itemState.Contains(strNetState[0]) ||
						itemState.Contains(strNetStateForSvr[0]) ||
						itemState==strComState[0])
					{
						btnConnect.Enabled=true;
						btnDisconnect.Enabled=false;
					}
					else
					{
						btnConnect.Enabled=false;
						btnDisconnect.Enabled=true;
					}
				}
				catch(Exception exp) 
				{
					ExceptionLog.WriteToLogFile(exp);
				}

			}
			if(lstvState.SelectedIndices.Count==0)
			{
				btnConnect.Enabled=false;
				btnDisconnect.Enabled=false;
				btnDel.Enabled=false;
				btnEdit.Enabled=false;
			}
		}

		/// <summary>
		/// 增加新的仪器
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// The new instrument reaches the main form's change handler through ModifyParaEvent;
			// the buttons are disabled afterwards because the previous selection may no longer
			// apply.
			SetCommuParaDlg setDlg=new SetCommuParaDlg();
			setDlg.ModifyParaEvent+=new ModifyParaDelegate(mainForm.ModifyParaEventHandle);
			setDlg.ClearDisplay();		
			setDlg.SetModify(ModifyType.Add);
			setDlg.ShowDialog();
			btnConnect.Enabled=false;
			btnDisconnect.Enabled=false;
			btnDel.Enabled=false;
			btnEdit.Enabled=false;
		}

		/// <summary>
		/// 编辑已选中的仪器
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			SetCommuParaDlg setDlg=new SetCommuParaDlg();
			setDlg.ModifyParaEvent+=new ModifyParaDelegate(mainForm.ModifyParaEventHandle);
			ListView.SelectedIndexCollection indices=lstvState.SelectedIndices;
			if(indices.Count!=1)
			{
				string msg=ResourceManager.GetString("AlleNia.CommStateDlg.EditInstrument.Message");
				string cap=ResourceManager.GetString("AlleNia.CommStateDlg.EditInstrument.Caption");
				MessageBox.Show(msg,cap,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			// The row index goes to the dialog together with the instrument looked up by the name
			// in column 1.
			int pos=indices[0];
			string name=lstvState.Items[pos].SubItems[1].Text;	
			InstrumentInfo instrument=new InstrumentInfo();
			InstrumentManager.GetByName(ref name,ref instrument);
			setDlg.SetModify(ModifyType.Change);
			setDlg.DisplayInstrument(ref instrument,pos);
			setDlg.ShowDialog();
			lstvState.Focus();
		}

		/// <summary>
		/// 删除已选中的仪器
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			string msg=ResourceManager.GetString("AlleNia.CommStateDlg.DelInstrument.Message");
			string cap=ResourceManager.GetString("AlleNia.CommStateDlg.DelInstrument.Caption");
			DialogResult result=MessageBox.Show(msg,cap,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if (result==DialogResult.Yes)
			{
				ListView.SelectedIndexCollection indices=lstvState.SelectedIndices;
				// Selected indices are handled from highest to lowest, so each RemoveAt leaves the
				// lower pending positions unchanged; for selected rows 1 and 3, index 3 is removed
				// first, then 1. Row positions are used as instrumentList positions, relying on
				// the order set by InitState.
				for(int i=indices.Count-1;i>=0;i--)
				{
					int pos=indices[i];
					InstrumentInfo oldInstrument=(InstrumentInfo)InstrumentManager.instrumentList[pos];
					InstrumentManager.instrumentList.RemoveAt(pos);
					mainForm.ModifyParaEventHandle(ModifyType.Del,oldInstrument,oldInstrument);
					// The shortened list is saved after every single removal, not once at the end.
					InstrumentManager.WriteInstrumentInfo(InstrumentManager.instrumentList);
				}
			}
		}

		/// <summary>
		/// 设置焦点
		/// </summary>
		private void SetFirstFocus()
		{
			// Only row 0 ends up selected; with no rows, nothing is selected.
			lstvState.Focus();
			for(int i=0;i<lstvState.Items.Count;i++)
			{
				ListViewItem item=lstvState.Items[i];
				item.Selected=(i==0)?true:false;
			}
		}

		/// <summary>
		/// 窗口关闭时复位选中项和显示标志
		/// </summary>
		/// <param name="sender">触发该事件的对象</param>
		/// <param name="e">EventArgs类型，事件的相关数据</param>		
		private void CommStateDlg_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Resetting the selection to the first row on close means the next showing starts from
			// that row.
			SetFirstFocus();
			StateShow=false;
		}

		/// <summary>
		/// Re-applies the tooltip text each time the pointer leaves the button.
		/// </summary>
		private void btnDisconnect_MouseLeave(object sender, System.EventArgs e)
		{
			string sDisConnectTipContent = ResourceManager.GetString("AlleNia.CommStateDlg.DisconnectBtn.Tips");
			toolTipDisconnect.SetToolTip(this.btnDisconnect,sDisConnectTipContent);			
		}

		private void btnConnect_MouseLeave(object sender, System.EventArgs e)
		{
			string sConnectTipContent    = ResourceManager.GetString("AlleNia.CommStateDlg.ConnectBtn.Tips");
			toolTipConnect.SetToolTip(this.btnConnect,sConnectTipContent);			
		}
	}
}
