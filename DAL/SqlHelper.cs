/*
 * Runs stored procedures for the DAL classes. The two Select overloads fill a DataTable, and
 * Insert, Delete and Update return ExecuteNonQuery's row count. Every call creates its own
 * connection from SqlConnStr, opens it only around the work, and closes it again in finally, so
 * nothing is held between calls and no transaction spans two calls. A SqlException is rethrown as
 * a plain Exception with a message naming the operation and the original as InnerException, so
 * callers catch Exception rather than SqlException for database errors.
 */
using System;
using System.Collections.Generic;
//添加命名空间
using System.Data.SqlClient;
using System.Data;
namespace DAL
{
    public class SqlHelper
    {
        /// <summary>
        /// Because CommandType is StoredProcedure, _CommandText must be a procedure name, and the
        /// parameter names must match those the procedure declares.
        /// </summary>
        public static DataTable Select(SqlParameter[] _SqlParameter, string _CommandText)
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = SqlConnStr.ReturnConnStr();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = new SqlCommand();
            sda.SelectCommand.Connection = conn;
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
            sda.SelectCommand.CommandText = _CommandText;
            // A SqlParameter can belong to only one parameter collection, so callers build a fresh
            // array for each call; passing the same array to a second call would throw.
            sda.SelectCommand.Parameters.AddRange(_SqlParameter);
            DataTable tb = new DataTable();
            try
            {
                conn.Open();
                // The connection is opened before Fill, so Fill leaves it open and the explicit
                // Close is needed.
                sda.Fill(tb);
                conn.Close();
            }
            catch (SqlException e)
            {
                throw new Exception("检索数据发生错误", e);
            }
            finally
            {
                // Runs when Fill throws after Open and the Close in try was skipped; after a
                // successful fill the connection is already closed, so this does nothing.
                if (conn.State == ConnectionState.Open) conn.Close();
            }
            return tb;
        }

        /// <summary>
        /// Same as the overload above but adds no parameters, for procedures that take none.
        /// </summary>
        public static DataTable Select(string _CommandText)
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = SqlConnStr.ReturnConnStr();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = new SqlCommand();
            sda.SelectCommand.Connection = conn;
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
            sda.SelectCommand.CommandText = _CommandText;
            DataTable tb = new DataTable();
            try
            {
                conn.Open();
                sda.Fill(tb);
                conn.Close();
            }
            catch (SqlException e)
            {
                throw new Exception("检索数据发生错误", e);
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
            return tb;
        }
        public static int Insert(SqlParameter[] _SqlParameter, string _CommandText)
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = SqlConnStr.ReturnConnStr();
            SqlDataAdapter sda = new SqlDataAdapter();
            // The adapter only carries the command; ExecuteNonQuery runs the command directly, so
            // no DataTable or adapter update logic is used.
            sda.InsertCommand = new SqlCommand();
            sda.InsertCommand.Connection = conn;
            sda.InsertCommand.CommandType = CommandType.StoredProcedure;
            sda.InsertCommand.CommandText = _CommandText;
            sda.InsertCommand.Parameters.AddRange(_SqlParameter);
            // The initial 0 is never returned after a failure, because errors leave the method as
            // exceptions; the result is always ExecuteNonQuery's value.
            int count = 0;
            try
            {
                conn.Open();
                // This is the affected-row count as reported by SQL Server; it is -1 if the
                // procedure sets NOCOUNT ON.
                count = sda.InsertCommand.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException e)
            {
                throw new Exception("插入数据失败", e);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return count;
        }
        /// <summary>
        /// Same steps as Insert, through DeleteCommand and with its own error message.
        /// </summary>
        public static int Delete(SqlParameter[] _SqlParameter, string _CommandText)
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = SqlConnStr.ReturnConnStr();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.DeleteCommand = new SqlCommand();
            sda.DeleteCommand.Connection = conn;
            sda.DeleteCommand.CommandType = CommandType.StoredProcedure;
            sda.DeleteCommand.CommandText = _CommandText;
            sda.DeleteCommand.Parameters.AddRange(_SqlParameter);
            int count = 0;
            try
            {
                conn.Open();
                count = sda.DeleteCommand.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException e)
            {
                throw new Exception("删除数据失败", e);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return count;
        }
        /// <summary>
        /// 与数据库进行交互并返回读写数目
        /// </summary>
        /// <param name="_SqlParameter">存储过程中要添加的参数</param>
        /// <param name="_CommandText">执行存储过程的名称</param>
        /// <returns></returns>
        public static int Update(SqlParameter[] _SqlParameter, string _CommandText)
        {
            // Same steps as Insert, except that the connection string goes to the constructor
            // instead of being set afterwards, which has the same effect.
            SqlConnection conn = new SqlConnection(SqlConnStr.ReturnConnStr());
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.UpdateCommand = new SqlCommand();
            sda.UpdateCommand.Connection = conn;
            sda.UpdateCommand.CommandText = _CommandText;
            sda.UpdateCommand.CommandType = CommandType.StoredProcedure;
            sda.UpdateCommand.Parameters.AddRange(_SqlParameter);
            int count = 0;
            try
            {
                conn.Open();
                count = sda.UpdateCommand.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException e)
            {
                // As in the other methods, only SqlException is wrapped, with the original kept as
                // InnerException.
                throw new Exception("更新数据出错", e);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return count;
        }
    }
}
