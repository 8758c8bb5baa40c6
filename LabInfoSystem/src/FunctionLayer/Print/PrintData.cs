using System;
using System.Collections.Generic;

namespace LabInfoSystem.FunctionLayer.Print
{
    /// <summary>
    /// store the data which are used for printing
    /// </summary>
    public class PrintData
    {
        /// <summary>
        /// the type of the report
        /// </summary>
        public ReportType PrintReportType;
        
        /// <summary>
        /// the sample number in the report
        /// </summary>
        public string SampleNo;

        /// <summary>
        /// inspect date
        /// </summary>
        public DateTime InspectDate;

        /// <summary>
        /// the information needs to print, (include the table form and the string form)
        /// </summary>
        public List<StrTableData> StringData = new List<StrTableData>();

        //图片数据
        /// <summary>
        /// the image data need to print
        /// </summary>
        public List<ImageData> ImageData = new List<ImageData>();
    }
}
