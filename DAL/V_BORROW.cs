/*
 * Reads borrow data through stored procedures, building parameters from plain string arguments.
 * Unlike the DB_ classes it keeps no model, so no setup is needed before a call. Each method
 * returns a DataTable filled by SqlHelper.Select, which may have no rows.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DAL;
using PublicClass;
namespace DAL
{
    public class V_BORROW
    {
        public DataTable SelectBookReturn(string manid)
        {
            // The one-argument overload binds manid as @ID, while the two-argument form binds it
            // as @ManID for a different procedure.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@ID",manid),
                };
            DataTable dta = SqlHelper.Select(Paras, "V_Borrow_SelectReturnDate");
            return dta;
        }
        public DataTable SelectBookReturn(string manid, string cardid)
        {
            // Sends manid and cardid together, so V_Borrow_SelectDate receives both values.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@ManID",manid),
                    new SqlParameter("@CardID",cardid),
                };
            DataTable dta = SqlHelper.Select(Paras, "V_Borrow_SelectDate");
            return dta;
        }
        public DataTable ReaderBorrow(string id)
        {
            // Binds id as @ReaderID; BookBorrow differs only in parameter name and procedure.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@ReaderID",id), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "V_BORROW_Select");
            return dta;
        }
        public DataTable BookBorrow(string id)
        {
            // Binds id as @BookID to V_BORROW_Select2.
            SqlParameter[] Paras = 
                { 
                    new SqlParameter("@BookID",id), 
                
                };
            DataTable dta = SqlHelper.Select(Paras, "V_BORROW_Select2");
            return dta;
        }
    }
}
