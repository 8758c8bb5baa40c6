/*
 * Turns a stored result row into WBC, RBC, PLT, EOS and scatter images for screen display or
 * printing. DrawPic reads the instrument model from the first row of the table. It then either
 * hands the whole row to one of three model-specific routines, or sets up three Histogram objects
 * itself and renders them through the Get*HistoDisplayConfig helpers. Images arrive in two forms:
 * GZip-compressed bitmaps, which are decoded and, for printing, recoloured pixel by pixel, or raw
 * histogram bytes plus boundary columns, which Histogram.Print draws. Shared static state is
 * loaded once, when the type initialises: a per-model max-display DataSet read from XML and two
 * species-name lists taken from the species foundation table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using JalleTec;
using System.Windows.Forms;

namespace Quavito.DAL
{
    /// <summary>
    /// Stateless from the caller's side: every public member is static, and the static lookups
    /// below are filled once by their field initializers.
    /// </summary>
    public class PicManager
    {
        /// <summary>
        /// Counts of entries expected in ColorOfDiffArea and ColorOfBasoArea; the tables below hold
        /// exactly 18 and 5 colours.
        /// </summary>
        private const int MaxDiffAreaType = 18;
        private const int MaxBasoAreaType = 5;

        private readonly float WBC_SCATTER_PLOTS_LEN = 256f;    //wbc散点图的大小
        private readonly float RbcHistRowLen = 256f;
        private readonly float PltHistRowLen = 128f;

        private readonly Color histBackGroundColor = Color.Black;
        //调整直方图曲线的颜色
        private readonly Color histCurveColor = Color.Yellow;

        /// <summary>
        /// Full-scale curve height handed to HistoDisplayConfig.UnitaryHeight; WBCUnitary and
        /// RBCUnitary scale down from this value when counts are low.
        /// </summary>
        private static readonly int WBC_RBC_UnitaryHeight = 64;

        private static readonly int PLT_UnitarayHeight = 56;
        private static readonly int MaxRbcValue = 300;
        private static readonly int MaxPltValue = 30;
        private static readonly int PltUnitaryHeight5000 = 64;
        private static readonly int RbctUnitaryHeight5000 = 64;
        private static readonly int WbcUnitaryHeight5000 = 64;
        private static readonly int PltUnitaryHeight3600 = 64;
        private static readonly int RbcUnitaryHeight3600 = 64;
        private static readonly int WbcUnitaryHeight3600 = 64;
        private static readonly int MaxLenOfXCompress = 240;
        private static readonly int HEIGHT_OF_HIST = 80;
        private static readonly int SCALE_HIST_PLOTS_LEN = 156;
        private static readonly int SCALE_WBC_SCATTER_PLOTS_LEN = 256;    //WBC散点图的宽度=直方图横坐标长度
        private static readonly int SCALE_WBC_SCATTER_PLOTS_WIDTH = 256;    //WBC散点图的长度

        /// <summary>
        /// Display ceilings for the RBC and PLT axes; the RBC/PLT branch for the BC-5600 group in
        /// DrawPic sets the same numbers directly.
        /// </summary>
        private static readonly float RbcMaxDisp = 312f;    //RBC的最大可显示值
        private static readonly float PltMaxDisp = 32f;     //PLT的最大可显示值
        //定义左右上下边界
        private static readonly float HistLeftMargin = 10f;
        private static readonly float HistRightMargin = 10f;
        private static readonly float HistTopMargin = 20f;
        private static readonly float HistBottomMargin = 30f;
        //调整代表两个位置的线颜色
        private static readonly Color histLineColor = Color.Yellow;

        /// <summary>
        /// Scatter size is 256 by 256, and DrawDiffScatt and DrawBasoScatt flip the Y axis against
        /// scattSize.Height rather than the bitmap's own height.
        /// </summary>
        private static readonly Size histSize = new Size(SCALE_HIST_PLOTS_LEN, 120);
        private static readonly Size scattSize = new Size(SCALE_WBC_SCATTER_PLOTS_LEN, SCALE_WBC_SCATTER_PLOTS_WIDTH);
        
        /// <summary>
        /// Cached bitmaps and a shared scatter buffer, all static, so any code that fills them
        /// shares one copy across every caller and thread.
        /// </summary>
        private static Bitmap wbcHist = null;
        private static Bitmap rbcHist = null;
        private static Bitmap pltHist = null;
        private static Bitmap diffScatt = null;
        private static Bitmap basoScatt = null;

        private static byte[] scattData = new byte[93952];

        /// <summary>
        /// Shared printer helper; GetPltHistoDisplayConfig asks it whether the printer supports
        /// colour before choosing the PLT curve colour.
        /// </summary>
        private static GalviTor.PrintFun.PrintFun printFun = new GalviTor.PrintFun.PrintFun();

        /// <summary>
        /// Loaded during type initialisation; if the XML read fails, the user sees a message box
        /// and this stays null, so TryGetMaxDisp then always returns false.
        /// </summary>
        private static DataSet MaxDisp = LoadMaxDisp();

        private static DataSet LoadMaxDisp()
        {
            
            try
            {
                DataSet ds = new DataSet();
                // ReadSchema takes the table names, column types and primary keys from the file
                // itself; TryGetMaxDisp depends on that, because Rows.Find needs a primary key and
                // the int casts need integer columns.
                ds.ReadXml(Application.StartupPath + "\\Config\\MaxDispInfoForPic.xml", XmlReadMode.ReadSchema);
                return ds;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }
        /// <summary>
        /// Looks up the WBC/RBC/PLT display maxima for one machine table and species. It returns
        /// false, with all three outputs zero, when the config failed to load or has no table named
        /// after the machine.
        /// </summary>
        private static bool TryGetMaxDisp(string machine, string animalName, out int wbcDisp, out int rbcDisp, out int pltDisp)
        {
            wbcDisp = 0;
            rbcDisp = 0;
            pltDisp = 0;
            if (MaxDisp == null)
            {
                return false;
            }
            
            if (MaxDisp == null || !MaxDisp.Tables.Contains(machine))
            {
                return false;
            }
            DataTable dt = MaxDisp.Tables[machine];
            // Finds the row by the table's primary key, which the schema in the XML must define
            // for this call to work.
            DataRow row = dt.Rows.Find(animalName);
            if (row != null)
            {
                wbcDisp = (int)row["WBCHistogramofMaxDisp"];
                rbcDisp = (int)row["RBCHistogramofMaxDisp"];
                pltDisp = (int)row["PLTHistogramofMaxDisp"];
            }
            else
            {
                // An unknown species falls back to the first row of the machine's table, so any
                // animal name still yields usable maxima as long as the table has a row.
                wbcDisp = (int)dt.Rows[0]["WBCHistogramofMaxDisp"];
                rbcDisp = (int)dt.Rows[0]["RBCHistogramofMaxDisp"];
                pltDisp = (int)dt.Rows[0]["PLTHistogramofMaxDisp"];
            }
            return true;
        }

        /// <summary>
        /// Static initializers run in textual order, so this species lookup happens after MaxDisp
        /// has loaded; a failure leaves the field null, and IsDefaultAnimal then returns false for
        /// every name.
        /// </summary>
        private static List<string> DefaultAnimal = LoadDefaultAnimal();
        private static List<string> LoadDefaultAnimal()
        {

            FoundationDataManager manager = new FoundationDataManager(FoundationDataEnum.Species);
            try
            {
                DataTable dt = new DataTable();
                manager.GetData(dt);

                List<string> animal = new List<string>();
                // Takes the species names from the first 16 rows of the species table in row
                // order; fewer rows throws, which lands in the catch and yields null.
                for (int i = 0; i < 16; i++)
                {
                    animal.Add((string)dt.Rows[i]["SpeciesName"]);
                }
                return animal;
            }
            catch (Exception e)
            {
                manager = null;
                MessageBox.Show(e.Message);
                return null;
            }
        }
        private static bool IsDefaultAnimal(string animalName)
        {
            if (DefaultAnimal != null && DefaultAnimal.Contains(animalName))
            {
                return true;
            }
            return false;
        }

        private static List<string> AnimalOfDiffMarkInfo = LoadAnimalOfDiffMarkInfo();
        /// <summary>
        /// Builds a second species subset from fixed row positions of the same table; the positions
        /// are not in ascending order, though only membership is used by IsSameMarkInfoForAnimal.
        /// </summary>
        private static List<string> LoadAnimalOfDiffMarkInfo()
        {
            FoundationDataManager manager = new FoundationDataManager(FoundationDataEnum.Species);
            try
            {
                DataTable dt = new DataTable();
                manager.GetData(dt);

                List<string> animal = new List<string>();
                // Picks rows 0, 1, 4, 3, 12, 11 and 14; a table with fewer than 15 rows makes this
                // throw, so the list becomes null.
                animal.Add((string)dt.Rows[0]["SpeciesName"]);
                animal.Add((string)dt.Rows[1]["SpeciesName"]);
                animal.Add((string)dt.Rows[4]["SpeciesName"]);
                animal.Add((string)dt.Rows[3]["SpeciesName"]);
                animal.Add((string)dt.Rows[12]["SpeciesName"]);
                animal.Add((string)dt.Rows[11]["SpeciesName"]);
                animal.Add((string)dt.Rows[14]["SpeciesName"]);
                return animal;
            }
            catch (Exception e)
            {
                manager = null;
                MessageBox.Show(e.Message);
                return null;
            }
        }
        /// <summary>
        /// True only for names in the seven-entry list. DrawPic calls this after IsDefaultAnimal,
        /// to choose between the longer and shorter RBC/PLT tick sets.
        /// </summary>
        private static bool IsSameMarkInfoForAnimal(string animalName)
        {
            if (AnimalOfDiffMarkInfo != null && AnimalOfDiffMarkInfo.Contains(animalName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the WBC histogram style: a white fill and value granularity 50 on screen, with
        /// the curve height taken from the caller. Print mode switches to a white background and
        /// black text, curve, axis and dashes.
        /// </summary>
        public static HistoDisplayConfig GetWbcHistoDisplayConfig(
            float fUnitaryHeight, bool isPrint)
        {
            HistoDisplayConfig config = new HistoDisplayConfig();
            config.FillBrush = Brushes.White;
            config.ValueGran = 50;
            config.UnitaryHeight = fUnitaryHeight;

            // Setting the fill to white again here matters only after the background turns white,
            // where it makes the area under the curve blend into the paper.
            if (isPrint)
            {
                config.BackgroundColor = Color.White;
                config.FillBrush = Brushes.White;
                config.TextBrush = Brushes.Black;
                config.CurveColor = Color.Black;
                config.AxisColor = Color.Black;
                config.DashColor = Color.Black;
            }

            return config;
        }

        /// <summary>
        /// Same layout as the WBC config, but with a red fill on screen, and when printing the
        /// curve stays red while everything else turns black on white.
        /// </summary>
        public static HistoDisplayConfig GetRbcHistoDisplayConfig(
             float fUnitaryHeight, bool isPrint)
        {
            HistoDisplayConfig config = new HistoDisplayConfig();
            config.FillBrush = Brushes.Red;
            config.ValueGran = 50;
            config.UnitaryHeight = fUnitaryHeight;

            if (isPrint)
            {
                config.BackgroundColor = Color.White;
                config.FillBrush = Brushes.White;
                config.TextBrush = Brushes.Black;
                config.CurveColor = Color.Red;
                config.AxisColor = Color.Black;
                config.DashColor = Color.Black;
            }
            return config;
        }

        /// <summary>
        /// PLT uses a finer value granularity of 5 and a pure-green fill; the caller supplies the
        /// curve height, usually from PLTUnitary.
        /// </summary>
        public static HistoDisplayConfig GetPltHistoDisplayConfig(
             float fUnitaryHeight, bool isPrint)
        {
            HistoDisplayConfig config = new HistoDisplayConfig();
            config.FillBrush = new SolidBrush(Color.FromArgb(0, 255, 0));
            config.ValueGran = 5;
            config.UnitaryHeight = fUnitaryHeight;

            //打印时重新设置部分色彩(当背景为白色时)
            if (isPrint)
            {
                config.BackgroundColor = Color.White;
                config.FillBrush = Brushes.White;
                config.TextBrush = Brushes.Black;
                // On a printer that reports colour support the curve stays green; on a monochrome
                // printer it becomes black so it still shows against white.
                if (printFun.IsSupportsColor())
                {
                    config.CurveColor = Color.FromArgb(0, 255, 0);
                }
                else
                {
                    config.CurveColor = Color.Black;
                }
                config.AxisColor = Color.Black;
                config.DashColor = Color.Black;
            }
            return config;
        }

        /// <summary>
        /// Unpacks one compressed bitmap column. The fixed 128 KiB buffer receives the decompressed
        /// bytes, and the returned length limits the MemoryStream so trailing zeros are not parsed
        /// as image data.
        /// </summary>
        public static Image DbByteArrayToImageFor5300(byte[] data, bool isPrint, AnalysisMode anMode)
        {
            if (data == null)
            {
                return null;
            }
            byte[] bpicData = new byte[128 * 1024];
            int iLen2 = GZip.DeCompress(data, bpicData);
            // The stream is left open for the image's lifetime; GDI+ may read from it lazily, so
            // it is not wrapped in a using block here.
            Image image = System.Drawing.Bitmap.FromStream(new MemoryStream(bpicData, 0, iLen2));
            
            if (isPrint)
            {
                // Cloning to 32bpp ARGB gives a non-indexed bitmap, because GetPixel/SetPixel in
                // the recolouring step throws on indexed formats such as 8-bit palettes.
                image = (image as Bitmap).Clone(new Rectangle(0, 0, image.Width, image.Height), PixelFormat.Format32bppArgb);
                // Swaps black and white in every analysis mode, so a dark screen image prints with
                // a light background.
                BitmapBlackToWhiteFor5300(image as Bitmap, anMode);
            }
            return image;
        }

        /// <summary>
        /// Same decode as the 5300 path. When printing, only the 32bpp clone is made and no colour
        /// swap is applied, so the picture keeps its stored colours.
        /// </summary>
        public static Image DbByteArrayToImageFor30Vet(byte[] data, bool isPrint, AnalysisMode anMode)
        {
            if (data == null)
            {
                return null;
            }
            byte[] bpicData = new byte[128 * 1024];
            int iLen2 = GZip.DeCompress(data, bpicData);
            Image image = System.Drawing.Bitmap.FromStream(new MemoryStream(bpicData, 0, iLen2));

            if (isPrint)
            {
                image = (image as Bitmap).Clone(new Rectangle(0, 0, image.Width, image.Height), PixelFormat.Format32bppArgb);
            }
            return image;
        }
        
        /// <summary>
        /// Each histogram prefers a stored bitmap column; when that is null it draws from the raw
        /// histogram bytes, but only if the boundary columns it needs are also present. Every
        /// output starts as null, so a missing column simply leaves that image null.
        /// </summary>
        public static void DrawPicForBC5300(DataTable picTable,
            out Image wbcImage, out Image rbcImage, out Image pltImage, out Image basoImage, out Image diffImage, bool isPrint)
        {
            AnalysisMode anMode;
            Image diff = diffImage = null;
            wbcImage = rbcImage = pltImage = basoImage = diff;
            
            // A null or empty table returns with all outputs null and nothing drawn.
            if (picTable == null || picTable.Rows.Count == 0)
            {
                return;
            }
            anMode = AnalysisMode.None;
            if (picTable.Rows[0]["AnalysisModeCode"] != DBNull.Value)
            {
                anMode = (AnalysisMode)picTable.Rows[0]["AnalysisModeCode"];
            }
            // The WBC fallback below is used only when the bitmap column is DBNull and the
            // histogram plus all three WBC boundary columns are present.
            if (picTable.Rows[0]["WbcHistogramBmp"] != DBNull.Value)//for 5000auto
            {
                wbcImage = DbByteArrayToImageFor5300((byte[])picTable.Rows[0]["WbcHistogramBmp"], isPrint, anMode);
            }
            else if (picTable.Rows[0]["WBCHistogram"] != DBNull.Value && picTable.Rows[0]["WbcLeft"] != DBNull.Value &&
              picTable.Rows[0]["WbcMid"] != DBNull.Value && picTable.Rows[0]["WbcRight"] != DBNull.Value)
            {
                Histogram wbcH = new Histogram();
                // anMode, read above, is None for an empty mode, which gets no caption.
                if (0 == (int)anMode)//WBC/BASO
                {
                    // The caption follows the analysis mode: mode code 0 gives "WBC/BASO", CBC
                    // gives "WBC", any other mode gives an empty caption.
                    wbcH.Caption = "WBC/BASO";
                }
                else if (AnalysisMode.CBC == anMode)
                {
                    wbcH.Caption = "WBC";
                }
                else
                {
                    wbcH.Caption = "";
                }
                wbcH.MaxValue = 4095;
                wbcH.MaxDisp = 224;
                wbcH.Scales = new int[] { 0, 50, 100, 150, 200 };
                wbcH.Marks = new string[] { "0", "", "100", "", "200" };
                wbcH.Unit = "fL";
                // Boundaries are doubled to match the widened data built below, e.g. a WbcLeft of
                // 40 is drawn at position 80.
                wbcH.HistLines = new int[] { (int)picTable.Rows[0]["WbcLeft"] * 2, (int)picTable.Rows[0]["WbcMid"] * 2 };
                byte[] bData = (byte[])picTable.Rows[0]["WBCHistogram"];
                // The output buffer is twice the input length: each group of four bytes is written
                // twice in a row, so the bytes 1,2,3,4 become 1,2,3,4,1,2,3,4.
                byte[] hist = new byte[2 * bData.Length];
                // Only whole groups of four are copied; any 1 to 3 trailing input bytes stay zero
                // in the output.
                for (int i = 0, j = 0; i < bData.Length / 4; i++, j += 8)
                {
                    hist[j] = hist[j + 4] = bData[i * 4];
                    hist[j + 1] = hist[j + 5] = bData[i * 4 + 1];
                    hist[j + 2] = hist[j + 6] = bData[i * 4 + 2];
                    hist[j + 3] = hist[j + 7] = bData[i * 4 + 3];

                }
                wbcH.HistogramData = hist;
                HistoDisplayConfig wbcConfig = GetWbcHistoDisplayConfig(64, isPrint);
                // The config already uses granularity 50; this line sets it again explicitly
                // before rendering.
                wbcConfig.ValueGran = 50;
                wbcImage = wbcH.Print(wbcConfig);
            }

            // RBC follows the same choice: a stored bitmap if present, otherwise drawing needs
            // RBCHistogram, RbcLeft and RbcRight.
            if (picTable.Rows[0]["RbcHistogramBmp"] != DBNull.Value)//for 5000auto
            {
                rbcImage = DbByteArrayToImageFor5300((byte[])picTable.Rows[0]["RbcHistogramBmp"], isPrint, anMode);
            }
            else if (picTable.Rows[0]["RBCHistogram"] != DBNull.Value &&
                    picTable.Rows[0]["RbcLeft"] != DBNull.Value && picTable.Rows[0]["RbcRight"] != DBNull.Value)
            {
                Histogram rbcH = new Histogram();
                rbcH.Caption = "RBC";
                rbcH.MaxValue = 255;
                rbcH.MaxDisp = 320;
                rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250, 300 };
                rbcH.Marks = new string[] { "0", "", "100", "", "200" };
                rbcH.Unit = "fL";
                // The RBC and PLT boundaries are used unscaled, unlike the doubled WBC ones above.
                rbcH.HistLines = new int[] { (int)picTable.Rows[0]["RbcLeft"], (int)picTable.Rows[0]["RbcRight"] };
                rbcH.HistogramData = (byte[])picTable.Rows[0]["RBCHistogram"];

                HistoDisplayConfig rbcConfig = GetRbcHistoDisplayConfig(64, isPrint);
                rbcImage = rbcH.Print(rbcConfig);
            }

            if (picTable.Rows[0]["PltHistogramBmp"] != DBNull.Value)//for 5000auto
            {
                pltImage = DbByteArrayToImageFor5300((byte[])picTable.Rows[0]["PltHistogramBmp"], isPrint, anMode);
            }
            else if (picTable.Rows[0]["PLTHistogram"] != DBNull.Value &&
                    picTable.Rows[0]["PLTLeft"] != DBNull.Value && picTable.Rows[0]["PLTRight"] != DBNull.Value)
            {
                Histogram pltH = new Histogram();
                pltH.Caption = "PLT";
                pltH.MaxValue = 255;
                pltH.MaxDisp = 40;
                pltH.Scales = new int[] { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
                pltH.Marks = new string[] { "0", "", "10", "", "20", "", "30", "", "" };
                pltH.Unit = "fL";
                pltH.HistLines = new int[] { (int)picTable.Rows[0]["PLTLeft"], (int)picTable.Rows[0]["PLTRight"] };
                pltH.HistogramData = (byte[])picTable.Rows[0]["PLTHistogram"];

                HistoDisplayConfig pltConfig = GetPltHistoDisplayConfig(64, isPrint);
                pltImage = pltH.Print(pltConfig);
            }

            // The presence test reads DiffBmp and the decode reads DiffBMP; DataTable column
            // lookup ignores case when no two columns differ only by case.
            if (picTable.Rows[0]["DiffBmp"] != DBNull.Value)//for 5000auto
            {
                diffImage = DbByteArrayToImageFor5300((byte[])picTable.Rows[0]["DiffBMP"], isPrint, anMode);
            }
        }

        /// <summary>
        /// Decodes only the stored bitmap columns for WBC, RBC, PLT and EOS, with no drawing
        /// fallback, so any DBNull column leaves its image null.
        /// </summary>
        public static void DrawPicForBC30Vet(DataTable picTable,
            out Image wbcImage, out Image rbcImage, out Image pltImage, out Image eosImage, out Image basoImage, out Image diffImage, bool isPrint)
        {
            AnalysisMode anMode;
            Image diff = diffImage = null;
            wbcImage = rbcImage = pltImage = eosImage = basoImage = diff;

            if (picTable == null || picTable.Rows.Count == 0)
            {
                return;
            }
            anMode = AnalysisMode.None;
            if (picTable.Rows[0]["AnalysisModeCode"] != DBNull.Value)
            {
                anMode = (AnalysisMode)picTable.Rows[0]["AnalysisModeCode"];
            }
            // Each present column decodes independently, so a row can yield any mix of null and
            // non-null images.
            if (picTable.Rows[0]["WbcHistogramBmp"] != DBNull.Value)
            {
                wbcImage = DbByteArrayToImageFor30Vet((byte[])picTable.Rows[0]["WbcHistogramBmp"], isPrint, anMode);
            }

            if (picTable.Rows[0]["RbcHistogramBmp"] != DBNull.Value)
            {
                rbcImage = DbByteArrayToImageFor30Vet((byte[])picTable.Rows[0]["RbcHistogramBmp"], isPrint, anMode);

            }

            if (picTable.Rows[0]["PltHistogramBmp"] != DBNull.Value)
            {
                pltImage = DbByteArrayToImageFor30Vet((byte[])picTable.Rows[0]["PltHistogramBmp"], isPrint, anMode);
            }

            if (picTable.Rows[0]["EosHistogramBmp"] != DBNull.Value)
            {
                eosImage = DbByteArrayToImageFor30Vet((byte[])picTable.Rows[0]["EosHistogramBmp"], isPrint, anMode);
            }
        }

        /// <summary>
        /// Draws WBC, RBC and PLT from raw histogram bytes, and decodes the diff scatter bitmap
        /// when its column is present.
        /// </summary>
        public static void DrawPicForBC5000(DataTable picTable,
            out Image wbcImage, out Image rbcImage, out Image pltImage, out Image diffImage, bool isPrint)
        {
            wbcImage = null;
            rbcImage = null;
            pltImage = null;
            diffImage = null;

            if (picTable == null || picTable.Rows.Count == 0)
            {
                return;
            }
            AnalysisMode anMode = AnalysisMode.None;
            if (DBNull.Value != picTable.Rows[0]["AnalysisModeCode"])
            {
                anMode = (AnalysisMode)picTable.Rows[0]["AnalysisModeCode"];
            }
            // Drawing WBC needs the histogram and four boundary columns; WbcTotal is also read by
            // cast, so a DBNull there throws an InvalidCastException.
            if (DBNull.Value != picTable.Rows[0]["WBCHistogram"] &&
                DBNull.Value != picTable.Rows[0]["WbcGranMid"] &&
                DBNull.Value != picTable.Rows[0]["WbcGranRight"] &&
                DBNull.Value != picTable.Rows[0]["WbcLyLeft"] &&
                DBNull.Value != picTable.Rows[0]["WbcLyMid"])
            {
                Histogram wbcH = new Histogram();
                // Only mode code 0 gets the "WBC" caption; every other mode leaves it empty.
                if ((int)anMode == 0)
                {
                    wbcH.Caption = "WBC";
                }
                else
                {
                    wbcH.Caption = string.Empty;
                }
                // Four boundaries in this order: the two granulocyte bounds followed by the two
                // lymphocyte bounds.
                wbcH.HistLines = new int[] { (int)picTable.Rows[0]["WbcGranMid"], (int)picTable.Rows[0]["WbcGranRight"],
                                            (int)picTable.Rows[0]["WbcLyLeft"], (int)picTable.Rows[0]["WbcLyMid"] };
                wbcH.Scales = new int[] { 0 };
                wbcH.Marks = new string[] { string.Empty };
                wbcH.MaxDisp = 383;
                wbcH.MaxValue = 128;
                wbcH.Unit = string.Empty;
                wbcH.HistogramData = (byte[])picTable.Rows[0]["WBCHistogram"];

                int wbcTotal = (int)picTable.Rows[0]["WbcTotal"];
                HistoDisplayConfig wbcConfig = GetWbcHistoDisplayConfig(WbcUnitaryHeight5000, isPrint);
                wbcImage = wbcH.Print(wbcConfig);
            }
            if (DBNull.Value != picTable.Rows[0]["RBCHistogram"]
                && DBNull.Value != picTable.Rows[0]["RbcLeft"]
                && DBNull.Value != picTable.Rows[0]["RbcRight"])
            {
                Histogram rbcH = new Histogram();
                rbcH.Caption = "RBC";
                rbcH.HistLines = new int[] { (int)picTable.Rows[0]["RbcLeft"], 
                                            (int)picTable.Rows[0]["RbcRight"] };
                rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250, 300 };
                rbcH.Marks = new string[] { "0", string.Empty, "100", string.Empty, 
                                            "200", string.Empty, "300"};
                rbcH.Unit = "fL";
                rbcH.MaxDisp = 320;
                rbcH.MaxValue = 128;
                rbcH.HistogramData = (byte[])picTable.Rows[0]["RBCHistogram"];

                int RbcTotal = (int)picTable.Rows[0]["RbcTotal"];
                HistoDisplayConfig rbcConfig = GetRbcHistoDisplayConfig(RbctUnitaryHeight5000, isPrint);
                rbcImage = rbcH.Print(rbcConfig);
            }
            if (DBNull.Value != picTable.Rows[0]["PLTHistogram"]
                && DBNull.Value != picTable.Rows[0]["PltLeft"]
                && DBNull.Value != picTable.Rows[0]["PltRight"])
            {
                Histogram pltH = new Histogram();
                pltH.Caption = "PLT";
                pltH.HistLines = new int[] { (int)picTable.Rows[0]["PltLeft"],
                                             (int)picTable.Rows[0]["PltRight"] };
                pltH.Scales = new int[] { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
                pltH.Marks = new string[] { "0", string.Empty, "10", string.Empty, 
                                            "20", string.Empty, "30", string.Empty, string.Empty };
                pltH.Unit = "fL";
                pltH.MaxDisp = 40;
                pltH.MaxValue = 128;
                pltH.HistogramData = (byte[])picTable.Rows[0]["PLTHistogram"];

                int PltTotal = (int)picTable.Rows[0]["PltTotal"];
                HistoDisplayConfig pltConfig = GetPltHistoDisplayConfig(PltUnitaryHeight5000, isPrint);
                // Moves the PLT unit label to a fixed pixel position inside the rendered image.
                pltConfig.UnitLocation = new PointF(140f, 87f);
                pltImage = pltH.Print(pltConfig);
            }
            // Decodes into a fixed 62767-byte buffer; the returned length bounds the stream as in
            // DbByteArrayToImageFor5300.
            if (DBNull.Value != picTable.Rows[0]["DiffBmp"])
            {
                byte[] picData = new byte[62767];
                int iLen2 = GZip.DeCompress((byte[])picTable.Rows[0]["DiffBMP"], picData);
                Image img = Bitmap.FromStream(new MemoryStream(picData, 0, iLen2));

                diffImage = new Bitmap(img);//如果直接将img赋值给diff，则以后对diffImage的修改都会修改img
                Graphics g = Graphics.FromImage(diffImage);

                if (isPrint)
                {
                    // Recolouring operates on the copied bitmap, not the decoded one. Outside CBC
                    // mode only black turns white; in CBC mode black and white swap.
                    BitmapBlackToWhite(diffImage as Bitmap, anMode);
                }
            }
        }

        /// <summary>
        /// Main entry: dispatches by the InstrumentModel string and returns at once for the three
        /// delegated model groups. For other models it draws only when the table has exactly one
        /// row, and otherwise leaves every output null.
        /// </summary>
        public static void DrawPic(DataTable picTable,
            out Image wbcImage, out Image rbcImage, out Image pltImage, out Image eosImage, out Image basoImage, out Image diffImage, string animalName, bool isPrint)
        {
            wbcImage = null;
            rbcImage = null;
            pltImage = null;
            eosImage = null;
            basoImage = null;
            diffImage = null;
            int iWbcDisp = 0;
            int iRbcDisp = 0;
            int iPltDisp = 0;

            if (picTable == null || picTable.Rows.Count == 0)
                return;
            // Read by direct cast before any DBNull check, so a DBNull model throws here, before
            // the later "No Instrument Model" branch is reached.
            string strInstrumentModel = (string)picTable.Rows[0]["InstrumentModel"];

            // Equality is case-sensitive, so a model string has to match these literals exactly to
            // be routed to a delegate.
            if (strInstrumentModel == "BC-5300" || strInstrumentModel == "BC-5380" ||
                strInstrumentModel == "BC-5100" || strInstrumentModel == "BC-5180"
                || strInstrumentModel == "BC-5390" || strInstrumentModel == "BC-5310")
            {
                DrawPicForBC5300(picTable, out wbcImage, out rbcImage, out pltImage, out basoImage, out diffImage, isPrint);
                return;
            }
            else if (strInstrumentModel.Equals("BC-5150") || strInstrumentModel.Equals("BC-5000"))
            {
                DrawPicForBC5000(picTable, out wbcImage, out rbcImage, out pltImage, out diffImage, isPrint);
                return;
            }
            else if (strInstrumentModel.Equals("BC-30Vet"))
            {
                DrawPicForBC30Vet(picTable, out wbcImage, out rbcImage, out pltImage, out eosImage, out basoImage, out diffImage, isPrint);
                return;
            }

            if (picTable.Rows.Count == 1)
            {
                #region Draw Pics

                Histogram wbcH = new Histogram();
                Histogram rbcH = new Histogram();
                Histogram pltH = new Histogram();
                wbcH.MaxValue = 255;
                rbcH.MaxValue = 255;
                pltH.MaxValue = 255;

                string instrumentModel = "";
                if (picTable.Rows[0]["InstrumentModel"] != DBNull.Value)
                {
                    instrumentModel = (string)picTable.Rows[0]["InstrumentModel"];

                    // Each case sets only the axis maxima and tick sets for its model; captions,
                    // boundaries and data are filled in later and are shared by all models.
                    switch ((string)picTable.Rows[0]["InstrumentModel"])
                    {
                        // This model returns with every image null, even when histogram columns
                        // are present.
                        case "BC-2000":
                            return;
                        case "BC-2100":
                        case "BC-2300":
                            wbcH.MaxDisp = 383;
                            rbcH.MaxDisp = 300;
                            pltH.MaxDisp = 31;
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250 };
                            rbcH.Marks = new string[] { "0", "50", "100", "150", "200" };
                            break;
                        case "BC-2600":
                        case "BC-2800":
                            wbcH.MaxDisp = 383;
                            rbcH.MaxDisp = 300;
                            pltH.MaxDisp = 31;
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250 };
                            rbcH.Marks = new string[] { "0", "50", "100", "150", "200" };
                            break;
                        case "BC-2800Vet":
                            // If the max-display lookup fails, the method returns with no images,
                            // because the histogram maxima would be zero.
                            if (false == TryGetMaxDisp("BC-2800Vet", animalName, out iWbcDisp, out iRbcDisp, out iPltDisp))
                            {
                                return;
                            }
                            wbcH.MaxDisp = iWbcDisp;
                            rbcH.MaxDisp = iRbcDisp;
                            pltH.MaxDisp = iPltDisp;
                            wbcH.Unit = "fL";
                            wbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250 };
                            wbcH.Marks = new string[] { "0", "50", "", "150", "", "250" };
                            pltH.Scales = new int[] { 0, 5, 10, 15, 20 };
                            pltH.Marks = new string[] { "0", "5", "10", "15", "20" };
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200 };
                            rbcH.Marks = new string[] { "0", "50", "", "150" };
                            break;
                        case "BC-5000Vet":
                            if (false == TryGetMaxDisp("BC-5000Vet", animalName, out iWbcDisp, out iRbcDisp, out iPltDisp))
                            {
                                return;
                            }
                            // The WBC maximum is fixed at 250 here, and the looked-up WBC value is
                            // discarded; RBC and PLT still use the values from the config file.
                            wbcH.MaxDisp = 250;
                            rbcH.MaxDisp = iRbcDisp;
                            pltH.MaxDisp = iPltDisp;
                            wbcH.MaxValue = 128;
                            rbcH.MaxValue = 128;
                            pltH.MaxValue = 128;
                            wbcH.Unit = "LAS";
                            wbcH.Scales = new int[] { 0 };
                            wbcH.Marks = new string[] { string.Empty };
                            // Tick choice example: a name in both lists gets PLT ticks up to 30
                            // and RBC up to 250. A name in the first 16 only gets PLT to 25 and
                            // RBC to 200. Any other name gets a single 0 tick with an empty mark.
                            if (IsDefaultAnimal(animalName))
                            {
                                if (IsSameMarkInfoForAnimal(animalName))
                                {
                                    pltH.Scales = new int[] { 0, 5, 10, 15, 20, 25, 30 };
                                    pltH.Marks = new string[] { "0", "", "10", "", "20", "", "30" };
                                    rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250 };
                                    rbcH.Marks = new string[] { "0", "", "100", "", "200"};
                                }
                                else
                                {
                                    pltH.Scales = new int[] { 0, 5, 10, 15, 20, 25 };
                                    pltH.Marks = new string[] { "0", "", "10", "", "20" };
                                    rbcH.Scales = new int[] { 0, 50, 100, 150, 200 };
                                    rbcH.Marks = new string[] { "0", "", "100", "", "200" };
                                }
                            }
                            else
                            {
                                pltH.Scales = new int[] { 0 };
                                pltH.Marks = new string[] { string.Empty };
                                rbcH.Scales = new int[] { 0 };
                                rbcH.Marks = new string[] { string.Empty };
                            }
                            break;
                        case "BC-1800":
                        case "BC-1800super":
                        case "BC-1800express":
                        case "BC-2900":
                        case "BC-3000":
                        case "BC-3000plus":
                        case "BC-3000CT":
                        case "BC-3200":
                            wbcH.MaxDisp = 383;
                            rbcH.MaxDisp = 255;
                            pltH.MaxDisp = 31;
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250 };
                            rbcH.Marks = new string[] { "0", "50", "100", "150", "200" };
                            break;
                        case "BC-3600":
                        case "BC-20s":
                        case "BC-21s":
                        case "BC-30s":
                        case "BC-31s":
                            wbcH.MaxDisp = 383;
                            rbcH.MaxDisp = 320;
                            pltH.MaxDisp = 31;
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250, 300 };
                            rbcH.Marks = new string[] { "0", string.Empty, "100", string.Empty, "200", string.Empty, "300" };
                            break;
                        // This group sets no WBC MaxDisp, so the WBC histogram keeps whatever
                        // default Histogram provides.
                        case "BC-5600":
                        case "BC-5800":
                        case "BC-5500":
                        case "BC-5200":
                            rbcH.Scales = new int[] { 0, 50, 100, 150, 200, 250, 300 };
                            rbcH.Marks = new string[] { "0", "50", "100", "150", "200", "250" };
                            rbcH.MaxDisp = 312;
                            pltH.MaxDisp = 32;
                            break;
                        // An unlisted model string throws, and the message includes the model.
                        default:
                            throw new Exception("Draw Picture Fatal Error: Unknow Instrument Model(" + instrumentModel + ")");
                    }
                }
                else
                {
                    throw new Exception("Fatal Error: No Instrument Model!");
                }


                // The same column gating as DrawPicForBC5000; the curve height comes from
                // WBCUnitary, which uses the total only for models with no fixed height.
                if (DBNull.Value != picTable.Rows[0]["WBCHistogram"] &&
                    DBNull.Value != picTable.Rows[0]["WbcGranMid"] &&
                    DBNull.Value != picTable.Rows[0]["WbcGranRight"] &&
                    DBNull.Value != picTable.Rows[0]["WbcLyLeft"] &&
                    DBNull.Value != picTable.Rows[0]["WbcLyMid"])
                {
                    wbcH.Caption = "WBC";
                    wbcH.HistLines = new int[] { (int)picTable.Rows[0]["WbcGranMid"], (int)picTable.Rows[0]["WbcGranRight"],
                                            (int)picTable.Rows[0]["WbcLyLeft"], (int)picTable.Rows[0]["WbcLyMid"] };
                    wbcH.HistogramData = (byte[])picTable.Rows[0]["WBCHistogram"];

                    int wbcTotal = (int)picTable.Rows[0]["WbcTotal"];
                    // The instrumentModel passed here equals the switch value, because a null
                    // model would already have thrown.
                    HistoDisplayConfig wbcConfig = GetWbcHistoDisplayConfig(WBCUnitary(wbcTotal, instrumentModel), isPrint);
                    if (strInstrumentModel.Equals("BC-5000Vet"))
                    {
                        wbcConfig.UnitLocation = new PointF((float)120.0, (float)85.0);
                    }
                    wbcImage = wbcH.Print(wbcConfig);
                }

                if (DBNull.Value != picTable.Rows[0]["RBCHistogram"] &&
                    DBNull.Value != picTable.Rows[0]["RbcLeft"] &&
                    DBNull.Value != picTable.Rows[0]["RbcRight"])
                {
                    rbcH.Caption = "RBC";
                    rbcH.HistLines = new int[] { (int)picTable.Rows[0]["RbcLeft"],
                                            (int)picTable.Rows[0]["RbcRight"] };
                    rbcH.Unit = "fL";
                    rbcH.HistogramData = (byte[])picTable.Rows[0]["RBCHistogram"];

                    int RbcTotal = (int)picTable.Rows[0]["RbcTotal"];
                    HistoDisplayConfig rbcConfig = GetRbcHistoDisplayConfig(RBCUnitary(RbcTotal, instrumentModel), isPrint);
                    rbcImage = rbcH.Print(rbcConfig);
                }

                if (DBNull.Value != picTable.Rows[0]["PLTHistogram"] &&
                      DBNull.Value != picTable.Rows[0]["PltLeft"] &&
                      DBNull.Value != picTable.Rows[0]["PltRight"])
                {
                    pltH.Caption = "PLT";
                    pltH.HistLines = new int[] { (int)picTable.Rows[0]["PltLeft"],
                                             (int)picTable.Rows[0]["PltRight"] };
                    pltH.Unit = "fL";
                    pltH.HistogramData = (byte[])picTable.Rows[0]["PLTHistogram"];

                    int PltTotal = (int)picTable.Rows[0]["PltTotal"];
                    HistoDisplayConfig pltConfig = GetPltHistoDisplayConfig(PLTUnitary(PltTotal, instrumentModel), isPrint);
                    pltImage = pltH.Print(pltConfig);
                }
                AnalysisMode anMode;
                if (picTable.Rows[0]["AnalysisModeCode"] != DBNull.Value)
                {
                    anMode = (AnalysisMode)picTable.Rows[0]["AnalysisModeCode"];
                }

                // The diff bitmap is decoded and copied but never recoloured for printing on this
                // path.
                if (picTable.Rows[0]["DiffBMP"] != DBNull.Value)
                {
                    byte[] picData = new byte[62767];
                    int iLen2 = GZip.DeCompress((byte[])picTable.Rows[0]["DiffBMP"], picData);
                    Image img = Bitmap.FromStream(new MemoryStream(picData, 0, iLen2));

                    diffImage = new Bitmap(img);//如果直接将img赋值给diff，则以后对diffImage的修改都会修改img
                    Graphics g = Graphics.FromImage(diffImage);
                }

                #endregion
            }
        }
        /// <summary>
        /// 黑白位反色(无光下打印时,黑色打印不出来)
        /// </summary>
        private static void BitmapBlackToWhite(Bitmap pic, AnalysisMode anMode)
        {
            // Locks on the bitmap so that two callers recolouring the same Bitmap do not
            // interleave pixel writes.
            Color pix;
            lock (pic)
            {
                // Pixels are compared by full ARGB value, so only fully opaque pure black (and, in
                // CBC mode, pure white) are changed; anti-aliased greys stay as they are.
                if ((int)AnalysisMode.CBC != (int)anMode)
                {
                    for (int i = 0; i < pic.Width; i++)
                    {
                        for (int j = 0; j < pic.Height; j++)
                        {
                            pix = pic.GetPixel(i, j);
                            if (pix.ToArgb() == Color.Black.ToArgb())
                            {
                                pic.SetPixel(i, j, Color.White);
                            }
                        }
                    }
                }
                else
                {
                    // In CBC mode black and white are swapped both ways: each pixel is read once,
                    // so a pixel turned white is not turned back.
                    for (int i = 0; i < pic.Width; i++)
                    {
                        for (int j = 0; j < pic.Height; j++)
                        {
                            pix = pic.GetPixel(i, j);
                            if (pix.ToArgb() == Color.Black.ToArgb())
                            {
                                pic.SetPixel(i, j, Color.White);
                            }
                            else if (pix.ToArgb() == Color.White.ToArgb())
                            {
                                pic.SetPixel(i, j, Color.Black);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unconditional black/white swap over the whole bitmap; the mode argument does not change
        /// the result. Callers must pass a non-indexed bitmap, as DbByteArrayToImageFor5300 does by
        /// cloning first.
        /// </summary>
        private static void BitmapBlackToWhiteFor5300(Bitmap pic, AnalysisMode anMode)
        {
            Color pix;
            lock (pic)
            {
                for (int i = 0; i < pic.Width; i++)
                {
                    for (int j = 0; j < pic.Height; j++)
                    {
                        pix = pic.GetPixel(i, j);
                        if (pix.ToArgb() == Color.Black.ToArgb())
                        {
                            pic.SetPixel(i, j, Color.White);
                        }
                        else if (pix.ToArgb() == Color.White.ToArgb())
                        {
                            pic.SetPixel(i, j, Color.Black);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders a WBC differential scatter from packed triples (x, y, area index) into the
        /// caller's bitmap. It clears the bitmap, writes the title, plots points and then redraws
        /// the border.
        /// </summary>
        private static void DrawDiffScatt(Bitmap scatt, string title, byte[] scattData, int scattNum, AnalysisMode anMode, bool isPrint)
        {
            Brush brush;
            Color backColor;
            if (isPrint)
            {
                brush = Brushes.Black;
                backColor = Color.White;
            }
            else
            {
                brush = Brushes.White;
                backColor = Color.Black;
            }
            Graphics g = Graphics.FromImage(scatt);
            g.Clear(backColor);
            g.DrawString(title, new Font("Times New Roman", 15, FontStyle.Regular, GraphicsUnit.Pixel), brush, 5, 5);

            // Scales the 0 to 255 byte coordinates to the bitmap width, e.g. a 512-wide bitmap
            // gives fRate 2, so x byte 10 lands at pixel 20.
            float fRate = (float)scatt.Width / SCALE_WBC_SCATTER_PLOTS_LEN;

            Point pt = new Point();
            // Reads scattNum triples, so scattData needs at least 3 × scattNum bytes.
            for (int i = 0; i < scattNum * 3; i += 3)
            {
                // In CBC mode no points are plotted, leaving only the background, title and
                // border.
                if (anMode != AnalysisMode.CBC)
                {
                    pt.X = (int)(scattData[i] * fRate);
                    // Y is flipped so that larger values plot higher: with fRate 1, a y byte of 20
                    // lands on row 255 − 20 = 235.
                    pt.Y = (int)(scattSize.Height - 1 - scattData[i + 1] * fRate);
                    // The area byte indexes the 18-entry colour table, so values 18 and above
                    // throw IndexOutOfRangeException.
                    Color color = ColorOfDiffArea[scattData[i + 2]];
                    scatt.SetPixel(pt.X, pt.Y, color);
                }
            }
            // Closed rectangle along the outer pixels, drawn in the background colour to clear any
            // points plotted on the edge.
            Point[] pts = new Point[]{new Point(0, 0),
                                    new Point(0, scatt.Height - 1),
                                    new Point(scatt.Width - 1, scatt.Height - 1),
                                    new Point(scatt.Width - 1, 0),
                                    new Point(0, 0)};
            g.DrawLines(new Pen(backColor), pts);
            // For print, draws a black L-shaped axis (left edge and a bottom line two pixels above
            // the edge) so the plot has a frame on white paper.
            if (isPrint)
            {
                g.DrawLines(Pens.Black, new Point[]{new Point(0, 0),
                                    new Point(0, scatt.Height - 3),
                                    new Point(scatt.Width - 2, scatt.Height -3)});
            }
        }

        /// <summary>
        /// Indexed by the area byte of each diff scatter point; has exactly MaxDiffAreaType
        /// entries.
        /// </summary>
        private static Color[] ColorOfDiffArea = new Color[]{
            Color.FromArgb(0, 0, 128),   //深蓝 
            Color.FromArgb(0, 255, 0),   //浅绿
            Color.FromArgb(255, 0, 255), //浅紫
            Color.FromArgb(255, 0, 0),   //红色 
            Color.FromArgb(0, 255, 255), //浅蓝
            Color.FromArgb(128, 0, 0),

            Color.FromArgb(255, 255, 0), //黄色
            Color.FromArgb(42, 255, 85),
            Color.FromArgb(0, 127, 255), //极淡蓝色
            Color.FromArgb(255, 127, 85),//极淡红色
            Color.FromArgb(0, 128, 0),   //深绿
            Color.FromArgb(128, 128, 0),
            Color.FromArgb(128, 0, 128), //极深紫红色
            Color.FromArgb(255, 0, 170), //极深玫瑰红色
            Color.FromArgb(127, 127, 255), //粉紫
            Color.FromArgb(127, 255, 255), //浅蓝
            Color.FromArgb(0, 0, 128),    //深蓝
            Color.FromArgb(0, 0, 0)
        };
        /// <summary>
        /// Indexed by the area byte of each baso scatter point; has exactly MaxBasoAreaType
        /// entries.
        /// </summary>
        private static Color[] ColorOfBasoArea = new Color[]{
            Color.FromArgb(0, 0, 128),  //深蓝
            Color.FromArgb(0, 255, 128),//浅黄绿
            Color.FromArgb(0, 255, 255),//浅蓝

            Color.FromArgb(255, 0, 0),  //红色
            Color.FromArgb(255, 0, 255),//浅紫
        };

        /// <summary>
        /// Same layout and coordinate mapping as DrawDiffScatt, using the 5-entry baso colour
        /// table. This one plots in every mode, and CBC mode highlights points.
        /// </summary>
        private static void DrawBasoScatt(Bitmap scatt, string title, byte[] scattData, int scattNum,  AnalysisMode anMode, bool isPrint)
        {
            Brush brush = null;
            Color backColor;
            Color alarmColor;   //warning
            if (isPrint)
            {
                brush = Brushes.Black;
                backColor = Color.White;
                alarmColor = Color.Black;
            }
            else
            {
                brush = Brushes.White;
                backColor = Color.Black;
                alarmColor = Color.White;

            }
            Graphics g = Graphics.FromImage(scatt);
            g.Clear(backColor);
            g.DrawString(title, new Font("Times New Roman", 15, FontStyle.Regular, GraphicsUnit.Pixel), brush, 5, 5);

            float fRate = (float)scatt.Width / SCALE_WBC_SCATTER_PLOTS_LEN;

            Point pt = new Point();
            int DefaultBasoColor = Color.FromArgb(0, 0, 128).ToArgb();
            Color color;
            // In CBC mode any point whose area colour differs from the default dark blue is drawn
            // in alarmColor (white on screen, black in print), so those points stand out in a
            // single colour.
            if (anMode == AnalysisMode.CBC)
            {
                for (int i = 0; i < scattNum * 3; i += 3)
                {
                    pt.X = (int)(scattData[i] * fRate);
                    pt.Y = (int)(scattSize.Height - 1 - scattData[i + 1] * fRate);

                    color = ColorOfBasoArea[(int)scattData[i + 2]];
                    // Compared by ARGB value; area 0 is the only entry equal to the default, so
                    // areas 1 to 4 all become alarm points.
                    if (color.ToArgb() != DefaultBasoColor)
                    {
                        scatt.SetPixel(pt.X, pt.Y, alarmColor);
                    }
                    else
                    {
                        scatt.SetPixel(pt.X, pt.Y, color);
                    }
                }
            }
            else
            {
                for (int i = 0; i < scattNum * 3; i += 3)
                {
                    pt.X = (int)(scattData[i] * fRate);
                    pt.Y = (int)(scattSize.Height - 1 - scattData[i + 1] * fRate);

                    color = ColorOfBasoArea[(int)scattData[i + 2]];
                    scatt.SetPixel(pt.X, pt.Y, color);
                }
            }
            Point[] pts = new Point[]{new Point(0, 0),
                                    new Point(0, scatt.Height - 1),
                                    new Point(scatt.Width - 1, scatt.Height - 1),
                                    new Point(scatt.Width - 1, 0),
                                    new Point(0, 0)};
            g.DrawLines(new Pen(backColor), pts);

            if (isPrint)
            {
                g.DrawLines(Pens.Black, new Point[]{new Point(0, 0),
                                    new Point(0, scatt.Height - 3),
                                    new Point(scatt.Width - 2, scatt.Height -3)});
            }
        }

        /// <summary>
        /// Chooses the WBC curve height. Listed models get a fixed 64; otherwise the total decides,
        /// for example wbcTotal 3 gives 3 × 64 × 12 / 80 = 28 in integer maths.
        /// </summary>
        private static int WBCUnitary(int wbcTotal, string instrumentModel)
        {
            if (instrumentModel == "BC-3600" || instrumentModel == "BC-20s" ||
                instrumentModel == "BC-21s" || instrumentModel == "BC-30s" || instrumentModel == "BC-31s")
            {
                return WbcUnitaryHeight3600;
            }
            else if ("BC-5000Vet" == instrumentModel )
            {
                return WbcUnitaryHeight5000;
            }
            //normally, return original value
            if (wbcTotal > 5)   //均匀笔直；平移
            {
                // Totals above 5 get the full height of 64; negative totals fall through to 0,
                // which flattens the curve.
                return WBC_RBC_UnitaryHeight;
            }
            else if (wbcTotal <= 5 && wbcTotal >= 0)    //以WBC—5为界逐步缩小；平移
            {
                return wbcTotal * WBC_RBC_UnitaryHeight * 12 / 80;
            }
            return 0;
        }
        /// <summary>
        /// Chooses the RBC curve height: fixed for listed models, otherwise scaled linearly between
        /// 10 and 200. For example, rbcTotal 100 gives 100 × 64 / 200 = 32.
        /// </summary>
        private static int RBCUnitary(int rbcTotal, string instrumentModel)
        {
            if (instrumentModel == "BC-3600" || instrumentModel == "BC-20s" || 
                instrumentModel == "BC-21s" || instrumentModel == "BC-30s" || instrumentModel == "BC-31s")
            {
                return RbcUnitaryHeight3600;
            }
            else if ("BC-5000Vet" == instrumentModel )
            {
                return RbctUnitaryHeight5000;
            }
            // The default of 64 covers totals above 200; totals below 10, negatives included, give
            // 0.
            int iRbcUnitary = WBC_RBC_UnitaryHeight;
            if (rbcTotal <= 200 && rbcTotal >= 10)
            {
                iRbcUnitary = rbcTotal * WBC_RBC_UnitaryHeight / 200;
            }
            else if (rbcTotal < 10)
            {
                iRbcUnitary = 0;
            }
            return iRbcUnitary;
        }

        /// <summary>
        /// Chooses the PLT curve height. Only the BC-5600 group with a total of 0 or less gets the
        /// full 56; positive totals for that group fall through to the general rules below.
        /// </summary>
        private static int PLTUnitary(int pltTotal, string strInstrumentModel)
        {
            if (strInstrumentModel == "BC-5600" || strInstrumentModel == "BC-5800"
                || strInstrumentModel == "BC-5500" || strInstrumentModel == "BC-5200")
            {
                if (pltTotal <= 0)
                {
                    return PLT_UnitarayHeight;
                }
            }
            else if (strInstrumentModel == "BC-3600" || strInstrumentModel == "BC-20s"
                || strInstrumentModel == "BC-21s" || strInstrumentModel == "BC-30s" || strInstrumentModel == "BC-31s")
            {
                return PltUnitaryHeight3600;
            }
            else if ("BC-5000Vet" == strInstrumentModel )
            {
                return PltUnitaryHeight5000;
            }
            // Outside the fixed-height models, a total of zero or less gives no curve.
            if (pltTotal <= 0)
            {
                return 0;
            }
            // Totals above 60 get the full height of 56.
            if (pltTotal > 60)
            {
                return PLT_UnitarayHeight;
            }
            else if (pltTotal > 20)
            {
                // Totals from 21 to 60 get 8 plus the total, e.g. 40 gives 56 / 7 + 40 = 48 and 60
                // gives 68.
                return PLT_UnitarayHeight / 7 + pltTotal;
            }
            else if (pltTotal <= 20)
            {
                // Totals from 1 to 20 get 1.5 times the total, truncated: 15 gives 22 and 1 gives
                // 1.
                return pltTotal * 3 / 2;
            }
            return 0;
        }
    }
}
