/*
 * Holds the settings AdvancedTextBox consults for trimming, IME, allowed characters, focus,
 * clipboard, background colours and numeric range, as plain get/set pairs with no validation.
 * ExpandableObjectConverter lets the designer's property grid show this object as an expandable
 * node whose members are edited inline.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Quavito.Controls
{
    /// <summary>
    /// AdvancedTextBox的高级属性
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextBoxAdvancedProperty
    {
        /// <summary>
        /// By default both ends are trimmed, and the IME and input-type settings start at Default
        /// and None.
        /// </summary>
        private TrimMode trim = TrimMode.Both;
        private InputMethodControl imeControl = InputMethodControl.Default;
        private InputControl inputType = InputControl.None;
        private bool backColorHighlightOnFocused;
        /// <summary>
        /// Focus highlighting and mouse-focus rejection start off and must be enabled explicitly,
        /// while copy and paste start allowed.
        /// </summary>
        private bool rejectMouseFocus;
        private bool allowCopy = true;
        private bool allowPaste = true;
        /// <summary>
        /// Both colours start as the system window colour, so enabling the highlight shows no
        /// visible change until HighlightedBackColor is set.
        /// </summary>
        private Color highlightedBackColor = SystemColors.Window;
        private Color normalBackColor = SystemColors.Window;
        /// <summary>
        /// Zero means whole numbers unless a caller such as FloatTextBox sets it.
        /// </summary>
        private int decimalDigits;
        /// <summary>
        /// The range starts as the full float range; neither setter compares the two bounds, so
        /// keeping Minvalue no greater than Maxvalue is up to the caller.
        /// </summary>
        private float maxvalue = float.MaxValue;
        private float minvalue = float.MinValue;

        /// <summary>
        /// 空格过滤方式（默认过滤首尾空格）
        /// </summary>
        public TrimMode Trim
        {
            get { return trim; }
            set { trim = value; }
        }

        /// <summary>
        /// 输入法控制
        /// </summary>
        public InputMethodControl ImeControl
        {
            get { return imeControl; }
            set { imeControl = value; }
        }

        /// <summary>
        /// 输入字符控制
        /// </summary>
        public InputControl InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        /// <summary>
        /// 获得焦点时是否高亮背景
        /// </summary>
        public bool BackColorHighlightOnFocused
        {
            get { return backColorHighlightOnFocused; }
            set { backColorHighlightOnFocused = value; }
        }

        /// <summary>
        /// 是否拒绝鼠标点击获得焦点
        /// </summary>
        public bool RejectMouseFocus
        {
            get { return rejectMouseFocus; }
            set { rejectMouseFocus = value; }
        }

        /// <summary>
        /// 是否允许复制
        /// </summary>
        public bool AllowCopy
        {
            get { return allowCopy; }
            set { allowCopy = value; }
        }

        /// <summary>
        /// 是否允许粘贴
        /// </summary>
        public bool AllowPaste
        {
            get { return allowPaste; }
            set { allowPaste = value; }
        }

        /// <summary>
        /// 高亮背景色
        /// </summary>
        public Color HighlightedBackColor
        {
            get { return highlightedBackColor; }
            set { highlightedBackColor = value; }
        }

        /// <summary>
        /// 正常背景色
        /// </summary>
        public Color NormalBackColor
        {
            get { return normalBackColor; }
            set { normalBackColor = value; }
        }

        /// <summary>
        /// 数字输入时的小数位数
        /// </summary>
        public int DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; }
        }

        /// <summary>
        /// 数字输入时的最大值
        /// </summary>
        public float Maxvalue
        {
            get { return maxvalue; }
            set { maxvalue = value; }
        }

        /// <summary>
        /// 数字输入时的最小值
        /// </summary>
        public float Minvalue
        {
            // FloatTextBox sets this to 0 in its constructor to keep input non-negative.
            get { return minvalue; }
            set { minvalue = value; }
        }
    }
}
