/*
 * A combo box whose list is refilled while the user types, from the DataTable rows whose chosen
 * columns start with the typed text. InitComboBox must run first; until it does, typing never
 * filters. OnTextChanged builds a filter with BuildSql, runs DataTable.Select, and lists the
 * display column, or the typed text itself when nothing matches. OnKeyDown moves through the list
 * with Up and Down, commits on Enter, and opens or closes the list by the match count. The two
 * share sPreText, nListCount and the key flags, which stop navigation and Enter from starting a
 * new search.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;

namespace Quavito.Controls
{
    public class XinComboBox : ComboBox
    {
        /// <summary>
        /// Win32 message that asks a window to set its cursor; sent in OnDropDown.
        /// </summary>
        private const int WM_SETCURSOR = 0x20;

        [DllImport("User32.dll", EntryPoint = "SendMessage", SetLastError=true)]
        private static extern bool SendMessage(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Built-in completion stays off, so the list holds only the rows this class selects.
        /// </summary>
        public XinComboBox()
        {
            sPreText = "";
            this.nListCount = -1;
            IsKeysUpOrDown = false;
            base.AutoCompleteMode = AutoCompleteMode.None;
        }
        
        /// <summary>
        /// Log of handled events, each entry numbered by j and ended by a tab.
        /// </summary>
        public StringBuilder strdebug = new StringBuilder();
        /// <summary>
        /// Text of the last search; Enter resets it to "".
        /// </summary>
        private string sPreText;
        protected DataTable TableWork;
        private StringBuilder strSql = new StringBuilder();
        private DataRow[] SelectedRows;
        private string DisplayName;
        private string[] columnNames;
        /// <summary>
        /// -1 before any search and after Enter, 0 when the last search matched nothing, otherwise
        /// the number of matching rows.
        /// </summary>
        private int nListCount = -1;
        public int j;
        /// <summary>
        /// Set by the key just pressed; OnTextChanged reads it to skip searching when text changed
        /// because of a selection.
        /// </summary>
        private bool IsKeysUpOrDown;
        private bool IsKeysEnter;

        /// <summary>
        /// ColumnNames are matched by prefix, and values from DisplayColumn fill the list.
        /// </summary>
        public void InitComboBox(DataTable table, string DisplayColumn, params string[] ColumnNames)
        {
            this.TableWork = table;
            this.DisplayName = DisplayColumn;
            this.columnNames = ColumnNames;
        }
        protected override void OnTextChanged(EventArgs e)
        {
            this.j++;
            this.strdebug.Append(this.j + ":TextChanged:" + base.Text + '\t');
            base.OnTextChanged(e);

            // Clearing the box keeps the old list; the same text is not searched twice.
            if ((this.sPreText == base.Text) || (base.Text.Length == 0))
            {
                return;
            }
            // A longer prefix cannot match when the shorter one matched nothing: after "ab" found
            // nothing, "abc" is skipped and sPreText stays "ab".
            if (base.Text.StartsWith(this.sPreText) && ((this.nListCount == 0) && (this.sPreText != "")))
            {
                return;
            }
            // Recorded before the flag checks, so text set by Up, Down or Enter becomes the new
            // baseline without a search.
            this.sPreText = base.Text;
            if (this.IsKeysUpOrDown)
            {
                return;
            }
            if (this.IsKeysEnter)
            {
                return;
            }
            if (this.TableWork == null)
            {
                return;
            }

            base.BeginUpdate();
            while (Items.Count != 0)
            {
                Items.RemoveAt(0);
            }

            this.nListCount = 0;

            // BuildSql appends to strSql, so it must be empty here; both paths below clear it
            // after Select.
            this.BuildSql(this.columnNames);

            try
            {
                this.SelectedRows = this.TableWork.Select(this.strSql.ToString());
                this.strSql.Remove(0, this.strSql.Length);
            }
            catch (Exception)
            {
                this.strSql.Remove(0, this.strSql.Length);
            }
            

            if (this.SelectedRows == null)
            {
                this.nListCount = 0;
            }
            else
            {
                this.nListCount = this.SelectedRows.Length;
            }

            if (this.nListCount > 0)
            {
                for (int i = 0; i < this.nListCount; i++)
                {
                    // Adds the display column's value object, not a string.
                    Items.Add(this.SelectedRows[i][this.DisplayName]);
                }
            }
            else
            {
                // With no match, the list shows the typed text, but nListCount stays 0, so Down is
                // ignored and the list closes.
                Items.Add(base.Text);
            }

            base.EndUpdate();
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.j++;
            this.strdebug.Append(this.j + ":OnKeyDown" + base.Text + ":" + e.KeyCode.ToString() + '\t');

            // Cleared on every key, so only the current key can suppress a search.
            IsKeysUpOrDown = false;
            IsKeysEnter = false;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    {
                        IsKeysUpOrDown = true;

                        // Nothing matched, so the key is swallowed; -1 (no search yet) still
                        // passes.
                        if (this.nListCount == 0)
                        {
                            e.Handled = true;
                            return;
                        }
                        if (!base.DroppedDown)
                        {
                            base.DroppedDown = true;
                        }
                        try
                        {
                            // Moving past the last item throws ArgumentOutOfRangeException, which
                            // wraps to the top: with 3 items, index 2 becomes 0.
                            this.SelectedIndex++;
                        }
                        catch (SystemException)
                        {
                            if (Items.Count > 0)
                                this.SelectedIndex = 0;
                        }
                        e.Handled = true;
                        break;
                    }
                case Keys.Up:
                    {
                        IsKeysUpOrDown = true;

                        // Nothing is selected yet, so Up does nothing.
                        if (base.SelectedIndex == -1)
                        {
                            e.Handled = true;
                            return;
                        }

                        this.SelectedIndex--;

                        // Moving up from the first item wraps to the last: with 3 items, 0 goes to
                        // -1, then to 2.
                        if (base.SelectedIndex == -1)
                        {
                            base.SelectedIndex = Items.Count - 1;
                        }
                        e.Handled = true;
                        break;
                    }
                case Keys.Return:
                    {
                        base.DroppedDown = false;
                        IsKeysEnter = true;

                        // One match fills the box with it; several restore the typed prefix.
                        // IsKeysEnter stops either assignment from starting a search.
                        if (this.nListCount == 1)
                        {
                            base.Text = Items[0].ToString();
                        }

                        if (this.nListCount > 1)
                        {
                            base.Text = this.sPreText;
                        }

                        // Resets the search state so the next typing starts fresh; the return
                        // skips the tail, which would reopen the list.
                        Items.Clear();
                        this.nListCount = -1;
                        this.sPreText = "";
                        base.OnKeyDown(e);

                        return;
                    }
                case Keys.Right:
                default:
                    {
                        base.OnKeyDown(e);
                        break;
                    }
            }

            if (this.nListCount > 0)
            {
                if (!base.DroppedDown)
                {
                    // Text is saved and put back around opening the list, so opening does not
                    // replace what was typed.
                    string x = base.Text;
                    base.DroppedDown = true;
                    base.Text = x;
                }
            }
            else if (base.DroppedDown)
            {
                base.DroppedDown = false;
            }
        }
        /// <summary>
        /// The queued End key also clears both key flags, so the next text change is searched.
        /// </summary>
        protected override void OnTextUpdate(EventArgs e)
        {
            this.j++;
            this.strdebug.Append(this.j + "TextUpDate:" + base.Text + '\t');

            // Mono's SendKeys sends nothing: the End key's work is posted instead (its OnKeyDown opens the
            // list and puts the text back, then the caret goes to the end), so the next letter follows.
            BeginInvoke(new MethodInvoker(delegate { OnKeyDown(new KeyEventArgs(Keys.End)); SelectionStart = Text.Length; }));
            base.OnTextUpdate(e);
        }
        protected override void OnDropDownClosed(EventArgs e)
        {
            this.j++;
            this.strdebug.Append(this.j + "DropClosed: " + base.Text);
            base.OnDropDownClosed(e);
        }
        /// <summary>
        /// Sends WM_SETCURSOR with zero arguments to its own window. base.OnDropDown is not called,
        /// so DropDown handlers are not raised.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            SendMessage(Handle, WM_SETCURSOR, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        /// <summary>
        /// Builds a DataTable.Select filter. For example, columns Code and Name with text "ab" give
        /// "(Code like 'ab%' or Name like 'ab%') AND Flag = 1", where Flag is the table's first
        /// column.
        /// </summary>
        private void BuildSql(string[] columnNames)
        {
            this.strSql.Append("(");
            for (int i = 0; i < columnNames.Length; i++)
            {
                this.strSql.Append(columnNames[i] + " like '" + EscapeLikeValue(base.Text) + "%'");
                if (i != columnNames.Length - 1)
                {
                    this.strSql.Append(" or ");
                }
            }
            this.strSql.Append(")");
            // When true, a row is listed only if the table's first column holds 1; a subclass can
            // override it to return false and list all prefix matches.
            if (!this.FilterByFirstColumn)
            {
                return;
            }
            this.strSql.Append(" AND ");

            this.strSql.Append(this.TableWork.Columns[0].ColumnName);
            this.strSql.Append(" = 1");
        }

        /// <summary>
        /// 是否只列出第一列（显示标志）为1的行
        /// </summary>
        protected virtual bool FilterByFirstColumn
        {
            get { return true; }
        }

        /// <summary>
        /// Doubles quotes so the text stays inside the literal, and brackets *, %, [ and ], which
        /// the LIKE operator then reads literally: "50%" becomes "50[%]" and "O'Neil" becomes
        /// "O''Neil".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
