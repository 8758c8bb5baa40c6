/*
 * Lets a property grid show the `DashStyle` values of a property as display names and turn a
 * chosen name back into a value. Two parallel arrays join them by index: `values` holds the enum
 * members and `names` holds their labels. `GetStandardValues` supplies the enum members for the
 * drop-down list, `ConvertTo` looks up each member's label, and `ConvertFrom` maps a label back to
 * its member. The static `Names` array can replace the default labels, but only if it is assigned
 * before a converter instance is created.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 要使自定义枚举类型在属性窗口格式化显示，需要从TypeConverter继承，并重载下面的函数
    /// GetStandardValuesSupported,GetStandardValues,CanConvertFrom,ConvertTo,ConvertFrom
    /// </summary>
    public class DashStyleConverter : TypeConverter
    {
        /// <summary>
        /// The order here must match `names`: index k of this array is shown with `names[k]` in
        /// both conversion methods.
        /// </summary>
        DashStyle[] values = { DashStyle.Custom, DashStyle.Dash, DashStyle.DashDot,DashStyle.DashDotDot, DashStyle.Dot, DashStyle.Solid };

        /// <summary>
        /// 这是一个文字模式线形的文字映在表达。需要配置文件配置
        /// </summary>
        public static string[] Names = null;
        /// <summary>
        /// Default labels, by index: 0 Custom, 1 Dash, 2 DashDot, 3 DashDotDot, 4 Dot, 5 Solid.
        /// </summary>
        string[] names = { "自定义","虚线", "虚线 点", "虚线 点 点","点","实线"};

        /// <summary>
        /// The constructor copies the reference to `Names` at creation time. A replacement array
        /// therefore needs at least six entries in the same order as `values`, or the lookups below
        /// index past its end.
        /// </summary>
        private DashStyleConverter()
        {
            if (Names != null)
            {
                names = Names; 
            }
        }
        /// <summary>
        /// 通过此函数可以知道该类型是否支持选择列表，如果支持，还可以通过  
        /// GetStandardValuesExclusive来判断是否支持自定义输入
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
 
       /// <summary>
        /// 返回选择列表
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list holds enum members, not strings, and the grid gets each item's text from
            // `ConvertTo`.
            return new TypeConverter.StandardValuesCollection(values);
        }

        /// <summary>
        /// 判断是否可以从指定类型转换，本处指定为字符串
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        ///  转换成指定类型，本处指定为字符串
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,		object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // An enum value outside the six listed members is shown with the `Solid` label,
                // `names[5]`.
                switch ((DashStyle)value)
	            {
		     case DashStyle.Custom:
                 return names[0];
                    case DashStyle.Dash:
                 return names[1];
                    case DashStyle.DashDot:
                 return names[2];
             case DashStyle.DashDotDot:
                 return names[3];
              case DashStyle.Dot:
                 return names[4];
                    case DashStyle.Solid:
                 return names[5];
                    default:
                 return names[5];
	            }
               
            }
                
            
            // Destinations other than string are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// 将值从指定类型转换成正常值
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Matching is exact and case-sensitive against the current `names`. A string that
            // matches no label falls through to the base converter.
            if (value.GetType() == typeof(string))
            {
                if ((string)value == names[0])
                {
                    return DashStyle.Custom;
                }
                else if ((string)value == names[1])
                {
                    return DashStyle.Dash;
                }
                else if ((string)value == names[2])
                {
                    return DashStyle.DashDot;
                }
                else if ((string)value == names[3])
                {
                    return DashStyle.DashDotDot;
                }
                else if ((string)value == names[4])
                {
                    return DashStyle.Dot;
                }
                else if ((string)value == names[5])
                {
                    return DashStyle.Solid;
                }
            }
                return base.ConvertFrom(context, culture, value);
        }
    }
}
