/*
 * Supplies the connection string used by all data-access calls, read once from the strconn app
 * setting.
 */
using System.Configuration;
namespace DAL
{
   public class SqlConnStr
   {
       /// <summary>
       /// A missing key leaves this null.
       /// </summary>
       private static readonly string strconn = ConfigurationManager.AppSettings["strconn"];//获得应用程序指定的键


       /// <summary>
       /// 返回连接字符串
       /// </summary>
       /// <returns></returns>
       public static string ReturnConnStr()
       {
           #region 数据库连接字符串
           //返回连接字符串
           return strconn;
           #endregion
       }
   }
}
