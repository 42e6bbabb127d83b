/*
 * Writes borrow records by binding values from the BorrowModel held in Borrow to the T_BORROW
 * procedures through SqlHelper; Borrow must be assigned before either call.
 */
using System.Data.SqlClient;
using DAL;
using PublicClass;
namespace DAL
{
    public class DB_Borrow
    {
        private BorrowModel _Borrow;
        public BorrowModel Borrow
        {
            get { return _Borrow; }
            set { _Borrow = value; }
        }
        /// <summary>
        /// 向数据库中插入一条记录
        /// </summary>
        /// <returns></returns>
        public int Insert()
        {
            // Records a loan as a CardID and ManID pair together with its BorrowDate.
            SqlParameter[] Paras = 
                { 
                
                    new SqlParameter("@CardID",_Borrow.CardID), 
                    new SqlParameter("@ManID",_Borrow.ManID),
                    new SqlParameter("@BorrowDate",_Borrow.BorrowDate)
                
                };
            int count = SqlHelper.Insert(Paras, "T_BORROW_Insert");
            return count;
        }
        public int Update()
        {
            // Sends the same CardID and ManID pair with ReturnDate; which row the procedure
            // matches is decided in SQL.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@CardID",_Borrow.CardID), 
                    new SqlParameter("@ManID",_Borrow.ManID),
                    new SqlParameter("@ReturnDate",_Borrow.ReturnDate)
                
                };
            int count = SqlHelper.Update(Paras, "T_BORROW_Update");
            return count;
        }
    }
}
