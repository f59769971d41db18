// Stand-in for the client of the report service, which runs a query on the ERP's Oracle
// database. Here the query runs on MariaDB in Oracle mode; the connection string comes from
// INTEX_REPORT_DB.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WPFExcelReport
{
    public class IntexReptServBLClient
    {
        public string ConnectionString;

        public IntexReptServBLClient()
        {
            ConnectionString = Environment.GetEnvironmentVariable("INTEX_REPORT_DB")
                ?? "Server=localhost;Database=intex;User ID=intex;Password=intex";
        }

        public DataSet GetData(string sql, Dictionary<string, object> parameters)
        {
            DataSet setResult = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                MySqlCommand command = connection.CreateCommand();
                command.CommandText = "SET SESSION sql_mode = 'ORACLE'";
                command.ExecuteNonQuery();
                command.CommandText = Regex.Replace(sql, @":(\w+)", "@$1");
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue("@" + parameter.Key, parameter.Value);
                }
                new MySqlDataAdapter(command).Fill(setResult);
            }
            return setResult;
        }
    }
}
