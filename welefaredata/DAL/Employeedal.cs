/*
 * Reads and writes rows of the dbo.T_STAFF table for the employee screens, handing each SQL text
 * and its parameters to DbHelperSQL and returning its DataTable or integer result unchanged. The
 * list, search and single-record queries turn the SEX code into a text label and cut BIRTHDAY and
 * JOINDATE down to their date part, so callers receive display-ready columns rather than raw
 * values. Writes take a Model.employeemodel and copy its properties into typed parameters by array
 * index, and STAFFID is the key for delete, lookup and update. The class keeps no state, so its
 * methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using System.Collections.Generic;//Please add references
namespace DAL
{
    public class Employeedal
    {
        /// <summary>
        /// 给查询全部员工信息用
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable selectT_STAFall()
        {
            // The CASE maps SEX '0' to 男 (male) and '1' to 女 (female), and any other code,
            // including NULL, comes back as NULL because there is no ELSE. Convert style 120 gives
            // yyyy-mm-dd hh:mi:ss, and VarChar(10) keeps only the first ten characters, which is
            // the yyyy-mm-dd part.
            string sql = "select STAFFNO,STAFFID,STAFFNAME,CARDID,case when SEX='0' then'男' when SEX='1' then'女'end as'性别', Convert(VarChar(10),BIRTHDAY,120)as'出生日期',RACE,EDUCATE,SCHOOL,POSITION,DEPT,Convert(VarChar(10),JOINDATE,120)as'入职日期' from dbo.T_STAFF";
            DataTable dt = DbHelperSQL.QueryReturnTable(sql);
            return dt;
        }
        /// <summary>
        /// 添加员工信息
        /// </summary>
        /// <returns></returns>
        public int InsertT_STAFall(Model.employeemodel me)
        {

            // STAFFNO is not in the column list, so this insert never sets it; STAFFID is the
            // value that the delete, lookup and update methods later match on.
            string sql = "insert into dbo.T_STAFF(STAFFID,STAFFNAME,CARDID,SEX,BIRTHDAY,HOMEPLACE,RACE,EDUCATE,SCHOOL,DEPT,POSITION,JOINDATE)values(@STAFFID,@STAFFNAME,@CARDID,@SEX,@BIRTHDAY,@HOMEPLACE,@RACE,@EDUCATE,@SCHOOL,@DEPT,@POSITION,@JOINDATE)";
           
            SqlParameter[] parameters ={
                                      new SqlParameter("@STAFFID",SqlDbType.VarChar,50),
                                       new SqlParameter("@STAFFNAME",SqlDbType.VarChar,50),
                                       new SqlParameter("@CARDID",SqlDbType.VarChar,50),
                                       new SqlParameter("@SEX",SqlDbType.VarChar,50),
                                       new SqlParameter("@BIRTHDAY",SqlDbType.DateTime),
                                      
                                         new SqlParameter("@HOMEPLACE",SqlDbType.VarChar,50),    
                                        new SqlParameter("@RACE", SqlDbType.VarChar,50),
                                       new SqlParameter("@EDUCATE", SqlDbType.VarChar,50),
                                       new SqlParameter("@SCHOOL", SqlDbType.VarChar,50),
                                       new SqlParameter("@DEPT", SqlDbType.VarChar,50),
                                      
                                         new SqlParameter("@POSITION",SqlDbType.VarChar,50),    
                                        new SqlParameter("@JOINDATE",SqlDbType.DateTime)
                                  
                                  };
            // Values are bound by array position, so indices 0 to 11 must follow the order of the
            // declarations above; adding or removing a declaration without shifting these indices
            // puts a property into the wrong column.
            parameters[0].Value =me.STAFFID;
            parameters[1].Value =me.STAFFNAME;
            parameters[2].Value =me.CARDID;
            parameters[3].Value =me.SEX;
            parameters[4].Value =me.BIRTHDAY;

            parameters[5].Value =me.HOMEPLACE;
            parameters[6].Value =me.RACE;
            parameters[7].Value =me.EDUCATE;
            parameters[8].Value =me.SCHOOL;
            parameters[9].Value =me.DEPT;


            parameters[10].Value =me.POSITION;
            parameters[11].Value =me.JOINDATE;

            int Count = DbHelperSQL.ExecuteSql(sql, parameters);
            return Count;
        }
        /// <summary>
        /// Searches staff by substring on a column the caller chooses. FileName becomes a
        /// bracket-quoted column name with each ] doubled so it stays one identifier, and a null
        /// FileName becomes an empty name. The search text goes only into a parameter that SQL
        /// wraps in % on both sides, so 'li' matches any value containing li, and % or _ typed into
        /// it keep their LIKE meaning. The column list is the same as in selectT_STAFall, so both
        /// return the same layout.
        /// </summary>
        public DataTable selectT_userWhereT_STAF(string FileName, string T_STAFID)
        {
            string sql = "select STAFFNO,STAFFID,STAFFNAME,CARDID,case when SEX='0' then'男' when SEX='1' then'女'end as'性别',Convert(VarChar(10),BIRTHDAY,120)as'出生日期',RACE,EDUCATE,SCHOOL,POSITION,DEPT,Convert(VarChar(10),JOINDATE,120)as'入职日期' from dbo.T_STAFF where [" + (FileName ?? "").Replace("]", "]]") + "] like '%' + @T_STAFID + '%'";


            SqlParameter[] Paras ={
                                   new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@T_STAFID",
                                         Value=T_STAFID}                                  
                                  };
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, Paras);

            return dt;
        }

        #region 删除方法
        /// <summary>
        /// Deletes the T_STAFF rows whose STAFFID equals the argument; an id with no match deletes
        /// nothing.
        /// </summary>
        public int DeleteT_STAF(string _STAFFID)
        {

            string sql = "delete from dbo.T_STAFF where STAFFID=@STAFFID";
            SqlParameter[] parameters ={
                                      new SqlParameter("@STAFFID",SqlDbType.VarChar,50)  
                                  };
            parameters[0].Value = _STAFFID;
            int Count = DbHelperSQL.ExecuteSql(sql, parameters);
            return Count;
        }
        #endregion

        #region 修改方法
        /// <summary>
        /// Loads one employee by STAFFID. Unlike the list queries it includes HOMEPLACE and leaves
        /// out STAFFNO, and it returns the sex label rather than the stored code. The update below
        /// stores me.SEX as given, while these queries label only '0' and '1'.
        /// </summary>
        public DataTable selectT_STAFallwhereID(string _STAFFID)
        {
            string sql = "select STAFFID,STAFFNAME,CARDID,case when SEX='0' then'男' when SEX='1' then'女'end as'性别',Convert(VarChar(10),BIRTHDAY,120)as'出生日期',HOMEPLACE,RACE,EDUCATE,SCHOOL,POSITION,DEPT,Convert(VarChar(10),JOINDATE,120)as'入职日期' from dbo.T_STAFF where STAFFID=@STAFFID";
            SqlParameter[] parameters ={
                                      new SqlParameter("@STAFFID",SqlDbType.VarChar,50)  
                                  };
            parameters[0].Value = _STAFFID;
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, parameters);
            return dt;
        }
        /// <summary>
        /// Overwrites every editable column of the row matching me.STAFFID; STAFFID appears only in
        /// the WHERE clause, so this method cannot change it.
        /// </summary>
        public int UpdateT_STAF(Model.employeemodel me)
        {
            string sql = "update dbo.T_STAFF set STAFFNAME=@STAFFNAME,CARDID=@CARDID,SEX=@SEX,BIRTHDAY=@BIRTHDAY,HOMEPLACE=@HOMEPLACE,RACE=@RACE,EDUCATE=@EDUCATE,SCHOOL=@SCHOOL,DEPT=@DEPT,POSITION=@POSITION,JOINDATE=@JOINDATE where STAFFID=@STAFFID";
            SqlParameter[] parameters ={
                                      new SqlParameter("@STAFFID",SqlDbType.VarChar,50),
                                       new SqlParameter("@STAFFNAME",SqlDbType.VarChar,50),
                                       new SqlParameter("@CARDID",SqlDbType.VarChar,50),
                                       new SqlParameter("@SEX",SqlDbType.VarChar,50),
                                       new SqlParameter("@BIRTHDAY",SqlDbType.DateTime),
                                      
                                         new SqlParameter("@HOMEPLACE",SqlDbType.VarChar,50),    
                                        new SqlParameter("@RACE", SqlDbType.VarChar,50),
                                       new SqlParameter("@EDUCATE", SqlDbType.VarChar,50),
                                       new SqlParameter("@SCHOOL", SqlDbType.VarChar,50),
                                       new SqlParameter("@DEPT", SqlDbType.VarChar,50),
                                      
                                         new SqlParameter("@POSITION",SqlDbType.VarChar,50),    
                                        new SqlParameter("@JOINDATE",SqlDbType.DateTime)
                                  };
            // Same index mapping as the insert: index 0 is the STAFFID key and indices 1 to 11 are
            // the columns in the SET list.
            parameters[0].Value = me.STAFFID;
            parameters[1].Value = me.STAFFNAME;
            parameters[2].Value = me.CARDID;
            parameters[3].Value = me.SEX;
            parameters[4].Value = me.BIRTHDAY;

            parameters[5].Value = me.HOMEPLACE;
            parameters[6].Value = me.RACE;
            parameters[7].Value = me.EDUCATE;
            parameters[8].Value = me.SCHOOL;
            parameters[9].Value = me.DEPT;


            parameters[10].Value = me.POSITION;
            parameters[11].Value = me.JOINDATE;

            int Count = DbHelperSQL.ExecuteSql(sql, parameters);
            return Count;
        }
        #endregion

    }
}
