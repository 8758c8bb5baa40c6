/*
 * Turns blood-analyzer result messages into display data, database records, raw-message events
 * and, on one path, exported text and image files. The messages are read live from a network or
 * serial link, or replayed from a saved local data file. ReadDataThread sets the thread's UI
 * culture and picks a read loop from the instrument's libType. Each loop polls the communication
 * library through clientID, extracts the message's typed parts, fills the shared dispData, passes
 * it to the static mainForm and saves the result in a DataManager transaction before queuing a
 * ProcessEvent. Each loop also appends raw frames to a local data file, and LocalDataPrase later
 * uses that file's header protocol number to route a replay to the matching LocalPrase method. HL7
 * data goes through ProcessCtrData, ProcessQccData and ProcessQcrData, with GetProcessArg
 * describing where the data came from.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Quavito.DAL;
using Quavito.MidCommLib;
using System.Data;
using System.Globalization;
using System.IO;
using System.Configuration;
using System.Drawing.Imaging;
using JalleTec;

namespace Quavito.AlleNia
{
    /// <summary>
    /// Each instance holds the state of one data source: the Instrument and clientID it reads from,
    /// the dispData it reuses for every message, the open local data file and the last timestamp it
    /// used. Only mainForm and cbcDispalyItem are static, so only they are shared across instances.
    /// </summary>
    public class DataParse
    {      
        //定义文件号
        private string fileNo;

        //定义批号
        private string LotNo;
        /// <summary>
        /// Shared by all DataParse instances, one per instrument thread.
        /// </summary>
        private static CBCDisplayedItem cbcDispalyItem = new CBCDisplayedItem();

        /// <summary>
        /// The caller sets this before ReadDataThread runs. The read loops pass it by reference to
        /// the display, error and event code. ProcessCtrData and ProcessQcrData compare it with
        /// null before they prompt the user.
        /// </summary>
        public InstrumentInfo Instrument;
        /// <summary>
        /// Field initializers run before this body, so every export setting starts at its default:
        /// off, the fixed directory, ".bmp", BMP, empty enchase colours and a white replacement
        /// colour. Only keys present in the executable's configuration file change these defaults.
        /// </summary>
        public DataParse()

        {
            // Starts empty and ReadDataThread replaces it with the instrument name. An object that
            // never runs ReadDataThread keeps the empty name, and that name also names the export
            // folder.
            dispData.instrumentName = "";

            //Read picture formats that save result to file
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Only the exact value "TRUE" enables export. The comparison is case-sensitive, so
            // "true" leaves export off.
            this.saveResultToFile = config.AppSettings.Settings["SaveResultToFile"] == null ? false : config.AppSettings.Settings["SaveResultToFile"].Value.Equals("TRUE");
            // The directory, image format and colour keys are read only inside this block. With
            // export off, they keep their defaults even when they are present.
            if (this.saveResultToFile)
            {
                if (config.AppSettings.Settings["SaveResultToDirectory"] != null)
                {
                    // Used exactly as given. A relative value is resolved later against the
                    // process's current directory, when Path.GetFullPath checks the export paths.
                    this.saveResultToDirectory = config.AppSettings.Settings["SaveResultToDirectory"].Value;
                }
                if (config.AppSettings.Settings["SaveResultImageFormat"] != null)
                {
                    // The value is lower-cased so that ".PNG" matches. Any unknown extension saves
                    // as BMP but keeps the configured extension in the file name.
                    this.saveResultImageFormat = config.AppSettings.Settings["SaveResultImageFormat"].Value.ToLower();
                    switch (this.saveResultImageFormat)
                    {
                        case ".gif":
                            this.imageFormat = ImageFormat.Gif;
                            break;
                        case ".emf":
                            this.imageFormat = ImageFormat.Emf;
                            break;
                        case ".jpg":
                        // Both spellings produce JPEG output, and the configured spelling becomes
                        // the file extension.
                        case ".jpeg":
                            this.imageFormat = ImageFormat.Jpeg;
                            break;
                        case ".png":
                            this.imageFormat = ImageFormat.Png;
                            break;
                        case ".tif":
                        case ".tiff":
                            this.imageFormat = ImageFormat.Tiff;
                            break;
                        case ".wmf":
                            this.imageFormat = ImageFormat.Wmf;
                            break;
                        case ".bmp":
                        default:
                            this.imageFormat = ImageFormat.Bmp;
                            break;
                    }
                }

                //reserve format
                try
                {
                    // A value that is not hex makes int.Parse throw FormatException, and so does
                    // one with more than eight hex digits. The throw skips every colour key after
                    // it. Colours parsed before the failure keep their values, and the rest keep
                    // their defaults.
                    if (config.AppSettings.Settings["EnchasePLT"] != null)
                    {
                        // Read the PLT enchase color
                        int argb = int.Parse(config.AppSettings.Settings["EnchasePLT"].Value, NumberStyles.AllowHexSpecifier);
                        // Configured values are hex without alpha. For example, "FF00FF" parses to
                        // 0x00FF00FF, which has alpha 0.
                        Color color1 = Color.FromArgb(argb);

                        // Get RGB color only
                        this.clrEnchasePLT = Color.FromArgb(color1.R, color1.G, color1.B);
                    }
                    // Uses the same parse and alpha handling as the PLT colour. The keys are
                    // independent, so any subset of them may be configured.
                    if (config.AppSettings.Settings["EnchaseRBC"] != null)
                    {
                        // Read the RBC enchase color
                        int argb = int.Parse(config.AppSettings.Settings["EnchaseRBC"].Value, NumberStyles.AllowHexSpecifier);
                        // Color.FromArgb(int) takes the top byte as alpha. The line after this
                        // keeps only R, G and B, which gives an opaque colour that can equal
                        // opaque pixels read with GetPixel.
                        Color color1 = Color.FromArgb(argb);

                        // Get RGB color only
                        this.clrEnchaseRBC = Color.FromArgb(color1.R, color1.G, color1.B);
                    }
                    if (config.AppSettings.Settings["EnchaseWBC"] != null)
                    {
                        // Read the WBC enchase color
                        int argb = int.Parse(config.AppSettings.Settings["EnchaseWBC"].Value, NumberStyles.AllowHexSpecifier);
                        Color color1 = Color.FromArgb(argb);

                        // Get RGB color only
                        this.clrEnchaseWBC = Color.FromArgb(color1.R, color1.G, color1.B);
                    }
                    // When this key is missing, the replacement colour stays the white set by the
                    // field initializer.
                    if (config.AppSettings.Settings["EnchaseReplace"] != null)
                    {
                        // Read the Replace color
                        int argb = int.Parse(config.AppSettings.Settings["EnchaseReplace"].Value, NumberStyles.AllowHexSpecifier);
                        Color color1 = Color.FromArgb(argb);

                        // Get RGB color only
                        this.clrEnchaseReplace = Color.FromArgb(color1.R, color1.G, color1.B);
                    }
                }
                catch (Exception e) {
                    // The error is shown in a modal box from inside the constructor, and
                    // construction then continues with whatever colours were already set.
                    MessageBox.Show(e.ToString()); 
                }     
            }
        }
        #region Variable define
        /// <summary>
        /// Handle into the communication library for the current message. The local parsers
        /// overwrite it with the value ParseLocalData returns, and the read loops use whatever
        /// value the caller stored. Every Extract call reads the message most recently parsed or
        /// read through this handle, so extraction must come after the read or parse that produced
        /// that message.
        /// </summary>
        public ushort clientID;        
        /// <summary>
        /// One object is reused for every message. Each GetDisData overload overwrites only its own
        /// fields, so any field a message does not touch keeps the previous message's value.
        /// </summary>
        DispDataPara dispData = new DispDataPara();
        /// <summary>
        /// False unless the configuration value is exactly "TRUE". ProcessCtrData checks it after a
        /// successful commit.
        /// </summary>
        private bool saveResultToFile;
        private string saveResultToDirectory = @"C:\AlleNiaData";
        /// <summary>
        /// Appended to each image file name with its dot, so it must include the leading dot that
        /// the switch cases expect.
        /// </summary>
        private string saveResultImageFormat = ".bmp";
        /// <summary>
        /// The encoder Bitmap.Save uses. It differs from the extension when the configured
        /// extension is not recognised.
        /// </summary>
        private ImageFormat imageFormat = ImageFormat.Bmp;
        /// <summary>
        /// Writes the local data file for live links. Each read loop opens the file on its first
        /// stored message and closes it when the loop ends.
        /// </summary>
        DataLocalSave dataSave = new DataLocalSave();

        private Color clrEnchasePLT = Color.Empty;
        private Color clrEnchaseWBC = Color.Empty;
        private Color clrEnchaseEOS = Color.Empty;
        private Color clrEnchaseRBC = Color.Empty;
        /// <summary>
        /// The colour EnchaseBitmap writes over marked pixels.
        /// </summary>
        private Color clrEnchaseReplace = Color.FromArgb(255, 255, 255);
        /// <summary>
        /// Set once through SetMainForm before any parsing. All parse paths call into it without a
        /// null check.
        /// </summary>
        private static MainForm mainForm;

        int manualEventIndex;
        /// <summary>
        /// Builds a new array on each call. Get15IDDispParaCount and the 15ID GetDisData both walk
        /// this list, so the count and the fill see the same names in the same order.
        /// </summary>
        private string[] Get15IDDispParaOrder()
        {
            string[] dispParaNameArr = { "WBC", "Neu#", "Lymph#", "Mon#", "Mid#", "Gran#", "Eos#", "Bas#",
									"Neu%", "Lymph%", "Mon%", "Mid%", "Gran%", "Eos%", "Bas%", "RBC", "HGB", "HCT",                            
								    "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW", "PCT", "P-LCR", "P-LCC",
									 "ALY#", "ALY%", "LIC#", "LIC%" };

            return dispParaNameArr;
        }

        /// <summary>
        /// Counts pairs of a listed name and a matching parameter with a non-blank value. If the
        /// instrument sends WBC twice and both copies have values, WBC adds 2. Because of Trim, a
        /// value made only of whitespace counts as blank.
        /// </summary>
        private int Get15IDDispParaCount(ref MidCommLib_15ID.Parameters param)
        {
            int count = 0;
            string[] dispParaNameArr = this.Get15IDDispParaOrder();

            for (int i = 0; i < dispParaNameArr.Length; ++i)
            {
                for (int j = 0; j < param.Length; ++j)
                {
                    MidCommLib_15ID.Parameter p = param[j];
                    if (p.Name == dispParaNameArr[i])
                    {
                        if (!string.IsNullOrEmpty(param[j].Val.Trim()))
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// The range is built from the raw Low and High text, so Low "4.0" and High "10.0" give
        /// "[4.0,10.0]". The tests below match substrings, so a value such as "-1.5" also shows
        /// "***".
        /// </summary>
        private DispCheckData ConvertParaToDispCheckData(MidCommLib_15ID.Parameter para)
        {
            DispCheckData paraDisp = new DispCheckData();
            paraDisp.name = para.Name;
            paraDisp.value = para.Val;
            // A value containing "-1" is shown as "***" and one containing "-2" is shown blank.
            // "-1" is tested first, so a value containing both shows "***".
            if (para.Val.Contains("-1"))
            {
                // Parameter is abnormal
                paraDisp.value = "***";
            }
            else if (para.Val.Contains("-2"))
            {
                // Parameter is hidden
                paraDisp.value = "";
            }

            paraDisp.range = "[" + para.Low + "," + para.High + "]";

            return paraDisp;
        }

        /// <summary>
        /// Builds dispData.paras for a 15ID message. The outer loop walks the display names and
        /// stops once every slot is filled. The inner loop scans all received parameters, so a name
        /// sent twice with values fills two adjacent slots.
        /// </summary>
        private void GetDisData(ref MidCommLib_15ID.Parameters param, int arrayLen)
        {
            // Sized to the number of listed names that have a non-blank value. Duplicate names are
            // counted each time, which matches the fill loop below, so index i stays inside the
            // array.
            dispData.paras = new DispCheckData[Get15IDDispParaCount(ref param)];
            //定义显示顺序
            string[] dispParaNameArr = this.Get15IDDispParaOrder();

            // Parameters come out in display-order-list order, not in the order the instrument
            // sent them. Names not in the list are never shown.
            for (int i = 0, j = 0; j < dispParaNameArr.Length && i < dispData.paras.Length; ++j)
            {
                //按照参数顺序逐个显示参数
                string paraName = dispParaNameArr[j];
                for (int k = 0; k < param.Length; ++k)
                {
                    MidCommLib_15ID.Parameter p = param[k];
                    if (p.Name == paraName)
                    {
                        if (!String.IsNullOrEmpty(param[k].Val.Trim()))
                        {
                            // i moves on only for non-blank values, so it always equals the number
                            // of slots filled so far.
                            dispData.paras[i] = ConvertParaToDispCheckData(param[k]);
                            i++;
                        }
                    }
                }
            }
        }

        private void GetDisData(ref MidCommLib_15ID.SampleInfo sampleInfo, int type)
        {
            // Stays empty when the mode code is unknown or the lookup fails. In that case a type 1
            // result gets a work mode that starts with a space, such as " CBC".
            string mode = "";
            string[] bloodModeArr, anaMode;

            // type 0 uses the 3-part mode list with codes 0 to 5. type 1 uses the 5-part list with
            // codes 0 to 3 and appends the analysis mode. An unknown code leaves workMode
            // unchanged.
            if (type == 0)
            {
                // Entries are split on '\n' only, so any '\r' in the resource string stays at the
                // end of the entries.
                bloodModeArr = ResourceManager.GetString("AlleNia.DataParseLocal.ThreePartDiff.BloodMode").Split(new char[] { '\n' });
            }
            else
            {
                // Both lists are fetched by key from ResourceManager on each call. The number of
                // lines in the resource text decides which codes can be looked up.
                bloodModeArr = ResourceManager.GetString("AlleNia.DataParseLocal.FivePartDiff.BloodMode").Split(new char[] { '\n' });
            }

            if (type == 0)
            {
                try
                {
                    // If the resource has fewer lines than a code needs, indexing throws
                    // IndexOutOfRangeException. For example, four lines and Mode "5" throw. The
                    // exception is logged here and workMode is left unchanged.
                    switch (sampleInfo.Mode)
                    {
                        case "0":
                            dispData.workMode = bloodModeArr[0];
                            break;
                        case "1":
                            dispData.workMode = bloodModeArr[1];
                            break;
                        case "2":
                            dispData.workMode = bloodModeArr[2];
                            break;
                        case "3":
                            dispData.workMode = bloodModeArr[3];
                            break;
                        case "4":
                            dispData.workMode = bloodModeArr[4];
                            break;
                        case "5":
                            dispData.workMode = bloodModeArr[5];
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
            }

            if (type == 1)
            {

                // 获取样本的准备模式
                try
                {
                    // Same lookup as type 0, but the result goes into the local mode variable
                    // because the analysis mode is appended below.
                    switch (sampleInfo.Mode)
                    {
                        case "0":
                            mode = bloodModeArr[0];
                            break;
                        case "1":
                            mode = bloodModeArr[1];
                            break;
                        case "2":
                            mode = bloodModeArr[2];
                            break;
                        case "3":
                            mode = bloodModeArr[3];
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }

                // An unknown analysis mode leaves workMode as it was. For type 1, it keeps
                // whatever value an earlier message set.
                switch (sampleInfo.AnaMode)
                {
                    case "0":
                        // With a mode line M, AnaMode "0" gives "M CBC+5DIFF" and AnaMode "1"
                        // gives "M CBC".
                        dispData.workMode = mode + " CBC+5DIFF";
                        break;
                    case "1":
                        dispData.workMode = mode + " CBC";
                        break;
                    default: break;
                }
            }

            // The sample ID and test time are copied for every type, even when no work mode was
            // set.
            dispData.sampleID = sampleInfo.SampleId;
            dispData.checkTime = sampleInfo.TestTime;
        }

        /// <summary>
        /// XXID variant: the array always has arrayLen slots, and slots that are not filled keep
        /// their default value. With arrayLen 19 and only 15 names found, the last 4 slots stay
        /// default. The array is never trimmed to the number of matches.
        /// </summary>
        private void GetDisData(ref MidCommLib_XXID.Parameters param, int arrayLen)
        {
            dispData.paras = new DispCheckData[arrayLen];
            // Display order for XXID results. Unlike the 15ID list, it includes a plain "RDW" and
            // ends with "Eos%".
            string[] dispParaNameArr = { "WBC", "Lymph#", "Mid#", "Mon#", "Gran#", "Lymph%", "Mid%", "Mon%", 
									"Gran%", "HGB", "RBC", "HCT", "MCV", "MCH", "MCHC", "RDW-CV","RDW","RDW-SD", "PLT", "MPV","PDW", "PCT", "Eos%" };
            int i = 0, j = 0, k = 0;
            for (j = 0; j < dispParaNameArr.Length; ++j)
            {
                bool given = false;
                // Looks at exactly the first 23 entries of param. When there is no match, k ends
                // at 23 and given stays false, so param[k] is not read.
                for (k = 0; k < 23; k++)
                {
                    // param must hold at least 23 entries, or reading param[k] throws
                    // IndexOutOfRangeException. Entries after the first 23 are never matched.
                    if (dispParaNameArr[j] == param[k].Name)
                    {
                        given = true;
                        break;
                    }
                }
                // arrayLen caps how many parameters are shown. Later names in the list are dropped
                // once the array is full.
                if (given && i < arrayLen)
                {
                    //判断水平值是否存在
                    if (param[k].StrVal != "")
                    {
                        // The fields of the existing slot are written in place. An empty StrVal
                        // takes no slot, so i counts only values that are shown.
                        dispData.paras[i].name = param[k].Name;
                        dispData.paras[i].value = param[k].StrVal;
                        if (param[k].StrVal.Contains("-1"))
                        {
                            // Parameter is abnormal
                            this.FormatPrecison(ref dispData.paras[i].name, ref dispData.paras[i].value);
                        }
                        // This is not an else branch, so a value containing both "-1" and "-2" is
                        // first masked and then cleared to empty.
                        if (param[k].StrVal.Contains("-2"))
                        {
                            // Parameter is hidden
                            dispData.paras[i].value = "";
                        }
                        i++;
                    }

                }
            }
        }

        /// <summary>
        /// Sets the header fields for common-library data. The work mode is the blood mode text and
        /// the analysis mode text joined by a space.
        /// </summary>
        private void GetDisData(ClassCode classCode, MidCommLib_Common.SampleInfo si)
        {
            dispData.sampleID = si.SampleID;
            dispData.checkTime = si.TestTime;
            dispData.workMode = DataManager.ConvertBloodMode(classCode, si.Mode) + " " + DataManager.ConvertAnalyseMode(si.AnalyseMode);
        }

        /// <summary>
        /// Same as the overload above, but the analysis mode text can depend on the instrument
        /// model passed in. ProcessCtrData calls this overload.
        /// </summary>
        private void GetDisData(ClassCode classCode, MidCommLib_Common.SampleInfo si, string strInstrumengModel)
        {
            dispData.sampleID = si.SampleID;
            dispData.checkTime = si.TestTime;
            dispData.workMode = DataManager.ConvertBloodMode(classCode, si.Mode) + " " + DataManager.ConvertAnalyseMode(si.AnalyseMode, strInstrumengModel);
        }
        //显示参数顺序
        private string[] GetHL7ParaOrder()
        {
            // Display order for common-library results. GetDispParaCount and the common GetDisData
            // both use it, so reordering it changes both.
            string[] paraOrderArr = {
									"WBC", "Neu#", "Lymph#", "Mon#", "Eos#", "Bas#",
									"Neu%", "Lymph%", "Mon%", "Eos%", "Bas%", "RBC", "HGB", "HCT",                            
								    "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW",
									"PCT", "P-LCC", "P-LCR", "ALY#", "ALY%", "LIC#", "LIC%", "Mid#", "Mid%", "Gran#", "Gran%" };

            return paraOrderArr;
        }

        /// <summary>
        /// For each listed name, scans all parameters and counts the first match whose trimmed
        /// value is not blank, then moves to the next name. Each name counts at most once, even if
        /// it was sent twice.
        /// </summary>
        private int GetDispParaCount(MidCommLib_Common.Parameters parameters)
        {
            int count = 0;
            string[] orderedNameArray = GetHL7ParaOrder();

            for (int i = 0; i < orderedNameArray.Length; ++i)
            {
                for (int j = 0; j < parameters.ParaArray.Length; ++j)
                {
                    if (orderedNameArray[i] == parameters.ParaArray[j].Name)
                    {
                        // A blank match does not end the scan, so a later match for the same name
                        // that has a value can still count.
                        if (!string.IsNullOrEmpty(parameters.ParaArray[j].Value.Trim()))
                        {
                            count++;
                            break;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// The range is set before any masking, so masked and hidden values still show a range such
        /// as "[3.5,5.5]".
        /// </summary>
        private DispCheckData ConvertParaToDisp(MidCommLib_Common.Parameter para)
        {
            DispCheckData paraDisp = new DispCheckData();
            paraDisp.name = para.Name;
            paraDisp.value = para.Value;
            paraDisp.range = "[" + para.Low + "," + para.High + "]";
            // For values containing "-1", the name chooses a mask whose width matches that
            // parameter's usual precision.
            if (para.Value.Contains("-1"))
            {
                // Parameter is abnormal
                this.FormatPrecison(ref paraDisp.name, ref paraDisp.value);
            }
            else if (para.Value.Contains("-2"))
            {
                // Parameter is Hidden
                paraDisp.value = "";
            }
            return paraDisp;
        }

        private void GetDisData(MidCommLib_Common.Parameters parameters)
        {
            string[] orderedNameArray = GetHL7ParaOrder();
            // One slot is counted per listed name, using the first match that has a non-blank
            // value.
            dispData.paras = new DispCheckData[this.GetDispParaCount(parameters)];
            // Stops when every slot is filled or the names run out. If fewer entries are filled
            // than were counted, the trailing slots keep their default value.
            for (int i = 0, j = 0; j < orderedNameArray.GetLength(0) && i < dispData.paras.Length; ++j)
            {
                int index = -1;
                // Only the first parameter with this name is considered.
                for (int k = 0; k < parameters.ParaArray.GetLength(0); ++k)
                {
                    if (orderedNameArray[j] == parameters.ParaArray[k].Name)
                    {
                        index = k;
                        break;
                    }
                }
                if (index >= 0)
                {
                    // A parameter with an empty value takes no slot and is not shown.
                    if (parameters.ParaArray[index].Value == "") continue;
                    // The check above skips only an exact empty string, while the count trims. The
                    // bound i < dispData.paras.Length keeps every write inside the array in either
                    // case.
                    dispData.paras[i] = ConvertParaToDisp(parameters.ParaArray[index]);
                    i++;
                }
            }
        }

        /// <summary>
        /// XXID sample info always uses the 3-part mode list with codes 0 to 5, and never adds an
        /// analysis mode.
        /// </summary>
        private void GetDisData(ref MidCommLib_XXID.SampleInfo sampleInfo)
        {
            string[] bloodModeArr = ResourceManager.GetString("AlleNia.DataParseLocal.ThreePartDiff.BloodMode").Split(new char[] { '\n' });
            //获取样本的准备模式
            try
            {
                switch (sampleInfo.Mode)
                {
                    case "0":
                        dispData.workMode = bloodModeArr[0];
                        break;
                    case "1":
                        dispData.workMode = bloodModeArr[1];
                        break;
                    case "2":
                        dispData.workMode = bloodModeArr[2];
                        break;
                    case "3":
                        dispData.workMode = bloodModeArr[3];
                        break;
                    case "4":
                        dispData.workMode = bloodModeArr[4];
                        break;
                    case "5":
                        dispData.workMode = bloodModeArr[5];
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            // As in the 15ID variant, the ID and time are copied even when the mode lookup failed.
            dispData.sampleID = sampleInfo.SampleId;
            dispData.checkTime = sampleInfo.TestTime;
        }

        private void GetDisData(ref MidCommLib_15ID.RecvNakedData recvData)
        {
            //compute the data length;
            dispData.dataBuf = new byte[recvData.nDataBufLen];
            // The buffer is referenced directly rather than copied, so the allocation above is
            // discarded.
            dispData.dataBuf = recvData.DataBuf;
            // dataLen comes from nDataBufLen, so readers must use it and not the buffer's own
            // Length.
            dispData.dataLen = recvData.nDataBufLen;
        }

        private void GetDisData(ref MidCommLib_XXID.RecvNakedData recvData)
        {
            //compute the data length;
            dispData.dataBuf = new byte[recvData.nDataBufLen];

            dispData.dataBuf = recvData.DataBuf;
            dispData.dataLen = recvData.nDataBufLen;
        }

        /// <summary>
        /// Used by the common-library paths. The caller's array is kept by reference, and len is
        /// stored as given.
        /// </summary>
        private void GetDisData(byte[] data, int len)
        {
            this.dispData.dataBuf = new byte[len];
            this.dispData.dataBuf = data;
            this.dispData.dataLen = len;
        }

        /// <summary>
        /// Replaces the value with a mask of the same shape as a normal reading. For example, RBC
        /// becomes "*.**" and PLT becomes "****". Unlisted names get "***".
        /// </summary>
        private void FormatPrecison(ref string paraName, ref string paraValue)
        {
            // Matching is exact and case-sensitive, so "wbc" or "WBC " gets the default mask.
            switch (paraName)
            {

                case "WBC":
                case "Lymph#":
                case "Mid#":
                case "Gran#":
                case "MCV":
                case "MCH":
                case "RDW-SD":
                    paraValue = "***.*";
                    break;
                case "Lymph%":
                case "Mid%":
                case "Gran%":
                case "RDW-CV":
                case "HCT":
                case "MPV":
                case "PDW":
                    paraValue = "**.*";
                    break;    
                case "PCT":
                    paraValue = ".***";
                    break;
                case "RBC":
                    paraValue = "*.**";
                    break;
                case "HGB":
                    paraValue = "***";
                    break;                
                case "MCHC":
                case "PLT":
                    paraValue = "****";
                    break;
                default:
                    paraValue = "***";
                    break;
            }
        }

        //解析本地保存数据文件
        public bool LocalDataPrase(ref LocalDataHead localHead, Byte[] dataBuf, int dataLen)
        {
            // Unknown protocol codes are ignored and reported as success.
            bool rev = true;
            // The codes match the header numbers the read loops write. 1 comes from ReadData5_15ID
            // and from 15ID common links. 2 and 4 come from ReadData3_15ID with 19 and 20
            // parameters. 3 comes from the 8ID and vet loops, and 5 from the other common links.
            switch (localHead.Protocol)
            {
                case 1:
                    rev = LocalPrase5_15ID(ref localHead, dataBuf, dataLen);
                    break;
                case 2:
                    // The last argument is the parameter count used for display: 19 for protocol 2
                    // and 20 for protocol 4.
                    rev = LocalPrase3_15ID(ref localHead, dataBuf, dataLen, 19);
                    break;
                case 3:
                    rev = LocalPrase3_8ID(ref localHead, dataBuf, dataLen);
                    break;
                case 4:
                    rev = LocalPrase3_15ID(ref localHead, dataBuf, dataLen, 20);
                    break;
                case 5:
                    rev = LocalParse_HL7(ref localHead, dataBuf, dataLen);
                    break;
                default:
                    break;
            }
            return rev;
        }
        #endregion 
        /* 本地解析HL7数据 */
        private DateTime? lastRecvTime = null;
        /// <summary>
        /// Replays an HL7 frame from a local file through the same ProcessCtrData and
        /// ProcessQcrData that live links use, with a ProcessArg built from the file header. QCC
        /// and any other data type return false and are not stored.
        /// </summary>
        private bool LocalParse_HL7(ref LocalDataHead localHead, byte[] databuf, int dataLen)
        {
            bool rev = true;
            DateTime dt = DateTime.Now;
            // The timestamp dt is stored with results, so two messages must not get the same time.
            // When the clock has not advanced, this path sleeps 4 ms instead of shifting dt like
            // the other local parsers.
            if (lastRecvTime == dt)
            {
                System.Threading.Thread.Sleep(4);
            }
            // Stored after any wait, so the next message is compared with the time this one
            // actually began.
            lastRecvTime = DateTime.Now;
            // The numeric header code is converted to the protocol name the library expects before
            // parsing.
            string protocol = MidCommLibConst.LDMSProtocol.ProtcolEnumToStr(localHead.Protocol);
            // Parsing replaces clientID, so every Extract call made by the processors below reads
            // this frame.
            this.clientID = MidCommLib_Common.ParseLocalData(protocol, databuf, dataLen);
            string dataType = MidCommLib_Common.ExtractDataType(this.clientID);
            switch (dataType)
            {
                case "CTR":
                    rev = ProcessCtrData(DataParse.GetProcessArg(localHead, databuf, dataLen));
                    break;
                case "QCR":
                    rev = ProcessQcrData(DataParse.GetProcessArg(localHead, databuf, dataLen));
                    break;
                default:
                    // Unlike the other local parsers, this one reports an unhandled data type as a
                    // failure.
                    rev = false;
                    break;
            }
            return rev;
        }
        //解析本地保存数据文件(5分类)
        private bool LocalPrase5_15ID(ref LocalDataHead localHead, byte[] dataBuf, int dataLen)
        {
            bool rev = true;
            // The header's protocol code and instrument type steer the library's parse. The
            // returned handle replaces clientID for all the extraction below.
            this.clientID = MidCommLib_15ID.ParseLocalData(localHead.Protocol, localHead.InstrumentType, dataBuf, dataLen);
            string dataType = MidCommLib_15ID.ExtractDataType(this.clientID);
            
            DataManager dataManager = new DataManager();
            DateTime dt = System.DateTime.Now;
            // The same clock reading as the previous message is pushed forward by 4 ms, so this
            // message gets a distinct timestamp.
            if (lastRecvTime == dt)
            {
                dt = dt.AddMilliseconds(4);
                lastRecvTime = dt;
            }
            // Either way, lastRecvTime ends equal to dt. For example, two messages whose clock
            // readings are both T get the times T and T+4 ms.
            lastRecvTime = dt;
            switch (dataType)
            {
                case "CTR":
                    MidCommLib_15ID.Parameters param = MidCommLib_15ID.ExtractParameters(this.clientID);
                    // Parameters are set first and sample info next, so dispData holds both, plus
                    // the raw buffer, before DisplayData runs.
                    this.GetDisData(ref param, 29);

                    // The header's instrument type and protocol code are passed as strings to
                    // steer the library's preprocessing.
                    MidCommLib_15ID.SampleInfo sampleInfo = MidCommLib_15ID.ExtractAndPreprocessSampleInfo(this.clientID, localHead.InstrumentType.ToString(),localHead.Protocol.ToString());                    
                    // The trimmed ID is the one used for display, the duplicate check, the saves
                    // and the event queue.
                    sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                    this.GetDisData(ref sampleInfo, 1);

                    this.dispData.dataBuf = new byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;

                    // Display happens before any database work, so the result is shown even if
                    // saving fails later.
                    mainForm.DisplayData(ref this.dispData, ref localHead);

                    MidCommLib_15ID.AbnomalAlertBYTE alerts = MidCommLib_15ID.ExtractAbnomalAlert(this.clientID);
                    MidCommLib_15ID.PatientInfo info = MidCommLib_15ID.ExtractPatientInfo(this.clientID, localHead.EncodeMode);
                    info.SampleId = info.SampleId.Trim();
                    // wbcHistForDb holds what ExtractRbcInBin returns, and rbcHistForDb holds what
                    // ExtractPltInBin returns. SavePicResult receives them in that order.
                    MidCommLib_15ID.Histogram wbcHistForDb = MidCommLib_15ID.ExtractRbcInBin(this.clientID);
                    MidCommLib_15ID.Histogram rbcHistForDb = MidCommLib_15ID.ExtractPltInBin(this.clientID);
                    MidCommLib_15ID.Total total = MidCommLib_15ID.ExtractTotal(this.clientID);
                    //Add scatter and basophil scatter;        
                    Byte[] basoScatterBMP = MidCommLib_15ID.ExtractBasoInBitmap(this.clientID);
                    Byte[] diffScatterBMP = MidCommLib_15ID.ExtractDiffInBitmap(this.clientID);

                    MidCommLib_15ID.Scatter diffScatter = new MidCommLib_15ID.Scatter();
                    diffScatter.Number = 0;
                    diffScatter.PointValue = null;

                    MidCommLib_15ID.Scatter basoScatter = new MidCommLib_15ID.Scatter();
                    basoScatter.Number = 0;
                    basoScatter.PointValue = null;

                    // Binary scatter data is read only when neither bitmap is present. If just one
                    // bitmap is present, both binary scatters stay empty.
                    if (diffScatterBMP == null && basoScatterBMP == null)
                    {
                        // The two binary scatters are read together, and only when both bitmaps
                        // are absent.
                        diffScatter = MidCommLib_15ID.ExtractDiffInBin(this.clientID);
                        basoScatter = MidCommLib_15ID.ExtractBasoInBin(this.clientID);
                    }

                    try
                    {
                        // Open comes first because IsResultExist runs on the opened DataManager.
                        dataManager.Open();
                        //判断是否重复保存
                        if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, localHead.InstrumentName))
                        {
                            // Sample info is written once per sample. Further results for the same
                            // sample add only result rows.
                            if (!dataManager.IsSampleExist(sampleInfo))
                            {
                                dataManager.SaveSampleInfo(sampleInfo, info);
                            }
                            // Both the bitmaps and the binary scatters are passed, and whichever
                            // form was not extracted is null or empty. dt links this row to the
                            // test result and alert rows saved next.
                            dataManager.SavePicResult(sampleInfo, param, wbcHistForDb, rbcHistForDb, basoScatter, diffScatter, basoScatterBMP, diffScatterBMP, total, localHead.InstrumentName, localHead.InstrumentType, dt, ClassCode.DIFF5, ProtocolType.Protocol_15ID);
                            // 29 is the parameter count given to the database for 5-part results.
                            // The 3-part paths pass 27.
                            dataManager.SaveTestResult(sampleInfo, param, 29, dt, ClassCode.DIFF5);
                            dataManager.SaveAbnormalAlert5_15(sampleInfo, alerts, dt);
                        }
                        // Commit and the event queue run even when the duplicate check skipped
                        // every save. ProcessCtrData skips both in that case.
                        dataManager.Commit();
                        // The first argument is 1 on the 5-part paths and 0 on the 3-part and 8ID
                        // paths.
                        ProcessEvent.InQueue(1, sampleInfo.SampleId, ref localHead.InstrumentName, sampleInfo.TestTime, ref dt);
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        ExceptionLog.WriteToLogFile(DBEx);
                        dataManager.Rollback();
                        // Local parsing never stops a link or prompts the user. A failure only
                        // rolls back, logs and makes the method return false.
                        rev = false;
                    }
                    catch (System.Exception E)
                    {
                        ExceptionLog.WriteToLogFile(E);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        // Close runs on both success and failure.
                        dataManager.Close();
                    }
                    break;
                case "QCC":
                    // QC control data is shown first and then saved in its own transaction, using
                    // dt.
                    MidCommLib_15ID.Qcc qcc = MidCommLib_15ID.ExtractQcc(clientID);
                    
                    this.dispData.dataBuf = new Byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        dataManager.SaveQcc(qcc, localHead.InstrumentName, localHead.InstrumentType, dt, ClassCode.DIFF5);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DBEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
                case "QCR":
                    MidCommLib_15ID.Qcr qcr = MidCommLib_15ID.ExtractQcr(clientID);
                    this.dispData.dataBuf = new Byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        // QC results are stored with a fresh DateTime.Now rather than dt, so their
                        // time can differ slightly from the parse time.
                        dataManager.SaveQcr(qcr, localHead.InstrumentName, DateTime.Now, ClassCode.DIFF5);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DbEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DbEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
            }
            // Stays true for data types not listed above, which are neither shown nor stored.
            return rev;
        }
        //解析本地保存数据文件(3分类)
        private bool LocalPrase3_15ID(ref LocalDataHead localHead, byte[] dataBuf, int dataLen, int paraNum)
        {
            bool rev = true;
            // Same flow as LocalPrase5_15ID, but with the 3-part mode list and the DIFF3 class
            // code. It stores the WBC histogram and the histogram warnings instead of the 5-part
            // alerts.
            this.clientID = MidCommLib_15ID.ParseLocalData(localHead.Protocol, localHead.InstrumentType, dataBuf, dataLen);
            string dataType = MidCommLib_15ID.ExtractDataType(clientID);
            DateTime dt = System.DateTime.Now;
            if (lastRecvTime == dt)
            {
                dt = dt.AddMilliseconds(4);
                lastRecvTime = dt;
            }
            lastRecvTime = dt;
            DataManager dataManager = new DataManager();

            switch (dataType)
            {
                case "CTR":
                    MidCommLib_15ID.Parameters param = MidCommLib_15ID.ExtractParameters(this.clientID);
                    // paraNum is 19 or 20, which LocalDataPrase chose from the header code.
                    this.GetDisData(ref param, paraNum);

                    MidCommLib_15ID.SampleInfo sampleInfo = MidCommLib_15ID.ExtractAndPreprocessSampleInfo(this.clientID, localHead.InstrumentType.ToString(), localHead.Protocol.ToString());
                    sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                    // type 0 selects the 3-part mode list and adds no analysis mode.
                    this.GetDisData(ref sampleInfo, 0);

                    this.dispData.dataBuf = new byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;

                    mainForm.DisplayData(ref this.dispData, ref localHead);

                    MidCommLib_15ID.PatientInfo info = MidCommLib_15ID.ExtractPatientInfo(this.clientID, localHead.EncodeMode);
                    info.SampleId = info.SampleId.Trim();
                    MidCommLib_15ID.Histogram wbcHistForDb = MidCommLib_15ID.ExtractRbcInBin(this.clientID);
                    MidCommLib_15ID.Histogram rbcHistForDb = MidCommLib_15ID.ExtractPltInBin(this.clientID);
                    MidCommLib_15ID.WbcHistogram wbcHist = MidCommLib_15ID.ExtractWbcInBin(this.clientID);
                    MidCommLib_15ID.HistWaring wbcHistWarning = MidCommLib_15ID.ExtractHistWaring(this.clientID);
                    // Declared without new. Both fields are assigned before use, and the binary
                    // extraction below replaces the whole value when its bitmap is absent.
                    MidCommLib_15ID.Scatter diffScatter;
                    diffScatter.Number = 0;
                    diffScatter.PointValue = null;
                    MidCommLib_15ID.Scatter basoScatter;
                    basoScatter.Number = 0;
                    basoScatter.PointValue = null;
                    MidCommLib_15ID.Total total = MidCommLib_15ID.ExtractTotal(this.clientID);
                    //Add scatter and basophil scatter;        
                    Byte[] basoScatterBMP = MidCommLib_15ID.ExtractBasoInBitmap(this.clientID);
                    Byte[] diffScatterBMP = MidCommLib_15ID.ExtractDiffInBitmap(this.clientID);
                    // In 3-part data, each scatter falls back to binary on its own when its own
                    // bitmap is absent.
                    if (diffScatterBMP == null)
                        diffScatter = MidCommLib_15ID.ExtractDiffInBin(this.clientID);
                    if (basoScatterBMP == null)
                        basoScatter = MidCommLib_15ID.ExtractBasoInBin(this.clientID);

                    try
                    {
                        dataManager.Open();
                        //判断是否重复保存
                        if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, localHead.InstrumentName))
                        {
                             if (!dataManager.IsSampleExist(sampleInfo))                             {
                                dataManager.SaveSampleInfo(sampleInfo, info);
                            }
                            // 3-part results always save null bitmaps, even when bitmaps were
                            // extracted. Only the binary scatters are passed.
                            dataManager.SavePicResult(sampleInfo, param, wbcHistForDb, rbcHistForDb, basoScatter, diffScatter, null, null,
                                total, localHead.InstrumentName, localHead.InstrumentType, dt, ClassCode.DIFF3, ProtocolType.Protocol_15ID);
                            // Every 3-part result stores the WBC histogram. The 5-part paths store
                            // it for two models at most.
                            dataManager.SaveWbcHistogram(sampleInfo, wbcHist, dt);                         
                            // 27 is the parameter count given to the database for 3-part results,
                            // whatever paraNum was used for display.
                            dataManager.SaveTestResult(sampleInfo, param, 27, dt, ClassCode.DIFF3);
                            dataManager.SaveAbnormalFlag3_15(sampleInfo, wbcHistWarning, dt);
                        }
                        dataManager.Commit();
                        ProcessEvent.InQueue(0, sampleInfo.SampleId, ref localHead.InstrumentName, sampleInfo.TestTime, ref dt);
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        dataManager.Rollback();

                        ExceptionLog.WriteToLogFile(DBEx);
                        rev = false;
                    }
                    catch (System.Exception E)
                    {
                        ExceptionLog.WriteToLogFile(E);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
                case "QCC":
                    MidCommLib_15ID.Qcc qcc = MidCommLib_15ID.ExtractQcc(this.clientID);

                    this.dispData.dataBuf = new Byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        dataManager.SaveQcc(qcc, localHead.InstrumentName, localHead.InstrumentType, dt, ClassCode.DIFF3);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DBEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
                case "QCR":
                    MidCommLib_15ID.Qcr qcr = MidCommLib_15ID.ExtractQcr(this.clientID);
                    this.dispData.dataBuf = new Byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        dataManager.SaveQcr(qcr, localHead.InstrumentName, DateTime.Now, ClassCode.DIFF3);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DbEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DbEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
            }
            return rev;
        }
        //解析本地保存数据文件(8000系列)
        private bool LocalPrase3_8ID(ref LocalDataHead localHead, byte[] dataBuf, int dataLen)
        {
            bool rev = true;
            // 8ID replay: parameters, sample info and histograms come from the XXID library. No
            // sample or patient record is saved, only test results, pictures and flags.
            this.clientID = MidCommLib_XXID.ParseLocalData(localHead.Protocol,localHead.InstrumentType, dataBuf, dataLen);
            string dataType = MidCommLib_XXID.ExtractDataType(this.clientID);
            DateTime dt = System.DateTime.Now;
            if (lastRecvTime == dt)
            {
                dt=dt.AddMilliseconds(4);
                lastRecvTime = dt;
            }
            lastRecvTime = dt;
            DataManager dataManager = new DataManager();

            switch (dataType)
            {
                case "CTR":                    
                    MidCommLib_XXID.Parameters param = MidCommLib_XXID.ExtractParameters(this.clientID);
                    // 19 fixes the number of display slots, and XXID GetDisData leaves any unused
                    // slots at their default.
                    this.GetDisData(ref param, 19);

                    MidCommLib_XXID.SampleInfo sampleInfo = MidCommLib_XXID.ExtractAndPreprocessSampleInfo(this.clientID, localHead.InstrumentType.ToString(), localHead.Protocol.ToString());
                    sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                    this.GetDisData(ref sampleInfo);

                    this.dispData.dataBuf = new byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire CMR Data Received event.
                    mainForm.DisplayData(ref this.dispData, ref localHead);                  
                    MidCommLib_XXID.Histogram wbcHist = MidCommLib_XXID.ExtractWbcInBin(this.clientID);
                    MidCommLib_XXID.Histogram rbcHist = MidCommLib_XXID.ExtractRbcInBin(this.clientID);
                    MidCommLib_XXID.Histogram pltHist = MidCommLib_XXID.ExtractPltInBin(this.clientID);
                    MidCommLib_XXID.LRegion wbcLRegion = MidCommLib_XXID.ExtractLRegion(this.clientID);
                    MidCommLib_XXID.HistWaring histError = MidCommLib_XXID.ExtractHistWaring(this.clientID);
                    try
                    {
                        dataManager.Open();
                        //判断是否重复保存
                        if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, localHead.InstrumentName))
                        {

                            // Test results are written before the picture row. No IsSampleExist or
                            // SaveSampleInfo step runs on this path.
                            dataManager.SaveTestResult(sampleInfo, param, 19, dt);
                            // The species argument is the literal "Human". The vet loop passes the
                            // animal ID string in this position.
                            dataManager.SavePicResult(sampleInfo, param, wbcLRegion, wbcHist, rbcHist, pltHist, localHead.InstrumentName,localHead.InstrumentType, "Human", dt, ProtocolType.Protocol_8ID);
                            dataManager.SaveAbnormalFlag(sampleInfo, histError, dt);
                        }
                        dataManager.Commit();
                        ProcessEvent.InQueue(0, sampleInfo.SampleId, ref localHead.InstrumentName, sampleInfo.TestTime, ref dt);
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DBEx);
                        rev = false;
                    }
                    catch (System.Exception E)
                    {
                        ExceptionLog.WriteToLogFile(E);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
                case "QCC":
                    MidCommLib_XXID.Qcc qcc = MidCommLib_XXID.ExtractQcc(this.clientID);
                    // For the listed models, the QC file number is stored one higher than
                    // received, so "7" becomes "8". A non-numeric file number is kept unchanged.
                    if (IsFileNoAddOne(ref localHead.InstrumentType))
                    {
                        int i = 0;
                        // Parsing uses the invariant culture and integer style. "007" parses to 7
                        // and is stored as "8", so leading zeros are lost. " 12 " parses to 12,
                        // because this style allows surrounding spaces.
                        if (int.TryParse(qcc.FileNo, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out i))
                        {
                            i++;
                            qcc.FileNo = i.ToString();
                        }
                    }
                    // The QCC file and lot numbers are kept in fields so that a later QCR in the
                    // same local parse can be saved with them.
                    fileNo = qcc.FileNo;
                    LotNo = qcc.LotNo;
                                               
                    this.dispData.dataBuf = new byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        // The stored file number is the incremented one, which is also the value a
                        // later QCR receives through fileNo.
                        dataManager.SaveQcc(qcc, localHead.InstrumentName, localHead.InstrumentType, dt, ClassCode.DIFF3);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DBEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DBEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
                case "QCR":
                    MidCommLib_XXID.Qcr qcr = MidCommLib_XXID.ExtractQcr(this.clientID);                                      
                    this.dispData.dataBuf = new byte[dataLen];
                    this.dispData.dataBuf = dataBuf;
                    this.dispData.dataLen = dataLen;
                    // Fire QC Data Received event.
                    mainForm.DisplayQcData(ref this.dispData);
                    try
                    {
                        dataManager.Open();
                        // fileNo and LotNo are null when no QCC was parsed earlier by this object.
                        dataManager.SaveQcr(this.fileNo, this.LotNo, qcr, localHead.InstrumentName, dt);
                        dataManager.Commit();
                    }
                    catch (System.Data.Common.DbException DbEx)
                    {
                        dataManager.Rollback();
                        ExceptionLog.WriteToLogFile(DbEx);
                        rev = false;
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        dataManager.Rollback();
                        rev = false;
                    }
                    finally
                    {
                        dataManager.Close();
                    }
                    break;
            }
            return rev;
        }
        /// <summary>
        /// Stops reading from this instrument before the prompt is shown. The dialog is queued onto
        /// the UI thread through BeginInvoke, so the reader thread does not block on it. type 0
        /// means sample and type 1 means QC.
        /// </summary>
        private void DataBaseError(ref InstrumentInfo instruInfo, int type, string ID)
        {
            // The delegate type declares the same ref parameter as DoDataBaseError, so the method
            // can be wrapped and passed to BeginInvoke.
            DataBaseErrorDelegate handler = new DataBaseErrorDelegate(DoDataBaseError);
            //停止接收
            DataGather.StopOne(ref instruInfo);
            // BeginInvoke returns without waiting, and the arguments are packed into an object
            // array for the UI thread to unpack when the prompt runs.
            mainForm.BeginInvoke(handler, instruInfo, (int)type, ID);
        }
        private void DoDataBaseError(ref InstrumentInfo instruInfo, int type, string ID)
        {

            //定义提示信息
            string m;
            // The caption and message texts are fetched by key when the prompt runs.
            string caption = ResourceManager.GetString("AlleNia.CommStateDlg.RepeatConnect.Caption");
            //初始化结果
            DialogResult result = DialogResult.None;
            // The ID is placed directly before the message text, so ID "S01" and message M give
            // "S01M". Any type other than 0 or 1 shows nothing and leaves result as None, so no
            // restart follows.
            switch (type)
            {
                case 0:
                    m = ResourceManager.GetString("AlleNia.MainFrom.InputDbFail.Sample");
                    result = MessageBox.Show(ID.ToString() + m, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    break;

                case 1:
                    m = ResourceManager.GetString("AlleNia.MainFrom.InputDbFail.QC");
                    result = MessageBox.Show(ID.ToString() + m, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    break;
                 
           }

          // Reading restarts only when the user answers Yes. Otherwise the instrument stays
          // stopped.
          if (result == DialogResult.Yes)
          {
            DataGather.StartOne(ref instruInfo);
          }
        }
        //是否启动质控品文件号自动加一
        private bool IsFileNoAddOne(ref string model)
        {
            //默认为false
            bool auto = false;
            //与已有的BC1800、2900、3000plus、expreess、super
            if (model == "BC-1800" || model == "BC-1800express" || model == "BC-2900" || model == "BC-3000plus" || model == "BC-1800super")
            {
                // The model must match one of the five names exactly, including case and spacing.
                auto = true;
            }
            return auto;
        }

      #region Data Gather Thread
        private delegate void DataBaseErrorDelegate(ref InstrumentInfo instruInfo, int type, string ID);

        /// <summary>
        /// Raised with each raw frame on the thread running the read loop. Handlers run on that
        /// thread, and reading waits until they return.
        /// </summary>
        public event EventHandler<NakedMessageEventArgs> NakedMessageArrived;


       

        /// <summary>
        /// Raises NakedMessageArrived with the raw frame. count must be between 1 and
        /// orgData.Length. With no subscriber, the frame is only logged.
        /// </summary>
        private void HandleNakedMessageArrived(Byte[] orgData, int count)
        {
            if (null == orgData)
            {
                throw new ArgumentNullException("orgData");
            }
            if (0 >= count || orgData.Length < count)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            if (null == NakedMessageArrived)
            {
                // The log entry is filed under the fixed name "LisCommun", not under the
                // instrument name.
                CommunicationLog.WriteToCommuFile("LisCommun", "DataParse HandleNakedMessageArrived NakedMessageArrived is null");
                return;
            }

            NakedMessageEventArgs eArgs = new NakedMessageEventArgs(orgData, count);
            // In the 15ID and 8ID loops this fires before the message is processed.
            // ReadData_Common fires it after processing and before writing the data file.
            this.NakedMessageArrived(this, eArgs);
        }

        /// <summary>
        /// Builds the ProcessArg for a live link from the instrument's configuration. The class
        /// code comes from libType, and the protocol enum comes from the Protocol string.
        /// </summary>
        static public ProcessArg GetProcessArg(InstrumentInfo stInfo, Byte[] databuf, int nBufLen)
        {
            ProcessArg processArg = new ProcessArg();
            // Marks the data as coming from a live link. The local overload sets this to false.
            processArg.bFromInstrument = true;
            processArg.InstrumentName = stInfo.name;
            processArg.InstrumentModel = stInfo.instrumModel;
            processArg.Protocol = stInfo.Protocol;
                       
            // Every instrument library type must be listed here. An unknown one throws before any
            // data is processed.
            switch (stInfo.libType)
            {
                // Every libType listed in this group maps to DIFF3.
                case "3_8ID_Com":
                case "3_15ID_Com":
                case "3_15ID+2_Com":
                case "3_3001_Com":
                case "3_10ID_Com":
                case "3_3005_Com":
                case "3_HL7_Com":
                case "3_HL7_Net":
                case "3_15ID_Net":
                case "3_15ID+2_Net":
                    processArg.enClassCode = ClassCode.DIFF3;
                    break;
                // Only these two libTypes map to DIFF5.
                case "5_15ID_Net":
                case"5_HL7_Net":
                    processArg.enClassCode = ClassCode.DIFF5;
                    break;
                default :
                    throw new Exception("Unrecognized class code");                    
            }
            
            switch (stInfo.Protocol)
            {
                case "HL7": processArg.enProtocol = ProtocolType.Protocol_HL7;
                    break;
                case "8ID":
                // "10ID" is handled as the 8ID protocol.
                case "10ID":processArg.enProtocol = ProtocolType.Protocol_8ID;
                    break;
                case "15ID":processArg.enProtocol = ProtocolType.Protocol_15ID;
                    break;
                // Unknown protocol names throw. The enProtocol assignment before the throw has no
                // effect on the caller.
                default:processArg.enProtocol = ProtocolType.Protocol_15ID;
                    throw new Exception("Unrecognized protocol");
             }
            // The encode mode comes from the instrument's configuration, except that HL7 forces it
            // to 1 just below.
            processArg.encode = stInfo.encodeMode;
            //协议为HL7时，编码方式置为1
            if (processArg.enProtocol == ProtocolType.Protocol_HL7)
                processArg.encode = 1;
            // The buffer is kept by reference and not copied.
            processArg.ptrNakedDataBuf = databuf;
            processArg.nDataBufSize = nBufLen;
            processArg.enCommMode = stInfo.commuMode;
            // Both the network and the serial settings are copied, whatever commuMode is.
            processArg.strIPAddress = stInfo.netInterfacePara.ipAddress;
            processArg.nPort = stInfo.netInterfacePara.port;
            processArg.strComNum = stInfo.comInterfacePara.comNum;
            return processArg;
        }
        /// <summary>
        /// Local file header protocol codes: 1 is 15ID 5-part, 2 and 4 are 15ID 3-part, 3 is 8ID
        /// 3-part and 5 is HL7 5-part. Any other code throws.
        /// </summary>
        static public ProcessArg GetProcessArg(LocalDataHead stDataHead, Byte[] databuf, int nBufLen)
        {
            ProcessArg processArg = new ProcessArg();
            // Marks the data as replayed from a local file.
            processArg.bFromInstrument = false;
            processArg.InstrumentName = stDataHead.InstrumentName;
           
            processArg.InstrumentModel = stDataHead.InstrumentType;
            // Three switches map the same header code. 1 gives "15ID", DIFF5 and Protocol_15ID. 2
            // and 4 give "15ID", DIFF3 and Protocol_15ID. 3 gives "8ID", DIFF3 and Protocol_8ID,
            // and 5 gives "HL7", DIFF5 and Protocol_HL7. A new code must be added to all three
            // switches.
            switch (stDataHead.Protocol)
            {
                case 3:
                    processArg.Protocol = "8ID";
                    break;
                case 1:
                case 2:
                case 4:
                    processArg.Protocol = "15ID";
                    break;
                case 5:
                    processArg.Protocol = "HL7";
                    break;
                default:
                    throw new Exception("Unsupported protocol");                  
            }

            switch (stDataHead.Protocol)
            {
                case 2:
                case 3:
                case 4:
                    processArg.enClassCode = ClassCode.DIFF3;
                    break;
                case 1:
                case 5:
                    processArg.enClassCode = ClassCode.DIFF5;
                    break;
                default:
                    throw new Exception("Unsupported protocol");
            
            }
            
            switch (stDataHead.Protocol)
            {
                case 3: processArg.enProtocol = ProtocolType.Protocol_8ID;
                    break;
                case 1:
                case 2:
                case 4: processArg.enProtocol = ProtocolType.Protocol_15ID;
                    break;
                case 5: processArg.enProtocol = ProtocolType.Protocol_HL7;
                    break;
                default: throw new Exception("Unsupported protocol");                
            }
            // The encode mode is taken from the file header and then forced to 1 for HL7, as on
            // live links.
            processArg.encode = stDataHead.EncodeMode;
            //协议为HL7时，编码方式置为1
            if (processArg.enProtocol == ProtocolType.Protocol_HL7)
                processArg.encode = 1;
            processArg.ptrNakedDataBuf = databuf;
            processArg.nDataBufSize = nBufLen;
            // Local files have no link, so the connection fields are neutral values.
            processArg.enCommMode = CommuMode.NetMode;
            processArg.strIPAddress = "";
            processArg.nPort = 0;
            processArg.strComNum = "";
            return processArg;
        }

        /// <summary>
        /// Static, so one form serves every instance, and a later call replaces it for all of them.
        /// </summary>
        public static void SetMainForm(MainForm form)
        {
            mainForm = form;
        }

        /// <summary>
        /// Thread body for one instrument. It sets this thread's UI culture, copies the instrument
        /// name into dispData, runs the read loop chosen by libType until it ends, and then clears
        /// the event handlers.
        /// </summary>
        public void ReadDataThread()
        {
            //读取config
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Any value other than English, or no Language setting, uses Chinese.
            switch (config.AppSettings.Settings["Language"] != null ? config.AppSettings.Settings["Language"].Value : null)
            {
                case "English":
                    {
                        // CultureInfo("en") is the neutral English culture.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        break;
                    }
                case "Chinese":
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        break;
                    }
                default:
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        break;
                    }
            }

            //将仪器名称赋给结构
            dispData.instrumentName = Instrument.name;
         

            //确定配置类型，提取数据


            switch (Instrument.libType)
            {                
                // Both network 3-part 15ID types read from the network and show 20 parameters.
                case "3_15ID+2_Net":
                case "3_15ID_Net":
                    ReadData3_15ID(20, false);
                    break;
                case "5_15ID_Net": ReadData5_15ID();
                    break;
                
                // Serial 15ID links: the plain type shows 19 parameters and the "+2" type shows
                // 20.
                case "3_15ID_Com": ReadData3_15ID(19, true);
                    break;
                case "3_15ID+2_Com": ReadData3_15ID(20, true);
                    break;
                
                // All four serial XXID types share one loop.
                case "3_8ID_Com":
                case "3_3001_Com": ReadData3_8ID();
                    break;
                
                case "3_10ID_Com":
                case "3_3005_Com": ReadData3_8ID();
                    break;
                
                // The common-library loop handles HL7 for both the 5-part and the 3-part types.
                case "5_HL7_Net":
                    ReadData_Common(ClassCode.DIFF5, ProtocolType.Protocol_HL7);
                    break;
                case "3_HL7_Net": 
                case "3_HL7_Com":
                    ReadData_Common(ClassCode.DIFF3, ProtocolType.Protocol_HL7);
                    break;
               
                // The vet type has its own loop, which chooses the number of displayed parameters
                // from the animal ID.
                case "3_VetID_Com":
                    ReadData3_VetID();
                    break;
                
                // An unknown libType reads nothing and shows no change of state.
                default:
                    break;
            }
            // Subscribers are dropped once the read loop ends, so a later run of this object
            // starts with no handlers.
            NakedMessageArrived = null;
        }

        /// <summary>
        /// Network 5-part loop: reads until a socket error, showing Connecting first and Connected
        /// when the library reports a connection. For each CTR, QCC or QCR message, it fills
        /// dispData, writes the raw frame to the data file, shows the data and saves it. A database
        /// error stops the link and prompts the user.
        /// </summary>
        private void ReadData5_15ID()
        {
            DataManager dataManager;
            int error = 0;
            bool bIsOpen = false;
            mainForm.DisplayState(ref this.Instrument, CommuState.Connecting, error);
            string dataType;

            // The only way out is ReadNetData returning -1.
            for (; ; )
            {
                // Return codes: 1 means a message is ready, 2 means connected, -1 is a socket
                // error that ends the loop. Other values poll again.
                int lRet = MidCommLib_15ID.ReadNetData(this.clientID);
                // After a message is handled, control still reaches the -1 and 2 checks below with
                // the same lRet. Those checks cannot match once lRet is 1.
                if (1 == lRet)
                {
                    // The data file is created lazily on the first message, so links that never
                    // deliver data leave no file.
                    if (!bIsOpen)
                    {
                        //打开数据文件
                        dataSave.OpenDatFile(ref this.Instrument.name);
                        bIsOpen = true;
                        // Header protocol 1 is read back by LocalPrase5_15ID.
                        dataSave.WriteFileHead(1, ref this.Instrument.instrumModel, this.Instrument.encodeMode, ref this.Instrument.name);

                    }
					// Each message gets a new DataManager and a fresh dt. Live loops do not apply
					// the 4 ms shift that local parsing uses.
					dataManager = new DataManager();                   
					DateTime dt = System.DateTime.Now;
					dataType = MidCommLib_15ID.ExtractDataType(this.clientID);
                     
                    //提取各种原始数据
                    MidCommLib_15ID.RecvNakedData recvData = MidCommLib_15ID.ExtractDataBuf(this.clientID);
                    // Invoke Naked Message Arrived event
                    this.HandleNakedMessageArrived(recvData.DataBuf, recvData.nDataBufLen);

                    // Other data types are not shown or written to the data file, but the raw
                    // event above has already fired for them.
                    switch (dataType)
                    {
                        case "CTR":
                            #region 数据处理
                            MidCommLib_15ID.Parameters param = MidCommLib_15ID.ExtractParameters(this.clientID);
                            this.GetDisData(ref param, 29);                            
                            MidCommLib_15ID.SampleInfo sampleInfo = MidCommLib_15ID.ExtractAndPreprocessSampleInfo(this.clientID, this.Instrument.instrumModel,Instrument.Protocol);
                            sampleInfo.SampleId = sampleInfo.SampleId.Trim();                            
                            this.GetDisData(ref sampleInfo, 1);
                            // dispData takes the raw buffer from recvData by reference.
                            this.GetDisData(ref recvData);
                            //数据记录写入数据文件
                            dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                            // Shown after the data file write. The 8ID loop shows the data before
                            // writing it.
                            mainForm.DisplayData(ref this.dispData, ref this.Instrument);

                            MidCommLib_15ID.AbnomalAlertBYTE alerts = MidCommLib_15ID.ExtractAbnomalAlert(this.clientID);
                            MidCommLib_15ID.PatientInfo info = MidCommLib_15ID.ExtractPatientInfo(this.clientID, this.Instrument.encodeMode);
                            info.SampleId = info.SampleId.Trim();
                            MidCommLib_15ID.WbcHistogram wbcHist = MidCommLib_15ID.ExtractWbcInBin(this.clientID);
                            MidCommLib_15ID.Histogram wbcHistForDb = MidCommLib_15ID.ExtractRbcInBin(this.clientID);
                            MidCommLib_15ID.Histogram rbcHistForDb = MidCommLib_15ID.ExtractPltInBin(this.clientID);
                            
                            MidCommLib_15ID.Total total = MidCommLib_15ID.ExtractTotal(this.clientID);
                            //Add scatter and basophil scatter;        
                            Byte[] basoScatterBMP = MidCommLib_15ID.ExtractBasoInBitmap(this.clientID);
                            Byte[] diffScatterBMP = MidCommLib_15ID.ExtractDiffInBitmap(this.clientID);
                            

                            MidCommLib_15ID.Scatter diffScatter = new MidCommLib_15ID.Scatter();
                            diffScatter.Number = 0;
                            diffScatter.PointValue = null;

                            MidCommLib_15ID.Scatter basoScatter = new MidCommLib_15ID.Scatter();
                            basoScatter.Number = 0;
                            basoScatter.PointValue = null;

                            if (diffScatterBMP == null && basoScatterBMP == null)
                            {
                                diffScatter = MidCommLib_15ID.ExtractDiffInBin(this.clientID);
                                basoScatter = MidCommLib_15ID.ExtractBasoInBin(this.clientID);
                            }
              
                            try
                            {
                                dataManager.Open();
                                //判断是否重复保存                               
                                if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, this.Instrument.name))
                                {
                                    if (!dataManager.IsSampleExist(sampleInfo))
                                    {
                                        dataManager.SaveSampleInfo(sampleInfo, info);
                                    }
                                    dataManager.SavePicResult(sampleInfo, param, wbcHistForDb, rbcHistForDb, basoScatter, diffScatter, basoScatterBMP, diffScatterBMP,
                                        total, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF5, ProtocolType.Protocol_15ID);
                                    // The WBC histogram is stored only for these two exact model
                                    // names.
                                    if (Is5000SeriesInstrument(Instrument.instrumModel))
                                    {
                                        dataManager.SaveWbcHistogram(sampleInfo, wbcHist, dt);
                                    }
                                    dataManager.SaveTestResult(sampleInfo, param, 29, dt, ClassCode.DIFF5);
                                    dataManager.SaveAbnormalAlert5_15(sampleInfo, alerts, dt);
                                }
                                dataManager.Commit();
                                // Queued only after the commit. A rollback in the catch blocks
                                // skips it.
                                ProcessEvent.InQueue(1, sampleInfo.SampleId, ref this.Instrument.name, sampleInfo.TestTime, ref dt);
                            }
                            catch (System.Data.Common.DbException DBEx)
                            {
                                ExceptionLog.WriteToLogFile(DBEx);
                                dataManager.Rollback();
                                // Only database errors stop the link and ask the user. Other
                                // failures are rolled back and logged, and reading continues.
                                this.DataBaseError(ref this.Instrument, 0, sampleInfo.SampleId);
                            }
                            catch (System.Exception E)
                            {
                                ExceptionLog.WriteToLogFile(E);
                                dataManager.Rollback();
                            }
                            finally
                            {
                                dataManager.Close();
                            }
                            #endregion
                            break;
                        case "QCC":                            
                            MidCommLib_15ID.Qcc qcc = MidCommLib_15ID.ExtractQcc(this.clientID);
                            this.GetDisData(ref recvData);
                            //数据记录写入数据文件
                            dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);

                            mainForm.DisplayQcData(ref this.dispData);
                            try
                            {                              
                                dataManager.Open();
                                dataManager.SaveQcc(qcc, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF5);
                                dataManager.Commit();
                            }
                            catch (System.Data.Common.DbException DBEx)
                            {
                                ExceptionLog.WriteToLogFile(DBEx);
                                dataManager.Rollback();
                                // The prompt ID joins the file and lot numbers with no separator,
                                // so "12" and "A3" give "12A3".
                                this.DataBaseError(ref this.Instrument, 1, qcc.FileNo + qcc.LotNo);
                            }
                            catch(System.Exception ex)
                            {
                                ExceptionLog.WriteToLogFile(ex);
                                dataManager.Rollback();                               
                            }
                            finally
                            {                               
                                dataManager.Close();
                            }
                            break;
                        case "QCR":
                            MidCommLib_15ID.Qcr qcr = MidCommLib_15ID.ExtractQcr(this.clientID);
                            this.GetDisData(ref recvData);
                            //数据记录写入数据文件
                            dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);

                            mainForm.DisplayQcData(ref this.dispData);
                            try
                            {
                                dataManager.Open();
                                dataManager.SaveQcr(qcr, this.Instrument.name, DateTime.Now, ClassCode.DIFF5);
                                dataManager.Commit();
                            }
                            catch (System.Data.Common.DbException DbEx)
                            {
                                ExceptionLog.WriteToLogFile(DbEx);
                                dataManager.Rollback();
                                this.DataBaseError(ref this.Instrument, 1, qcr.FileNo + qcr.LotNo);
                            }
                            catch (System.Exception ex)
                            {
                                ExceptionLog.WriteToLogFile(ex);
                                dataManager.Rollback();
                            }
                            finally
                            {
                                dataManager.Close();
                            }
                            break;
                    } //end of switch 
                }

                if (-1 == lRet)
                {//socket异常	
                    // The library's last network error is kept and reported with the DisConnected
                    // state.
                    error = MidCommLib_15ID.GetNetLastError(this.clientID);
                    break;
                }
                else if (2 == lRet)
                { //连接成功
                    CommunicationLog.WriteToCommuFile(this.Instrument.name, "Start Connected");
                    // Reported each time ReadNetData returns 2.
                    mainForm.DisplayState(ref this.Instrument, CommuState.Connected, error);
                }
            }
            if (bIsOpen)
            {
                dataSave.CloseDatFile();
            }
            // Shown after the data file is closed, with the socket error code or 0.
            mainForm.DisplayState(ref this.Instrument, CommuState.DisConnected, error);
        }

        /// <summary>
        /// Serial or network 3-part 15ID loop: reads until the library returns something other than
        /// 1 or 2. paraNum sets both the number of display slots and the header protocol of the
        /// data file.
        /// </summary>
        private void ReadData3_15ID(int paraNum, bool isThroughCom)
        {
            bool bIsOpen = false;
            int error = 0;
            // Shown as Connected from the start, so this path never reports a Connecting state.
            mainForm.DisplayState(ref this.Instrument, CommuState.Connected, error);
            for (; ; )
            {
                int lRet = 0;
                if (isThroughCom)
                {
                    lRet = MidCommLib_15ID.ReadComData(this.clientID);
                }
                else
                {
                    lRet = MidCommLib_15ID.ReadNetData(this.clientID);
                }
                // A return of 2 only reports a connection and is skipped. Any value other than 1
                // or 2 ends the loop.
                if (lRet == 2)
                {
                    continue;
                }
                // Any result other than 1 or 2, including 0, ends the loop, so this path never
                // polls while idle.
                if (lRet != 1)
                {
                    break;
                }
                // The data file is opened on the first message of any type, before its type is
                // known.
                if (!bIsOpen)
                {
                    //创建数据文件
                    dataSave.OpenDatFile(ref this.Instrument.name);
                    bIsOpen = true;

                    // The header protocol number must match the cases in LocalDataPrase. 19
                    // parameters map to 2 and 20 parameters map to 4, so files read back later use
                    // the same paraNum. Any other paraNum falls back to 2.
                    int protocolNum = 2;
                    if (paraNum == 19)
                        protocolNum = 2;
                    if (paraNum == 20)
                        protocolNum = 4;

                    dataSave.WriteFileHead(protocolNum, ref this.Instrument.instrumModel, this.Instrument.encodeMode, ref this.Instrument.name);
                }
                // The type and raw buffer are extracted before the event, so subscribers also
                // receive messages of unknown types.
                string dataType = MidCommLib_15ID.ExtractDataType(clientID);
                MidCommLib_15ID.RecvNakedData recvData = MidCommLib_15ID.ExtractDataBuf(clientID);
                // Invoke Naked Message Arrived event
                this.HandleNakedMessageArrived(recvData.DataBuf, recvData.nDataBufLen);

                DataManager dataManager = new DataManager();
                DateTime dt = System.DateTime.Now;
                switch (dataType)
                {
                    case "CTR":                        
                        #region 数据处理
                        MidCommLib_15ID.Parameters param = MidCommLib_15ID.ExtractParameters(this.clientID);
                        this.GetDisData(ref param, paraNum);

                        MidCommLib_15ID.SampleInfo sampleInfo = MidCommLib_15ID.ExtractAndPreprocessSampleInfo(this.clientID, this.Instrument.instrumModel, Instrument.Protocol);
                        sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                        this.GetDisData(ref sampleInfo, 0);
                        this.GetDisData(ref recvData);

                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);

                        mainForm.DisplayData(ref this.dispData, ref this.Instrument);
                        MidCommLib_15ID.PatientInfo info = MidCommLib_15ID.ExtractPatientInfo(this.clientID, this.Instrument.encodeMode);
                        info.SampleId = info.SampleId.Trim();
                        MidCommLib_15ID.Histogram wbcHistForDb = MidCommLib_15ID.ExtractRbcInBin(this.clientID);
                        MidCommLib_15ID.Histogram rbcHistForDb = MidCommLib_15ID.ExtractPltInBin(this.clientID);
                        MidCommLib_15ID.WbcHistogram wbcHist = MidCommLib_15ID.ExtractWbcInBin(this.clientID);
                        MidCommLib_15ID.HistWaring wbcHistWarning = MidCommLib_15ID.ExtractHistWaring(this.clientID);                                                
                        // This live path extracts no scatter data. Both scatters are saved with
                        // Number 0, and the bitmaps are passed as null.
                        MidCommLib_15ID.Scatter diffScatter = new MidCommLib_15ID.Scatter();
                        diffScatter.Number = 0;
                        MidCommLib_15ID.Scatter basoScatter = new MidCommLib_15ID.Scatter();                        
                        basoScatter.Number = 0;                        
                        MidCommLib_15ID.Total total = MidCommLib_15ID.ExtractTotal(this.clientID);
                        try
                        {
                            dataManager.Open();
                            //判断是否重复保存
                            if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, this.Instrument.name))
                            {
                                if (!dataManager.IsSampleExist(sampleInfo))
                                {
                                    dataManager.SaveSampleInfo(sampleInfo, info);
                                }
                                dataManager.SavePicResult(sampleInfo, param, wbcHistForDb, rbcHistForDb, basoScatter, diffScatter, null, null,
                                    total, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF3, ProtocolType.Protocol_15ID);                                
                                dataManager.SaveWbcHistogram(sampleInfo, wbcHist, dt);
                                dataManager.SaveTestResult(sampleInfo, param, 27, dt, ClassCode.DIFF3);
                                dataManager.SaveAbnormalFlag3_15(sampleInfo, wbcHistWarning, dt);
                            }

                            dataManager.Commit();
                            ProcessEvent.InQueue(0, sampleInfo.SampleId, ref this.Instrument.name, sampleInfo.TestTime, ref dt);

                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            dataManager.Rollback();
                            ExceptionLog.WriteToLogFile(DBEx);
                            this.DataBaseError(ref this.Instrument, 0, sampleInfo.SampleId);
                        }
                        catch (System.Exception E)
                        {
                            ExceptionLog.WriteToLogFile(E);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        #endregion
                        break;
                    // QCC is shown and saved with its file number unchanged. Only the XXID loops
                    // apply IsFileNoAddOne.
                    case "QCC":
                        MidCommLib_15ID.Qcc qcc = MidCommLib_15ID.ExtractQcc(this.clientID);
                        this.GetDisData(ref recvData);

                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);
                        try
                        {
                            dataManager.Open();
                            dataManager.SaveQcc(qcc, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF3);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            dataManager.Rollback();
                            ExceptionLog.WriteToLogFile(DBEx);
                            this.DataBaseError(ref this.Instrument, 1, qcc.FileNo + qcc.LotNo);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        break;
                    case "QCR":
                        MidCommLib_15ID.Qcr qcr = MidCommLib_15ID.ExtractQcr(this.clientID);
                        this.GetDisData(ref recvData);

                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);
                        try
                        {
                            dataManager.Open();
                            dataManager.SaveQcr(qcr, this.Instrument.name, System.DateTime.Now, ClassCode.DIFF3);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 1, qcr.FileNo + qcr.LotNo);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        break;
                    // Data types other than CTR, QCC and QCR are skipped. They are still raised as
                    // raw messages and may open the data file, but nothing is stored.
                    default:                        
                        continue;
                }
            }

            // The DisConnected state on this path always reports error 0.
            error = 0;
            if (bIsOpen)
            {
                //关闭数据文件
                dataSave.CloseDatFile();
            }
            mainForm.DisplayState(ref this.Instrument, CommuState.DisConnected, error);
        }

        /// <summary>
        /// Serial XXID loop for 8ID-style links. It follows ReadData3_15ID, but each QCR is saved
        /// with the file and lot number of the last QCC seen in this run.
        /// </summary>
        private void ReadData3_8ID()
        {
            DataManager dataManager;
            int error = 0;
            bool bIsOpen = false;
            // Declared outside the loop, so its value carries over from a QCC message to later QCR
            // messages. Until a QCC arrives, its FileNo and LotNo hold whatever the constructor
            // left, and the QCR branch saves empty strings if either is null or empty.
            MidCommLib_XXID.Qcc qcc = new MidCommLib_XXID.Qcc(); ;
            mainForm.DisplayState(ref this.Instrument, CommuState.Connected, error);
            for (; ; )
            {
                // Only the serial reader is used, and any return other than 1 ends the loop.
                int lRet = MidCommLib_XXID.ReadComData(this.clientID);
                if (1 != lRet)
                {
                    break;
                }
                if (!bIsOpen)
                {
                    //创建数据文件
                    dataSave.OpenDatFile(ref this.Instrument.name);
                    bIsOpen = true;
                    // Header protocol 3 is read back by LocalPrase3_8ID.
                    dataSave.WriteFileHead(3, ref this.Instrument.instrumModel, this.Instrument.encodeMode, ref this.Instrument.name);
                }
                // 提取数据类型
                string dataType = MidCommLib_XXID.ExtractDataType(this.clientID);
                // 提取原始数据
                MidCommLib_XXID.RecvNakedData recvData = MidCommLib_XXID.ExtractDataBuf(this.clientID);
                // Invoke Naked Message Arrived event
                this.HandleNakedMessageArrived(recvData.DataBuf, recvData.nDataBufLen);


                dataManager = new DataManager();
                DateTime dt = System.DateTime.Now;
                switch (dataType)
                {
                    case "CTR":                        
                        #region 数据处理
                        MidCommLib_XXID.Parameters param = MidCommLib_XXID.ExtractParameters(this.clientID);
                        this.GetDisData(ref param, 19);

                        MidCommLib_XXID.SampleInfo sampleInfo = MidCommLib_XXID.ExtractAndPreprocessSampleInfo(this.clientID, this.Instrument.instrumModel, Instrument.Protocol);
                        sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                        this.GetDisData(ref sampleInfo);
                        this.GetDisData(ref recvData);
                        // Shown before the data file write, the reverse of the order in the 15ID
                        // loops.
                        mainForm.DisplayData(ref this.dispData, ref this.Instrument);

                        //数据记录写入数据文(8分类出自质控时的备份，5分类出自样本结果发送时的备份)
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);

                        MidCommLib_XXID.Histogram wbcHist = MidCommLib_XXID.ExtractWbcInBin(this.clientID);
                        MidCommLib_XXID.Histogram rbcHist = MidCommLib_XXID.ExtractRbcInBin(this.clientID);
                        MidCommLib_XXID.Histogram pltHist = MidCommLib_XXID.ExtractPltInBin(this.clientID);
                        MidCommLib_XXID.LRegion wbcLRegion = MidCommLib_XXID.ExtractLRegion(this.clientID);
                        MidCommLib_XXID.HistWaring histError = MidCommLib_XXID.ExtractHistWaring(this.clientID);
                        try
                        {
                            dataManager.Open();
                            //判断是否重复保存
                            if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, this.Instrument.name))
                            {
                                // As in the 8ID replay, no sample or patient record is saved here.
                                dataManager.SaveTestResult(sampleInfo, param, 19, dt);
                                dataManager.SavePicResult(sampleInfo, param, wbcLRegion, wbcHist, rbcHist, pltHist, Instrument.name, Instrument.instrumModel, "Human", dt, ProtocolType.Protocol_8ID);
                                dataManager.SaveAbnormalFlag(sampleInfo, histError, dt);
                            }
                            dataManager.Commit();
                            ProcessEvent.InQueue(0, sampleInfo.SampleId, ref this.Instrument.name, sampleInfo.TestTime, ref dt);
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 0, sampleInfo.SampleId);
                        }
                        catch (System.Exception E)
                        {
                            ExceptionLog.WriteToLogFile(E);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        #endregion
                        break;
                    case "QCC":
                        // Each QCC replaces the kept value, including the incremented file number,
                        // and the next QCR uses it.
                        qcc = MidCommLib_XXID.ExtractQcc(this.clientID);                        
                        //是否文件号加1                                                                  
                        if (IsFileNoAddOne(ref this.Instrument.instrumModel))
                        {
                            int i = 0;
                            if (int.TryParse(qcc.FileNo, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out i))
                            {
                                i++;
                                qcc.FileNo = i.ToString();
                            }
                        }
                        
                        this.GetDisData(ref recvData);
                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);

                        try
                        {
                            dataManager.Open();
                            dataManager.SaveQcc(qcc, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF3);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 1, qcc.FileNo + qcc.LotNo);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        break;
                    case "QCR":
                        MidCommLib_XXID.Qcr qcr = MidCommLib_XXID.ExtractQcr(this.clientID);                        
                        this.GetDisData(ref recvData);
                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);
                        try
                        {
                            dataManager.Open();
                            // QCR records take file and lot number from the most recent QCC
                            // received on this link. Before any QCC has arrived, both are saved as
                            // empty.
                            if (string.IsNullOrEmpty(qcc.FileNo) || string.IsNullOrEmpty(qcc.LotNo))
                                dataManager.SaveQcr(string.Empty, string.Empty, qcr, this.Instrument.name, dt);
                            else
                                dataManager.SaveQcr(qcc.FileNo, qcc.LotNo, qcr, this.Instrument.name, dt);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            // The QC test time is used as the ID in the prompt, because these QCR
                            // records carry no file and lot number.
                            this.DataBaseError(ref this.Instrument, 1, qcr.TestTime);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        break;
                    // Unknown data types are skipped after the raw-message event, without saving
                    // or display.
                    default:
                        continue;
                }

            }
            // As in ReadData3_15ID, the final state always reports error 0.
            error = 0;
            if (bIsOpen)
            {
                //关闭数据文件
                dataSave.CloseDatFile();
            }
            mainForm.DisplayState(ref this.Instrument, CommuState.DisConnected, error);
        }

        #region VET code

        /*******
         * Vet series: return in int Animal ID
         *  BC-1300vet 0
         *  BC-2800vet 1
         *  BC-3200vet 2
         *  BC-5000vet 3
         *  BC-2600vet 4
         *  
         * not determined species:
         *  BC-3600  5
         *  BC-2900  6
         *  
         *  BC-5500  7
         *  BC-2500  8
         *  BC-2900  9
         *  BC-2000  10
         *  BC-2300  11
         *  
         *  BC-3600  12
         *  BC-3000plus  13
         *  BC-5800  14
         *  BC-2200vet  15
         *  BC-3100plus  16
         * *****/

        private int GetParaNumByAnimal(int animalType)
        {
            // Maps an animal ID to the number of display slots. For example, 0 gives 19, 4 gives
            // 18, 8 gives 12 and 14 gives 8. An ID not listed, such as 20 or -1, keeps the
            // starting value of 12.
            int paraNums = 12;
            if (0 == animalType || 1 == animalType)
            {
                paraNums = 19;
            }
            // The conditions do not overlap, so their order does not change the result.
            if (2 == animalType || 4 == animalType || 11 == animalType || 12 == animalType || 13 == animalType || 16==animalType)
            {
                paraNums = 18;
            }
            if (3 == animalType || 5 == animalType || 7 <= animalType && 10 >= animalType || 15 == animalType)
            {
                paraNums = 12;
            }
            if (6 == animalType || 14 == animalType)
            {
                paraNums = 8;
            }
            return paraNums;
        }
        #endregion

        /// <summary>
        /// Serial loop for the vet libType. It follows ReadData3_8ID, but it reads the animal ID to
        /// size the display, saves the animal type with each result and does not raise
        /// NakedMessageArrived.
        /// </summary>
        private void ReadData3_VetID()
        {
            DataManager dataManager;
            int error = 0;
            bool bIsOpen = false;
            MidCommLib_XXID.Qcc qcc = new MidCommLib_XXID.Qcc();
            mainForm.DisplayState(ref this.Instrument, CommuState.Connected, error);
            for (; ; )
            {
                int lRet = MidCommLib_XXID.ReadComData(this.clientID);

                if (1 != lRet)
                {
                    break;
                }
                if (!bIsOpen)
                {
                    //创建数据文件
                    dataSave.OpenDatFile(ref this.Instrument.name);
                    bIsOpen = true;
                    dataSave.WriteFileHead(3, ref this.Instrument.instrumModel, this.Instrument.encodeMode, ref this.Instrument.name);
                }
                // 提取数据类型
                string dataType = MidCommLib_XXID.ExtractDataType(this.clientID);

                // 提取原始数据
                MidCommLib_XXID.RecvNakedData recvData = MidCommLib_XXID.ExtractDataBuf(this.clientID);

                dataManager = new DataManager();
                DateTime dt = System.DateTime.Now;
                switch (dataType)
                {
                    case "CTR":
                        #region 数据处理
                        // The animal ID is kept as a string for SavePicResult and parsed to an int
                        // for the display count and for SaveAnimalType.
                        string animalID = MidCommLib_XXID.ExtractAnimalId(this.clientID);

                        
                        // The animal ID must be a decimal integer, or int.Parse throws
                        // FormatException.
                        int nanimalID = int.Parse(animalID);
                        int nParaNum = this.GetParaNumByAnimal(nanimalID);
                        

                        MidCommLib_XXID.Parameters param = MidCommLib_XXID.ExtractParameters(this.clientID);
                        // The number of display slots follows the animal, so ID 6 shows only 8
                        // parameters.
                        this.GetDisData(ref param, nParaNum);
                        // Uses plain extraction, without the model and protocol preprocessing that
                        // the 8ID loop applies.
                        MidCommLib_XXID.SampleInfo sampleInfo = MidCommLib_XXID.ExtractSampleInfo(this.clientID);
                        sampleInfo.SampleId = sampleInfo.SampleId.Trim();
                        this.GetDisData(ref sampleInfo);
                        this.GetDisData(ref recvData);
                        mainForm.DisplayData(ref this.dispData, ref this.Instrument);

                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        MidCommLib_XXID.Histogram wbcHist = MidCommLib_XXID.ExtractWbcInBin(this.clientID);
                        MidCommLib_XXID.Histogram rbcHist = MidCommLib_XXID.ExtractRbcInBin(this.clientID);
                        MidCommLib_XXID.Histogram pltHist = MidCommLib_XXID.ExtractPltInBin(this.clientID);
                        MidCommLib_XXID.LRegion wbcLRegion = MidCommLib_XXID.ExtractLRegion(this.clientID);
                        try
                        {
                            dataManager.Open();
                            //判断是否重复保存
                            if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleInfo.SampleId, sampleInfo.TestTime, Instrument.name))
                            {
                                // Saved before the test result and keyed by sample ID and test
                                // time.
                                dataManager.SaveAnimalType(sampleInfo.SampleId, sampleInfo.TestTime, nanimalID);
                                // The database is always given 19 parameters, regardless of the
                                // count chosen for display.
                                dataManager.SaveTestResult(sampleInfo, param, 19, dt);
                                dataManager.SavePicResult(sampleInfo, param, wbcLRegion, wbcHist, rbcHist, pltHist, Instrument.name, Instrument.instrumModel, animalID, dt, ProtocolType.Protocol_8ID);
                            }

                            dataManager.Commit();
                            ProcessEvent.InQueue(0, sampleInfo.SampleId, ref this.Instrument.name, sampleInfo.TestTime, ref dt);
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 0, sampleInfo.SampleId);
                        }
                        catch (System.Exception E)
                        {
                            ExceptionLog.WriteToLogFile(E);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        #endregion
                        break;
                    case "QCC":
                        // File numbers are handled the same way as in ReadData3_8ID.
                        qcc = MidCommLib_XXID.ExtractQcc(this.clientID);
                        
                        //是否文件号加1                                                                  
                        if (IsFileNoAddOne(ref this.Instrument.instrumModel))
                        {
                            int i = 0;
                            try
                            {
                                if (int.TryParse(qcc.FileNo, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out i))
                                {
                                    i++;
                                    qcc.FileNo = i.ToString();
                                }
                            }
                            catch (ArgumentException ex)
                            {
                                ExceptionLog.WriteToLogFile(ex);
                            }
                        }
                        this.GetDisData(ref recvData);
                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);
                        
                        try
                        {
                            dataManager.Open();
                            dataManager.SaveQcc(qcc, this.Instrument.name, this.Instrument.instrumModel, dt, ClassCode.DIFF3);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 1, qcc.FileNo + qcc.LotNo);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }


                        break;
                    case "QCR":
                        MidCommLib_XXID.Qcr qcr = MidCommLib_XXID.ExtractQcr(this.clientID);
                        this.GetDisData(ref recvData);
                        //数据记录写入数据文件
                        dataSave.WriteDatFile(recvData.DataBuf, recvData.nDataBufLen);
                        mainForm.DisplayQcData(ref this.dispData);
                        
                        try
                        {
                            dataManager.Open();

                            if (string.IsNullOrEmpty(qcc.FileNo) || string.IsNullOrEmpty(qcc.LotNo))
                                dataManager.SaveQcr(string.Empty, string.Empty, qcr, this.Instrument.name, dt);
                            else dataManager.SaveQcr(qcc.FileNo, qcc.LotNo, qcr, this.Instrument.name, dt);
                            dataManager.Commit();
                        }
                        catch (System.Data.Common.DbException DBEx)
                        {
                            ExceptionLog.WriteToLogFile(DBEx);
                            dataManager.Rollback();
                            this.DataBaseError(ref this.Instrument, 1, qcr.TestTime);
                        }
                        catch (System.Exception ex)
                        {
                            ExceptionLog.WriteToLogFile(ex);
                            dataManager.Rollback();
                        }
                        finally
                        {
                            dataManager.Close();
                        }
                        break;
                    default:
                        continue;
                }
            }
            error = 0;
            if (bIsOpen)
            {
                //关闭数据文件
                dataSave.CloseDatFile();
            }
            mainForm.DisplayState(ref this.Instrument, CommuState.DisConnected, error);
        }

        /// <summary>
        /// Loop for common-library links. Each message goes to ProcessCtrData, ProcessQccData or
        /// ProcessQcrData. The raw frame is then raised as an event and written to the data file,
        /// which is opened on the first stored message.
        /// </summary>
        private void ReadData_Common(ClassCode classCode,ProtocolType protocol)
        {
            int error = 0;
            // Becomes true after the first CTR, QCC or QCR message and then stays true.
            bool needSave = false;
            DataGather.IsNetServer(this.Instrument);
            
            string[] compStrs = ResourceManager.GetString("AlleNia.SetCommuParaDlg.ItemType").Split(new char[] { '\n' });

            // These models listen as a server, so they skip the Connecting state. At the end they
            // close the server side and report DisListened instead of DisConnected.
            if (this.Instrument.instrumModel != "BC-5300" && this.Instrument.instrumModel != "BC-5380" && this.Instrument.instrumModel != "BC-5100" && this.Instrument.instrumModel != "BC-5180" && this.Instrument.instrumModel != "BC-5310" && this.Instrument.instrumModel != "BC-5390")
            {
                // All other models show Connecting until the library returns 2.
                mainForm.DisplayState(ref this.Instrument, CommuState.Connecting, error);
            }
            for (; ; )
            {
                // Return codes: negative ends the loop, 2 means connected, 1 means a message is
                // ready. Any other value polls again.
                int lRet = MidCommLib_Common.ReadData(this.clientID);
                // Any negative return ends the loop. 0 and values above 2 poll again.
                if (lRet < 0)
                {
                    break;
                }
                else if (2 == lRet)
                { //连接成功
                    CommunicationLog.WriteToCommuFile(this.Instrument.name, "Start Connected");
                    mainForm.DisplayState(ref this.Instrument, CommuState.Connected, error);
                }
                else if (lRet == 1)
                {
                    // Stays null for other data types, so they skip both the event and the file
                    // write.
                    byte[] nakeData = null;
                    // needFire holds whether any earlier message was saved. It is false only for
                    // the first stored message, which is when the data file is opened and its
                    // header written.
                    bool needFire = needSave;
                    string dataType = MidCommLib_Common.ExtractDataType(clientID);
                    switch (dataType)
                    {
                        case "CTR":
                            nakeData = MidCommLib_Common.ExtractNakedData(this.clientID);
                            // GetProcessArg throws for a libType or protocol it does not list, and
                            // this loop does not catch that exception.
                            this.ProcessCtrData(DataParse.GetProcessArg(Instrument, nakeData, nakeData.Length));
                            needSave = true;
                            break;
                        case "QCC":
                            nakeData = MidCommLib_Common.ExtractNakedData(clientID);
                            // QCC takes the class code directly, and ProcessQccData extracts the
                            // raw data again itself.
                            this.ProcessQccData(classCode);
                            needSave = true;
                            break;
                        case "QCR":
                            nakeData = MidCommLib_Common.ExtractNakedData(this.clientID);
                            this.ProcessQcrData(DataParse.GetProcessArg(Instrument, nakeData, nakeData.Length));
                            needSave = true;
                            break;
                    }
                    // An empty frame is neither raised as an event nor written to the file.
                    if (null != nakeData)
                    {
                        if (0 < nakeData.Length)
                        {
                            // Invoke Naked Message Arrived event
                            this.HandleNakedMessageArrived(nakeData, nakeData.Length);
                            // Save data to file
                            if (needSave)
                            {
                                // 第一次保存
                                if (!needFire)
                                {
                                    if (needSave)
                                    {
                                        // conver protocol
                                        int tmpProtocol = 5;
                                        // Local header protocol: 1 for 15ID links, otherwise 5.
                                        // LocalDataPrase reads 5 back as HL7.
                                        if (this.Instrument.comInterfacePara.protocol == "15ID") tmpProtocol = 1;

                                        // convert 编码方式
                                        int tmpEncodeMode = this.Instrument.encodeMode;

                                        //打开数据文件
                                        dataSave.OpenDatFile(ref this.Instrument.name);
                                        // LocalDataPrase later reads the header protocol written
                                        // here to choose the replay path.
                                        dataSave.WriteFileHead(tmpProtocol, ref this.Instrument.instrumModel, tmpEncodeMode, ref this.Instrument.name);
                                    }
                                }
                                try
                                {
                                    // A failed write is logged and the loop keeps reading.
                                    dataSave.WriteDatFile(nakeData, nakeData.Length);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLog.WriteToLogFile(ex);
                                }
                            }
                        }
                    }
                }
            }
            // needSave becomes true only together with the file being opened, so the file is
            // closed only if it was opened.
            if (needSave)
            {
                //关闭数据文件
                dataSave.CloseDatFile();
            }
            // Same model list as the check before the loop, so both lists must change together.
            if (this.Instrument.instrumModel == "BC-5300" || this.Instrument.instrumModel == "BC-5380" || this.Instrument.instrumModel == "BC-5100" || this.Instrument.instrumModel == "BC-5180" || this.Instrument.instrumModel == "BC-5310" || this.Instrument.instrumModel == "BC-5390")
            {
                MidCommLib_Common.EndNetServerComm(this.clientID);
                mainForm.DisplayState(ref this.Instrument, CommuState.DisListened, error);
            }
            else
            {
                mainForm.DisplayState(ref this.Instrument, CommuState.DisConnected, error);
            }
            
        }

        /// <summary>
        /// Saves a QC control record for a live common-library link, using the instrument's encode
        /// mode through GetEncode, after showing the raw frame.
        /// </summary>
        private void ProcessQccData(ClassCode classCode)
        {
            int encode = GetEncode();

            MidCommLib_Common.Qcc qcc = MidCommLib_Common.ExtractQcc(this.clientID, encode);
            byte[] nakeData = MidCommLib_Common.ExtractNakedData(this.clientID);
            DateTime dt = System.DateTime.Now;

            this.GetDisData(nakeData, nakeData.Length);
            mainForm.DisplayQcData(ref this.dispData);
            DataManager dataManager = new DataManager();
            // Only DbException is caught here. Any other exception passes to the caller after
            // Close runs.
            try
            {
                dataManager.Open();
                dataManager.SaveQcc(qcc, this.Instrument.name, this.Instrument.instrumModel, classCode, dt);
                dataManager.Commit();
            }
            catch (System.Data.Common.DbException DBEx)
            {
                ExceptionLog.WriteToLogFile(DBEx);
                dataManager.Rollback();
                // Database failures on QCC are reported through the sample prompt (type 0), not
                // the QC prompt.
                this.DataBaseError(ref this.Instrument, 0, qcc.FileNo + qcc.LotNo);
            }
            finally
            {
                dataManager.Close();
            }
        }

        /// <summary>
        /// Saves QC results from a live or replayed common-library frame, taking everything from
        /// arg. Instrument is needed only for the error prompt. Returns false only on a database
        /// error, and other exceptions pass to the caller.
        /// </summary>
        private bool ProcessQcrData(ProcessArg arg)
        {
            bool rev = true;
            int encode = arg.encode;
            ClassCode classCode = arg.enClassCode;

            // HL7 args always carry encode 1.
            MidCommLib_Common.Qcr qcr = MidCommLib_Common.ExtractQcr(this.clientID, encode);
            DateTime dt = System.DateTime.Now;


            // The display buffer comes from arg. On live links, that is the frame ReadData_Common
            // extracted.
            this.GetDisData(arg.ptrNakedDataBuf, arg.nDataBufSize);
            mainForm.DisplayQcData(ref this.dispData);
            DataManager dataManager = new DataManager();
            try
            {
                dataManager.Open();
                // For HL7, the QCR data is stored both as a QCC record and as a QCR record.
                if (arg.Protocol == "HL7")
                    dataManager.SaveQcc(qcr, arg.InstrumentName, arg.InstrumentModel, classCode, dt);
                // Saved with a fresh DateTime.Now, while the HL7 QCC copy above uses dt.
                dataManager.SaveQcr(qcr, arg.InstrumentName, System.DateTime.Now, classCode);
                dataManager.Commit();
            }
            catch (System.Data.Common.DbException DBEx)
            {
                ExceptionLog.WriteToLogFile(DBEx);
                dataManager.Rollback();
                // Instrument is null when the data comes from a local file. In that case there is
                // no link to stop or restart, and only the return value reports the failure.
                if (this.Instrument != null)
                {
                    this.DataBaseError(ref this.Instrument, 0, qcr.FileNo + qcr.LotNo);
                }
                rev = false;
            }
            finally
            {
                dataManager.Close();
            }
            return rev;
        }

        /// <summary>
        /// HL7 links always use encode mode 1. Other protocols use the instrument's configured
        /// mode.
        /// </summary>
        private int GetEncode()
        {
            int encode = Instrument.encodeMode;
            if (this.Instrument.Protocol == "HL7")
            {
                encode = 1;
            }
            return encode;
        }

        /// <summary>
        /// Handles one CTR result from a live link or a replayed HL7 file. It extracts every part,
        /// fills and shows dispData, and then saves sample, pictures, parameters and alerts in one
        /// transaction. Returns false only on a database error.
        /// </summary>
        private bool ProcessCtrData(ProcessArg arg)
        {
            bool rev = true;
            ClassCode classCode = arg.enClassCode;
            ProtocolType protocol = arg.enProtocol;
            int encode = arg.encode;

            #region 提取DLL数据
            // All extraction happens before display or saving, and it reads the frame the caller
            // last read or parsed into clientID.
            MidCommLib_Common.PatientInfo patientInfo = MidCommLib_Common.ExtractAndPrerocessPatientInfo(clientID, encode, arg.InstrumentModel, arg.Protocol);
            MidCommLib_Common.SampleInfo sampleInfo = MidCommLib_Common.ExtractAndPreprocessSampleInfo(clientID, encode, arg.InstrumentModel, arg.Protocol);
            MidCommLib_Common.PicResult picResult = MidCommLib_Common.ExtractPicResult(this.clientID);
            MidCommLib_Common.Parameters parameters = MidCommLib_Common.ExtractParameters(this.clientID, encode);
            MidCommLib_Common.AbnormalAlertByte alerts = MidCommLib_Common.ExtractAlerts(this.clientID);
            MidCommLib_Common.HistAbnormalFlag histAlerts = MidCommLib_Common.ExtractHistAbnormalAlerts(this.clientID);
            DateTime dt = System.DateTime.Now;
            #endregion
            // The patient record's SampleID drives the duplicate check, the saves and the error
            // prompt. The event queue uses the sample record's SampleID.
            string sampleId = patientInfo.SampleID;
            // Header fields come first, then parameters, then the raw buffer, so DisplayData
            // receives a complete dispData.
            this.GetDisData(classCode, sampleInfo, arg.InstrumentModel);
            this.GetDisData(parameters);
            this.GetDisData(arg.ptrNakedDataBuf, arg.nDataBufSize);
            // This overload takes the ProcessArg rather than an instrument or a file header.
            mainForm.DisplayData(ref this.dispData, arg);

            DataManager dataManager = new DataManager();
            try
            {
                dataManager.Open();
                // With SameNoSave on, a result with the same sample ID, test time and instrument
                // is skipped entirely. That skips the file export, the commit and the event queue
                // too.
                if (!mainForm.SameNoSave || !dataManager.IsResultExist(sampleId, sampleInfo.TestTime, arg.InstrumentName))
                {
                    // Saved with no IsSampleExist check, unlike the 15ID paths.
                    dataManager.SaveSampleInfo(sampleInfo, patientInfo);
                    //Save images
                    dataManager.SavePicResult(sampleId, sampleInfo.TestTime, dt, picResult, classCode, protocol, arg.InstrumentName, arg.InstrumentModel, sampleInfo);
                    //Save parameters;
                    dataManager.SaveParameters(sampleId, sampleInfo.TestTime, dt, classCode, parameters, sampleInfo);
                    //Save Alerts;
                    dataManager.SaveAlerts(sampleId, sampleInfo.TestTime, dt, alerts, histAlerts);

                    dataManager.Commit();
                    ProcessEvent.InQueue(1, sampleInfo.SampleID, ref arg.InstrumentName, sampleInfo.TestTime, ref dt);
                    // Export to files happens only after the database commit succeeded and only
                    // for newly stored results.
                    if (this.saveResultToFile)
                    {
                        this.ProcessCTRSaveToFile(patientInfo, sampleInfo, picResult, parameters, alerts, arg);
                    }
                }                
            }
            catch (System.Data.Common.DbException DBEx)
            {
                ExceptionLog.WriteToLogFile(DBEx);
                dataManager.Rollback();
                if (this.Instrument != null)
                {
                    this.DataBaseError(ref this.Instrument, 0, sampleId);
                }
                rev = false;
            }
            finally
            {
                dataManager.Close();
            }
            return rev;
        }

        /// <summary>
        /// Exports one result as a text file plus up to six images under the export directory and
        /// the instrument folder. If a step fails, the files already written are deleted, and the
        /// committed database result is left as it is.
        /// </summary>
        private void ProcessCTRSaveToFile(MidCommLib_Common.PatientInfo pi, MidCommLib_Common.SampleInfo si, MidCommLib_Common.PicResult picResult, MidCommLib_Common.Parameters parameters, MidCommLib_Common.AbnormalAlertByte alerts, ProcessArg arg)
        {
            // Each file is added as soon as it is written, so the catch block deletes exactly
            // those files.
            List<String> generatedFiles = new List<string>();
            try
            {
                //准备文件名;
                DateTime curTime = DateTime.Now;
                // When the instrument name is empty, Path.Combine returns the export directory
                // itself.
                string dirRoot = Path.Combine(this.saveResultToDirectory, this.dispData.instrumentName);
                // Creates every missing folder on the path, and does nothing if the folder already
                // exists.
                Directory.CreateDirectory(dirRoot);
                // The day stamp is the export time, not the sample's test time.
                string dirProcessDay = curTime.ToString("yyyyMMdd");
                // The file base name is the day stamp followed directly by the sample ID. For
                // example, "yyyyMMdd" + "S01" gives ".\<instrument>\<yyyyMMdd>S01". The same
                // sample processed twice on one day overwrites the earlier files.
                string strFileName = Path.Combine(dirRoot, dirProcessDay + si.SampleID);
                // The sample ID comes from the instrument, so the combined path is checked before
                // anything is written.
                if (!IsPathInsideDirectory(strFileName, dirRoot))
                {
                    throw new ArgumentException("Sample ID does not form a valid file name.");
                }
                string strInfoFileName = strFileName + ".txt";
                // pi and si are structs and always hold a value, so the info file is always written.
                {
                    this.WriteCTRSampleInfoToFile(strInfoFileName, pi, si, picResult, parameters, alerts);
                    generatedFiles.Add(strInfoFileName);
                }
                // DrawPic reads all pictures from this one-row table.
                DataTable dtPicTable = GetPicTableForBC5800(si, picResult, arg);

                // gen pic
                Image imgWbcScatter = null;
                Image imgRbcScatter = null;
                Image imgPltScatter = null;
                Image imgEosScatter = null;
                Image imgDiffScatter = null;
                Image imgBasoScatter = null;

                // The images come back in the order Wbc, Rbc, Plt, Eos, Baso, Diff, and any of
                // them may be null.
                Quavito.DAL.PicManager.DrawPic(dtPicTable, out imgWbcScatter, out imgRbcScatter, out imgPltScatter, out imgEosScatter, out imgBasoScatter, out imgDiffScatter, pi.PatientType.Trim(), true);

                // The keys are full file names, made distinct by their suffixes: the base name
                // plus "_Rbc" plus ".png", for example.
                Dictionary<string, Image> dictTmpFileNameToImg = new Dictionary<string, Image>();
                dictTmpFileNameToImg.Add(strFileName + "_Rbc" + this.saveResultImageFormat, imgRbcScatter);
                dictTmpFileNameToImg.Add(strFileName + "_Plt" + this.saveResultImageFormat, imgPltScatter);
                dictTmpFileNameToImg.Add(strFileName + "_Wbc" + this.saveResultImageFormat, imgWbcScatter);
                dictTmpFileNameToImg.Add(strFileName + "_Eos" + this.saveResultImageFormat, imgEosScatter);
                dictTmpFileNameToImg.Add(strFileName + "_Diff" + this.saveResultImageFormat, imgDiffScatter);
                dictTmpFileNameToImg.Add(strFileName + "_Baso" + this.saveResultImageFormat, imgBasoScatter);

                //save reserve implementation;
                if ((imgRbcScatter != null) && (Color.Empty != clrEnchaseRBC))
                    EnchaseBitmap(imgRbcScatter as Bitmap, this.clrEnchaseRBC, this.clrEnchaseReplace);
                // Enchasing changes the image in place before it is saved. An image that is not a
                // Bitmap becomes null in the cast, and EnchaseBitmap then returns false without
                // changing anything.
                if ((imgPltScatter != null) && (Color.Empty != clrEnchasePLT))
                    EnchaseBitmap(imgPltScatter as Bitmap, this.clrEnchasePLT, this.clrEnchaseReplace);
                if ((imgWbcScatter != null) && (Color.Empty != clrEnchaseWBC))
                    EnchaseBitmap(imgWbcScatter as Bitmap, this.clrEnchaseWBC, this.clrEnchaseReplace);
                if ((imgEosScatter != null) && (Color.Empty != clrEnchaseEOS))
                    EnchaseBitmap(imgEosScatter as Bitmap, this.clrEnchaseEOS, this.clrEnchaseReplace);

                // Only images that came back as Bitmap are saved. A missing image produces no file
                // and no entry in generatedFiles.
                foreach (KeyValuePair<string, Image> kvp in dictTmpFileNameToImg)                
                {
                    Bitmap btmp=kvp.Value as Bitmap;
                    if (null != btmp)
                    {
                        // Saved with imageFormat, which may not match the extension in the key.
                        btmp.Save(kvp.Key, this.imageFormat);
                        generatedFiles.Add(kvp.Key);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure deletes every file already written for this sample, so a sample
                // never leaves a partial set of text and images. The exception is not passed on.
                foreach (string fileName in generatedFiles)
                {
                    // File.Delete does nothing for a file that no longer exists.
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// Keeps the export file inside its instrument folder. The directory gets a trailing
        /// separator before the prefix test, so a folder such as "Data\Inst" does not also match
        /// "Data\Inst2". A sample ID containing "..\" that resolves outside the folder returns
        /// false. The comparison ignores case, matching Windows paths.
        /// </summary>
        private static bool IsPathInsideDirectory(string path, string directory)
        {
            // Trimming and then adding one separator leaves exactly one trailing separator,
            // whether or not the directory already ended with one. "D:\Out\Inst\" and
            // "D:\Out\Inst" both become "D:\Out\Inst\".
            string fullDir = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves "." and ".." segments without touching the disk, so the test
            // depends on the name alone.
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullDir, StringComparison.OrdinalIgnoreCase);
        }

        //text file
        private void WriteCTRSampleInfoToFile(string strFileName, MidCommLib_Common.PatientInfo pi, MidCommLib_Common.SampleInfo si, MidCommLib_Common.PicResult picResult, MidCommLib_Common.Parameters parameters, MidCommLib_Common.AbnormalAlertByte alerts)
        {
            // File.Create overwrites any existing file with the same name.
            System.IO.FileStream fout = File.Create(strFileName);
            if (fout as Stream == Stream.Null)
            {
                throw new Exception("Failed to open file.");
            }

            // Parameters are written in the order the library returned them, not in display order.
            MidCommLib_Common.Parameter[] paraArr = parameters.ParaArray;
            // With this flag set, parameters that cbcDispalyItem does not list are written with an
            // empty value.
            bool doFullAnalyse = si.AnalyseMode.Equals("1"); //Full analyse : 0; Quick analyse : 1;

            // Encoding.Default is the system ANSI code page, so the text file bytes depend on the
            // machine's regional settings.
            byte[] endLine = System.Text.Encoding.Default.GetBytes("\r\n");
            byte[] bytes = null;
            //Patient Info
            string strTmpInfo = "NNNN  " + si.SampleID;
            // The first line is "NNNN", two spaces and the sample ID, for example "NNNN  S01".
            bytes = System.Text.Encoding.Default.GetBytes(strTmpInfo);
            fout.Write(bytes, 0, bytes.Length);
            fout.Write(endLine, 0, endLine.Length);

            //Parameters Info
            for (int i = 0; i < paraArr.Length; ++i)
            {
                // A parameter with an empty name or value writes no line. A value blanked below
                // still writes a line, with an empty value field.
                if (!String.IsNullOrEmpty(paraArr[i].Name) && (!String.IsNullOrEmpty(paraArr[i].Value)))
                {
                    string paraValue = paraArr[i].Value;
                    // IsDisplayedMember decides by name, using the shared cbcDispalyItem.
                    if (doFullAnalyse && !cbcDispalyItem.IsDisplayedMember(paraArr[i].Name))
                    {
                        paraValue = "";
                    }
                    // For WBC with value "6.50", the line is "DDDD  C", 7 spaces, "WBC", two
                    // spaces, "R", 6 spaces and "6.50".
                    bytes = System.Text.Encoding.Default.GetBytes("DDDD  ");//DataID,仪器端显示序号
                    fout.Write(bytes, 0, bytes.Length);
                    bytes = System.Text.Encoding.Default.GetBytes("C");//Code
                    fout.Write(bytes, 0, bytes.Length);
                    // Padding counts encoded bytes, so a multi-byte character in the name takes up
                    // more than one column.
                    byte[] nameByte = System.Text.Encoding.Default.GetBytes(paraArr[i].Name);
                    // Right-aligns the name in 10 bytes. For example, "WBC" gets 7 leading spaces.
                    // Names of 10 bytes or more get no padding and are not cut.
                    for (int k = 0, len = 10 - nameByte.Length; k < len; k++)
                    {
                        bytes = System.Text.Encoding.Default.GetBytes(" ");
                        fout.Write(bytes, 0, bytes.Length);
                    }
                    fout.Write(nameByte, 0, nameByte.Length);
                    bytes = System.Text.Encoding.Default.GetBytes("  ");
                    fout.Write(bytes, 0, bytes.Length);
                    bytes = System.Text.Encoding.Default.GetBytes("R");
                    fout.Write(bytes, 0, bytes.Length);
                    byte[] valueByte = System.Text.Encoding.Default.GetBytes(paraValue);
                    // The value is right-aligned to 10 bytes in the same way as the name.
                    for (int k = 0, len = 10 - valueByte.Length; k < len; k++)
                    {
                        bytes = System.Text.Encoding.Default.GetBytes(" ");
                        fout.Write(bytes, 0, bytes.Length);
                    }
                    fout.Write(valueByte, 0, valueByte.Length);

                    fout.Write(endLine, 0, endLine.Length);
                }
            }

            // Closed only after the last line is written.
            fout.Close();
        }

        /// <summary>
        /// Builds a one-row DataTable describing every histogram and scatter of one result, for
        /// PicManager.DrawPic. Raw histogram data is widened by ConvertHistoBytes, bitmaps and
        /// scatter blobs are GZip-compressed, and PicFormat records which scatter form is present.
        /// </summary>
        private DataTable GetPicTableForBC5800(MidCommLib_Common.SampleInfo si, MidCommLib_Common.PicResult pr, ProcessArg arg)
        {
            DataTable dtPic = new DataTable();

            // The column type is taken from whichever RBC histogram form is present. At least one
            // of RbcHistoData and RbcHistoBmpData must be non-null.
            Type tStr = arg.InstrumentModel.GetType(); //Line added to fix the REG bug
            // Every numeric column takes the runtime type of nRbcLeft, so they all share one type.
            Type tInt16 = pr.nRbcLeft.GetType();
            Type tImage;
            if (pr.RbcHistoData != null)
            {
                // Every histogram and scatter column uses this same type.
                tImage = pr.RbcHistoData.GetType();
            }
            else
            {
                tImage = pr.RbcHistoBmpData.GetType();
            }

            dtPic.Columns.Add("InstrumentModel", tStr); //Line added to fix the REG bug

            dtPic.Columns.Add("WBCHistogram", tImage);
            dtPic.Columns.Add("WbcMid", tInt16);
            dtPic.Columns.Add("WbcRight", tInt16);
            dtPic.Columns.Add("WbcLeft", tInt16);

            dtPic.Columns.Add("RBCHistogram", tImage);
            dtPic.Columns.Add("RbcLeft", tInt16);
            dtPic.Columns.Add("RbcRight", tInt16);
            dtPic.Columns.Add("RbcTotal", tInt16);

            dtPic.Columns.Add("PLTHistogram", tImage);
            dtPic.Columns.Add("PltLeft", tInt16);
            dtPic.Columns.Add("PltRight", tInt16);
            dtPic.Columns.Add("PltTotal", tInt16);

            dtPic.Columns.Add("EosHistogram", tImage);
            dtPic.Columns.Add("EosLeft", tInt16);
            dtPic.Columns.Add("EosRight", tInt16);
            dtPic.Columns.Add("EosTotal", tInt16);

            dtPic.Columns.Add("AnalysisModeCode", tInt16);
            dtPic.Columns.Add("PicFormat", tInt16);
            dtPic.Columns.Add("BasoScatterNum", tInt16);
            dtPic.Columns.Add("BasoScatter", tImage);
            dtPic.Columns.Add("BasoBMP", tImage);
            dtPic.Columns.Add("DiffScatterNum", tInt16);
            dtPic.Columns.Add("DiffScatter", tImage);
            dtPic.Columns.Add("DiffBMP", tImage);
            dtPic.Columns.Add("WbcHistogramBmp", tImage);
            dtPic.Columns.Add("RbcHistogramBmp", tImage);
            dtPic.Columns.Add("PltHistogramBmp", tImage);
            dtPic.Columns.Add("EosHistogramBmp", tImage);

            DataRow drPic = dtPic.NewRow();

            drPic["InstrumentModel"] = arg.InstrumentModel;

            // Only one histogram form is filled: raw data widened to Int32, or else the bitmap
            // compressed with GZip.
            if (null != pr.WbcHistoData)
            {
                drPic["WBCHistogram"] = ConvertHistoBytes(pr.WbcHistoData, pr.nWbcHistoDataLen);
            }
            else if (null != pr.WbcHistoBmpData)
            {
                drPic["WbcHistogramBmp"] = GZip.Compress(pr.WbcHistoBmpData);
            }
            // Boundary values are copied whether or not their histogram data is present.
            drPic["WbcMid"] = pr.nWbcMid;
            drPic["WbcRight"] = pr.nWbcRight;
            drPic["WbcLeft"] = pr.nWbcLeft;
            drPic["RbcLeft"] = pr.nRbcLeft;
            drPic["RbcRight"] = pr.nRbcRight;
            if (null != pr.RbcHistoData)
            {
                drPic["RBCHistogram"] = ConvertHistoBytes(pr.RbcHistoData, pr.nRbcHistoDataLen);
            }
            else if (null != pr.RbcHistoBmpData)
            {
                drPic["RbcHistogramBmp"] = GZip.Compress(pr.RbcHistoBmpData);
            }
            drPic["RbcTotal"] = pr.nRbcTotal;
            // Unlike WBC and RBC, PLT has no second null test, so the bitmap branch runs whenever
            // the raw PLT data is absent.
            if (null != pr.PltHistoData)
            {
                drPic["PLTHistogram"] = ConvertHistoBytes(pr.PltHistoData, pr.nPltHistoDataLen);
            }
            else
            {
                drPic["PltHistogramBmp"] = GZip.Compress(pr.PltHistoBmpData);
            }

            drPic["PltLeft"] = pr.nPltLeft;
            drPic["PltRight"] = pr.nPltRight;
            drPic["PltTotal"] = pr.nPltTotal;
            // EOS has only a bitmap form, so the raw EosHistogram column is never set.
            if (null != pr.EosHistoBmpData)
            {
                drPic["EosHistogramBmp"] = GZip.Compress(pr.EosHistoBmpData);
            }
           
            drPic["EosLeft"] = pr.nEosLeft;
            drPic["EosRight"] = pr.nEosRight;
            drPic["EosTotal"] = pr.nEosTotal;

            int analyzeMode = -1;
            // If AnalyseMode is not numeric, TryParse sets analyzeMode to 0, not -1.
            int.TryParse(si.AnalyseMode, out analyzeMode);
            drPic["AnalysisModeCode"] = analyzeMode;

            // BMP is chosen only when both the diff and the baso bitmaps exist. BINARY is chosen
            // only when both binary sets exist. Mixed cases get NONE.
            if ((null != pr.DiffScatterBmpData) && (null != pr.BasoScatterBmpData))
            {
                drPic["PicFormat"] = PicFormat.BMP;
            }
            else if ((null != pr.DiffScatterData) && (null != pr.BasoScatterData))
            {
                drPic["PicFormat"] = PicFormat.BINARY;
            }
            else
            {
                drPic["PicFormat"] = PicFormat.NONE;
            }

            // Counts are copied even when their scatter data is absent. Each blob is set
            // separately for each form that exists.
            drPic["DiffScatterNum"] = pr.nDiffNumber;
            if (null != pr.DiffScatterData)
            {
                drPic["DiffScatter"] = GZip.Compress(pr.DiffScatterData);
            }
            if (null != pr.DiffScatterBmpData)
            {
                drPic["DiffBMP"] = GZip.Compress(pr.DiffScatterBmpData);
            }

            drPic["BasoScatterNum"] = pr.nBasoNumber;
            if (null != pr.BasoScatterData)
            {
                drPic["BasoScatter"] = GZip.Compress(pr.BasoScatterData);
            }
            if (null != pr.BasoScatterBmpData)
            {
                drPic["BasoBMP"] = GZip.Compress(pr.BasoScatterBmpData);
            }

            // The row is added only after every field has been set.
            dtPic.Rows.Add(drPic);

            return dtPic;
        }

        /// <summary>
        /// Marks thin lines in a histogram image. A pixel is replaced only when it and both of its
        /// horizontal neighbours have the mark colour, and the pixel above it does too. Rows are
        /// scanned from the bottom up, so the row above has not been changed yet when it is
        /// checked. The previous, current and next colours are read before any SetPixel call in the
        /// row, so a replacement never affects the test for the next pixel. Columns 0 and Width-1
        /// and rows 0 and 1 are never changed. Images 3 or fewer pixels wide are left alone and the
        /// method returns false.
        /// </summary>
        public static bool EnchaseBitmap(Bitmap bitmap, Color clrEnchase, Color clrReplace)
        {
            // A null bitmap also returns false.
            if ((null != bitmap) && (bitmap.Width > 3))
            {
                // Scan the bitmap from down to top;
                for (int y = bitmap.Height - 1; y > 1; y--)
                {
                    // The window starts on columns 0, 1 and 2 of row y.
                    Color prePreColor = bitmap.GetPixel(0, y);
                    Color preColor = bitmap.GetPixel(1, y);
                    Color curColor = bitmap.GetPixel(2, y);
                    // Sliding window: at step x, prePreColor, preColor and curColor hold the
                    // pixels at x-1, x and x+1 of row y.
                    for (int x = 1; x < bitmap.Width - 2; x++)
                    {
                        // Tests the pixel at x together with its left and right neighbours and the
                        // pixel at x in row y-1. For width 5, x takes only the values 1 and 2, so
                        // columns 3 and 4 never change.
                        if ((clrEnchase == preColor) && (clrEnchase == prePreColor) && (clrEnchase == curColor) && (bitmap.GetPixel(x, y - 1) == clrEnchase))
                        {
                            // Only row y changes here, and row y-1 is scanned in the next step of
                            // the outer loop.
                            bitmap.SetPixel(x, y, clrReplace);
                        }
                        prePreColor = preColor;
                        preColor = curColor;
                        // When x reaches Width-3, this reads column Width-1, the last valid
                        // column.
                        curColor = bitmap.GetPixel(x + 2, y);
                    }
                }
                return true;
            }

            return false;
        }        

        /// <summary>
        /// Widens each histogram byte into a 4-byte Int32 in the machine byte order. On
        /// little-endian Windows, 200 becomes C8 00 00 00, and nLength 256 gives a 1024-byte
        /// result. Returns null when the source is null or empty, or when nLength is larger than
        /// the source. When nLength is 0 the result is an empty array.
        /// </summary>
        byte[] ConvertHistoBytes(Byte[] byteSrc, int nLength)
        {
            // Prevents reading past the source. Only the first nLength bytes are converted.
            if (null == byteSrc || byteSrc.Length <= 0 || nLength > byteSrc.Length)
            {
                return null;
            }

            // Four output bytes for each input byte.
            Byte[] ret = new Byte[nLength * 4];
            byte[] tmpBytes = null;

            for (int i = 0; i < nLength; i++)
            {
                // A byte value from 0 to 255 always fits, so bytes 1 to 3 of each group are zero
                // on little-endian machines.
                tmpBytes = BitConverter.GetBytes((Int32)byteSrc[i]);


                ret[4 * i] = tmpBytes[0];
                ret[4 * i + 1] = tmpBytes[1];
                ret[4 * i + 2] = tmpBytes[2];
                ret[4 * i + 3] = tmpBytes[3];
            }
            return ret;
        }

        //是否5000系列(8300增加机型）
        static bool Is5000SeriesInstrument(string instrumModel)
        {
            // Exact, case-sensitive match, so any other model, including near spellings, returns
            // false.
            if (instrumModel == "BC-5000" || instrumModel == "BC-5150")
            {
                return true;
            }
            return false;
        }
       #endregion
    }
}
