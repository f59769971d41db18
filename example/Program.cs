/*
 * Builds the parameter dictionary the host would pass (Oracle connection, empty data set, report
 * service client, document type, template path), hands it to a GARBETIA screen's SetUp, then runs
 * a WPF application whose window shows that screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows;

namespace WPFExcelReport
{
    /// <summary>
    /// Does the host's part: sets the screen up with its dictionary and shows it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs a single-threaded apartment for its Application and windows; without it,
        /// creating them throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection();
            dicParamater["dsParamaters"] = new DataSet();
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["DocType"] = "GARBETIA";
            dicParamater["Company"] = "";
            dicParamater["ExcelFile"] = "GALMETRA\\GALMETRAStandard.xls";
            GARBETIA screen = new GARBETIA();
            screen.SetUp(dicParamater);
            new Application().Run(new Window { Title = "GARBETIA", Content = screen });
        }
    }
}
