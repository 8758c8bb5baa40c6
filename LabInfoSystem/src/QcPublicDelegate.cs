/*
 * Declares the shared QC graph types: a plotted point that pairs a screen location with a value,
 * per-lot mean, SD and CV labels, and enums for control level, data order, axis mean source,
 * points per day, and drawing for view or for print.
 */
using System.Drawing;
using LabInfoSystem.FunctionLayer.Print;

namespace LabInfoSystem
{
    //作图后显示的QC点结构
    public struct QcPoint
    {
        public Point Location;
        public double Value;
    }
    //质控品水平的枚举
    public enum QccLevel
    {
        High,
        Midium,
        Low
    }
    //质控数据绘图时计算统计值的结构声明
    public struct QcLabesInGraph
    {
        public string strLotNo;
        public double Mean;
        public double SD;
        public double CV;
    }
    //质控数据排序方式枚举
    public enum QcrOrder
    {
        PositiveOrder,
        ReverseOrder
    }
    //质控数据绘图时横坐标显示方式
    public enum DrawMeanType
    {
        Input,
        cacul
    }
    //质控数据作图时每天取点的方式
    public enum QcrPointType
    {
        OnePerDay,
        All
    }
    public enum QcGraphDrawType
    {
        ForView,
        ForPrint
    }

}
