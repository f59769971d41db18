/*
 * Checks GARBETIAData's query against a live database reached through the report service client.
 * The constructor wires the data object, then clears and reseeds ABPOS and GSDAT. Each test fills
 * the one criteria row and reads back the MUORDER table sorted by order number. xUnit builds a new
 * instance per test, so every test starts from the same six positions.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using MySqlConnector;
using Xunit;

namespace WPFExcelReport
{
    public class GARBETIADataTest
    {
        private GARBETIAData data = new GARBETIAData();
        /// <summary>
        /// One row reused by every query; Criteria overwrites all three fields each time.
        /// </summary>
        private DataRow dwUI;

        public GARBETIADataTest()
        {
            // Joined as GARBETIA.SetUp and btnQuery_Click join them.
            data.OracleDB = new OracleConnection();
            data.proxy = new IntexReptServBLClient();
            DataTable tableUI = new DataTable("UIData");
            tableUI.Columns.Add("ARTICLE", typeof(string));
            tableUI.Columns.Add("fromdate", typeof(string));
            tableUI.Columns.Add("enddate", typeof(string));
            dwUI = tableUI.NewRow();
            Execute("DELETE FROM ABPOS; DELETE FROM GSDAT");
            Execute("INSERT INTO GSDAT VALUES ('00', 'A1', '001', 'Cotton Yarn'), ('00', 'A2', '001', 'COTTON BLEND'), ('00', 'A3', '001', 'SILK')");
            // Position 000001 is the only finished one (J). Position 000003 falls a day after the
            // first test's range, 000004 is deleted (J), 000005 has type XX instead of "MU ", and
            // 000006 is silk.
            AddPosition("000001", "A1", "20240110", 100000, 100000, 25000, "J", "N", "MU ");
            AddPosition("000002", "A2", "20240120", 50000, 0, 0, "N", "N", "MU ");
            AddPosition("000003", "A1", "20240121", 100, 100, 0, "N", "N", "MU ");
            AddPosition("000004", "A1", "20240115", 100, 100, 0, "N", "J", "MU ");
            AddPosition("000005", "A1", "20240115", 100, 100, 0, "N", "N", "XX ");
            AddPosition("000006", "A3", "20240115", 100, 100, 0, "N", "N", "MU ");
        }

        private void Execute(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(data.proxy.ConnectionString))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private void AddPosition(string order, string article, string date, int ordered, int allocated, int produced, string finished, string deleted, string type)
        {
            // Arguments follow ABPOS column order, so the ordered quantity goes before the date,
            // unlike in this method's signature.
            Execute("INSERT INTO ABPOS VALUES ('00', @p0, '010', @p1, '001', 'RED', @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                order, article, ordered, date, allocated, produced, finished, deleted, type);
        }

        private DataRow Criteria(string article, string fromdate, string enddate)
        {
            dwUI["ARTICLE"] = article;
            dwUI["fromdate"] = fromdate;
            dwUI["enddate"] = enddate;
            return dwUI;
        }

        private DataRow[] Query(string article, string fromdate, string enddate)
        {
            // Sorting by order number makes rows[0] and rows[1] deterministic.
            return data.BuildGARBETIAData(Criteria(article, fromdate, enddate)).Tables["MUORDER"].Select("", "ABPAUFLFD");
        }

        [Fact]
        public void PrefixAndRangeGiveLiveMakeupPositionsWithScaledQuantities()
        {
            // Both range ends are inclusive: 000001 (first day) and 000002 (last day) stay, and
            // 000003 on 20240121 drops out. Quantities come back divided by 100: 100000 ordered
            // gives 1000, 25000 produced gives 250, and 750 open is 1000 − 250.
            DataRow[] rows = Query("COTTON", "20240110", "20240120");
            Assert.Equal(2, rows.Length);
            DataRow first = rows[0];
            Assert.Equal("000001", first["ABPAUFLFD"]);
            Assert.Equal("COTTON YARN", first["ARTICLE"]);
            Assert.Equal(1000m, Convert.ToDecimal(first["ORDQTY"]));
            Assert.Equal(1000m, Convert.ToDecimal(first["ALLQTY"]));
            Assert.Equal(250m, Convert.ToDecimal(first["PRDQTY"]));
            Assert.Equal(750m, Convert.ToDecimal(first["OPENQTY"]));
            Assert.Equal(75m, Convert.ToDecimal(first["RATE"]));
            Assert.Equal("FINISHED", first["ABPERLKZ"]);
            DataRow second = rows[1];
            Assert.Equal("000002", second["ABPAUFLFD"]);
            Assert.Equal(0m, Convert.ToDecimal(second["RATE"]));
            Assert.Equal(DBNull.Value, second["ABPERLKZ"]);
        }

        [Fact]
        public void OpenDefaultsGiveEveryLivePositionAndCaseDoesNotMatter()
        {
            // Of the six positions, 000004 (deleted) and 000005 (type XX) drop out, leaving four.
            // COTTON then also leaves out the silk article 000006, and lower case matches as well.
            Assert.Equal(4, Query("", "20000000", "99999999").Length);
            Assert.Equal(3, Query("COTTON", "20000000", "99999999").Length);
            Assert.Equal(3, Query("cotton", "20000000", "99999999").Length);
        }

        [Fact]
        public void UnreachableServiceGivesEmptySet()
        {
            // Port 1 makes the connection fail; GetVKPOS is expected to give an empty DataSet
            // instead of throwing.
            data.proxy.ConnectionString = "Server=localhost;Port=1;Database=intex;User ID=intex;Password=intex";
            Assert.Empty(data.GetVKPOS(Criteria("COTTON", "20000000", "99999999")).Tables);
        }
    }
}
