// Stand-in for FenleVik.CoreHelpers.Excel (the maker's helper library): reads and writes the
// cells of the first sheet of an Excel workbook, row by row, with the NPOI package. ".xls" is the
// old binary format, any other extension the Office Open XML one (".xlsx").
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace FenleVik.CoreHelpers.Excel
{
    public static class ExcelFile
    {
        /// <summary>Writes one sheet row per row, one cell per value, replacing the file.</summary>
        public static void WriteRows(string path, IEnumerable<IEnumerable<string>> rows)
        {
            IWorkbook workbook = IsOldFormat(path) ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet();
            int rowIndex = 0;
            foreach (IEnumerable<string> values in rows)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                int cellIndex = 0;
                foreach (string value in values)
                {
                    row.CreateCell(cellIndex++).SetCellValue(value);
                }
            }

            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream, false);
            }
        }

        /// <summary>
        /// Reads the first sheet's rows as the text of their cells, up to each row's last cell;
        /// a missing row comes back empty, a missing cell as an empty string.
        /// </summary>
        public static List<List<string>> ReadRows(string path)
        {
            var rows = new List<List<string>>();
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook workbook = WorkbookFactory.Create(stream);
                ISheet sheet = workbook.GetSheetAt(0);
                var formatter = new DataFormatter();
                for (int rowIndex = 0; rowIndex <= sheet.LastRowNum; rowIndex++)
                {
                    var values = new List<string>();
                    IRow row = sheet.GetRow(rowIndex);
                    if (row != null)
                    {
                        for (int cellIndex = 0; cellIndex < row.LastCellNum; cellIndex++)
                        {
                            ICell cell = row.GetCell(cellIndex);
                            values.Add(cell == null ? string.Empty : formatter.FormatCellValue(cell));
                        }
                    }
                    rows.Add(values);
                }
            }
            return rows;
        }

        private static bool IsOldFormat(string path)
        {
            return string.Equals(Path.GetExtension(path), ".xls", StringComparison.OrdinalIgnoreCase);
        }
    }
}
