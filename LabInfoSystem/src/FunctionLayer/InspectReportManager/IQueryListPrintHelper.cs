using System.Drawing;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
	/// <summary>
	/// 病人基本信息
	/// </summary>
	public class PatientInfo
	{
		/// <summary>
		/// 序号和化验项目个数
		/// </summary>
		public int iSeqNo;
		/// <summary>
		/// 病人年龄
		/// </summary>
		public string strAge;
		/// <summary>
		/// 病人姓名
		/// </summary>
		public string strName;
		/// <summary>
		/// 病人性别
		/// </summary>
		public string strGender;
		/// <summary>
		/// 病人床号
		/// </summary>
		public string strType;
		/// <summary>
		/// 输出时序号的矩形框
		/// </summary>
		public RectangleF rectSeqNo;
		/// <summary>
		/// 输出时年龄的矩形框
		/// </summary>
		public RectangleF rectAge;
		/// <summary>
		/// 输出时姓名的矩形框
		/// </summary>
		public RectangleF rectName;
		/// <summary>
		/// 输出时性别的矩形框
		/// </summary>
		public RectangleF rectGender;
		/// <summary>
		/// 输出时床号的矩形框
		/// </summary>
		public RectangleF rectType;
		/// <summary>
		/// 输出时序号的字体
		/// </summary>
		public Font fontSeqNo;
		/// <summary>
		/// 输出时年龄的字体
		/// </summary>
		public Font fontAge;
		/// <summary>
		/// 输出时姓名的字体
		/// </summary>
		public Font fontName;
		/// <summary>
		/// 输出时性别的字体
		/// </summary>
		public Font fontGender;
		/// <summary>
		/// 输出时床号的字体
		/// </summary>
		public Font fontType;
		/// <summary>
		/// 输出时序号的笔刷
		/// </summary>
		public Brush brushSeqNo;
		/// <summary>
		/// 输出时年龄的笔刷
		/// </summary>
		public Brush brushAge;
		/// <summary>
		/// 输出时姓名的笔刷
		/// </summary>
		public Brush brushName;
		/// <summary>
		/// 输出时性别的笔刷
		/// </summary>
		public Brush brushGender;
		/// <summary>
		/// 输出时床号的笔刷
		/// </summary>
		public Brush brushType;
		/// <summary>
		/// 输出时序号的格式
		/// </summary>
		public StringFormat formatSeqNo;
		/// <summary>
		/// 输出时年龄的格式
		/// </summary>
		public StringFormat formatAge;
		/// <summary>
		/// 输出时姓名的格式
		/// </summary>
		public StringFormat formatName;
		/// <summary>
		/// 输出时性别的格式
		/// </summary>
		public StringFormat formatGender;
		/// <summary>
		/// 输出时床号的格式
		/// </summary>
		public StringFormat formatType;

		/// <summary>
		/// All rectangles start at zero size and all text starts empty. Callers set position and
		/// content before printing.
		/// </summary>
		public PatientInfo()
		{
			iSeqNo = 0;
			strAge = "";
			strName = "";
			strGender = "";
			strType = "";
			rectSeqNo = new RectangleF(0, 0, 0, 0);
			rectAge = new RectangleF(0, 0, 0, 0);
			rectName = new RectangleF(0, 0, 0, 0);
			rectGender = new RectangleF(0, 0, 0, 0);
			rectType = new RectangleF(0, 0, 0, 0);
			// Each instance creates its own Font and StringFormat objects, which hold GDI
			// resources.
			fontSeqNo = new Font("Times New Roman", 10);
			fontAge = new Font("Times New Roman", 10);
			fontName = new Font("Times New Roman", 10, FontStyle.Bold);
			fontGender = new Font("Times New Roman", 10);
			fontType = new Font("Times New Roman", 10);
			// Brushes.Black is a shared system brush, so it must not be disposed through these
			// fields.
			brushSeqNo = Brushes.Black;
			brushAge = Brushes.Black;
			brushName = Brushes.Black;
			brushGender = Brushes.Black;
			brushType = Brushes.Black;
			formatSeqNo = new StringFormat();
			formatAge = new StringFormat();
			formatName = new StringFormat();
			formatGender = new StringFormat();
			formatType = new StringFormat();
		}
	}


	/// <summary>
	/// 每个化验指标的信息
	/// </summary>
	public class SingleInspectParam
	{
		/// <summary>
		/// 指标名称
		/// </summary>
		public string strName;
		/// <summary>
		/// 指标值
		/// </summary>
		public string strValue;
		/// <summary>
		/// 指标标志
		/// </summary>
		public string strFlag;
		/// <summary>
		/// 输出名称的位置
		/// </summary>
		public PointF pointName;
		/// <summary>
		/// 输出值的位置
		/// </summary>
		public PointF pointValue;
		/// <summary>
		/// 输出标志的位置
		/// </summary>
		public PointF pointFlag;
		/// <summary>
		/// 输出名称的字体
		/// </summary>
		public Font fontName;
		/// <summary>
		/// 输出值的字体
		/// </summary>
		public Font fontValue;
		/// <summary>
		/// 输出标志的字体
		/// </summary>
		public Font fontFlag;
		/// <summary>
		/// 输出名称的笔刷
		/// </summary>
		public Brush brushName;
		/// <summary>
		/// 输出值的笔刷
		/// </summary>
		public Brush brushValue;
		/// <summary>
		/// 输出标志的笔刷
		/// </summary>
		public Brush brushFlag;

		/// <summary>
		/// Points start at the origin. Unset items all draw at the top-left corner, on top of each
		/// other.
		/// </summary>
		public SingleInspectParam()
		{
			strName = "";
			strValue = "";
			strFlag = "";
			pointName = new PointF(0, 0);
			pointValue = new PointF(0, 0);
			pointFlag = new PointF(0, 0);
			// Each parameter owns three new Font objects.
			fontName = new Font("Times New Roman", 10);
			fontValue = new Font("Times New Roman", 10);
			fontFlag = new Font("Times New Roman", 10);
			brushName = Brushes.Black;
			brushValue = Brushes.Black;
			brushFlag = Brushes.Black;
		}
	}
}
