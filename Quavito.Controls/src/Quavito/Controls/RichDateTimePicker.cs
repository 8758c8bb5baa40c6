using System;
using System.Windows.Forms;

namespace Quavito.Controls
{
    /// <summary>
    /// A DateTimePicker that can be empty. DateTime.MinValue stands for no date, and the box then
    /// draws a blank custom format.
    /// </summary>
    public class RichDateTimePicker : DateTimePicker
    {
        private DateTimePickerFormat oldFormat = DateTimePickerFormat.Long;
        private string oldCustomFormat;
        private bool isNull;

        #region 属性设置
        /// <summary>
        /// 是否为空
        /// </summary>
        public bool IsNull
        {
            get
            {
                return isNull;
            }
        }

        /// <summary>
        /// 对象的值
        /// </summary>
        public new DateTime Value
        {
            get
            {
                if (isNull)
                    return DateTime.MinValue;
                else
                    return base.Value;
            }

            set
            {
                // The old Format and CustomFormat are saved only on the first switch to empty. A
                // second empty assignment would otherwise save the blank format over them.
                if (value == DateTime.MinValue)
                {
                    //设置为空
                    if (!isNull)
                    {
                        oldFormat = this.Format;
                        oldCustomFormat = this.CustomFormat;
                        isNull = true;
                    }
                    this.Format = DateTimePickerFormat.Custom;
                    this.CustomFormat = " ";
                }
                else
                {
                    //非空
                    if (isNull)
                    {
                        this.Format = oldFormat;
                        this.CustomFormat = oldCustomFormat;
                        isNull = false;
                    }
                    // base.Value is only set for a real date. While empty it keeps the last date,
                    // and OnMouseDown shows that date again.
                    base.Value = value;
                }
                // Mono redraws the box on a Format or Value change, not on a CustomFormat change
                // alone: without this the box kept the last date drawn for none, or stayed empty
                // when the date set back was the one it held.
                Invalidate();
            }
        }
        #endregion

        #region 日期控件时间为空控制
        protected override void OnCloseUp(EventArgs eventargs)
        {
            // The format is restored only when no mouse button is down at close-up.
            if (MouseButtons == 0)
            {
                if (isNull)
                {
                    this.Format = oldFormat;
                    this.CustomFormat = oldCustomFormat;
                    isNull = false;
                }
            }

            base.OnCloseUp(eventargs);
        }

        /// <summary>
        /// Mono raises no CloseUp, so an empty box could not be filled there: it shows its date when
        /// pressed, as the drop-down opens.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (isNull)
            {
                Value = base.Value;
            }
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A null e goes to the base handler without checking the key.
            if (e == null)
            {
                base.OnKeyDown(e);
                return;
            }

            base.OnKeyDown(e);

            // Delete empties the box after the base handling has run.
            if (e.KeyCode == Keys.Delete)
            {
                Value = DateTime.MinValue;
            }
        }
        #endregion
    }
}
