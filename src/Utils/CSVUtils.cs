using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AuroraLaserScanner.Utils
{
    /// <summary>
    /// Writes a table as CSV: one line of column names, then one line per row, numbers in the
    /// invariant culture. The file's folder is created when it is missing.
    /// </summary>
    public static class CSVUtils
    {
        public static void ExportToCSV(string filePath, DataTable dataTable)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.WriteLine(string.Join(",", dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in dataTable.Rows)
                {
                    writer.WriteLine(string.Join(",", row.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
                }
            }
        }

        /// <summary>
        /// The coordinate table uses the same layout.
        /// </summary>
        public static void ExportToLDDFileCSV(string filePath, DataTable dataTable)
        {
            ExportToCSV(filePath, dataTable);
        }
    }
}
