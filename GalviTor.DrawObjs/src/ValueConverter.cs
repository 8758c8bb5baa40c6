using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 属性窗口中按位置对应显示名称的取值列表：values[i] 显示为 names[i]
    /// </summary>
    public class ValueConverter : TypeConverter
    {
        private Array values;
        private string[] names;

        /// <summary>
        /// names replaces defaultNames when set (the class's static Names, read from
        /// DataTypeMember.xml); it must keep the order of values.
        /// </summary>
        protected ValueConverter(Array values, string[] names, string[] defaultNames)
        {
            this.values = values;
            this.names = names != null ? names : defaultNames;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// A value outside the list is shown with the first name.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                int index = Array.IndexOf(values, value);
                return names[index < 0 ? 0 : index];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// A name outside the list gives the first value.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                int index = Array.IndexOf(names, (string)value);
                return values.GetValue(index < 0 ? 0 : index);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class BoolValueConverter : ValueConverter
    {
        /// <summary>
        /// 顺序：True, False
        /// </summary>
        public static string[] Names;

        public BoolValueConverter()
            : base(new bool[] { true, false }, Names, new string[] { "是", "否" })
        {
        }
    }

    public class LineAlignmentConverter : ValueConverter
    {
        /// <summary>
        /// 顺序：Near, Center, Far
        /// </summary>
        public static string[] Names;

        public LineAlignmentConverter()
            : base(new StringAlignment[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far },
                Names, new string[] { "顶端对齐", "垂直居中", "底端对齐" })
        {
        }
    }
}
