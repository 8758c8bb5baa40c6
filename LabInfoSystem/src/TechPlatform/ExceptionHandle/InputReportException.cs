/*
 * Exception whose Message is one line of a newline-separated resource string, picked by error
 * number.
 */
using System;
using System.Text;

namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    public class InputReportException:Exception
    {
        private string message = null;
        public override string Message
        {
            get
            {
                return this.message;
            }  
        }

        string MsgInfoStr;
        string[] MsgInfo;

        public InputReportException(InputReportError errorNum)
        {
            // The InputReportError value is used as a line index, so the resource's line order
            // must match the enum, and a value past the last line throws IndexOutOfRangeException.
            MsgInfoStr = LabInfoSystem.ResourceManager.GetString("LabInfoSystem.TechPlatForm.InputReportException.MsgInfo");
            // Splitting on '\n' alone leaves any '\r' at the end of each line.
            MsgInfo = MsgInfoStr.Split('\n');
            message =MsgInfo[ (int)errorNum];
        }
    }
}
