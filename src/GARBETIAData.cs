/*
 * Runs the make-up order query: BuildGARBETIAData passes the criteria row to GetVKPOS, which binds
 * the article prefix and date bounds into one Oracle query, sends it through Connect2Proxy and
 * returns the result as table MUORDER. Errors are traced and yield an empty DataSet.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;

namespace WPFExcelReport
{
    public class GARBETIAData : BaseFunction
    {
        public GARBETIAData()
        {
        }

        public GARBETIAData(Dictionary<string, object> DicGlobalPara) : base(DicGlobalPara)
        {
        }

        public DataSet GetVKPOS(DataRow dwABPOS)
        {
            DataSet retSet;
            DataSet dsResult = new DataSet();
            string TableName = "MUORDER";
            // Upper-cased to match UPPER(GSGARNBEZ) in the prefix LIKE; the dates stay yyyyMMdd
            // text and compare as strings against ABPNEUDAT.
            string vpsArticle = dwABPOS["ARTICLE"].ToString().Trim().ToUpper();
            string vpsFromDate = dwABPOS["fromdate"].ToString().Trim();
            string vpsToDate = dwABPOS["enddate"].ToString().Trim();
            try
            {
                // A fresh command per call keeps parameters from earlier queries from piling up.
                orlReadCommand = OracleDB.CreateCommand();
                // Quantities are stored times 100: with ABPZUGKG 5000 and ABPEAKG 2000, ALLQTY is
                // 50, PRDQTY 20, OPENQTY 30 and RATE 60.00; RATE is 0 when nothing is allocated,
                // and ABPERLKZ reads FINISHED only for 'J', otherwise null.
                orlReadCommand.CommandText = "select A.ABPAUFLFD,A.ABPAUFPOS,UPPER(B.GSGARNBEZ) AS ARTICLE," +
                "  A.ABPFARBE,A.ABPSOLLMENGE5*0.01 AS ORDQTY,A.ABPNEUDAT," +
                "  A.ABPZUGKG*0.01 AS ALLQTY,A.ABPEAKG*0.01 AS PRDQTY,(A.ABPZUGKG-A.ABPEAKG)*0.01 AS OPENQTY," +
                "  ROUND((CASE WHEN A.ABPZUGKG>0 THEN (A.ABPZUGKG-A.ABPEAKG)/A.ABPZUGKG ELSE 0 END)*100,2) AS RATE," +
                "  decode(A.ABPERLKZ,'J','FINISHED') AS ABPERLKZ" +
                "  from ABPOS A,GSDAT B" +
                "  where A.ABPMANDANT = B.GSMANDANT AND A.ABPART = B.GSART" +
                "  AND A.ABPVAR = B.GSVAR AND A.ABPLOEKZ <>'J'" +
                "  AND a.abppostyp = 'MU '" +
                " AND UPPER(B.GSGARNBEZ) LIKE :ARTICLE || '%'" +
                "  AND A.ABPNEUDAT >= :FROMDATE";
                orlReadCommand.CommandText = orlReadCommand.CommandText + " AND A.ABPNEUDAT <= :TODATE ";
                orlReadCommand.Parameters.Add("ARTICLE", OracleType.VarChar).Value = vpsArticle;
                orlReadCommand.Parameters.Add("FROMDATE", OracleType.VarChar).Value = vpsFromDate;
                orlReadCommand.Parameters.Add("TODATE", OracleType.VarChar).Value = vpsToDate;
                retSet = Connect2Proxy(orlReadCommand);
                if (retSet.Tables.Count > 0)
                {
                    // The grid and the report look the table up by this name.
                    retSet.Tables[0].TableName = TableName;
                }
                dsResult.Merge(retSet);
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
            return dsResult;
        }
        public DataSet BuildGARBETIAData(DataRow dwUI)
        {
            DataSet setUI = new DataSet();
            DataSet VKPOS = new DataSet();
            try
            {
                VKPOS = GetVKPOS(dwUI);
                setUI.Merge(VKPOS);
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
            return setUI;
        }
    }
}
