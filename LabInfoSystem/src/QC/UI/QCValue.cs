/*
 * Holds one quality-control result with its original and edited value, and sorts it into a
 * QcValueStyle that decides how it is shown. The style comes from the value alone in the short
 * constructor and SetCurrentStd, or from comparing it with a mean and range through CalcRange in
 * the long constructor, SetCurrent and ReInitStyleRange. GetDisplayString turns the style into
 * text, and AcceptChange makes the current value the new original.
 */
using System;
using System.Windows.Forms;

namespace LabInfoSystem.QC.UI
{
    public class QCValue
    {
        public void AcceptChange()
        {
            this._orgvalue = this._currentvalue;
            this.IsEdit = false;
        }
        /// <summary>
        /// Values below Epsilon count as zero or absent; values above MaxValue count as errors.
        /// </summary>
        public static readonly double Epsilon = 0.000001;
        public static readonly double MaxValue = 65532;
        double _currentvalue;
        public double CurrentValue { get { return this._currentvalue; } }
        double _orgvalue;
        public double OrgValue { get { return this._orgvalue; } }

        int _ID = -1;
        public int ID { get { return this._ID; } }
        public bool IsEdit = false;
        string ErrorString = "";

        public QCValue(double value, int ID)
        {
            this._orgvalue = value;
            this._currentvalue = value;
            this._ID = ID;
            // Without a mean and range, zero or negative values are hidden, values above MaxValue
            // are errors and the rest normal: 0 gives NotDisplay, 5 Normal, 70000 Error.
            if (this._currentvalue < QCValue.Epsilon)
            {
                this.style = QcValueStyle.NotDisplay;
            }
            else 
            {
                if (value > QCValue.MaxValue)
                {
                    this.style = QcValueStyle.Error;
                }
                else
                {
                    this.style = QcValueStyle.Normal;
                } 
            }
        }

        double _Range = 0;
        double _Mean = 0;
        QcValueStyle style;
        public QcValueStyle StyleRange { get { return style; } }
        public QCValue(double value, int id, double range, double mean, string errorstr)
        {
            this._orgvalue = value;
            this._currentvalue = value;
            this._ID = id;
            this._Range = range;
            this._Mean = mean;
            this.ErrorString = errorstr;
            this.CalcRange(value);
        }
        /// <summary>
        /// set the current value and recalculate its range style
        /// </summary>
        public QCValue SetCurrent(double value)
        {
            // The same instance is changed and returned, so any holder of it sees the new value.
            this._currentvalue = value;
            this.IsEdit = true;
            this.CalcRange(value);
            return this;
        }
        /// <summary>
        /// for standard setting
        /// </summary>
        public QCValue SetCurrentStd(double value)
        {
            this._currentvalue = value;
            this._ID = ID;
            this.IsEdit = true;
            // Only the lower bound is checked here; mean, range and MaxValue play no part.
            if (this._currentvalue < QCValue.Epsilon)
            {
                this.style = QcValueStyle.NotDisplay;
            }
            else
            {
                this.style = QcValueStyle.Normal;
            }
            return this;
        }

        private void CalcRange(double value)
        {
            // A missing mean or range leaves nothing to compare against, so the value is hidden.
            if (this._Mean < QCValue.Epsilon || this._Range < QCValue.Epsilon)
            {
                this.style = QcValueStyle.NotDisplay;
                return;
            }
            // Negative values and values of MaxValue or more are errors, including 65532 itself,
            // which the short constructor treats as normal.
            if ((-QCValue.Epsilon < value)&&(value < QCValue.MaxValue)) 
            {
                double minor = this._Mean - value;
                // A value is out of range when its distance from the mean exceeds the range: with
                // mean 10 and range 2, 12 is Normal (distance equals range), 12.5 is High and 7 is
                // Low.
                if (Math.Abs(minor) - Math.Abs(this._Range) > QCValue.Epsilon)
                {
                    if (value > this._Mean)
                    {
                        this.style = QcValueStyle.High;
                    }
                    else
                    {
                        this.style = QcValueStyle.Low;
                    }
                }
                else
                {
                    this.style = QcValueStyle.Normal;
                }
            }
            else
            {
                this.style = QcValueStyle.Error;
            }
        }
        public void ReInitStyleRange(double mean, double Range)
        {
            this._Mean = mean;
            this._Range = Range;
            // Only the style is recomputed; IsEdit and OrgValue are left as they are.
            this.CalcRange(this._currentvalue);
        }
        public string GetDisplayString(string format)
        {
            string display = "";
            switch (this.style)
            {
                case QcValueStyle.Error:
                    // ErrorString is empty for values built with the short constructor, so their
                    // errors show blank.
                    display = ErrorString;
                    break;
                case QcValueStyle.Normal:
                    display = this.CurrentValue.ToString(format);
                    break;
                case QcValueStyle.High:
                    display = "H " + this.CurrentValue.ToString(format);
                    break;
                case QcValueStyle.Low:
                    display = "L " + this.CurrentValue.ToString(format);
                    break;
                // Hidden values give an empty string.
                case QcValueStyle.NotDisplay:
                default:
                    break;

            }
            return display;
        }
        public string ErrorDisplay { get { return ErrorString; } }
    }
}
