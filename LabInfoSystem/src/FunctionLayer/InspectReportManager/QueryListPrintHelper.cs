/*
 * Renders a lab result onto an existing image: first a three-sided frame, then the patient's
 * header fields, then each test parameter in list order. The positions, fonts, brushes and formats
 * all come from the PatientInfo and SingleInspectParam objects, so the caller must lay them out
 * first. Fields left at their defaults are drawn at the origin.
 */
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Drawing.Drawing2D;
namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public class QueryListPrintHelper : IQueryListPrintHelper
    {
		#region IQueryListPrintHelper
		/// <summary>
		/// Draws into the given image in place; the ref reference itself is never reassigned.
		/// </summary>
		public void PrintInspectResult(ref Image result, List<SingleInspectParam> paramList, PatientInfo patientInfo)
		{
			Graphics graph = Graphics.FromImage(result);

			int iWidth = result.Width;
			int iHeight = result.Height;

			// Draw frame
			DrawFrame(graph, iWidth, iHeight);

			// Output patient information
			PrintPatientInfo(graph, patientInfo);

			// Output each parameter
			for (int i = 0; i < paramList.Count; i++)
			{
				PrintOneParam(graph, paramList[i]);
			}
		}
		#endregion IQueryListPrintHelper

		private void PrintPatientInfo(Graphics graph, PatientInfo patientInfo)
		{
			// Header fields are placed in rectangles with their StringFormat, while parameters are
			// drawn from a single point each.
			graph.DrawString(Convert.ToString(patientInfo.iSeqNo), patientInfo.fontSeqNo, patientInfo.brushSeqNo, patientInfo.rectSeqNo, patientInfo.formatSeqNo);
			graph.DrawString(patientInfo.strName, patientInfo.fontName,
				patientInfo.brushName, patientInfo.rectName, patientInfo.formatName);
			graph.DrawString(patientInfo.strGender, patientInfo.fontGender,
				patientInfo.brushGender, patientInfo.rectGender, patientInfo.formatGender);
			graph.DrawString(patientInfo.strType, patientInfo.fontType,
				patientInfo.brushType, patientInfo.rectType, patientInfo.formatType);
			graph.DrawString(patientInfo.strAge, patientInfo.fontAge,
				patientInfo.brushAge, patientInfo.rectAge, patientInfo.formatAge);
		}

		private void PrintOneParam(Graphics graph, SingleInspectParam oneParam)
		{
			graph.DrawString(oneParam.strName, oneParam.fontName,
				oneParam.brushName, oneParam.pointName);
			graph.DrawString(oneParam.strValue, oneParam.fontValue,
				oneParam.brushValue, oneParam.pointValue);
			graph.DrawString(oneParam.strFlag, oneParam.fontFlag,
				oneParam.brushFlag, oneParam.pointFlag);
		}

		private void DrawFrame(Graphics graph, int width, int height)
		{
			// Draws the left, bottom and right edges, with no top line. On a 400×300 image the
			// left line runs at x=1, the bottom at y=299 and the right at x=399, inside the last
			// pixel row and column.
			graph.DrawLine(Pens.Black, new Point(1, 0), new Point(1, height));
			graph.DrawLine(Pens.Black, new Point(1, height - 1), new Point(width - 1, height - 1));
			graph.DrawLine(Pens.Black, new Point(width - 1, 0), new Point(width - 1, height));
		}
	}
}
