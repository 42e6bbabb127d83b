/*
 * Reads and writes login accounts in dbo.T_USER, passing each statement through DbHelperSQL. The
 * user-list, search and by-id queries turn the LEVEL code into a role label, while the login
 * lookup returns raw columns. selectT_user is the only method that reads instance state: it uses
 * the entity stored through myUserEntity, so that property must be set before the call. Every
 * other method works only from its arguments.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Model;//Please add references
namespace DAL
{
    /// <summary>
    /// 数据访问类:T_USER
    /// </summary>
    public class T_USERdal
    {
        /// <summary>
        /// Holds the user whose USERNAME selectT_user looks up, and stays null until myUserEntity
        /// is assigned.
        /// </summary>
        private Model.T_USERmodel _UserEntity;
        public Model.T_USERmodel myUserEntity
        {
            set { _UserEntity = value; }
            get { return _UserEntity; }
        }
        public System.Data.DataTable selectT_user()
        {

            // Returns all columns of each row whose USERNAME equals the entity's name, and an
            // empty table means there is no such user. If myUserEntity was never set, reading
            // _UserEntity.USERNAME below throws a NullReferenceException before any query runs.
            string sql = "select * from dbo.T_USER where USERNAME=@UserName";

            SqlParameter[] paras ={
                                   new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@UserName",
                                         Value=_UserEntity.USERNAME}                                  
                                  };
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, paras);

            return dt;
        }



        #region 用户列表
        public DataTable selectAllT_user()
        {
            // LEVEL '1' maps to 系统管理员 (system administrator), '2' to 人事专员 (HR specialist) and '3'
            // to 人事主管 (HR supervisor); any other code yields NULL in the 用户角色 column.
            string sql = "select USERID, USERNAME,case when LEVEL='1' then '系统管理员' when LEVEL='2' then '人事专员' when LEVEL='3'then '人事主管'end as'用户角色' from dbo.T_USER";
            DataTable dt = DbHelperSQL.QueryReturnTable(sql);

            return dt;
        }
        #endregion
        #region 删除方法
        public int DeleteT_user(string _Userid)
        {

            string sql = "delete from dbo.T_USER where USERID=@USERID";
            SqlParameter[] parameters ={
                                      new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@USERID",
                                         Value=_Userid}  
                                  };
            int Count = DbHelperSQL.ExecuteSql(sql, parameters);
            return Count;
        }
        #endregion

        #region 有条件查询
        /// <summary>
        /// Wrapping the select in the derived table T1 lets the WHERE clause filter on the computed
        /// 用户角色 alias as well as on USERID or USERNAME, because an alias cannot be used in the
        /// WHERE of the same SELECT. FileName is bracket-quoted with ] doubled. The value is
        /// matched as a substring, so 'adm' finds any role or name containing adm.
        /// </summary>
        public DataTable selectT_userWhere_UserID(string FileName, string _Username)
        {
            string sql = "";
            sql += " Select  ";
            sql += " * ";
            sql += " From ";
            sql += " ( ";
            sql += " select  ";
            sql += " USERID,  ";
            sql += " USERNAME ,  ";
            sql += " case  ";
            sql += " when LEVEL='1' then '系统管理员'  ";
            sql += " when LEVEL='2' then '人事专员'  ";
            sql += " when LEVEL='3'then '人事主管' ";
            sql += " end as '用户角色'  ";
            sql += " from dbo.T_USER  ";
            sql += " ) AS T1 ";
            sql = sql + " where [" + (FileName ?? "").Replace("]", "]]") + "] like '%' + @USERNAME + '%'";


            SqlParameter[] Paras ={
                                   new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@USERNAME",
                                         Value=_Username}                                  
                                  };
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, Paras);

            return dt;
        }
        #endregion
        #region 根据用户id查找用户信息
        /// <summary>
        /// Looks up one user by USERID and, unlike the list and search queries, also returns
        /// PASSWORD next to the role label.
        /// </summary>
        public DataTable selectT_userWhere_Username(string _Userid)
        {
            string sql = "select USERID, USERNAME,PASSWORD,case when LEVEL='1' then '系统管理员' when LEVEL='2' then '人事专员' when LEVEL='3'then '人事主管'end as'用户角色' from dbo.T_USER where USERID=@USERID";
            SqlParameter[] parameters ={
                                     new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@USERID",
                                         Value=_Userid}  
                                  };
            DataTable dt = DbHelperSQL.QueryReturnTable(sql, parameters);
            return dt;
        }
        #endregion
        public int Update_User(Model.T_USERmodel mt)
        {
            // Rewrites name, password and level for the row matching USERID. LEVEL is stored as
            // given, and the role queries label only '1', '2' and '3'.
            string sql = "update dbo.T_USER set USERNAME=@USERNAME,PASSWORD=@PASSWORD,LEVEL=@LEVEL where USERID=@USERID";
            SqlParameter[] paras ={
                                   new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@USERNAME",
                                         Value=mt.USERNAME},
                                      new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@PASSWORD",
                                         Value=mt.PASSWORD},  
                                      new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@LEVEL",
                                         Value=mt.LEVEL}  ,
                                      new SqlParameter()
                                      {DbType=DbType.String,ParameterName="@USERID",
                                         Value=mt.USERID}  
                                  };


            int Count = DbHelperSQL.ExecuteSql(sql, paras);
            return Count;
        }
        public int Insert_User(string username, string password, string level)
        {
            // USERID is not in the column list. The values are bound by position to indices 0 to 2
            // below.
            string sql = "insert into dbo.T_USER(USERNAME,PASSWORD,LEVEL)values(@USERNAME,@PASSWORD,@LEVEL)";
            
            SqlParameter[] paras ={
                                   new SqlParameter("@USERNAME",SqlDbType.Char,50),
                                        new SqlParameter("@PASSWORD",SqlDbType.Char,50),   
                                        new SqlParameter("@LEVEL",SqlDbType.Char,50)                                
                                  };
            paras[0].Value = username;
            paras[1].Value = password;
            paras[2].Value = level;

            int Count = DbHelperSQL.ExecuteSql(sql, paras);
            return Count;
        }

    }
}
