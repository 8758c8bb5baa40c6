/*
 * Provides a DataGridView column whose cells hold QCValue objects. Text typed into a cell is
 * parsed into the cell's existing QCValue, and the shown text and colour come from that value's
 * style. QCValueGridViewColumn only supplies QCValueGridViewCell as its template and checks any
 * template set later.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace LabInfoSystem.QC.UI
{
    public class QCValueGridViewCell : DataGridViewTextBoxCell
    {
        public QCValueGridViewCell()
            : base()
        {
            this.ValueType = typeof(QCValue);
        }

        public override object ParseFormattedValue(object formattedValue,
            DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter,
            TypeConverter valueTypeConverter)
        {
            if (this.ValueType == typeof(QCValue))
            {
                // Text that is not a number becomes -1, which CalcRange classes as Error once a
                // mean and range are set.
                float fvalue = -1;
                try
                {
                    fvalue = float.Parse(formattedValue.ToString());
                }
                catch (FormatException)
                {
                    fvalue = -1;
                }
                QCValue qvalue = null; 
                QCValue oldvaue = (QCValue)this.Value;
                // With no value in the cell, a new QCValue(0, -1) is returned, which displays as
                // empty.
                if (oldvaue != null)
                {
                    // SetCurrent changes the existing object and returns it, so the cell keeps the
                    // same QCValue instance, now marked as edited.
                    qvalue = oldvaue.SetCurrent(fvalue);
                }
                else
                    qvalue = new QCValue(0, -1);

                return qvalue;
            }
            else
                return base.ParseFormattedValue(formattedValue,
                    cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        protected override object GetFormattedValue(
            object value, int rowIndex,
            ref System.Windows.Forms.DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter,
            TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            if (this.ValueType == typeof(QCValue))
            {
                // Null and DBNull show as an empty cell.
                if (value != null && value != DBNull.Value)
                {
                    QCValue qvalue = (QCValue)value;
                    // cellStyle is passed by reference, so the colour set here is used when this
                    // cell is painted: red for High, blue for Low.
                    switch (qvalue.StyleRange)
                    {
                        case QcValueStyle.High:
                            cellStyle.ForeColor = Color.Red;
                            break;
                        case QcValueStyle.Low:
                            cellStyle.ForeColor = Color.Blue;
                            break;
                        default:
                            break;

                    }
                    // cellStyle.Format supplies the numeric format for the shown number.
                    return qvalue.GetDisplayString(cellStyle.Format);
                }
                else
                    return "";
            }
            else
                return base.GetFormattedValue(value, rowIndex, ref cellStyle,
                    valueTypeConverter, formattedValueTypeConverter, context);
        }
    }

    public class QCValueGridViewColumn : DataGridViewColumn
    {

        public QCValueGridViewColumn()
            : base(new QCValueGridViewCell())
        {
        }

        private static DataGridViewTriState TriBool(bool value)
        {
            return value ? DataGridViewTriState.True : DataGridViewTriState.False;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A template whose type QCValueGridViewCell cannot be assigned to is rejected with
                // InvalidCastException; null passes through.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(QCValueGridViewCell)))
                {
                    string s = "Cell type is not based upon the QCValueGridViewCell.";
                    throw new InvalidCastException(s);
                }
                base.CellTemplate = value;
            }
        }

    }
}
