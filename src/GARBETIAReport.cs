/*
 * Writes the query results into an Excel sheet. The constructor reads document settings from the
 * host dictionary and registers column names with the base report; WriteExcelReport opens a fixed
 * template and creates a sheet, then FillInExcelData copies the MUORDER rows below the header,
 * converts the quantity columns to numbers and labels the first cell, before the base class
 * finishes the export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    class GARBETIAReport:BaseReport
    {
        public System.Data.OracleClient.OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public DataSet dsResult;
        private Dictionary<string, object> dicParamater;
        private string ABPAUFFKRS;
        private string ABPAUFFLFD;
        private string ABPAUFFPOS;
        private string DocType;
        private string strCompany;
        private string strExcelFile;
        /// <summary>
        /// 报表中用到的游标
        /// </summary>
        public System.Data.OracleClient.OracleCommand orlReadCommand = new System.Data.OracleClient.OracleCommand();
        /// <summary>
        /// UI查询所用数据表
        /// </summary>
        public System.Data.DataSet setUI = new System.Data.DataSet();
        private string CellName = "";
        private string CellValue = "";
        public GARBETIAReport()
        { 
        }
        public GARBETIAReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // DocType, Company and ExcelFile must be in the dictionary, since their values are
            // read without checks.
            DocType = dicParamater["DocType"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            // Names go into the inherited columns list, which WriteExcelReport passes on to
            // FillInExcelData.
            columns.Add("DD");
            columns.Add("DELDATEF");
            columns.Add("DELDATE");
            columns.Add("ORDERDATE");
            columns.Add("CUSTOMER");
            columns.Add("TYPE");
            columns.Add("ORDERNO");
            columns.Add("VKPAUFPOS");
            columns.Add("ENTERUSER");
            columns.Add("ARTICLE");
            columns.Add("COLOR");           
            columns.Add("ORDQTY");           
            columns.Add("ALLQTY");          
            columns.Add("SHIPQTY");        
            columns.Add("INVQTY");         
            columns.Add("OPENQTY");           
            columns.Add("UNIT");
            columns.Add("REMARK");     
        }

        public void FillInExcelData(ArrayList columns, System.Data.DataSet setSource, int xStart = 2, int yStart = 1)
        {
            try
            {
                DataTable tableMode = setSource.Tables["MUORDER"];
                // This fixed schema sets which columns are exported and their order in the sheet;
                // Merge with MissingSchemaAction.Ignore drops any other MUORDER column, and the
                // decimal columns take the quantities.
                DataTable tablePrint = new DataTable();
                tablePrint.Columns.Add("ABPAUFLFD", typeof(string));
                tablePrint.Columns.Add("ABPAUFPOS", typeof(string));
                tablePrint.Columns.Add("ARTICLE", typeof(string));
                tablePrint.Columns.Add("ABPFARBE", typeof(string));
                tablePrint.Columns.Add("ORDQTY", Type.GetType("System.Decimal"));
                tablePrint.Columns.Add("ALLQTY", Type.GetType("System.Decimal"));
                tablePrint.Columns.Add("PRDQTY", Type.GetType("System.Decimal"));
                tablePrint.Columns.Add("OPENQTY", Type.GetType("System.Decimal"));
                tablePrint.Columns.Add("RATE", Type.GetType("System.Decimal"));
                tablePrint.Columns.Add("ABPNEUDAT", typeof(string));
                tablePrint.Columns.Add("ABPERLKZ", typeof(string));
                tablePrint.Merge(tableMode, false, MissingSchemaAction.Ignore);
                // Data starts at row 3, column 1, leaving the rows above for headings.
                exAgent.DataTableToExcel(tablePrint, 3, 1);
                int ldecCount = tablePrint.Rows.Count;
                // Rows 3 through count+2 are the data rows and columns 5 to 9 hold ORDQTY to RATE;
                // with 10 rows this converts rows 3 to 12.
                exAgent.BatchConvert2Number(3, 5, ldecCount + 2, 9);
                exAgent.SetCellValue(1, 1, "订单号", false);                
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }

        }
        public override void WriteExcelReport(string fileType)
        {
            try
            {
                string excelFileName = "";
                string wsheetname = "";
                string xlSheet = "GARBETIA";
                // The template is fixed here, replacing the ExcelFile value read in the
                // constructor.
                strExcelFile = "GALMETRA\\GALMETRAStandard.xls";
                string filePathName = @"C:\intex.w\Report\" + strExcelFile;
                // The template is opened and the new sheet created before FillInExcelData writes
                // any cell.
                exAgent.Open(filePathName);
                exAgent.strExcelFile = strExcelFile;
                // The date is yyyyMMdd, so each day gives its own name.
                string indate = DateTime.Now.ToString("yyyyMMdd");
                excelFileName = ("MuOrder" + indate + ".xls");
                // The sheet is named by the current short time without colons, such as 1405 for
                // 14:05, so the name follows the machine's time format.
                wsheetname = DateTime.Now.ToShortTimeString().Replace(":", "");
                exAgent.CreateNewSheet(excelFileName, xlSheet, wsheetname, "", "");
                FillInExcelData(columns, dsSource, 3, 1);
                base.WriteExcelReport("OpenExcel");
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }

        }
    }
}
