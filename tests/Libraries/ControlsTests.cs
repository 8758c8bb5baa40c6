/*
 * Drives XhComboBox and FloatTextBox as a user would. Nested subclasses reach the protected
 * members: one raises OnKeyDown, and one sends each typed character straight to WndProc. The combo
 * tests fill a two-column table, set the text and compare the item list in order. The float tests
 * type a string and compare the text that remains.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quavito.Controls;
using Xunit;

namespace LIS.Tests.Libraries
{
    public class ControlsTests
    {
        // Dictionary combos hold only the display column and the mnemonics: every row matching a
        // mnemonic prefix is listed (XinComboBox would also require its first column to be 1).
        [Fact]
        public void XhComboBoxListsRowsByMnemonicPrefix()
        {
            // The table holds the display column and the mnemonic column that InitComboBox is
            // given.
            DataTable dt = new DataTable();
            dt.Columns.Add("OfficeName");
            dt.Columns.Add("FirstMnemonic");
            dt.Rows.Add("Surgery", "WK");
            dt.Rows.Add("Internal", "NK");
            dt.Rows.Add("Dermatology", "WKB");
            XhComboBox combo = new XhComboBox();
            combo.InitComboBox(dt, "OfficeName", "FirstMnemonic");

            // "W" is a prefix of WK and WKB but not NK, and the listed items keep the table's row
            // order.
            combo.Text = "W";
            Assert.Equal(new object[] { "Surgery", "Dermatology" }, Items(combo));

            // The copy changes Internal's mnemonic to WN, and ReInitComboBox replaces the table.
            // "WN" then lists Internal alone, while WK and WKB no longer match.
            DataTable renamed = dt.Copy();
            renamed.Rows[1]["FirstMnemonic"] = "WN";
            combo.ReInitComboBox(renamed);
            combo.Text = "WN";
            Assert.Equal(new object[] { "Internal" }, Items(combo));
        }

        // Return empties the list; a Down key after it finds nothing to select instead of throwing.
        [Fact]
        public void DownAfterReturnOnAnEmptiedListDoesNotThrow()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("OfficeName");
            dt.Columns.Add("FirstMnemonic");
            dt.Rows.Add("Surgery", "WK");
            using (Form form = new Form())
            {
                KeyedComboBox combo = new KeyedComboBox();
                form.Controls.Add(combo);
                form.CreateControl();
                combo.InitComboBox(dt, "OfficeName", "FirstMnemonic");
                combo.Text = "W";
                // Return puts "Surgery" into the text, and the Down that follows has an empty list
                // to move in.
                combo.Key(Keys.Return);
                Assert.Equal("Surgery", combo.Text);
                combo.Key(Keys.Down);
                Assert.Empty(Items(combo));
            }
        }

        [Fact]
        public void FloatTextBoxTakesOnlyNonNegativeDecimalsWithinDigit()
        {
            using (Form form = new Form())
            {
                // Digit = 2 allows at most two decimals.
                TypingFloatTextBox box = new TypingFloatTextBox { Digit = 2 };
                form.Controls.Add(box);
                form.CreateControl();
                // '-' and 'a' are refused, and so is the third decimal '5', leaving "12.34".
                box.Type("-1a2.345");
                Assert.Equal("12.34", box.Text);

                // ReInitFloatBox("F3") raises the limit to three decimals, so the same "5" is now
                // taken.
                box.ReInitFloatBox("F3");
                box.Type("5");
                Assert.Equal("12.345", box.Text);
            }
        }

        private static object[] Items(ComboBox combo)
        {
            // The items are copied to an array so that Assert.Equal can compare them in order.
            object[] items = new object[combo.Items.Count];
            combo.Items.CopyTo(items, 0);
            return items;
        }

        private class KeyedComboBox : XhComboBox
        {
            public void Key(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }
        }

        private class TypingFloatTextBox : FloatTextBox
        {
            public void Type(string text)
            {
                foreach (char c in text)
                {
                    // The caret goes to the end, so each character is typed after the text already
                    // there.
                    SelectionStart = Text.Length;
                    // The message carries the character in wParam, and WndProc runs the box's own
                    // character filtering on it.
                    Message m = Message.Create(Handle, 0x102, (IntPtr)c, IntPtr.Zero);
                    WndProc(ref m);
                }
            }
        }
    }
}
