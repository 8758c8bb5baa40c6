/*
 * Declares the sample list contract: it fills the sample and machine combo boxes, queries samples
 * for a date by the selected filter and machine, marks audit and print state, and locates a row by
 * sample ID and date.
 */
using System;
using System.Windows.Forms;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public enum MachineTypeAndName { All, ThreePartDifferent, FivePartDifferent, FourPartDifferent, MachineName }
    /// <summary>
    /// Identifies one received result by inspection date, receive time, sample ID and machine name.
    /// </summary>
    public struct ReceiveResultInfo
    {
        public DateTime InspectDate;
        public DateTime ReceiveTime;
        public string SampleId;
        public string MachineName;
    }
    public interface ISampleList
    {
        void InitComboBox(ComboBox cbo,string ListResource);//初始化选择样本存在下拉框
        void InitComboBoxMachine(ComboBox cbo, string ListResource);//初始化机器列表下拉框
        void QuerySampleInfo(DateTime date, int SelectedIndex, string SelectedText,int MachineSelectIndex, string MachineName);//查询样本信息
        void SetAuditInfo(DateTime date,string SampleID,bool Value,string Auditor); //设置审核标记
        void SetPrintInfo(int rowIndex);//设置报告已打印标记
        void AddComboBoxMachineItem(string Item);//更新MachineList里的Item
        void InitSampleListPrintStatus();//根据样本录入的打印信息，去更新当前样本列表的打印状态
        int SetCurrentRowSelected(string SampleID, DateTime date);//设置当前选中行
        /// <summary>
        /// Does the same lookup as SetCurrentRowSelected but is also given the index of the column
        /// the list is sorted by.
        /// </summary>
        int SetCurrentRowSelectedSorted(string SampleID, DateTime date,int SortedColumnIndex);//设置当前选中行
        int GetRowIndex(string SampleID, DateTime date);
    }
}
