using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Windows.Controls;

namespace WPFExcelReport
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();
        public ExcelAgent exAgent;

        public BaseFunction()
        {
        }

        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        /// <summary>
        /// Hands the command's text and its parameters to the report service, which runs the query.
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            foreach (OracleParameter parameter in orlCommand.Parameters)
            {
                dicParameters.Add(parameter.ParameterName, parameter.Value);
            }
            return proxy.GetData(orlCommand.CommandText, dicParameters);
        }

        /// <summary>
        /// The sender is a DatePicker; its selected date as yyyyMMdd. Throws when no date is selected.
        /// </summary>
        public string GetDate(object sender)
        {
            return ((DatePicker)sender).SelectedDate.Value.ToString("yyyyMMdd");
        }
    }
}
