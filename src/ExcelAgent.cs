using System;
using System.Data;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace WPFExcelReport
{
    /// <summary>
    /// Fills a sheet of an Excel workbook made from a template.
    /// </summary>
    public class ExcelAgent
    {
        public Application _app = new Application();
        public string strExcelFile;
        private Workbook workbook;
        private Worksheet worksheet;

        public void Open(string filePathName)
        {
            workbook = _app.Workbooks.Open(filePathName);
        }

        /// <summary>
        /// Copies the template sheet under the new name and saves the workbook as fileName in the
        /// user's temp folder.
        /// </summary>
        public void CreateNewSheet(string fileName, string templateSheet, string newSheet, string para1, string para2)
        {
            Worksheet template = workbook.Worksheets[templateSheet];
            template.Copy(Type.Missing, template);
            worksheet = workbook.ActiveSheet;
            worksheet.Name = newSheet;
            workbook.SaveAs(Path.Combine(Path.GetTempPath(), fileName));
        }

        public void DataTableToExcel(DataTable table, int row, int column)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    worksheet.Cells[row + i, column + j].Value2 = table.Rows[i][j].ToString();
                }
            }
        }

        /// <summary>
        /// Text in the block that reads as a number becomes a number.
        /// </summary>
        public void BatchConvert2Number(int row1, int column1, int row2, int column2)
        {
            double number;
            for (int i = row1; i <= row2; i++)
            {
                for (int j = column1; j <= column2; j++)
                {
                    if (double.TryParse(Convert.ToString(worksheet.Cells[i, j].Value2), out number))
                    {
                        worksheet.Cells[i, j].Value2 = number;
                    }
                }
            }
        }

        public void SetCellValue(int row, int column, string value, bool asNumber)
        {
            worksheet.Cells[row, column].Value2 = value;
            if (asNumber)
            {
                BatchConvert2Number(row, column, row, column);
            }
        }
    }
}
