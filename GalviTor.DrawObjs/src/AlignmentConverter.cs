/*
 * Defines the three text alignment values and a TypeConverter that shows them as display strings
 * in a drop-down and parses those strings back. GetStandardValues offers the values in the order
 * Left, Mid, Right. ConvertTo and ConvertFrom map each value to and from the name at the same
 * position in names. The static Names array, when assigned, replaces the built-in names for every
 * converter constructed afterwards.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// Enum of Text Alignment
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// right
        /// </summary>
        Right = 0,
        Left = 1,
        Mid = 2,
    }

    public class AlignmentConverter : TypeConverter
    {
        /// <summary>
        /// values and names are paired by index: position 0 is Left, 1 is Mid and 2 is Right. This
        /// differs from the enum's numeric order, where Right is 0.
        /// </summary>
        private Alignment[] values = { Alignment.Left, Alignment.Mid, Alignment.Right };

        private string[] names = { "左对齐", "居中", "右对齐" };

        /// <summary>
        /// It is read only in the constructor, so it must be assigned before a converter is
        /// created. ConvertTo and ConvertFrom read its indices 0 to 2.
        /// </summary>
        public static string[] Names;

        private AlignmentConverter()
            : base()
        {
            if (Names != null)
                names = Names;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values);
        }

        /// <summary>
        /// CanConvertFrom Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <param name="sourceType">Type</param>
        /// <returns>bool</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// ConvertTo Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <param name="culture">CultureInfo</param>
        /// <param name="value">Object</param>
        /// <param name="destinationType">Type</param>
        /// <returns>Object</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            { 

                // Any value outside the three members falls to the default branch and shows the
                // Left name.
                switch((Alignment)value)
                {
                    case Alignment.Left:
                        return names[0];
                    case Alignment.Mid:
                        return names[1];
                    case Alignment.Right:
                        return names[2];
                    default:
                        return names[0];
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// ConvertFrom Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <param name="culture">CultureInfo</param>
        /// <param name="value">Object</param>
        /// <returns>Object</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Strings are compared exactly against names[0] and names[1]. Every other string,
            // including an empty or unknown one, maps to Right.
            if (value.GetType() == typeof(string))
            {
                if ((string)value == names[0])
                {
                    return Alignment.Left;
                }
                else if ((string)value == names[1])
                {
                    return Alignment.Mid;
                }
                else
                {
                    return Alignment.Right;
                }
            }
            return base.ConvertFrom(context, culture, value);

        }
    }
}
