/*
 * Business layer for books: each operation copies the Book model into the one shared DB_Book
 * instance, calls its data method, and then either turns the row count into a status code or fills
 * the model from the first returned row. Set Book before any call that uses it.
 */
using System.Data;
using DAL;
using PublicClass;

namespace BLL
{
  public class T_Book
  {
    private BookModel _Book;
    public BookModel Book
    {
      set { _Book = value; }
      get { return _Book; }
    }

    DB_Book book = new DB_Book();

    #region 数据库连通
    //按照某个键值选择所有书籍
    public DataTable SelectBook(string key)
    {
      return book.Select(key);
    }

    //联合选择
    public DataTable SelectBook(string key, string se)
    {
      return book.Select(key, se);
    }
    //选择所有书籍
    public DataTable SelectBook()
    {
      return book.Select();
    }

    //插入书籍
    public int InsertBook()
    {
      book.Book = _Book;
      int count;
      // Search runs with the same model first, so a matching book makes this return -1 before any
      // insert is tried.
      if (book.Search().Rows.Count > 0)
      {
        return -1;//表示该书已存在
      }
      count = book.Insert();
      if (count < 0)
      {
        return 0;//插入错误
      }
      return 1;//返回插入成功！
    }

    public void SelectBookID()
    {
      book.Book = _Book;
      // Expects at least one row, because Rows[0] throws on an empty table; columns 1 to 3 are
      // copied into the model by position.
      DataTable dt = book.SearchBookID();
      _Book.ManID = dt.Rows[0].ItemArray[1].ToString();
      _Book.BookName = dt.Rows[0].ItemArray[2].ToString();
      _Book.Writer = dt.Rows[0].ItemArray[3].ToString();
    }

    //修改书籍
    public int UpdateBook()
    {
      book.Book = _Book;
      int count = book.Update();
      if (count > 0)
      {
        return 1;
      }
      return 0;
    }

    //删除书籍 通过Manid执行删除操作
    public int DeleteBook()
    {
      book.Book = _Book;
      int count = book.Delete();
      if (count > 0)
      {
        return 1;
      }
      return 0;
    }
    #endregion
    //返回某种书籍的详细情况
    public DataTable ReturnBookDetail(string id)
    {
      V_BORROW vBORROW = new V_BORROW();
        return vBORROW.BookBorrow(id);
    }

    }
}
