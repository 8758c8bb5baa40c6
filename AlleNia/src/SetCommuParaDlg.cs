/*
 * Provides the modal dialog for adding or editing one instrument's communication settings and
 * stores the result in InstrumentManager.instrumentList. The caller chooses add or change with
 * SetModify and, for a change, passes the current entry to DisplayInstrument, which keeps it as
 * the old instrument and fills the controls. OK runs SaveInstrument, which checks the inputs,
 * builds a new InstrumentInfo, checks its name and its serial or network endpoint against the
 * list, applies DisableInstrument, updates the list and raises ModifyParaEvent with the new and
 * old values. btnSure_Click then writes the list to file. The serial and network checkboxes
 * exclude each other, and item-type and model choices decide which network and encoding controls
 * can be edited.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.CompilerServices;


namespace Quavito.AlleNia
{
    public partial class SetCommuParaDlg : Form
    {
        /// <summary>
        /// Call order matters: controls must exist before their texts are localized and their lists
        /// filled, and InitPara ends by checking the network box, so a new dialog starts in network
        /// mode.
        /// </summary>
        public SetCommuParaDlg()
        {                      
            InitializeComponent();
            this.InitMultiLanguage();
            InitPara();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with resource strings. It runs after
        /// InitializeComponent, so these texts win over the ones set there.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.groupBox1.Text = ResourceManager.GetString("SetCommuParaDlg.groupBox1.Text");
            this.label5.Text = ResourceManager.GetString("SetCommuParaDlg.label5.Text");
            this.chkEnable.Text = ResourceManager.GetString("SetCommuParaDlg.chkEnable.Text");
            this.label4.Text = ResourceManager.GetString("SetCommuParaDlg.label4.Text");
            this.label3.Text = ResourceManager.GetString("SetCommuParaDlg.label3.Text");
            this.label2.Text = ResourceManager.GetString("SetCommuParaDlg.label2.Text");
            this.label1.Text = ResourceManager.GetString("SetCommuParaDlg.label1.Text");
            this.groupBox3.Text = ResourceManager.GetString("SetCommuParaDlg.groupBox3.Text");
            this.chkNetPara.Text = ResourceManager.GetString("SetCommuParaDlg.chkNetPara.Text");
            this.label10.Text = ResourceManager.GetString("SetCommuParaDlg.label10.Text");
            this.label9.Text = ResourceManager.GetString("SetCommuParaDlg.label9.Text");
            this.label8.Text = ResourceManager.GetString("SetCommuParaDlg.label8.Text"); ;
            this.btnSure.Text = ResourceManager.GetString("SetCommuParaDlg.btnSure.Text");
            this.btnCancel.Text = ResourceManager.GetString("SetCommuParaDlg.btnCancel.Text");
            this.groupBox4.Text = ResourceManager.GetString("SetCommuParaDlg.groupBox4.Text");
            this.chkComPara.Text = ResourceManager.GetString("SetCommuParaDlg.chkComPara.Text");
            this.chkHand.Text = ResourceManager.GetString("SetCommuParaDlg.chkHand.Text");
            this.label11.Text = ResourceManager.GetString("SetCommuParaDlg.label11.Text");
            this.label12.Text = ResourceManager.GetString("SetCommuParaDlg.label12.Text");
            this.label13.Text = ResourceManager.GetString("SetCommuParaDlg.label13.Text");
            this.label14.Text = ResourceManager.GetString("SetCommuParaDlg.label14.Text");
            this.Text = ResourceManager.GetString("SetCommuParaDlg.Text");         
        }

        /// <summary>
        /// Backing multicast delegate for ModifyParaEvent. SaveInstrument invokes it directly once
        /// the list has been updated.
        /// </summary>
        private ModifyParaDelegate d;

        /// <summary>
        /// Custom accessors with MethodImplOptions.Synchronized lock on this dialog instance, so
        /// concurrent subscribe and unsubscribe calls are serialized.
        /// </summary>
        public event ModifyParaDelegate ModifyParaEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { d += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { d -= value; }
        }
      
        /// <summary>
        /// Chooses the branch in SaveInstrument: ModifyType.Add appends a new entry,
        /// ModifyType.Change replaces the entry named like oldInstrument. With any other value
        /// neither branch runs and SaveInstrument still returns 1.
        /// </summary>
        private ModifyType operate;

        public void SetModify(ModifyType mode) { operate = mode; }

        /// <summary>
        /// Set by DisplayInstrument. Its name finds the list slot to replace and is left out of the
        /// duplicate checks, so an edited instrument is not reported as clashing with itself.
        /// </summary>
        private InstrumentInfo oldInstrument;

        private int oldIndex;

        /// <summary>
        /// Fills every selection list once, when the dialog is built. The item-type and parity
        /// labels come from single resource strings with one entry per line.
        /// </summary>
        private void InitPara()
        {
            //初始化对应项目                   
            string str = ResourceManager.GetString("AlleNia.SetCommuParaDlg.ItemType");            
            // The split pieces are taken in order: piece 0 and piece 1 are the two item types that
            // SaveInstrument later maps to the "3_" and "5_" library prefixes.
            string [] spString = str.Split('\n');      
            // If the resource has fewer lines than expected, indexing throws; the exception is
            // logged and the list keeps only the items added before it.
            try
            {
                comboItemType.Items.Add(spString[0]);            
                comboItemType.Items.Add(spString[1]);
            }
            catch (Exception ex)
            { 
                ExceptionLog.WriteToLogFile(ex);
            }
            //初始化串口号列表
            string[] comPortsName = SerialPort.GetPortNames();
            // Serial port names come from the operating system at construction time, so a port
            // attached after the dialog opens is not listed.
            foreach (string i in comPortsName)
            {
                comboCom.Items.Add(i);
            }

            //初始化仪器型号
            comboInstrModel.Items.Add(" ");

            // Baud rates are stored as text; SaveInstrument turns the chosen one back into an int
            // with Convert.ToInt32.
            comboBps.Items.Add("1200");
            comboBps.Items.Add("2400");
            comboBps.Items.Add("4800");
            comboBps.Items.Add("9600");
            comboBps.Items.Add("19200");

            // The chosen serial protocol text becomes part of libType, for example "5_" + "HL7" +
            // "_Com" gives "5_HL7_Com".
            comboComProtocol.Items.Add("VetID");
            comboComProtocol.Items.Add("8ID");
            comboComProtocol.Items.Add("10ID");
            comboComProtocol.Items.Add("15ID");
            comboComProtocol.Items.Add("3001");
            comboComProtocol.Items.Add("3005");            
            comboComProtocol.Items.Add("15ID+2");
            comboComProtocol.Items.Add("HL7");
            //初始化奇偶校验方式
            string strParity = ResourceManager.GetString("AlleNia.SetCommuParaDlg.Parity");            
            string [] spStringParity = strParity.Split('\n');
            // Parity is saved by list position (0, 1 or 2), not by its text, so the order of the
            // three resource lines must stay stable.
            try
            {
                comboParity.Items.Add(spStringParity[0]);
                comboParity.Items.Add(spStringParity[1]);
                comboParity.Items.Add(spStringParity[2]);
            }catch(Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            //初始化网口协议
            comboNetProcotol.Items.Add("15ID");
            comboNetProcotol.Items.Add("15ID+2");
            comboNetProcotol.Items.Add("HL7");
            // 初始化编码方式
            comboEncode.Items.Add("GBK");
            // Encoding is also saved by position: 0 for GBK, 1 for UTF-8.
            comboEncode.Items.Add("UTF-8");

            // Setting this raises chkNetPara_CheckedChanged, which unchecks the serial box and
            // enables the network controls for the new dialog.
            chkNetPara.Checked = true;
        }

        //串口设置有效按钮状态被改变
        private void chkComPara_CheckedChanged(object sender, EventArgs e)
        {         
            // Only the checked state is acted on. Unchecking the box changes nothing, so a user
            // can end up with neither mode checked; SaveInstrument rejects that case.
            if (chkComPara.Checked)           
            {
                // Unchecking the network box here also raises its handler, which returns at once
                // because it only reacts to being checked.
                chkNetPara.Checked = false;
                ipAddressControl.Enabled = false;
                txtPort.Enabled = false;
                comboNetProcotol.Enabled = false;

                comboCom.Enabled = true;
                comboBps.Enabled = true;
                comboComProtocol.Enabled = true;
                comboParity.Enabled = true;
                chkHand.Enabled = true;
            }
        }

        //网口设置有效按钮状态被改变
        private void chkNetPara_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of chkComPara_CheckedChanged: checking this box clears the serial box and
            // swaps which group of controls is enabled.
            if (chkNetPara.Checked)
            {
                chkComPara.Checked = false;
 
                //这些型号的网络协议只有HL7,ip地址也不让设置.
                if ( "BC-5300" == comboInstrModel.Text || "BC-5380" == comboInstrModel.Text ||
                    "BC-5100" == comboInstrModel.Text || "BC-5180" == comboInstrModel.Text ||
                    "BC-5310" == comboInstrModel.Text || "BC-5390" == comboInstrModel.Text)
                {
                    // For the listed models the protocol is fixed to HL7 and the IP field is
                    // locked. The IP text is left unchanged here, while
                    // comboInstrModel_SelectedIndexChanged also clears it.
                    ipAddressControl.Enabled = false;
                    comboNetProcotol.Text = "HL7";
                    comboNetProcotol.Enabled = false;
                }
                else
                {
                    ipAddressControl.Enabled = true;
                    comboNetProcotol.Enabled = true;
                }
                // The port stays editable in every model case, so txtPort.Enabled also signals
                // network mode to comboInstrModel_SelectedIndexChanged.
                txtPort.Enabled = true;
                comboCom.Enabled = false;
                comboBps.Enabled = false;
                comboComProtocol.Enabled = false;
                comboParity.Enabled = false;
                chkHand.Enabled = false;
            }
        }

        //ESC就是取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc and a click both close a modal dialog with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        //ENTER就是OK       
        private void btnSure_Click(object sender, EventArgs e)
        {
            // SaveInstrument returns -1 after showing a message, 0 when an edit changed nothing,
            // and 1 when the list was changed. On -1 DialogResult is not set, so the dialog stays
            // open for correction.
            switch (this.SaveInstrument())
            { 
            case 0:
                this.DialogResult = DialogResult.OK;
                break;
            case 1:
                //保存至文件
                InstrumentManager.WriteInstrumentInfo(InstrumentManager.instrumentList);
                this.DialogResult = DialogResult.OK;
                break;
            default:
                break;
            }          
        }

        //清除屏幕上的内容
        public void ClearDisplay()
        {
            txtName.Text = "";
            comboItemType.SelectedIndex = -1;
            comboInstrModel.SelectedIndex = -1;
            txtRemark.Text = "";
            ipAddressControl.Text = "";
            txtPort.Text = "";
            comboNetProcotol.SelectedIndex = -1;
            comboCom.SelectedIndex = -1;
            comboBps.SelectedIndex = -1;
            comboComProtocol.SelectedIndex = -1;
            comboParity.SelectedIndex = -1;
            chkHand.Checked = false;
            // Index 0 is GBK, the first entry added in InitPara, so a cleared form defaults to
            // that encoding.
            comboEncode.SelectedIndex = 0;
        }

        //检查信息的完整性
        private bool CheckComplete(Control inputControl)
        {
            if (inputControl.Text == "")
            {
                string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComplete.Message");
                string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComplete.Caption");
                MessageBox.Show(strMessage, strCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                inputControl.Focus();
                return false;
            }
            return true;
        }

        //更改参数时检查参数是否重复        
        private bool ParameterRepeat(ref InstrumentInfo instrument, ref string name)
        {
            InstrumentInfo tempInstrument;

            for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
            {
                tempInstrument = (InstrumentInfo)InstrumentManager.instrumentList[i];

                // Example: editing "A" on COM3 while enabled "B" uses COM3 in serial mode returns
                // true, while a disabled "B" on COM3 does not count.
                if (!(tempInstrument.name.Equals(name)))
                {
                    if (tempInstrument.commuMode == CommuMode.ComMode && instrument.commuMode == CommuMode.ComMode &&
                        tempInstrument.comInterfacePara.comNum == instrument.comInterfacePara.comNum &&
                        !tempInstrument.disabled && !instrument.disabled)
                    {
                        return true;
                    }
                    else if (tempInstrument.commuMode == CommuMode.NetMode && instrument.commuMode == CommuMode.NetMode &&
                        tempInstrument.netInterfacePara.ipAddress == instrument.netInterfacePara.ipAddress &&
                        tempInstrument.netInterfacePara.port == instrument.netInterfacePara.port &&
                        !tempInstrument.disabled && !instrument.disabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //复制参数时检查参数是否重复
        private bool ParameterRepeat(ref InstrumentInfo instrument)
        {
            InstrumentInfo tempInstrument;
            //是否有重复的
            bool isRepeat = false;

            for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
            {
                tempInstrument = (InstrumentInfo)InstrumentManager.instrumentList[i];

                if (tempInstrument.commuMode == CommuMode.ComMode && instrument.commuMode == CommuMode.ComMode &&
                    tempInstrument.comInterfacePara.comNum == instrument.comInterfacePara.comNum &&
                    !tempInstrument.disabled && !instrument.disabled)
                {
                    isRepeat = true;
                    break;
                }
                else if (tempInstrument.commuMode == CommuMode.NetMode && instrument.commuMode == CommuMode.NetMode &&
                    tempInstrument.netInterfacePara.ipAddress == instrument.netInterfacePara.ipAddress &&
                    tempInstrument.netInterfacePara.port == instrument.netInterfacePara.port &&
                    !tempInstrument.disabled && !instrument.disabled)
                {
                    isRepeat = true;
                    break;
                }
            }
            return isRepeat;
        }

        /// <summary>
        /// Validates the form, builds an InstrumentInfo from it and adds or replaces the list entry
        /// depending on operate. Each failed check shows a message, focuses the offending control
        /// and returns -1 before the list is touched.
        /// </summary>
        private int SaveInstrument()
        {
            //输入信息的完整性判断
            if (!CheckComplete(txtName) || !CheckComplete(comboItemType) ||
               !CheckComplete(comboInstrModel))
            {
                // The || chain stops at the first empty control, so only one missing field is
                // reported per attempt.
                return -1;
            }
            //检查长度
            if (txtName.Text.Length > 50)
            {
                string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckLen.Message");
                string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckLen.Caption");
                MessageBox.Show(strMessage, strCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtName.Focus();
                return -1;
            }
            //名字中禁止出现符号"\" "<" ":" "_" "|" "\"" "/" "?" ">" "*"
            if (txtName.Text.Contains("\\") || txtName.Text.Contains("<") ||
                txtName.Text.Contains(":") || txtName.Text.Contains("_") ||
                txtName.Text.Contains("|") || txtName.Text.Contains("\"") ||
                txtName.Text.Contains("/") || txtName.Text.Contains("?") ||
                txtName.Text.Contains(">") || txtName.Text.Contains("*"))
            {
                string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckContents.Message");
                string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckContents.Caption");
                MessageBox.Show(strMessage, strCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtName.Focus();
                return -1;
            }
            //检查是否是网络或串口通信
            if (!chkComPara.Checked && !chkNetPara.Checked)
            {
                string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckMode.Message");
                string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckMode.Caption");
                MessageBox.Show(strMessage, strCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                chkComPara.Focus();
                return -1;
            }
            //完整性检查
            if (chkComPara.Checked)
            {
                // Serial mode needs port, baud rate, protocol and parity. The handshake checkbox
                // is optional.
                if (!CheckComplete(comboCom) || !CheckComplete(comboBps) ||
                    !CheckComplete(comboComProtocol) || !CheckComplete(comboParity))
                {
                    return -1;
                }
            }

            if (chkNetPara.Checked)
            {
                string ipstr = ipAddressControl.Text;
                // The IP text checks only run while the control is enabled. For the fixed-HL7
                // models the field is disabled and cleared, so an empty address is accepted and
                // saved.
                if (ipAddressControl.Enabled)
                {
                    // Rejects an empty octet, for example "192..1.5", and a leading or trailing
                    // dot such as ".10.0.1".
                    if (ipstr.Contains("..") || ipstr[0] == '.' || ipstr[ipstr.Length - 1] == '.')
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComplete.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComplete.Caption");
                        MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ipAddressControl.Focus();
                        return -1;
                    }
                }
                if (ipAddressControl.Enabled && ipstr[0] == '0') //ip地址第0个字符不能是0
                {
                    string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckIPContents.Message");
                    string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckContents.Caption");
                    MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ipAddressControl.Focus();
                    return -1;
                }
                if (!CheckComplete(txtPort) || !CheckComplete(comboNetProcotol))
                {
                    return -1;
                }
                //检查端口是否正确
                String port = txtPort.Text;
                int portValue;
                // A text that does not parse goes to the else branch with the CheckNetPort2
                // message. A number outside 1..65535 gets CheckNetPort1; for example "70000" fits
                // the five-character limit but is rejected here.
                if (int.TryParse(port, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out portValue))
                {
                    if (portValue > 65535 || portValue <= 0)
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetPort1.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetPort.Caption");
                        MessageBox.Show(strMessage, strCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtPort.Focus();
                        return -1;
                    }
                }
                else
                {
                    string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetPort2.Message");
                    string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetPort.Caption");
                    MessageBox.Show(strMessage, strCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtPort.Focus();
                    return -1;
                }
            }

            //实例化一个仪器信息结构
            InstrumentInfo instrument = new InstrumentInfo();

            instrument.name = txtName.Text;
            instrument.itemType = comboItemType.Text;
            instrument.instrumRemarks = txtRemark.Text;
            instrument.disabled = chkEnable.Checked;
            instrument.instrumModel = comboInstrModel.Text;

            // SelectedIndex is stored as is, so it is -1 if no encoding is selected.
            instrument.encodeMode = comboEncode.SelectedIndex;

            // Maps the item-type text back to a library prefix by comparing it with the same
            // resource lines used to fill comboItemType. A text matching neither line leaves the
            // prefix empty, for example "HL7_Net".
            string strItemType = ResourceManager.GetString("AlleNia.SetCommuParaDlg.ItemType");
            string[] spString = strItemType.Split('\n');            
            string str = "";
            try
            {
                if (instrument.itemType == spString[0])
                {
                    str = "3_";
                }

                if (instrument.itemType == spString[1])
                {
                    str = "5_";
                }
            }catch(Exception ex)
            { 
                ExceptionLog.WriteToLogFile(ex);
            }

            // The two blocks run on separate checkbox tests. The exclusive checkbox handlers
            // normally leave only one checked, and that mode decides commuMode and libType.
            if (chkComPara.Checked)
            {
                instrument.comInterfacePara.bps = Convert.ToInt32(comboBps.Text);
                instrument.comInterfacePara.comNum = comboCom.Text;
                instrument.comInterfacePara.parity = comboParity.SelectedIndex;
                instrument.comInterfacePara.protocol = comboComProtocol.Text;
                instrument.comInterfacePara.hand = chkHand.Checked;
                instrument.commuMode = CommuMode.ComMode;
                instrument.libType = str + comboComProtocol.Text + "_Com";
            }
            if (chkNetPara.Checked)
            {
                instrument.netInterfacePara.ipAddress = ipAddressControl.Text;
                instrument.netInterfacePara.port = Convert.ToInt32(txtPort.Text);
                instrument.netInterfacePara.protocol = comboNetProcotol.Text;
                instrument.commuMode = CommuMode.NetMode;
                instrument.libType = str + comboNetProcotol.Text + "_Net";
            }

            //检查参数是否重复            
            if (operate == ModifyType.Add)
            {
                //名称不能重复
                InstrumentInfo tempInstrument;
                // In add mode a name may appear only once in the list; comparison is exact and
                // case-sensitive.
                for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
                {
                    tempInstrument = (InstrumentInfo)InstrumentManager.instrumentList[i];

                    if (instrument.name == tempInstrument.name)
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckName.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckName.Caption");
                        MessageBox.Show(strMessage, strCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtName.Focus();
                        return -1;
                    }
                }

                //IP地址或串口不能重复
                if (ParameterRepeat(ref instrument))
                {
                    if (instrument.commuMode == CommuMode.ComMode)
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComAddress.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComName.Caption");
                        MessageBox.Show(instrument.comInterfacePara.comNum + strMessage, strCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetAddress.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckAddress.Caption");
                        MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    return -1;
                }
                //禁止3.0的网口和5.0的串口
                DisableInstrument(ref instrument);

                InstrumentManager.instrumentList.Add(instrument);

                // Subscribers get the new instrument as both the new and the old value in add
                // mode.
                this.d(ModifyType.Add, instrument, instrument);
            }
            //名字是否重复
            int index = 0;
            // Scans the list once: it records the slot holding oldInstrument's name and rejects a
            // new name already used by another entry. Keeping the old name is allowed.
            if (operate == ModifyType.Change)
            {
                InstrumentInfo tempInstrument;
                for (int i = 0; i < InstrumentManager.instrumentList.Count; i++)
                {
                    tempInstrument = (InstrumentInfo)InstrumentManager.instrumentList[i];

                    if (oldInstrument.name == tempInstrument.name)
                    {
                        index = i;
                    }

                    if (instrument.name == tempInstrument.name && instrument.name != oldInstrument.name)
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckName.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckName.Caption");
                        MessageBox.Show(strMessage, strCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtName.Focus();
                        return -1;
                    }
                }
                // oldInstrument.name is passed so the entry being edited is not counted as its own
                // clash.
                if (ParameterRepeat(ref instrument, ref oldInstrument.name))
                {
                    if (instrument.commuMode == CommuMode.ComMode)
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComAddress.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckComName.Caption");
                        MessageBox.Show(instrument.comInterfacePara.comNum + strMessage, strCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        string strMessage = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckNetAddress.Message");
                        string strCaption = ResourceManager.GetString("AlleNia.SetCommuParaDlg.CheckAddress.Caption");
                        MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    return -1;
                }

                // An edit that produces an identical instrument returns 0, so nothing is replaced,
                // no event is raised and btnSure_Click skips the file write.
                if (InstrumentManager.IsSameInstrument(ref instrument, ref oldInstrument))
                {
                    return 0;
                }

                DisableInstrument(ref instrument);

                // Replaces the entry in place, keeping its position, then tells subscribers the
                // new and the previous values.
                InstrumentManager.instrumentList[index] = instrument;
                this.d(ModifyType.Change, instrument, oldInstrument);
            }
            return 1;
        }

        //将选中的仪器显示在屏幕上
        public void DisplayInstrument(ref InstrumentInfo instrument, Int32 index)
        {
            oldInstrument = instrument;
            oldIndex = index;

            txtName.Text = instrument.name;
            // Item type must be set before the model, because its SelectedIndexChanged handler
            // rebuilds the model list; a drop-down-list combo can only show a model that is in its
            // list.
            comboItemType.Text = instrument.itemType;
            txtRemark.Text = instrument.instrumRemarks;
            comboInstrModel.Text = instrument.instrumModel;
            chkEnable.Checked = instrument.disabled;

            // Set after the item type because that handler resets the encoding to index 0.
            comboEncode.SelectedIndex = instrument.encodeMode;

            if (instrument.commuMode == CommuMode.ComMode)
            {
                // Checking the box raises its handler, which unchecks the other mode and sets
                // which controls are enabled before the values are filled in.
                chkComPara.Checked = true;
                comboCom.Text = instrument.comInterfacePara.comNum;
                comboBps.Text = instrument.comInterfacePara.bps.ToString();
                comboComProtocol.Text = instrument.comInterfacePara.protocol;
                comboParity.SelectedIndex = instrument.comInterfacePara.parity;
                chkHand.Checked = instrument.comInterfacePara.hand;
            }
            if (instrument.commuMode == CommuMode.NetMode)
            {
                // The network handler reads comboInstrModel.Text, which is already set at this
                // point, so the fixed-HL7 models lock the IP and protocol fields.
                chkNetPara.Checked = true;
                ipAddressControl.Text = instrument.netInterfacePara.ipAddress;
                txtPort.Text = instrument.netInterfacePara.port.ToString();
                comboNetProcotol.Text = instrument.netInterfacePara.protocol;
            }

            // Runs last so the encoding combo's enabled state follows the stored model, not the
            // item-type handler.
            UpdateComboboxEncodeEnableState(instrument.instrumModel);
        }

        /// <summary>
        /// Enables the encoding choice only for the exact model strings listed and disables it for
        /// any other text. None of the models added in comboItemType_SelectedIndexChanged is in the
        /// list, so picking one of them disables the combo again.
        /// </summary>
        private void UpdateComboboxEncodeEnableState(string instrumentModel)
        {
            if (instrumentModel == null)
            {
                throw new ArgumentNullException("instrumentModel");
            }
            if (instrumentModel == "BC-5500" || instrumentModel == "BC-5200" || 
                instrumentModel == "BC-5800" || instrumentModel == "BC-5600" || 
                instrumentModel == "BC-5300" || instrumentModel == "BC-5380" ||
                instrumentModel == "BC-5100" || instrumentModel == "BC-5180" ||
                instrumentModel == "BC-3600" || instrumentModel == "BC-5310" ||
                instrumentModel == "BC-5390" || 
                instrumentModel == "BC-5000" ||  instrumentModel == "BC-5150" ||
                instrumentModel == "BC-20s" || instrumentModel == "BC-21s" || instrumentModel == "BC-30s" || instrumentModel == "BC-31s")
            {
                this.comboEncode.Enabled = true;
            }
            else
            {
                this.comboEncode.Enabled = false;
            }
        }

        //禁止3.0的网口和5.0的串口
        private void DisableInstrument(ref InstrumentInfo instrument)
        {
            // IndexOf(...) == 0 tests for a prefix, so a "3_" or "5_" appearing later in the
            // string does not count.
            if (((instrument.libType.IndexOf("3_") == 0) && instrument.libType.Contains("_Net")) && instrument.instrumModel != "BC-3600" 
                && instrument.instrumModel != "BC-20s" && instrument.instrumModel != "BC-21s" && instrument.instrumModel != "BC-30s"
                && instrument.instrumModel != "BC-31s")
            {
                instrument.disabled = true;
            }

            if ((instrument.libType.IndexOf("5_") == 0) && instrument.libType.Contains("_Com"))
            {
                instrument.disabled = true;
            }
        }

        //当项目类型被改变时
        private void comboItemType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the list drops the current model selection, so a new item type always asks
            // for the model again.
            comboInstrModel.Items.Clear();
            // The cases follow the order of the resource lines added in InitPara. Each resets the
            // encoding to index 0; only case 1 leaves the combo editable.
            switch (comboItemType.SelectedIndex)
            {
                case 0:
                    comboInstrModel.Items.Add("BC-2800Vet");
                    this.comboEncode.SelectedIndex = 0;
                    this.comboEncode.Enabled = false;
                    break;
                case 1:
                    comboInstrModel.Items.Add("BC-5000Vet");
                    comboInstrModel.Items.Add("BC-30Vet");
                    this.comboEncode.SelectedIndex = 0;
                    this.comboEncode.Enabled = true;
                    break;
            }
        }

        //对网口输入端口限制为数字
        private bool nonNumberEntered = false;

        private void txtPort_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            // Top-row digits, numeric-keypad digits and Backspace are allowed; any other key code
            // is marked.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
                 (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                && e.KeyCode != Keys.Back)
            {
                    nonNumberEntered = true;
            }
        }

        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                // A marked key is dropped only if its character is not a digit.
                if (Char.IsDigit(e.KeyChar) == false)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Applies the model rules when the model changes. For the fixed-HL7 models it forces HL7
        /// and clears and locks the IP. Otherwise it unlocks them again, but only while in network
        /// mode, as shown by txtPort.Enabled.
        /// </summary>
        private void comboInstrModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strInstrModel = comboInstrModel.Text;

            //这些型号的网络协议只有HL7,ip地址也不让设置.
            if ( "BC-5300" == comboInstrModel.Text || "BC-5380" == comboInstrModel.Text ||
                "BC-5100" == comboInstrModel.Text || "BC-5180" == comboInstrModel.Text ||
                "BC-5310" == comboInstrModel.Text || "BC-5390" == comboInstrModel.Text)
            {
                comboNetProcotol.Text = "HL7";
                comboNetProcotol.Enabled = false;
                ipAddressControl.Text = "";
                ipAddressControl.Enabled = false;
            }
            else if (txtPort.Enabled)
            {
                // Clearing the protocol text makes a new protocol choice necessary after leaving a
                // fixed-HL7 model, since CheckComplete rejects empty text.
                comboNetProcotol.Text = "";
                comboNetProcotol.Enabled = true;
                ipAddressControl.Enabled = true;;
            }
            // Keeps the encoding combo in step with the new model whatever the communication mode.
            this.UpdateComboboxEncodeEnableState(strInstrModel);
        }

    }
}
