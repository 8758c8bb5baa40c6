/*
 * Numeric text box for non-negative decimals whose decimal places live in the shared
 * AdvancedProperty object, so Digit and ReInitFloatBox both end up setting DecimalDigits.
 */
using System;
using System.Globalization;

namespace Quavito.Controls
{
    /// <summary>
    /// 只能输入非负小数的文本框（小数位数由Digit指定）
    /// </summary>
    public class FloatTextBox : AdvancedTextBox
    {
        public FloatTextBox()
        {
            AdvancedProperty.InputType = InputControl.DigitalOnly;
            AdvancedProperty.Minvalue = 0;
        }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int Digit
        {
            get { return AdvancedProperty.DecimalDigits; }
            set { AdvancedProperty.DecimalDigits = value; }
        }

        /// <summary>
        /// 按数字格式（如"F3"）重设小数位数
        /// </summary>
        public void ReInitFloatBox(string format)
        {
            // Drops the first character of a format such as "F3" and parses the rest, giving 3;
            // "F" alone, a non-numeric tail or null throws.
            Digit = int.Parse(format.Substring(1), CultureInfo.InvariantCulture);
        }
    }
}
