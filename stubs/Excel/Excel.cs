// Stand-in for the Excel objects of Microsoft.Office.Interop.Excel that ExcelAgent calls. There
// is no Excel here: the workbook is held, read and written as an .xls file through NPOI, and
// Visible only records what was asked. A path on drive C: is read under the folder that
// EXCEL_DRIVE_C names.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible;
        public Workbook ActiveWorkbook;
        public Workbooks Workbooks;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }
    }

    public class Workbooks
    {
        private Application app;

        public Workbooks(Application app)
        {
            this.app = app;
        }

        public Workbook Open(string Filename)
        {
            if (Filename.Length > 2 && Filename[1] == ':')
            {
                // Unlike Excel, which opens the path as given, this stub maps any drive letter
                // under the folder named by EXCEL_DRIVE_ plus that letter.
                Filename = Path.Combine(Environment.GetEnvironmentVariable("EXCEL_DRIVE_" + char.ToUpper(Filename[0])) ?? "",
                    Filename.Substring(3).Replace('\\', '/'));
            }
            using (FileStream stream = File.OpenRead(Filename))
            {
                app.ActiveWorkbook = new Workbook(new HSSFWorkbook(stream));
            }
            return app.ActiveWorkbook;
        }
    }

    public class Workbook
    {
        public IWorkbook book;
        public string FullName;
        public Worksheet ActiveSheet;

        public Workbook(IWorkbook book)
        {
            this.book = book;
        }

        public Sheets Worksheets
        {
            get { return new Sheets(this); }
        }

        public void SaveAs(string Filename)
        {
            FullName = Filename;
            Save();
        }

        /// <summary>
        /// Writes only to FullName, which only SaveAs sets, so Save after Open alone throws here;
        /// Excel saves back to the opened file.
        /// </summary>
        public void Save()
        {
            using (FileStream stream = File.Create(FullName))
            {
                book.Write(stream);
            }
        }
    }

    public class Sheets
    {
        private Workbook workbook;

        public Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public Worksheet this[string Name]
        {
            get { return new Worksheet(workbook, workbook.book.GetSheet(Name)); }
        }
    }

    public class Worksheet
    {
        private Workbook workbook;
        private ISheet sheet;

        public Worksheet(Workbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.SheetName; }
            set { workbook.book.SetSheetName(workbook.book.GetSheetIndex(sheet), value); }
        }

        public Range Cells
        {
            get { return new Range(sheet, 1, 1); }
        }

        /// <summary>
        /// The copy is placed after the sheet given as After and becomes the active sheet.
        /// </summary>
        public void Copy(object Before, Worksheet After)
        {
            ISheet copy = workbook.book.CloneSheet(workbook.book.GetSheetIndex(sheet));
            workbook.book.SetSheetOrder(copy.SheetName, workbook.book.GetSheetIndex(After.sheet) + 1);
            workbook.ActiveSheet = new Worksheet(workbook, copy);
        }
    }

    public class Range
    {
        private ISheet sheet;
        private int row;
        private int column;

        public Range(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        public Range this[int RowIndex, int ColumnIndex]
        {
            get { return new Range(sheet, RowIndex, ColumnIndex); }
        }

        /// <summary>
        /// A number cell gives a double, any other cell its text.
        /// </summary>
        public object Value2
        {
            get
            {
                ICell cell = Cell();
                return cell.CellType == CellType.Numeric ? (object)cell.NumericCellValue : cell.StringCellValue;
            }
            set
            {
                // Only a double is stored as a number; an int or a numeric-looking string is
                // stored as text, where Excel stores both as numbers.
                if (value is double)
                {
                    Cell().SetCellValue((double)value);
                }
                else
                {
                    Cell().SetCellValue(Convert.ToString(value));
                }
            }
        }

        private ICell Cell()
        {
            IRow cells = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            return cells.GetCell(column - 1) ?? cells.CreateCell(column - 1);
        }
    }
}
