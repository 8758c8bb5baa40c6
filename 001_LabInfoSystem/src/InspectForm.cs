using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 检验录入界面（MDI 子窗体）。
    /// 占位：只有 MDIParent 与 PreparePrintData 用到的成员，录入、样本列表、结果与辅助区域由后续工作补全。
    /// </summary>
    public class InspectForm : Quavito.Controls.QuavitoForm
    {
        /// <summary>
        /// 未填写的生日（同 InputManagerEx 用 MinValue 表示空日期）
        /// </summary>
        public static DateTime DefaultBirthday = DateTime.MinValue;

        public Dictionary<ControlNames, ControlInfoEx<Control>> dicControls = new Dictionary<ControlNames, ControlInfoEx<Control>>();

        public SplitContainer collapsSplit = new SplitContainer();

        public SplitContainer splitContainerGraph = new SplitContainer();

        public DateTime CurrentInspectDate = DateTime.Today;

        public string CurrentSpecimenID = "";

        public int InstrumentModelID;

        public InspectForm()
        {
            this.Controls.Add(collapsSplit);
            collapsSplit.Dock = DockStyle.Fill;
            collapsSplit.Panel2.Controls.Add(splitContainerGraph);
            splitContainerGraph.Dock = DockStyle.Fill;
        }

        public void UpDateCurrentSampleInfo()
        {
        }

        public void InitPrintStatus(string sampleNo, DateTime date)
        {
        }

        public void InitConfig(bool reInit, bool inputBloodChanged)
        {
        }

        public void ReInitTemplateList()
        {
        }

        public void ReInitInspecorBox()
        {
        }

        public void SetRefGroupEnableProperty(int instrumentModelID)
        {
        }

        public void RefreshResultDate()
        {
        }
    }
}
