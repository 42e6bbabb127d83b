/*
 * Reads and writes reader rows by binding values from the ReaderModel held in Reader to stored
 * procedures run through SqlHelper. Reader must be set before calling Search, Insert,
 * SearchReaderID, Update or Delete, because those read their values from it. The Select overloads
 * take arguments instead. Every call opens and closes its own connection. The two-argument Select
 * is the only method that builds SQL text itself, against table T_Reader.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DAL;
namespace DAL
{
    public class DB_Reader
    {
        //ReaderModel类里面存放了与Reader信息相对应的变量；
        private PublicClass.ReaderModel _Reader;
        /// <summary>
        /// Reader属性,被其他类使用
        /// </summary>
        public PublicClass.ReaderModel Reader
        {
            get { return _Reader; }
            set { _Reader = value; }
        }
        ///返回一个查询结果集
        public DataTable Search()
        {
            // Sends only CardID from the held Reader, to T_Reader_Search.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@CardID",_Reader.CardID), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Reader_Search");
            return dta;
        }
        /// <summary>
        /// 数据库中将读者信息检出并返回DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable Select()
        {
            // Takes no parameters; T_Reader_SelectAll alone decides which rows are returned.
            DataTable dta = SqlHelper.Select("T_Reader_SelectAll");
            return dta;
        }
        /// <summary>
        /// 返回一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable Select(string id)
        {
            // Takes the card number as an argument, so no Reader has to be set; the returned table
            // may have no rows.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@CardID",id), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Reader_SelectCardID");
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
            // Runs its own command text outside SqlHelper, but with the same connection handling.
            SqlConnection sqlconn = new SqlConnection(SqlConnStr.ReturnConnStr());
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = new SqlCommand();
            sda.SelectCommand.Connection = sqlconn;
            // The column name is bracketed and any ] is doubled, because identifiers cannot be
            // parameters: se = "Tel" gives [Tel], and se = "a]b" gives [a]]b].
            string column = "[" + (se ?? "").Replace("]", "]]") + "]";
            // Concatenating '%' on both sides of @key in SQL makes this a substring match, so key
            // "13" finds any value containing 13.
            sda.SelectCommand.CommandText = "select * from T_Reader where " + column + " like '%'+@key+'%'";//模糊查询
            // The key is sent as NVarChar declared with size 12.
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
                // Wraps only SqlException and keeps it as InnerException; other exception types
                // are not caught.
                throw new Exception("检索数据发生错误", e);
            }
            finally
            {
                // Needed when Fill throws after Open, since the Close in try does not run then.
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
            // Sends CardID, ReaderName and Tel; ReaderID is not sent, so its value for the new row
            // is not supplied here.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@CardID",_Reader.CardID), 
                    new SqlParameter("@ReaderName",_Reader.ReaderName),
                    new SqlParameter("@Tel",_Reader.Tel)
                
                };
            int count = SqlHelper.Insert(Paras, "T_READER_Insert");
            return count;
        }
        public DataTable SearchReaderID()
        {
            // Looks up by ReaderID, the key that Update and Delete also send.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@ReaderID",_Reader.ReaderID), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "T_Reader_SelectReaderID");
            return dta;
        }
        public int Update()
        {
            // ReaderID selects the row, and only ReaderName and Tel are passed as new values;
            // CardID is not sent.
            SqlParameter[] Paras = 
                { 
                           
                    new SqlParameter("@ReaderID",_Reader.ReaderID),
                    new SqlParameter("@ReaderName",_Reader.ReaderName),
                    new SqlParameter("@Tel",_Reader.Tel)
                    
                    
                
                };
            int count = SqlHelper.Update(Paras, "T_Reader_Update");
            return count;
        }
        public int Delete()
        {
            SqlParameter[] Paras = 
                { 
                           
                    new SqlParameter("@ReaderID",_Reader.ReaderID) 
                    
                };
            // Returns the count from ExecuteNonQuery, as reported by the procedure.
            int count = SqlHelper.Delete(Paras, "T_Reader_Delete");
            return count;
        }
    }
}
