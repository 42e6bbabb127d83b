/*
 * Handles administrator accounts by binding values from the UserModel held in User to T_User
 * stored procedures through SqlHelper, with one connection per call. Every method except the
 * SelectUser overloads reads from User, so User must be assigned before those calls.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using PublicClass;
using DAL;
namespace DAL
{
    public class DB_User
    {
        private UserModel _User;

        public UserModel User
        {
            get { return _User; }
            set { _User = value; }
        }
        #region 数据处理 TLogin

        public DataTable LoginSelect()
        {
            // Only UserName is sent; no password value reaches the procedure from this method.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@UserName",_User.UserName), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_User_Select");

            return dta;
        }

        //向数据库中插入一个管理员
        public int InsertUser()
        {
            // The password is bound as @UserPwd here but as @PassWord in UpdateUser; each name has
            // to match its own procedure's declared parameter.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@UserName",_User.UserName),
                    new SqlParameter("@UserPwd",_User.PassWord),
                    new SqlParameter("@Level",_User.Level)
                
                };
            int count = SqlHelper.Insert(Paras, "T_User_Insert");
            return count;

        }

        //将数据库中的管理员检索出来
        public DataTable SelectUser()
        {
            // Passes no parameters; the procedure decides which rows are returned.
            DataTable dta = SqlHelper.Select("T_User_SelectAll");
            return dta;
        }

        //检索某一个管理员
        public DataTable SelectUser(string id)
        {
            // The argument is bound to @UserName, so this lookup is by name.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@UserName",id), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_User_SelectUser");
            return dta;
        }
        //删除
        public int DeleteUser()
        {
            // DeleteUser and UpdateUser send UserID as @ID, while SearchUserID sends it as
            // @UserID.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@ID",_User.UserID) 
                    };
            int count = SqlHelper.Delete(Paras, "T_User_DeleteUser");
            return count;
        }
        //修改表
        public int UpdateUser()
        {
            // UserName is not sent, so only PassWord and Level are supplied for the user with that
            // ID.
            SqlParameter[] Paras = 
                {
                    new SqlParameter("@ID",_User.UserID), 
                    new SqlParameter("@PassWord",_User.PassWord), 
                    new SqlParameter("@Level",_User.Level) 
                    };
            int count = SqlHelper.Update(Paras, "T_User_UpdateUser");
            return count;

        }

        public DataTable SearchUserID()
        {
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@UserID",_User.UserID), 
                
                };
            // Returns the procedure's rows for that UserID, possibly none.
            DataTable dta = SqlHelper.Select(Paras, "T_User_SearchUserID");
            return dta;
        }
        #endregion
    }
}
