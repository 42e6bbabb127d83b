/*
 * Reads and writes book rows by binding values from the BookModel held in Book to stored
 * procedures run through SqlHelper. Book must be set before calling Search, Insert, SearchBookID,
 * Update or Delete, because those read their parameter values from it. The Select overloads take
 * their inputs as arguments instead. Each call opens and closes its own connection, so no
 * connection or transaction is shared between calls. The two-argument Select is the only method
 * that builds its own SQL text, against table T_Book.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DAL;
namespace DAL
{
    public class DB_Book
    {
        //BookModel类里面存放了与Book信息相对应的变量；
        private PublicClass.BookModel _Book;
        /// <summary>
        /// Book属性,被其他类使用
        /// </summary>
        public PublicClass.BookModel Book
        {
            get{return _Book;}
            set{_Book=value;}
        }
        ///返回一个查询结果集
        public DataTable Search()
        {
            // Sends only ManID from the held Book to T_Book_SelectManID; the result is whatever
            // rows the procedure returns, possibly none.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@ManID",_Book.ManID), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Book_SelectManID");
            return dta;
        }
        /// <summary>
        /// 数据库中将图书信息检出并返回DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable Select()
        {
            // Passes no parameters, so the procedure alone decides which rows come back.
            DataTable dta = SqlHelper.Select("T_Book_Select");
            return dta;
        }
        /// <summary>
        /// 返回一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable Select(string id)
        {
            // Binds the argument to the same @ManID name that Search uses, but through a different
            // procedure, so a caller can look up by value without setting Book first.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@ManID",id), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Book_SelectID");
            return dta;
        }
        /// <summary>
        /// 跟据条件查询
        /// </summary>
        /// <param name="key"></param>
        /// <param name="se"></param>
        /// <returns></returns>
        public DataTable Select(string key, string se)
        {
            // Builds its own command text instead of calling SqlHelper, so it repeats SqlHelper's
            // open, fill, close and wrap steps here.
            SqlConnection sqlconn = new SqlConnection(SqlConnStr.ReturnConnStr());
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = new SqlCommand();
            sda.SelectCommand.Connection = sqlconn;
            // A column name cannot be sent as a SQL parameter, so it is wrapped in square brackets
            // with each ] doubled: se = "Book]Name" becomes [Book]]Name], and a null se becomes
            // [].
            string column = "[" + (se ?? "").Replace("]", "]]") + "]";
            // The wildcards are joined to @key inside SQL, so key "ab" matches any value
            // containing ab; a % or _ in the key still works as a LIKE wildcard.
            sda.SelectCommand.CommandText = "select * from T_Book where " + column + " like '%'+@key+'%'";//模糊查询
            // The parameter is declared NVarChar with size 12, which sets the length of the key
            // value sent.
            sda.SelectCommand.Parameters.Add("@key", SqlDbType.NVarChar, 12).Value = key;
            DataTable tb = new DataTable();
            try
            {
                sqlconn.Open();
                sda.Fill(tb);
                sqlconn.Close();
            }
            catch (SqlException e)
            {
                // Only SqlException is wrapped, with the original kept as InnerException; other
                // exceptions pass out unchanged.
                throw new Exception("检索数据发生错误", e);
            }
            finally
            {
                // Closes the connection when Open succeeded but Fill threw, because the Close
                // inside try is skipped in that case.
                if (sqlconn.State == ConnectionState.Open) sqlconn.Close();
            }
            return tb;
        }
        /// <summary>
        /// 向数据库中插入一条记录
        /// </summary>
        /// <returns></returns>
        public int Insert()
        {
            // BookID is not sent, so any identifier for the new row comes from the procedure or
            // the table; the return value is ExecuteNonQuery's count.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@ManID",_Book.ManID), 
                    new SqlParameter("@BookName",_Book.BookName),
                    new SqlParameter("@Writer",_Book.Writer)
                
                };
            int count = SqlHelper.Insert(Paras, "T_Book_Insert");
            return count;
        }
        public DataTable SearchBookID()
        {
            // Looks up by the held Book's BookID, the same key that Update and Delete send.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@BookID",_Book.BookID), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Book_SelectBookID");
            return dta;
        }
        public int Update()
        {
            // BookID selects the row, and BookName and Writer carry the new values; ManID is not
            // passed to this procedure.
            SqlParameter[] Paras = 
                { 
                           
                    new SqlParameter("@BookID",_Book.BookID),
                    new SqlParameter("@BookName",_Book.BookName),
                    new SqlParameter("@Writer",_Book.Writer)
                    
                    
                
                };
            int count = SqlHelper.Update(Paras, "T_Book_Update");
            return count;
        }
        public int Delete()
        {
            SqlParameter[] Paras = 
                { 
                           
                    new SqlParameter("@BookID",_Book.BookID) 
                    
                };
            // The returned count depends on how the procedure reports affected rows.
            int count = SqlHelper.Delete(Paras, "T_Book_Delete");
            return count;
        }
    }
}
