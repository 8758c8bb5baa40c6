/*
 * Declares the contracts for the sample input screen, its print preparation and query-list
 * printing. IInputMangerEx moves basic sample information between a dictionary of input controls
 * and storage, looks up result templates, and records or cancels audits, with samples identified
 * throughout by a sample ID plus a date. ControlNames keys the control dictionaries, and
 * ControlEvents picks which control event a handler is attached to or removed from.
 * IPreparePrintData fills PrintData for one report or for a stack of selected list rows, and
 * raises ListPrintPrepareCompleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using LabInfoSystem.FunctionLayer.Print;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public interface IInputMangerEx//输入接口处理类
    {
        void RefreshInputUI(Dictionary<ControlNames,ControlInfoEx<Control>> dictionary);
        bool SaveBasicInfo(Dictionary<ControlNames, ControlInfoEx<Control>> dictionary, RHBloodInfo RHInfo);
        /// <summary>
        /// Unlike RefreshInputUI and SaveBasicInfo, this method and CancelInputControlEvent take a
        /// dictionary keyed by int, not by ControlNames.
        /// </summary>
        void SetBasicInfo(Dictionary<int, ControlInfoEx<Control>> dictionary, DateTime date, string SampleId,bool IsAudited);
        DataTable GetBasicInfo(DateTime date, string SampleId);
        /// <summary>
        /// There are two overloads. This one takes a class code and hands back a TemplateID, while
        /// the next one takes a known TemplateID; both return the item order through itemOrder.
        /// </summary>
        bool QueryTemplateInfo(ref DataTable dtTempleteInfo, int ClassCode, string instrmentMode, out int TemplateID, out List<int> itemOrder);
        bool QueryTemplateInfo(ref DataTable dtTempleteInfo, int TemplateID, string instrmentMode, out List<int> itemOrder);
        bool SetUsedTemplate(int TemplateID, DateTime date, string SampleId);
        bool SetAuditInfo(string AuditName, string AuditConclusion, string SampleId, DateTime dateSample, out bool IsAudited);
        bool CancelAuditInfo(string SampleId, DateTime dateSample, string DeAuditName);
        bool DeleteAllInfo(DateTime date, string SampleId);
        bool QuerySampleInfo(ref DataTable dt, string SampleId, DateTime InspectTime, DateTime RecDate);
        int QueryPicData(ref DataTable dt, string specimenID, DateTime receiveTime);
        int QuerySelectedRowInSampleList(ref DataTable dt, string SampleId, DateTime date);
        /// <summary>
        /// TEventHandler has no constraint, so the handler type is fixed only by each
        /// implementation.
        /// </summary>
        void InitializeInputControlEvent<TEventHandler>(Dictionary<ControlNames, ControlInfoEx<Control>> dictionary, List<ControlNames> list, TEventHandler EventProc, ControlEvents ctrEvent);
        void CancelInputControlEvent<TEventHandler>(Dictionary<int, ControlInfoEx<Control>> dictionary, List<ControlNames> list, TEventHandler EventProc, ControlEvents ctrEvent);

        DateTime ABOTime { get;}
        string PatientID { get;set;}
    }
    public enum ControlEvents { KeyDown, GotFocus, LostFocus }
    /// <summary>
    /// Members take implicit values 0 to 27 in declaration order, so inserting or moving one
    /// renumbers every later member wherever the value is used as an int.
    /// </summary>
    public enum ControlNames { dateInspectDate, numSpecimenNo, comboSpecies, numPatientNo, txtPatientName, comboGender, dtpBirthday,
        comboAgeType,comboRefGroup,txtOwnerName,comboDeliverOffice,comboSpecimenDeliverer,dTPDrawTime,dTPDeliverTime,xComInspector,
        txtAuditor,txtVeterinarian,comboDignoses,comboRemark,numPatientAge,numRequestNo, comboPatientType,comboChargeType,comboPatientDistrict
    ,txtBedNo,comboSpecimenType,comboSpecimenAppraise,comboSpecimenStyle}
    //打印准备
    public enum AgeUnitState { Man, Woman, Child, Baby, NewBaby, Common}
    public interface IPreparePrintData
    {
        /// <summary>
        /// templeteID is passed by reference, so the implementation may both read and replace it;
        /// results come back in the two DataTables.
        /// </summary>
        void InitResultData(string SampleID,DateTime InsptectTime,DateTime receiveTime, ref int templeteID, int ClassCode, AgeUnitState ageState, ref DataTable dtFinalResult, ref DataTable dtResult);
        /// <summary>
        /// The four overloads differ only in whether a DataGridView is supplied and whether the
        /// reagent-invalid flag is given.
        /// </summary>
        bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, bool IsPrintExp,bool IsPrintEditFlag);
        bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag);
        bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, bool IsPrintExp, bool IsPrintEditFlag, bool IsPrintReagentInvalidFlag);
        bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag,bool IsPrintReagentInvalidFlag);
        void InitListPrintSelectedReport(ref PrintData printData, ref Stack<DataGridViewRow> stackSelectedRows);
        void AsynInitListPrintSelectedReport(ref PrintData printData, ref Stack<DataGridViewRow> stackSelectedRows);

        event EventHandler<ListPrintPrepareCompletedEventArgs> ListPrintPrepareCompleted;
    }
    //查询列表打印
    public interface IQueryListPrintHelper
    {
        void PrintInspectResult(ref System.Drawing.Image result, List<SingleInspectParam> paramList, PatientInfo patientInfo);
    }
}
