/*
 * Extends TextBox with behavior set through a TextBoxAdvancedProperty instance. That covers
 * trimming of ASCII and ideographic spaces on every Text assignment and on Leave, background
 * highlighting while focused, an IME override, and filtering of copy, paste, typed characters and
 * mouse clicks. WndProc routes WM_COPY, WM_PASTE, WM_CHAR and mouse-button messages to private
 * handlers: Processed swallows the message, Default lets the base TextBox handle it. For
 * digit-only input, the paste and keystroke checks both build the text as it would look after the
 * edit and strip its spaces. They then test it against a culture-based regex, double.TryParse and
 * the Minvalue/Maxvalue range.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Security.Permissions;
using JalleTec;
using System.Text.RegularExpressions;

namespace Quavito.Controls
{
    /// <summary>
    /// 高级TextBox控件。
    /// </summary>
    public class AdvancedTextBox : TextBox
    {
        #region 字段
        /// <summary>
        /// 高级输入控件属性实例
        /// </summary>
        TextBoxAdvancedProperty advancedProperty = new TextBoxAdvancedProperty();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        public AdvancedTextBox()
            : base()
        {

        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取或设置一个值，该值表示所有的高级属性TextBoxAdvancedProperty实例属性。
        /// </summary>
        [Category("AdvancedTextBox"),
        NotifyParentProperty(true),
        Description("TextBox高级属性."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public TextBoxAdvancedProperty AdvancedProperty
        {
            //返回TextBoxAdvancedProperty
            get
            {
                return advancedProperty;
            }
            //设置TextBoxAdvancedProperty
            set
            {
                // Null is ignored, so the property is never null and the handlers below read it
                // without checks.
                if (value != null)
                {
                    advancedProperty = value;
                }
            }
        }

        /// <summary>
        /// 获取Text属性。
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                //根据指定值指定空格过滤方式
                if (value == null)
                {
                    // Null goes straight to the base setter, since the Trim calls below would
                    // throw on it.
                    base.Text = value;
                    return;
                }
                // Only ' ' and the ideographic space U+3000 are removed, not tabs or line breaks.
                // For "  12  ", Both gives "12", Start gives "12  " and End gives "  12".
                switch (AdvancedProperty.Trim)
                {
                    case TrimMode.None:
                        base.Text = value;
                        break;
                    case TrimMode.Start:
                        base.Text = value.TrimStart(' ', '\u3000');
                        break;
                    case TrimMode.End:
                        base.Text = value.TrimEnd(' ', '\u3000');
                        break;
                    case TrimMode.Both:
                        base.Text = value.Trim(' ', '\u3000');
                        break;
                    default:
                        base.Text = value;
                        break;
                }
            }
        }

        /// <summary>
        /// 对当前文本框中的文本根据TrimMode指定的模式进行过滤，如默认过滤模式下会过滤掉多余的空格。
        /// </summary>
        public void TrimSpace()
        {
            // Re-assigning the current text runs it through the setter, which applies the TrimMode
            // trimming.
            this.Text = this.Text;
        }
        #endregion

        #region 重写父类功能，以实现高级功能
        /// <summary>
        /// 输入法改变事件。
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnImeModeChanged(EventArgs e)
        {
            //caller base OnImeModeChanged
            base.OnImeModeChanged(e);
            //get InputMethodControl from AdvancedTextBoxProperty
            InputMethodControl imeControl = this.AdvancedProperty.ImeControl;
            //is InputMethodControl allow Chinese
            if (imeControl != InputMethodControl.AllowChinese)
            {
                // Under any other setting the chosen mode stays. With AllowChinese, every ImeMode
                // change ends with the mode set to OnHalf after the base handler has run.
                return;
            }
            //set ImeMode to OnHalf
            this.ImeMode = ImeMode.OnHalf;
        }

        /// <summary>
        /// 当控件获得焦点时发生。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Read-only boxes and boxes without highlighting keep their colors. OnLostFocus uses
            // the same test, so a highlight set here is reset to NormalBackColor there.
            if (advancedProperty.BackColorHighlightOnFocused == false || ReadOnly)
            {
                return;
            }
            //set back color
            this.BackColor = advancedProperty.HighlightedBackColor;
        }

        /// <summary>
        /// 当控件丢失焦点时发生。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (advancedProperty.BackColorHighlightOnFocused == false || ReadOnly)
            {
                return;
            }
            //set back color
            this.BackColor = advancedProperty.NormalBackColor;
        }

        /// <summary>
        /// 当控件失去焦点时发生。
        /// 默认情况下对当前文本进行处理。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Leaving the control trims the text per TrimMode, so typed input is trimmed even if
            // code never assigns Text.
            this.Text = this.Text;
        }

        /// <summary>
        /// 获取或设置处理Windows消息的默认方法。
        /// </summary>
        /// <param name="m">要处理的Windows消息</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            //message case
            switch (m.Msg)
            {
                //WM_COPY
                case (int)API.WindowsMessage.WM_COPY:
                    // Returning here skips base.WndProc, so a Processed result swallows the
                    // message; break lets the default TextBox handling run.
                    if (OnCopyAction(ref m) == ProcessResult.Processed)
                    {
                        return;
                    }
                    break;
                //WM_PASTE
                case (int)API.WindowsMessage.WM_PASTE:
                    if (OnPasteAction(ref m) == ProcessResult.Processed)
                    {
                        return;
                    }
                    break;
                //WM_CHAR
                case (int)API.WindowsMessage.WM_CHAR:
                    // Codes 0–31, including Backspace (8) and Ctrl+Z (26), bypass OnCharAction and
                    // always reach the base handler.
                    if (m.WParam.ToInt32() > 31)
                    {
                        if (OnCharAction(ref m) == ProcessResult.Processed)
                        {
                            return;
                        }
                    }
                    break;
                //WM_LBUTTONDOWN
                case (int)API.WindowsMessage.WM_LBUTTONDOWN:
                //WM_LBUTTONUP
                case Messages.Wmlbuttonup:
                //WM_RBUTTONDOWN
                case (int)API.WindowsMessage.WM_RBUTTONDOWN:
                //WM_RBUTTONUP
                case Messages.Wmrbuttonup:
                    // With RejectMouseFocus, left and right button down/up messages never reach
                    // the base TextBox handling.
                    if (advancedProperty.RejectMouseFocus)
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }
            // Every message not swallowed above, including accepted copy, paste and character
            // messages, is handled by the base TextBox here.
            base.WndProc(ref m);
        }
        #endregion

        #region 内部函数
        /// <summary>
        /// 检测数值型字符串是否满足规定的格式
        /// </summary>
        /// <param name="stringNumber">数字字符串</param>
        /// <param name="decimalLen">小数位数</param>
        /// <returns>返回bool值，如果满足true，否则false</returns>
        private static bool IsStringDigitsFormat(string stringNumber, int decimalLen)
        {
            // Example with DecimalDigits 2 in a culture using "." and "-": "-12.5" and "12."
            // match, "12.345" does not, and the empty string matches too.
            string formatString = GetDigitRegexString(decimalLen);
            if (Regex.IsMatch(stringNumber, formatString))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测当前系统剪贴板是否是一个文本格式
        /// </summary>
        /// <returns>返回bool值，如果是true，否则false</returns>
        private static bool IsClipboardDataTextFormat()
        {
            //get clipboard IDataObject
            IDataObject iData = Clipboard.GetDataObject();
            //is Clipboard text
            if (iData.GetDataPresent(DataFormats.Text))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取过滤后的字符串，将空格过滤掉
        /// </summary>
        /// <param name="srcString">源字符串</param>
        /// <returns>返回过滤后的字符串</returns>
        private static string DigitStringFilter(string srcString)
        {
            // Removes every ASCII space and U+3000 anywhere in the string, not only at the ends,
            // so "1 2 3" becomes "123". The first loop counts the kept characters so the buffer
            // can be sized exactly; input that is only spaces gives "".
            int validLen = 0;
            if (string.IsNullOrEmpty(srcString))
            {
                return string.Empty;
            }
            else
            {
                int srcStringLen = srcString.Length;
                //correct char count
                for (int i = 0; i < srcStringLen; i++)
                {
                    if (srcString[i] != ' ' && srcString[i] != '\u3000')
                    {
                        validLen++;
                    }
                }
                if (validLen <= 0)
                {
                    return string.Empty;
                }
                //correct char buffer
                char[] validBuffer = new char[validLen];
                int n = 0;
                for (int i = 0; i < srcStringLen; i++)
                {
                    if (srcString[i] != ' ' && srcString[i] != '\u3000')
                    {
                        validBuffer[n++] = srcString[i];
                    }
                }
                //return
                return new string(validBuffer);
            }
        }

        /// <summary>
        /// 获取数字字符串的正则表达式
        /// </summary>
        /// <param name="decimalLen">小数位数</param>
        /// <returns>返回正则表达式字符串</returns>
        private static string GetDigitRegexString(int decimalLen)
        {
            // Separator and sign come from the current culture, so a culture with ',' as its
            // decimal separator produces patterns using ','.
            string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            //is contain small
            if (decimalLen > 0)
            {
                // With decimalLen 2, "." and "-" this yields
                // ^-?\d+(\.\d{0,2})?$|^\d*(\.\d{0,2})?$. The first branch needs at least one
                // integer digit; the second allows no sign but an empty integer part, such as ".5"
                // or "".
                return "^" + negativeSign + "?\\d+(\\" + decimalSep + "\\d{0," + decimalLen.ToString(CultureInfo.CurrentCulture) + "})?$|^\\d*(\\" + decimalSep + "\\d{0," + decimalLen.ToString(CultureInfo.CurrentCulture) + "})?$";
            }
            else
            {
                // Without decimals, only an optionally signed integer or the empty string matches;
                // a lone "-" does not.
                return "^" + negativeSign + "?\\d+$|^\\d*$";
            }
        }

        /// <summary>
        /// 检测字符串是否只包含ASCII码
        /// </summary>
        /// <param name="src">要处理的字符串</param>
        /// <returns>返回一个bool型值，如果是true，否则false</returns>
        private static bool IsstringAsciiOnly(string src)
        {
            // Null or empty counts as ASCII; otherwise every character must be at most 127.
            if (string.IsNullOrEmpty(src))
            {
                return true;
            }
            for (int i = 0; i < src.Length; i++)
            {
                if (src[i] < 0 || src[i] > 127)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 当复制时执行相关过滤动作
        /// </summary>
        /// <param name="msg">要处理的消息</param>
        /// <returns>返回过滤结果</returns>
        private ProcessResult OnCopyAction(ref Message msg)
        {
            // When copying is disallowed, WM_COPY is swallowed with a zero result, so the base
            // control never performs the copy.
            if (AdvancedProperty.AllowCopy)
            {
                return ProcessResult.Default;
            }
            //set result
            msg.Result = IntPtr.Zero;
            return ProcessResult.Processed;
        }

        /// <summary>
        /// 当粘贴时执行相关过滤动作
        /// </summary>
        /// <param name="msg">要处理的消息</param>
        /// <returns>返回过滤结果</returns>
        private ProcessResult OnPasteAction(ref Message msg)
        {
            // A disallowed paste is swallowed at the end. Allowed pastes are filtered only for
            // DigitalOnly and AcsiiOnly; other input types paste unchanged.
            if (AdvancedProperty.AllowPaste)
            {
                switch (AdvancedProperty.InputType)
                {
                    case InputControl.DigitalOnly:
                        // Non-text clipboard content is rejected before anything is read from it.
                        if (!IsClipboardDataTextFormat())
                        {
                            msg.Result = System.IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        //获取剪贴板文本
                        string clipboardText = (string)Clipboard.GetData(DataFormats.Text);
                        string orgText = Text;
                        string finalText = string.Empty;
                        string validFinalText = string.Empty;
                        string head = string.Empty;
                        string trail = string.Empty;
                        int selectionStart = SelectionStart;
                        int selectionLength = SelectionLength;
                        //以剪贴板文本替换当前选中的文本，得到粘贴后的最终文本
                        if (string.IsNullOrEmpty(orgText))
                        {
                            finalText = clipboardText;
                        }
                        else
                        {
                            // Builds the text as it would be after the paste, with the clipboard
                            // text replacing the selection. Text "1234", SelectionStart 1,
                            // SelectionLength 2 and clipboard "9" give head "1", trail "4" and
                            // "194".
                            head = orgText.Substring(0, selectionStart);
                            trail = orgText.Substring(selectionStart + selectionLength, orgText.Length - selectionStart - selectionLength);
                            finalText = head + clipboardText + trail;
                        }
                        //校验
                        {
                            // Validation runs on the space-free text. An empty result passes the
                            // regex but fails TryParse, and a lone sign fails the regex, so both
                            // are rejected.
                            validFinalText = DigitStringFilter(finalText);
                            //检测最终粘贴进来的字符是否满足正则表达式中字符串
                            if (!IsStringDigitsFormat(validFinalText, this.AdvancedProperty.DecimalDigits))
                            {
                                //set result
                                msg.Result = System.IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            double tmpDouble;
                            try
                            {
                                //检测是否为数字
                                if (!double.TryParse(validFinalText, out tmpDouble))
                                {
                                    //set result
                                    msg.Result = System.IntPtr.Zero;
                                    return ProcessResult.Processed;
                                }
                            }
                            catch (OverflowException)
                            {
                                //set result
                                msg.Result = System.IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            //检测是否满足指定的范围
                            if (tmpDouble > this.AdvancedProperty.Maxvalue || tmpDouble < this.AdvancedProperty.Minvalue)
                            {
                                // Both bounds are inclusive and apply to every pasted value,
                                // whereas OnCharAction tests typed values against only one bound,
                                // chosen by sign.
                                msg.Result = System.IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                        }
                        // Default lets the base handler perform the paste with the clipboard text
                        // itself.
                        return ProcessResult.Default;
                    case InputControl.AcsiiOnly:
                        // The whole clipboard text must be ASCII; a single character above 127
                        // rejects the paste.
                        if (!IsClipboardDataTextFormat() || !IsstringAsciiOnly((string)Clipboard.GetData(DataFormats.Text)))
                        {
                            msg.Result = System.IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    default:
                        return ProcessResult.Default;
                }
            }
            //set result
            msg.Result = IntPtr.Zero;
            // Reached only when AllowPaste is false.
            return ProcessResult.Processed;
        }

        /// <summary>
        /// 当字符输入时执行相关过滤动作
        /// </summary>
        /// <param name="msg">要处理的消息</param>
        /// <returns>返回过滤结果</returns>
        private ProcessResult OnCharAction(ref Message msg)
        {
            switch (AdvancedProperty.InputType)
            {
                case InputControl.DigitalOnly:
                    // WParam holds the typed character's code; 48–57 are '0' to '9'.
                    int msgId = msg.WParam.ToInt32();
                    // Only the first character of the culture's separator and sign strings is
                    // compared with the keystroke.
                    int sepChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
                    int negativeSignChar = CultureInfo.CurrentCulture.NumberFormat.NegativeSign.ToCharArray()[0];
                    //检测当前输入的字符是否为数字、小数点和负数标志，只有数字且为0-9才合法，允许输入小数点/负号，允许Backspace键和Ctrl+Z键。
                    bool msgIdValid = (((msgId > 47 && msgId < 58) || msgId == sepChar || msgId == negativeSignChar));
                    // Backspace (8) and Ctrl+Z (26) are let through below without validation.
                    bool msgIdEditKeyValid = (msgId == 8 || msgId == 26);
                    //小数点
                    if (sepChar == msgId && advancedProperty.DecimalDigits > 0)
                    {
                        //是控件中是否还没有字符或者选择字符长度和控件长度一致
                        if (string.IsNullOrEmpty(Text) || Text.Length == SelectionLength)
                        {
                            if (!ReadOnly)
                            {
                                // When decimals are allowed, typing the separator into an empty
                                // box or over a full selection replaces the text with "0" +
                                // separator + "0". A read-only box falls through to the ordinary
                                // checks instead.
                                Text = "0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
                                // Selects the third character, which is the last "0" when the
                                // separator is one character long, so the next digit replaces it:
                                // typing "." and then '5' gives "0.5".
                                Select(2, 1);
                                //已经处理，不需要再往下执行
                                return ProcessResult.Processed;
                            }
                        }
                    }
                    //是否浮点数字
                    if (msgIdValid)
                    {
                        // Same after-edit text build as in OnPasteAction, with the typed character
                        // in place of the clipboard text.
                        char[] cBuffer = { (char)msgId };
                        string orgText = Text;
                        string finalText = string.Empty;
                        string validFinalText = string.Empty;
                        string head = string.Empty;
                        string trail = string.Empty;
                        int selectionStart = SelectionStart;
                        int selectionLength = SelectionLength;
                        if (string.IsNullOrEmpty(orgText))
                        {
                            finalText = new string(cBuffer);
                        }
                        else
                        {
                            head = orgText.Substring(0, selectionStart);
                            trail = orgText.Substring(selectionStart + selectionLength, orgText.Length - selectionStart - selectionLength);
                            finalText = head + new string(cBuffer) + trail;
                        }
                        validFinalText = DigitStringFilter(finalText);
                        //负数任意输入
                        if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NegativeSign == validFinalText && advancedProperty.Minvalue < 0)
                        {
                            // A lone negative sign is accepted while Minvalue is below zero, so
                            // the user can start a negative number; otherwise the regex would
                            // reject it.
                            return ProcessResult.Default;
                        }
                        //检测输入后的最终字符串是否满足正则表达式
                        if (!IsStringDigitsFormat(validFinalText, this.AdvancedProperty.DecimalDigits))
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        double tmpDouble;
                        //检测是否为数字
                        if (!double.TryParse(validFinalText, out tmpDouble))
                        {
                            //set result
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        //检测是否满足指定的范围
                        if ((tmpDouble >= 0 && tmpDouble > this.AdvancedProperty.Maxvalue) || (tmpDouble < 0 && tmpDouble < this.AdvancedProperty.Minvalue))
                        {
                            // Only one bound is tested per sign. With Minvalue 5 and Maxvalue 100,
                            // typing "1" is accepted as a step towards "15", while "101" is
                            // refused by Maxvalue; negative values are checked only against
                            // Minvalue.
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }
                    else if (msgIdEditKeyValid)
                    {
                        return ProcessResult.Default;
                    }
                    else
                    {
                        //set result
                        msg.Result = IntPtr.Zero;
                        // Any other character, such as a letter or a space, is swallowed.
                        return ProcessResult.Processed;
                    }
                case InputControl.AcsiiOnly:
                    int tmpValue = msg.WParam.ToInt32();
                    // Only character codes up to U+007F pass; anything above is swallowed.
                    if (tmpValue < char.MinValue || tmpValue > '\u007F')
                    {
                        msg.Result = IntPtr.Zero;
                        return ProcessResult.Processed;
                    }
                    return ProcessResult.Default;
                default:
                    return ProcessResult.Default;
            }
        }
        #endregion
    }
}
