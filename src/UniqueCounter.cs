/*
 * Builds the next identifier for a named counter by running a stored procedure inside the caller's
 * transaction and formatting its result. Each returned row supplies a format string and a counter
 * number, which are combined into the returned text. On any failure the caller's transaction is
 * rolled back if it still has a connection, and a new exception carrying only the original message
 * is thrown.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace MiviVik
{
    public class UniqueCounter
    {
        #region Methods

        public static string GetUniqeCounter(CounterName counterName, DbTransaction dbTran)
        {
            Database db;
            DbCommand cmd;
            IDataReader dr;
            
            try
            {
                string Result = string.Empty;
                db = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (cmd = db.GetStoredProcCommand("usp_GetUniqueCounter"))
                {
                    db.AddInParameter(cmd, "@CounterName", DbType.String, counterName.ToString());                

                    dr = db.ExecuteReader(cmd, dbTran);

                    try
                    {
                        // With several rows only the last one's value is kept; with no rows the
                        // method returns an empty string.
                        while (dr.Read())
                        {
                            // The row's CFString is the format pattern: for example, "INV{0:0000}"
                            // with LastCounter 42 gives "INV0042".
                            Result = string.Format(dr["CFString"].ToString(), GenericConversion.ConvertToInt32(dr["LastCounter"].ToString()));
                        }
                        dr.Close();
                        return Result;
                    }
                    catch (Exception exception)
                    {
                        dr.Close();
                        // Rethrowing here sends control to the outer catch, which then performs
                        // the rollback.
                        throw new Exception(exception.Message);
                    }
                }
            }
            catch(Exception exception)
            {
                // A null transaction, or one without a connection, skips the rollback but still
                // rethrows.
                if(dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(exception.Message);
            }           
        }

        #endregion
    }
}
