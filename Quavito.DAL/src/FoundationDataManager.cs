/*
 * Loads and saves one kind of reference data, chosen by the FoundationDataEnum given to the
 * constructor, through a single adapter kept for the object's lifetime. GetData picks a stored
 * procedure or a plain select for that kind, fills the caller's table and links a command builder
 * to the adapter. SaveData then writes the table's changes back through the same adapter, so it
 * depends on GetData having run first on the same instance. During saving, a RowUpdated handler
 * copies identity values generated by the database into newly inserted rows.
 */
using System;
using System.Data;
using System.Data.Common;


namespace Quavito.DAL
{
    /// <summary>
    /// 基本数据管理类
    /// </summary>
    public class FoundationDataManager
    {
        private FoundationDataEnum _dataName;
        private DbDataAdapter adapter;
        private DbCommandBuilder builder;
        private DbConnection conn;
        /// <summary>
        /// cmdText and cmdType hold the command chosen by the most recent GetData call.
        /// </summary>
        private string cmdText = string.Empty;
        private CommandType cmdType = CommandType.Text;
        public FoundationDataManager(FoundationDataEnum dataName)
        {
            _dataName = dataName;
            // The constructor later casts this adapter to SqlDataAdapter to hook RowUpdated, so
            // DataAccess must return a SQL Server adapter or construction throws
            // InvalidCastException.
            adapter = DataAccess.CreateDataAdapter();
            builder = DataAccess.CreateCommandBuilder();
            conn = DataAccess.CreateConnection();
            // By default a failed row makes Update throw; SaveData turns this on only for the
            // length of its own call.
            adapter.ContinueUpdateOnError = false;
            ((System.Data.SqlClient.SqlDataAdapter)adapter).RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
        }

        /// <summary>
        /// 新增行的自增列（如 SpeciesCode）由数据库给值：取回写入行，用这个代码的关联表（参考组）才对得上
        /// </summary>
        private void OnRowUpdated(object sender, System.Data.SqlClient.SqlRowUpdatedEventArgs e)
        {
            // Only inserts that succeeded need an identity read back; updates, deletes and failed
            // rows keep their values.
            if (e.StatementType != StatementType.Insert || e.Status != UpdateStatus.Continue)
            {
                return;
            }
            foreach (DataColumn dc in e.Row.Table.Columns)
            {
                if (dc.AutoIncrement)
                {
                    DbCommand cmd = e.Command.Connection.CreateCommand();
                    // The connection has a pending transaction, and SQL Server rejects a command
                    // on it that is not enlisted, so the query shares the insert's connection and
                    // transaction.
                    cmd.Transaction = e.Command.Transaction;
                    cmd.CommandText = "SELECT SCOPE_IDENTITY()";
                    object id = cmd.ExecuteScalar();
                    // A NULL or DBNull result leaves the row's client-side value as it was;
                    // otherwise the value is converted to int, for example 57 becomes 57, and a
                    // value outside the int range throws OverflowException.
                    if (id != null && id != DBNull.Value)
                    {
                        e.Row[dc] = Convert.ToInt32(id);
                    }
                }
            }
        }
        /// <summary>
        /// 数据项
        /// </summary>
        public void GetData(DataTable dt, params DbParameter[] cmdParameters)
        {
            // Most kinds load through a stored procedure of the same name; the last four read a
            // table directly with plain SQL.
            switch (_dataName)
            {
                case FoundationDataEnum.InspectItems:
                    cmdText = "InspectItems";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.Templates:
                    cmdText = "Templates";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.ItemClass:
                    cmdText = "ItemClass";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.Office:
                    cmdText = "Office";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.District:
                    cmdText = "District";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.Doctors:
                    cmdText = "Doctors";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.SpecimenType:
                    cmdText = "SpecimenType";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.CommonResult:
                    cmdText = "CommonResult";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.CommonUnit:
                    cmdText = "CommonUnit";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.PatientType:
                    cmdText = "PatientType";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.Gender:
                    cmdText = "Gender";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.AgeUnit:
                    cmdText = "AgeUnit";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.ChargeType:
                    cmdText = "ChargeType";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.Diagnosis:
                    cmdText = "Diagnosis";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.SpecimenAppraise:
                    cmdText = "SpecimenAppraise";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.CommonRemark:
                    cmdText = "CommonRemark";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.QcMethod:
                    cmdText = "QcMethod";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.QcItem:
                    cmdText = "QcItem";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.TemplateItems:
                    cmdText = "TemplateItems";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.ItemReference:
                    cmdText = "ItemReference";
                    cmdType = CommandType.StoredProcedure;
                    break;
                case FoundationDataEnum.RefGroup:
                    cmdText = "Select * from tblRefGroup2";
                    cmdType = CommandType.Text;
                    break;
                case FoundationDataEnum.Species:
                    cmdText = "Select * from tblSpecies";
                    cmdType = CommandType.Text;
                    break;
                case FoundationDataEnum.Instrument:
                    cmdText = "Select * from tblInstrumentTernimal";
                    cmdType = CommandType.Text;
                    break;
                case FoundationDataEnum.RefGroupAge:
                    cmdText = "Select * from tblRefGroupAge";
                    cmdType = CommandType.Text;
                    break;
                default:
                    // Any kind without a case above throws before a command is prepared, so a new
                    // enum member needs its own case here.
                    throw new Exception("What a crazy event happend!");
            }
            // The caller's parameters go on to the stored procedure or the select.
            adapter.SelectCommand = DataAccess.PrepareCommand(cmdType, cmdText, cmdParameters);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            // Linking the builder lets it generate insert, update and delete commands from this
            // select when SaveData calls Update; update and delete generation needs the select to
            // return key column information.
            builder.DataAdapter = adapter;
            // Fill opens and closes the connection itself, and it adds to or merges with rows
            // already in dt.
            adapter.Fill(dt);
        }
        /// <summary>
        /// 保存数据项
        /// </summary>
        public bool SaveData(DataTable dt)
        {
            // With this on, a failed row gets an error recorded on it instead of Update throwing,
            // and the remaining rows are still sent.
            adapter.ContinueUpdateOnError = true;
            adapter.Update(dt);
            bool result = true;
            // A failed row keeps its error after Update, so one error is enough to return false.
            // Example: with three changed rows where the second breaks a constraint, the result is
            // false, but the other two are still saved.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.HasErrors)
                {
                    result = false;
                    break;
                }
            }
            // Restores the constructor's setting so that errors outside SaveData still throw.
            adapter.ContinueUpdateOnError = false;
            return result;
        }
    }
}
