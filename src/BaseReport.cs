/*
 * Base of the report classes: callers set the source data set, Excel agent and print type, then
 * call WriteExcelReport, which subclasses can override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public ArrayList columns = new ArrayList();
        public ExcelAgent exAgent;
        public DataSet dsSource;
        public string PrintType;

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        /// <summary>
        /// Saves the filled workbook and opens it in Excel.
        /// </summary>
        public virtual void WriteExcelReport(string fileType)
        {
            // Needs exAgent set and a workbook already open in its Excel application.
            exAgent._app.ActiveWorkbook.Save();
            exAgent._app.Visible = true;
        }
    }
}
