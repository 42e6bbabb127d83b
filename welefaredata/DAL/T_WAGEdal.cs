/*
 * Stores and queries monthly wage records. Inserts go into dbo.T_WAGE, while the listing queries
 * read the V_WAGE view and return DataSets, and the per-staff check returns a DataTable. Month
 * parameters are sent as VarChar text: selectT_WAGEBYMONTH normalises its input to yyyy-MM first,
 * and T_WAGEBywhereWAGENOandMONTH sends its argument as given. All SQL goes through DbHelperSQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using System.Collections.Generic;//Please add references
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:T_WAGE
    /// </summary>
    public class T_WAGEdal
    {
        public System.Data.DataTable T_WAGEBywhereWAGENOandMONTH(string _STAFFID, string _MONTH)
        {
            // Returns the wage rows for one staff member and month, and an empty table means that
            // pair has no record yet.
            string sql = "select * from dbo.T_WAGE where STAFFID=@STAFFID and MONTH=@MONTH";
            SqlParameter[] paras ={
                                      new SqlParameter("@STAFFID",SqlDbType.VarChar,50),
                                        new SqlParameter("@MONTH",SqlDbType.VarChar,50),    
                                  };
            paras[0].Value = _STAFFID;
            paras[1].Value = _MONTH;
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, paras);
            return dt;
        }

        /// <summary>
        /// 添加工资信息
        /// </summary>
        /// <param name="mt"></param>
        /// <returns></returns>
        public int InsertT_WAGEB(Model.T_WAGEmodel mt)
        {

            // The statement is split into a column list and a values clause that are joined below.
            // The nth column receives the nth placeholder, so both lists must be edited together.
            string sql = "insert into dbo.T_WAGE(MONTH,STAFFID,BASEWAGE ,POSITIONWAGE,BONUS,WITHHOLD,COUNT1,MONEY1,COUNT2,MONEY2,COUNT3,MONEY3,COUNT4,MONEY4,COUNT5,MONEY5,MONEYALL,BEFORETAX,TAXBATE,AFTERTAX )";
            string sql1 = "values(@MONTH,@STAFFID,@BASEWAGE , @POSITIONWAGE,@BONUS,@WITHHOLD,@COUNT1,@MONEY1,@COUNT2,@MONEY2,@COUNT3,@MONEY3,@COUNT4,@MONEY4,@COUNT5,@MONEY5,@MONEYALL,@BEFORETAX,@TAXBATE,@AFTERTAX )";

            string SQL = sql + sql1;
            // All twenty values are declared VarChar(50), whatever type the model properties hold.
            SqlParameter[] parameters ={
                                      new SqlParameter("@MONTH",SqlDbType.VarChar,50),
                                       new SqlParameter("@STAFFID",SqlDbType.VarChar,50),
                                       new SqlParameter("@BASEWAGE",SqlDbType.VarChar,50),
                                       new SqlParameter("@POSITIONWAGE",SqlDbType.VarChar,50),
                                       new SqlParameter("@BONUS",SqlDbType.VarChar,50),
                                      
                                         new SqlParameter("@WITHHOLD",SqlDbType.VarChar,50),    
                                        new SqlParameter("@COUNT1", SqlDbType.VarChar,50),
                                       new SqlParameter("@MONEY1", SqlDbType.VarChar,50),
                                       new SqlParameter("@COUNT2", SqlDbType.VarChar,50),
                                       new SqlParameter("@MONEY2", SqlDbType.VarChar,50),
                                      
                                         new SqlParameter("@COUNT3",SqlDbType.VarChar,50),    
                                        new SqlParameter("@MONEY3",SqlDbType.VarChar,50),
                                       new SqlParameter("@COUNT4",SqlDbType.VarChar,50),
                                       new SqlParameter("@MONEY4",SqlDbType.VarChar,50),
                                       new SqlParameter("@COUNT5",SqlDbType.VarChar,50),
                                      
                                         new SqlParameter("@MONEY5",SqlDbType.VarChar,50),    
                                        new SqlParameter("@MONEYALL",SqlDbType.VarChar,50),
                                       new SqlParameter("@BEFORETAX",SqlDbType.VarChar,50),
                                       new SqlParameter("@TAXBATE",SqlDbType.VarChar,50),
                                       new SqlParameter("@AFTERTAX",SqlDbType.VarChar,50)
                                  
                                  
                                  };
            // Indices 0 to 19 follow the declaration order above, and a shifted index binds a
            // property to the wrong placeholder.
            parameters[0].Value = mt.MONTH;
            parameters[1].Value = mt.STAFFID;
            parameters[2].Value = mt.BASEWAGE;
            parameters[3].Value = mt.POSITIONWAGE;
            parameters[4].Value = mt.BONUS;

            parameters[5].Value = mt.WITHHOLD;
            parameters[6].Value = mt.COUNT1;
            parameters[7].Value = mt.MONEY1;
            parameters[8].Value = mt.COUNT2;
            parameters[9].Value = mt.MONEY2;

            parameters[10].Value = mt.COUNT3;
            parameters[11].Value = mt.MONEY3;
            parameters[12].Value = mt.COUNT4;
            parameters[13].Value = mt.MONEY4;
            parameters[14].Value = mt.COUNT5;


            parameters[15].Value = mt.MONEY5;
            parameters[16].Value = mt.MONEYALL;
            parameters[17].Value = mt.BEFORETAX;
            parameters[18].Value = mt.TAXBATE;
            parameters[19].Value = mt.AFTERTAX;

            int Count = DbHelperSQL.ExecuteSql(SQL, parameters);
            return Count;
        }
        /// <summary>
        /// 全部工资信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet selectT_WAGEAll()
        {
            // Reads the V_WAGE view rather than T_WAGE, so the columns returned are whatever the
            // view defines.
            string sql = " Select * From V_WAGE";
            DataSet ds = DbHelperSQL
             .Query(sql);
            return ds;

        }
        #region 根据月份添加查询
        public System.Data.DataSet selectT_WAGEBYMONTH(string MONTH, string FileName, string neirong)
        {
            // DateTime.Parse reads the text using the current culture and throws on null or on
            // text it cannot parse. Reformatting to yyyy-MM drops the day, so any day within a
            // month selects that month.
            MONTH = DateTime.Parse(MONTH).ToString("yyyy-MM");
            string sql = "";
            sql = " Select * From V_WAGE ";
            // Unlike the LIKE searches elsewhere, the chosen column must equal the value exactly.
            // FileName is bracket-quoted with ] doubled so it stays one identifier.
            sql = sql + "Where Month" + "= @MONTH " + "and [" + (FileName ?? "").Replace("]", "]]") + "] =@NEIRONG ";
            SqlParameter[] paras ={
                                      new SqlParameter("@MONTH",SqlDbType.VarChar,50),
                                        new SqlParameter("@NEIRONG",SqlDbType.NVarChar)
                                  };
            paras[0].Value = MONTH;
            // A null search value becomes an empty string, so the parameter always carries a
            // value, and the query then matches only rows whose column is empty text.
            paras[1].Value = (object)neirong ?? string.Empty;
            DataSet ds = DbHelperSQL.Query(sql, paras);
            return ds;

        }
        #endregion
    }
}
