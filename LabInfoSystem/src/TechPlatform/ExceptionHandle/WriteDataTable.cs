using System;
using System.IO;
using System.Text;
using System.Data;

namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    /// <summary>
    /// It can transform the dataTable to the code
    /// </summary>
    public static class WriteDataTable
    {
        /// <summary>
        /// Write dataTable to file
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        public static void Write(DataTable dt, String fileName)
        {
            // Create truncates an existing file, so no tail of an older, longer file is left in
            // place.
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);

            // The output is C# source that rebuilds the column schema; it assumes a DataTable
            // variable named dt where the text is pasted.
            sw.WriteLine("DataColumn Column;");
            StringBuilder content = new StringBuilder();

            foreach (DataColumn Column in dt.Columns)
            {
                content.Append("Column = new DataColumn();");
                sw.WriteLine(content.ToString());
                content.Remove(0, content.Length);

                // Column names are written without escaping, so a quote or backslash in a name
                // gives source that does not compile.
                content.Append("Column.ColumnName = \"");
                content.Append(Column.ColumnName);
                content.Append("\";");
                sw.WriteLine(content.ToString());
                content.Remove(0, content.Length);

                content.Append("Column.DataType = typeof(");
                // Only the short type name is written, e.g. "String" or "Int32", so the pasted
                // code needs a using for System.
                content.Append(Column.DataType.Name);
                content.Append(");");
                sw.WriteLine(content.ToString());
                content.Remove(0, content.Length);

                sw.WriteLine("dt.Columns.Add(Column);");
                sw.WriteLine();
            }

            // Closing the writer flushes it and also closes fs; these calls are skipped if an
            // exception is thrown earlier.
            sw.Close();
            fs.Close();
        }
    }
}
