/*
 * Pairs an item code with its default unit, as used for the result column order in
 * ExportCSVFormat.
 */
using System.Data.SqlClient;

namespace LabInfoSystem.Unit
{
    public struct NameUnit
    {
        public string ItemCode;
        public string ItemDefUnit;
    }
}
