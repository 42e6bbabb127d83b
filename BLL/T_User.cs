/*
 * Handles login, registration, update and removal of users. The User model is copied into a shared
 * DB_User before each call, and login and detail lookups write fields from the first returned row
 * back into that same model.
 */
using System;
using System.Data;
using DAL;
using PublicClass;


namespace BLL
{
  public class T_User
  {
    private UserModel _User;
    public UserModel User
    {
      set { _User = value; }
      get { return _User; }
    }

    DB_User user = new DB_User();

    /// <summary>
    /// Login result codes that UserLogin casts to int; 100 is kept apart from the -1 used for a
    /// missing user.
    /// </summary>
    public enum UserLoginKey
    {
      OK = 0,
      Nonentity = -1,
      PassWordError = 100,
    }

    #region 与用户数据库连通
    //查询登录信息
    public int UserLogin()
    {
      user.User = _User;
      DataTable dt = user.LoginSelect();
      string str_ps;
      if (dt.Rows.Count == 0)
      {
        return (int)UserLoginKey.Nonentity;//无实体！   -1
      }
      str_ps = _User.PassWord;
      // A plain ordinal, case-sensitive string comparison against the stored PassWord column.
      if (str_ps != dt.Rows[0]["PassWord"].ToString())
      {
        return (int)UserLoginKey.PassWordError;//密码错误  100
      }
      // int.Parse throws if UserID is not a whole number, so a login whose password matched can
      // still fail here.
      _User.UserID = int.Parse(dt.Rows[0]["UserID"].ToString());
      _User.Level = dt.Rows[0]["Level"].ToString();
      return (int)UserLoginKey.OK;//登录成功返回 0
    }

    //注册用户
    public int UserInsert()
    {
      user.User = _User;
      DataTable dt = user.LoginSelect();
      if (dt.Rows.Count > 0)
      {
        return -1;//该实体已存在！
      }
      int count = 0;
      // Any exception from the insert is wrapped, with the original kept as its inner exception;
      // the duplicate check above is outside the try.
      try
      {
        count = user.InsertUser();
        if (count > 0)
        {
          count = 1;
        }
        else
          count = 0;
      }
      catch (Exception e)
      {
        throw new Exception("用户信息有误", e);
      }
      return count;
    }

    //查询用户读者 通过用户ID执行查询操作[无参数返回所有用户]
    public DataTable UserSelect(string id)
    {
      return user.SelectUser(id);
    }
    public DataTable UserSelect()
    {
      return user.SelectUser();
    }

    //注销删除用户信息 通过用户ID执行操作
    public int UserDelete()
    {
      int count = 0;
      int i = 0;
      user.User = _User;
      i = user.DeleteUser();
      if (i > 0)
      {
        count = 1;
      }
      else
        count = 0;
      return count;
    }

    //修改用户信息 --基本信息 通过用户ID执行操作
    public int UserUpdate()
    {
      int count = 0;
      user.User = _User;
      // A Level of "-1" stops the update and returns 0, even though the model has already been
      // handed to the data object.
      if (_User.Level == "-1")
        return 0;
      count = user.UpdateUser();
      if (count > 0)
      {
        return 1;
      }
      
      return 0;
    }
    #endregion

    //查询详细用户信息
    public void SelectUserID()
    {
      user.User = _User;
      DataTable dt = user.SearchUserID();
      _User.UserName = dt.Rows[0].ItemArray[1].ToString();
      _User.PassWord = dt.Rows[0].ItemArray[2].ToString();
      _User.Level = dt.Rows[0].ItemArray[3].ToString();
    }
  }
}
