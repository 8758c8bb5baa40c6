/*
 * Declares shared print types: a callback carrying a sample number and a date, enums for image,
 * report and table kinds, and structs that pair an image kind with its file name and a table kind
 * with its DataTable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace LabInfoSystem.FunctionLayer.Print
{
    //外部接口
    public delegate void MsgEventHandlePrint(string sampleNo,DateTime date);
    public enum ImageType { Baso,Diff,Wbc,Rbc,Plt,Eos,Qc,List }
    public enum ReportType { Three_InspectReport, Five_InspectReport,Summary_Statement,Date_Statement,Office_Statement,OnePara_QC
        ,MulPara_QC,Month_QC,Query_List,OnePara_QC_Monthly,Four_InspectReport}
    public enum TableType{Constant, Varialble, Combine}
 
    public struct ImageData
    {
        public ImageType PrintImageType;
        public string ImageFileName;
    }
    public struct StrTableData
    {
        public TableType PrintTableType;
        public DataTable StrTable;
    }
}
