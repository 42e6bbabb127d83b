/*
 * Checks and records borrowing and returning. Both methods first confirm the reader by CardID and
 * then the book by ManID, each through a new data object. They then read V_BORROW rows, where an
 * empty first column marks an open loan, and only after that write through the shared DB_Borrow.
 * The Borrow model must be set first.
 */
using System.Data;
using DAL;
using PublicClass;

namespace BLL
{
  public class T_Borrow
  {

    DB_Borrow borrow = new DB_Borrow();

    BorrowModel _Borrow;
    public BorrowModel Borrow
    {
      set { _Borrow = value; }
      get { return _Borrow; }
    }

    //==-1该读者不存在
    //==1该书不存在
    //==2不允许相同书的借出
    //==0操作失败
    public int BorrowBook()
    {
      DB_Reader reader = new DB_Reader();
      ReaderModel rSearch = new ReaderModel();
      rSearch.CardID = _Borrow.CardID;
      reader.Reader = rSearch;
      DataTable dtR = reader.Search();
      if (dtR.Rows.Count == 0)
      {
        return -1;//该读者不存在
      }
      DB_Book book = new DB_Book();
      BookModel bSearch = new BookModel();
      bSearch.ManID = _Borrow.ManID;
      book.Book = bSearch;
      dtR = book.Search();
      if (dtR.Rows.Count == 0)
      {
        return 1;//书不存在
      }

      //查询看是否有相同的可用书
      V_BORROW query = new V_BORROW();
      dtR = query.SelectBookReturn(_Borrow.ManID);
      for (int i = 0; i < dtR.Rows.Count; i++)
      {
        // DBNull.ToString() is also "", so a null first column counts as an open loan and blocks
        // the borrow with 2.
        if (dtR.Rows[i].ItemArray[0].ToString()=="")
        {
          return 2;//存在相同的书
        }
      }
      //插入数据
      borrow.Borrow = _Borrow;
      int count = borrow.Insert();
      if (count > 0)
        return 3;//借书成功
      else
        return 0;
    }

    //没归还 -1该读者不存在
    //0执行失败
    //1该书不存在
    //2无相同借书记录
    //3执行还书操作
    public int ReturnBook()
    {
      DB_Reader reader = new DB_Reader();
      ReaderModel rSearch = new ReaderModel();
      rSearch.CardID = _Borrow.CardID;
      reader.Reader = rSearch;
      DataTable dtR = reader.Search();
      if (dtR.Rows.Count == 0)
      {
        return -1;//该读者不存在
      }
      DB_Book book = new DB_Book();
      BookModel bSearch = new BookModel();
      bSearch.ManID = _Borrow.ManID;
      book.Book = bSearch;
      dtR = book.Search();
      if (dtR.Rows.Count == 0)
      {
        return 1;//书不存在
      }

      //查询看是否有相同的可用书
      V_BORROW query = new V_BORROW();
      dtR = query.SelectBookReturn(_Borrow.ManID, _Borrow.CardID);
      // Only the first matching row triggers the update, and its count decides between 3 and 0 at
      // once.
      for (int i = 0; i < dtR.Rows.Count; i++)
      {
        if (dtR.Rows[i].ItemArray[0].ToString() == "")
        {
          borrow.Borrow = _Borrow;
          int count = borrow.Update();
          if (count > 0)
            return 3;//还书成功
          return 0;
        }
      }
      return 2;//所在键值不存在
    }

  }

}
