/*
 * Lets the user filter make-up order positions by article prefix and entry-date range, shows them
 * in a grid and exports them to Excel. SetUp must run first: it takes the connection, proxy and
 * parameter set from the host dictionary and builds the query helper and row schema. Window_Loaded
 * creates the one criteria row that every query reuses, the date pickers set the date fields, and
 * the query button or Enter fills the row and binds the returned MUORDER table.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using ReflectionStudio.Core.Events;
using System.Data.OracleClient;
using INTEX.DataBase.Tools;
namespace WPFExcelReport
{
    /// <summary>
    /// Interaction logic for GARBETIA.xaml
    /// </summary>
    public partial class GARBETIA : ReflectionStudio.Components.UserControls.DocumentBase
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        private GARBETIAData m_Data;
        private GARBETIAData m_DataX;
        public OracleCommand orlReadCommand = new OracleCommand();
        public DataSet dsParamaters;
        public DataSet setUI = new DataSet();
        public DataRow dwABPOS;
        public DataRow dwVKPOS;
        public INTEXDBC INTEXDBC;
        private DataRow dwUI;
        private DataTable tableUI;
        /// <summary>
        /// Hold yyyyMMdd strings from the date pickers; empty means no bound chosen, and a default
        /// filled in by a query stays until the picker changes.
        /// </summary>
        private string fromdate = "";
        private string enddate = "";

        public GARBETIA()
        {
            InitializeComponent();
            this.Name = "MakeupOrder";
        }

        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater);
            this.InitializeComponent();
            this.dicParamater = dicParamater;
            // Each of these keys must be in the dictionary, or the indexer throws before the query
            // helper is built.
            this.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            this.dsParamaters = (DataSet)dicParamater["dsParamaters"];
            this.proxy = (IntexReptServBLClient)dicParamater["proxy"];
            orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
            m_Data = new GARBETIAData();
            m_Data.OracleDB = this.OracleDB;
            m_Data.proxy = this.proxy;
            INTEXDBC = new INTEXDBC(OracleDB,proxy);
            // Only the schema is used: the criteria row is created from this table but never added
            // to it.
            tableUI = new DataTable("UIData");
            tableUI.Columns.Add("ARTICLE", typeof(string));
            tableUI.Columns.Add("fromdate", typeof(string));
            tableUI.Columns.Add("enddate", typeof(string));
        }

        private void InitDataBinding()
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Must run before any query; until then dwUI is null and btnQuery_Click ends in
                // its catch.
                dwUI = tableUI.NewRow();
                this.InitDataBinding();
                this.txtARTICLE.Focus();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet m_dsResult = new DataSet();
                // Clear removes rows but keeps tables, so after one successful query an empty
                // later result still binds an empty MUORDER table rather than null.
                setUI.Clear();
                setUI.AcceptChanges();
                string strARTICLE = this.txtARTICLE.Text.Trim();
                // Unset bounds become eight-digit strings compared as text in the SQL: '99999999'
                // sorts at or above any eight-digit date, '20000000' below any date from 2000 on.
                if (fromdate == "")
                {
                    fromdate = "20000000";
                }
                if (enddate == "")
                {
                    enddate = "99999999";
                }
                dwUI["ARTICLE"] = strARTICLE;
                dwUI["fromdate"] = fromdate;
                dwUI["enddate"] = enddate;
                m_dsResult = m_Data.BuildGARBETIAData(dwUI);
                setUI.Merge(m_dsResult);
                MasterDg.DataContext = setUI.Tables["MUORDER"];
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            string PrintType = "OpenExcel";  
            GenerateReport(PrintType);
        }

        private void GenerateReport(string PrintType)
        {
            try
            {
                // This second data object supplies the Excel agent, which is hidden and handed to
                // the report; the report exports setUI, the rows the grid shows.
                m_DataX = new GARBETIAData(dicParamater);
                m_DataX.exAgent._app.Visible = false;
                m_DataX.OracleDB = this.OracleDB;
                m_DataX.proxy = this.proxy;
                GARBETIAReport m_Report = new GARBETIAReport(dicParamater);
                m_Report.dsSource = setUI;
                m_Report.PrintType = "OpenExcel";
                m_Report.exAgent = m_DataX.exAgent;
                m_Report.WriteExcelReport("EXCEL");
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void FROM_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clearing first means that if GetDate throws, the field stays empty and the next
                // query uses its default instead of the old date.
                fromdate = "";
                fromdate = m_Data.GetDate(sender);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void END_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                enddate = "";
                enddate = m_Data.GetDate(sender);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void txtART_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Return)
                return;
            // The query handler does not read its arguments, so nulls suffice.
            this.btnQuery_Click(null, null);
        }        
    }
}
