/*
 * Business layer for readers, built like the book one. The Reader model is copied into one shared
 * DB_Reader before each write or lookup, write counts become 1 or 0, and a card that already
 * exists gives -1 on insert.
 */
using System.Data;
using DAL;
using PublicClass;

namespace BLL
{
  public class T_Reader
  {
    private ReaderModel _Reader;
    public ReaderModel Reader
    {
      set { _Reader = value; }
      get { return _Reader; }
    }

    DB_Reader read = new DB_Reader();

    #region 数据库连通
    //按照某个键值选择所有读者
    public DataTable SelectReader(string id)
    {
      return read.Select(id);
    }

    //联合选择
    public DataTable SelectReader(string re, string key)
    {
      // The arguments reach the data layer in reversed order: key first, then re.
      return read.Select(key, re);
    }

    //选择所有读者
    public DataTable SelectReader()
    {
      return read.Select();
    }

    //插入读者
    public int InsertReader()
    {
      read.Reader = _Reader;
      int count;
      if (read.Search().Rows.Count > 0)
      {
        return -1;//表示该卡已存在
      }
      count = read.Insert();
      if (count < 0)
      {
        return 0;//插入错误
      }
      return 1;//返回插入成功！
    }

    public void SelectReaderID()
    {
      read.Reader = _Reader;
      // Needs at least one row; columns 1 to 3 fill CardID, ReaderName and Tel by position, so
      // column order matters.
      DataTable dt = read.SearchReaderID();
      _Reader.CardID = dt.Rows[0].ItemArray[1].ToString();
      _Reader.ReaderName = dt.Rows[0].ItemArray[2].ToString();
      _Reader.Tel = dt.Rows[0].ItemArray[3].ToString();
    }

    //修改读者
    public int UpdateReader()
    {
      read.Reader = _Reader;
      int count = read.Update();
      if (count > 0)
      {
        return 1;
      }

      return 0;
    }

    //删除读者
    public int DeleteReader()
    {
      read.Reader = _Reader;
      int count = read.Delete();
      if (count > 0)
      {
        return 1;
      }
      return 0;
    }
    #endregion

    //返回某个读者借书详细情况
    public DataTable ReturnReaderDetail(string id)
    {
      // The detail comes from the borrow view, not from DB_Reader.
      V_BORROW vBORROW = new V_BORROW();
      return vBORROW.ReaderBorrow(id);
    }
  }
}
