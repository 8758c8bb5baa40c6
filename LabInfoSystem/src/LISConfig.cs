namespace LabInfoSystem
{
    /// <summary>
    /// 软件配置项
    /// </summary>
    public class LISConfig
    {


        /// <summary>
        /// 分析界面配置
        /// </summary>
        public PaneLayout InspectLayout;
        /// <summary>
        /// 结果面板配置 
        /// </summary>
        public ResultPanelConfig resultCfg = new ResultPanelConfig();
        /// <summary>
        /// 辅助面板配置
        /// </summary>
        public AssitantPanelConfig assistCfg = new AssitantPanelConfig();
        /// <summary>
        /// 系统设置品对话框配置
        /// </summary>
        public SystemSetDialogConfig sysSetCfg = new SystemSetDialogConfig();
        /// <summary>
        /// 显示化验结果配置
        /// </summary>
        public DisplayedResultConfig disResultCfg = new DisplayedResultConfig();
        /// <summary>
        /// Each panel config is created by its field initialiser, so only InspectLayout starts as
        /// null until it is set.
        /// </summary>
        public LISConfig() { }
    }

    /// <summary>
    /// 结果面板配置
    /// </summary>
    public class ResultPanelConfig
    {
        /// <summary>
        /// 检验项目编号列
        /// </summary>
        public bool InspectItemColmun = true;

        /// <summary>
        /// 项目英文缩写列
        /// </summary>

        public bool ItemShortEnColumn = true;
        /// <summary>
        /// 结果列是否可见
        /// </summary>
        public bool ResultColumn = true;
        /// <summary>
        /// 提示列是否可见
        /// </summary>
        public bool HintColumn = true;
        /// <summary>
        /// 参考值列是否可见
        /// </summary>
        public bool RefValueColumn = true;
        /// <summary>
        /// 打印列是否可见
        /// </summary>
        public bool PrintColumn = true;

        /// <summary>
        /// 最新值列
        /// </summary>
        public bool LatestValueColumn = true;
    };

    /// <summary>
    /// 辅助面板配置
    /// </summary>
    public class AssitantPanelConfig
    {
        /// <summary>
        /// 列表可见
        /// </summary>
        public bool ListPage = true;
        /// <summary>
        /// 图形可见
        /// </summary>
        public bool GraphPage = true;
        /// <summary>
        /// 报告模版可见
        /// </summary>
        public bool TemplatePage = true;
        /// <summary>
        /// 重采可见
        /// </summary>
        public bool RecollectPage = true;



    }

    /// <summary>
    /// 显示化验结果配置
    /// </summary>
    public class DisplayedResultConfig
    {
        /// <summary>
        /// 是否使用颜色标识
        /// </summary>
        public bool IsUseColorNotice = true;

        /// <summary>
        /// 高值颜色
        /// </summary>
        public int HighColor = System.Drawing.Color.Red.ToArgb();

        /// <summary>
        /// Text colour for a high result, kept as a packed ARGB int from Color.ToArgb so the value
        /// can be stored as a plain number; Color.FromArgb turns it back. Red gives the int of
        /// 0xFFFF0000 with full alpha.
        /// </summary>
        public int HighColorForce = System.Drawing.Color.Red.ToArgb();

        /// <summary>
        /// Background for a high result, taken from SystemColors.Window at the time the object is
        /// built, so it follows the Windows theme active then, not a fixed white.
        /// </summary>
        public int HighColorBack = System.Drawing.SystemColors.Window.ToArgb();
        /// <summary>
        /// 低值颜色
        /// </summary>
        public int LowColor = System.Drawing.Color.Blue.ToArgb();
        /// <summary>
        /// Text colour for a low result, stored as an ARGB int like the high colours.
        /// </summary>
        public int LowColorForce = System.Drawing.Color.Blue.ToArgb();

        /// <summary>
        /// Background for a low result, also taken from the system window colour when the object is
        /// built.
        /// </summary>
        public int LowColorBack = System.Drawing.SystemColors.Window.ToArgb();
        /// <summary>
        /// 正常值颜色
        /// </summary>
        public int NormalColor = System.Drawing.Color.Black.ToArgb();
        /// <summary>
        /// Text colour for a normal result, stored as an ARGB int.
        /// </summary>
        public int NormalColorForce = System.Drawing.Color.Black.ToArgb();

        /// <summary>
        /// Background for a normal result; unlike the high and low backgrounds it is fixed white,
        /// so it can differ from them under a dark system theme.
        /// </summary>
        public int NormalColorBack = System.Drawing.Color.White.ToArgb();
        /// <summary>
        /// 错误颜色
        /// </summary>
        public int ErrorColor = System.Drawing.Color.Red.ToArgb();

        /// <summary>
        /// An error result shows black text on a red background, the reverse of the red-on-window
        /// scheme used for high results.
        /// </summary>
        public int ErrorColorForce = System.Drawing.Color.Black.ToArgb();
        /// <summary>
        /// With the red default the error background matches ErrorColor, so an error cell is shown
        /// by a filled cell rather than by coloured text.
        /// </summary>
        public int ErrorColorBack = System.Drawing.Color.Red.ToArgb();

        /// <summary>
        /// 高值提示文字
        /// </summary>
        public string HighResultText = "H";
        /// <summary>
        /// 低值提示文字
        /// </summary>
        public string LowResultText = "L";
        /// <summary>
        /// 错误提示文字
        /// </summary>
        public string ErrorResultText = "Err";
    }

    /// <summary>
    /// 系统设置对话框配置
    /// </summary>
    public class SystemSetDialogConfig
    {
        /// <summary>
        /// 单击按钮将执行保存操作
        /// </summary>
        public bool ClickNextBeSave = false;

        /// <summary>
        /// 单击打印将执行保存操作
        /// </summary>
        public bool ClickPrintBeSave = true;

        /// <summary>
        /// 报告前必须签核
        /// </summary>
        public bool ReportMustBeCheck = true;

        /// <summary>
        /// 不显示签核对话框
        /// </summary>
        public bool NotShowAuditDialog = true;

        /// <summary>
        /// 自动增加样本号
        /// </summary>
        public bool AutoAddSampleID = true;
        /// <summary>
        /// 双签核
        /// </summary>
        public bool DoubleAuditChecked = true;
        /// <summary>
        /// 删除条码不在范围
        /// </summary>
        public bool PrintNotPrintException = false;
        /// <summary>
        /// 删除编辑黄旗项目
        /// </summary>
        public bool PrintNotPrintEditFlag = false;
        /// <summary>
        /// 删除试剂失效项目
        /// </summary>
        public bool PrintNoPrintReagentInvalidFlag = false;

        /// <summary>
        /// 条码不在范围是否允许手工录入样本信息
        /// </summary>
        public bool AllowInputBloodWithBasicInfo = false;
    }
}
