/*
 * Runs the usp_Report_WhoIsWho stored procedure with five string filters and returns every result
 * set it produces as one DataSet.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace MiviVik
{
    public static class ReportManager
    {
        public static DataSet GetWhoIsWho(string OfficeCode,string EmployeeCode, string DepartmentName, string EmploymentType, string Designation)
        {
            try
            {

                // The connection is resolved by the configured name "TellaVexDatabase", which
                // must exist in the connection strings.
                Database dbObj = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                // Disposing the command at the end of the using block does not affect the result,
                // because ExecuteDataSet has already filled the DataSet and closed its connection.
                using (DbCommand cmdObj = dbObj.GetStoredProcCommand("usp_Report_WhoIsWho"))
                {

                    dbObj.AddInParameter(cmdObj, "@OfficeCode", DbType.String, OfficeCode);
                    dbObj.AddInParameter(cmdObj, "@EmployeeCode", DbType.String, EmployeeCode);
                    dbObj.AddInParameter(cmdObj, "@DepartmentName", DbType.String, DepartmentName);
                    dbObj.AddInParameter(cmdObj, "@EmploymentType", DbType.String, EmploymentType);
                    dbObj.AddInParameter(cmdObj, "@Designation", DbType.String, Designation);
                    return dbObj.ExecuteDataSet(cmdObj);
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception that carries only the message, so callers lose the
                // original exception type and stack trace.
                throw new Exception(ex.Message);
            }
        }
    }

}
