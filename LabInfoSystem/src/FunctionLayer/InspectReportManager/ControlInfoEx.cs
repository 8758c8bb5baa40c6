/*
 * Pairs one form control of type T with the database column it shows, plus an optional child
 * control with its own column, a caption label and a button. The constructor binds the main
 * control and its column and marks the entry in use. The other parts are attached later through
 * setters, and IsUsed can be cleared to release the entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// This class is for the UI control information
    /// </summary>
    /// <typeparam name="ControlNames">
    /// DgvReportItemSelectCtrlType 
    /// DataGridView 
    /// ComboBox 
    /// TextBox 
    /// TextBoxReadOnly
    /// </typeparam>
    public class ControlInfoEx<T> where T:class
    {
        private bool IsInUse=false;
        private T ctrl = null;
        private Label lableCtrl;
        private Button btnCtrl;
        /// <summary>
        /// Because T is constrained to a class, this starts as null and stays null until
        /// childControl is assigned.
        /// </summary>
        private T childctrl = default(T);
        private string dbColumnName = "";
        private string chldColumnName = "";
        private List<ControlNames> list = new List<ControlNames>();

        public ControlInfoEx(T obj, string columnName)
        {
            ctrl = obj;
            IsInUse = true;
            this.dbColumnName = columnName;
            // The child column starts empty, so it reads "" until ChildColumnName is set.
            chldColumnName = "";
        }

        /// <summary>
        /// Read-only: the main control can be bound only through the constructor.
        /// </summary>
        public T control
        {
            get { return ctrl; }
           
        }

        public bool IsUsed
        {
            get { return IsInUse;}

            set {IsInUse = value; }
        }

        public T childControl
        {
            get { return childctrl; }
            set { childctrl = value; }
        }

        public Label LableCtrl
        {
            get { return lableCtrl; }
            set { lableCtrl = value; }
        }

        public Button BtnCtrl
        {
            get { return btnCtrl; }
            set { btnCtrl = value; }
        }

        public string DbColumnName
        {
            get { return dbColumnName; }
            set { dbColumnName = value; }
        }

        public string ChildColumnName
        {
            get { return chldColumnName; }
            set { chldColumnName = value; }
        }
    }
}
