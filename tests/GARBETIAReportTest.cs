/*
 * Drives GARBETIAReport.WriteExcelReport with a hand-built MUORDER table, then checks the saved
 * workbook by reopening the file from the temp folder with NPOI. Export sets up the data object
 * and the report the way the screen does. The two tests cover one data row and a set without any
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace WPFExcelReport
{
    public class GARBETIAReportTest
    {
        /// <summary>
        /// Joined as GARBETIA.GenerateReport joins them; gives the new sheet of the saved workbook.
        /// </summary>
        private ISheet Export(DataSet setUI)
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["DocType"] = "";
            dicParamater["Company"] = "";
            dicParamater["ExcelFile"] = "";
            GARBETIAData m_DataX = new GARBETIAData(dicParamater);
            // Cleared first, so the assertion below shows that WriteExcelReport itself made Excel
            // visible.
            m_DataX.exAgent._app.Visible = false;
            GARBETIAReport m_Report = new GARBETIAReport(dicParamater);
            m_Report.dsSource = setUI;
            m_Report.PrintType = "OpenExcel";
            // The report uses the data object's agent, and so that agent's workbook.
            m_Report.exAgent = m_DataX.exAgent;
            m_Report.WriteExcelReport("EXCEL");
            Assert.True(m_DataX.exAgent._app.Visible);
            string file = Path.Combine(Path.GetTempPath(), "MuOrder" + DateTime.Now.ToString("yyyyMMdd") + ".xls");
            using (FileStream stream = File.OpenRead(file))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                // The template sheet plus its copy; index 1 is the copy placed after the template.
                Assert.Equal(2, book.NumberOfSheets);
                return book.GetSheetAt(1);
            }
        }

        [Fact]
        public void ExportWritesRowsIntoNewSheet()
        {
            DataTable table = new DataTable("MUORDER");
            foreach (string name in new[] { "ABPAUFLFD", "ABPAUFPOS", "ARTICLE", "ABPFARBE" })
            {
                table.Columns.Add(name);
            }
            foreach (string name in new[] { "ORDQTY", "ALLQTY", "PRDQTY", "OPENQTY", "RATE" })
            {
                table.Columns.Add(name, typeof(decimal));
            }
            table.Columns.Add("ABPNEUDAT");
            table.Columns.Add("ABPERLKZ");
            table.Rows.Add("000001", "010", "COTTON YARN", "RED", 1000m, 1000m, 250m, 750m, 75m, "20240110", "FINISHED");
            DataSet setUI = new DataSet();
            setUI.Tables.Add(table);
            ISheet sheet = Export(setUI);
            // Row 0 holds a header; the data row lands on row 2.
            Assert.Equal("订单号", sheet.GetRow(0).GetCell(0).StringCellValue);
            IRow row = sheet.GetRow(2);
            Assert.Equal("000001", row.GetCell(0).StringCellValue);
            Assert.Equal("COTTON YARN", row.GetCell(2).StringCellValue);
            // Decimal columns come out as numeric cells, while the date in column 9 stays text
            // even though it would parse as a number.
            Assert.Equal(1000, row.GetCell(4).NumericCellValue);
            Assert.Equal(250, row.GetCell(6).NumericCellValue);
            Assert.Equal(75, row.GetCell(8).NumericCellValue);
            Assert.Equal(CellType.String, row.GetCell(9).CellType);
            Assert.Equal("20240110", row.GetCell(9).StringCellValue);
            Assert.Equal("FINISHED", row.GetCell(10).StringCellValue);
        }

        [Fact]
        public void ExportBeforeQueryWritesNoRows()
        {
            // An empty DataSet, without a MUORDER table, is expected to leave the new sheet with
            // no rows at all.
            Assert.Equal(0, Export(new DataSet()).PhysicalNumberOfRows);
        }
    }
}
