/*
 * Serves as the application's static data-access layer. Most public methods turn their arguments
 * into named, typed parameters of one fixed stored procedure, or of SQL text the caller supplies
 * to the scalar helpers. They return a DataSet, a single DataRow or DataTable, a Boolean output
 * parameter or one converted scalar. Many public methods only forward to a private lower-case twin
 * with the same arguments, so the behaviour lives in the twin. The class keeps no fields, so calls
 * need no set-up or order. "Nothing found" differs by method: an unchecked DataSet, null,
 * String.Empty, Guid.Empty, zero, or an exception with a fixed message.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace MiviVik
{
    /// <summary>
    /// Every method opens its own Database from the "TellaVexDatabase" configuration entry and
    /// runs one stored procedure or SQL text. Most methods catch the failure and rethrow a new
    /// plain Exception that carries only the message, so callers lose the original exception type
    /// and stack trace. Methods that catch only DbException let configuration and cast errors
    /// through unchanged.
    /// </summary>
    public static class InformationManager
    {
        /// <summary>
        /// Public entry point for the generic single-row lookup. It adds nothing to getDataRow, so
        /// a missing row raises an exception here rather than returning null as GetEmployeeRow
        /// does.
        /// </summary>
        public static DataRow GetDataRow(String TableName, String PKFieldName, String PKFieldValue)
        {
            return getDataRow(TableName, PKFieldName, PKFieldValue);
        }

        /// <summary>
        /// Looks up one row in any table by naming the table, the key column and the key value, all
        /// sent as strings to usp_Get_DataRow, which decides how they are combined. Only the first
        /// row of the first result set is returned, so if a key matches two rows the second is
        /// dropped, in whatever order the procedure emits them. The returned DataRow still points
        /// at its DataTable, so callers can inspect row.Table.Columns to see which columns that
        /// table supplied.
        /// </summary>
        private static DataRow getDataRow(String TableName, String PKFieldName, String PKFieldValue)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                // The using block disposes the command once the DataSet is filled. The returned
                // DataRow stays readable afterwards because a DataSet is an in-memory copy that
                // does not depend on the command.
                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_DataRow"))
                {
                    // The table and column names are bound as parameter values rather than joined
                    // into command text in this method, so whatever is done with those names
                    // happens inside the procedure.
                    objDatabase.AddInParameter(objCommand, "@TableName", DbType.String, TableName);
                    objDatabase.AddInParameter(objCommand, "@PKFieldName", DbType.String, PKFieldName);
                    // The key value is always bound as DbType.String, even when the key column
                    // holds a GUID or a number. A GUID key must therefore be passed in its text
                    // form, and any type conversion takes place on the server.
                    objDatabase.AddInParameter(objCommand, "@PKFieldValue", DbType.String, PKFieldValue);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    // The three checks cover a null DataSet, a procedure that returned no result
                    // set at all, and a first result set with zero rows. Tables after the first
                    // are never looked at.
                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }
                    else
                    {
                        // Reaching here means no row came back. The catch just below catches this
                        // exception and rethrows it with the same text, so callers see exactly
                        // this message whether the key was missing or the procedure produced no
                        // result set.
                        throw new Exception("Please contact to admin !");
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches both database failures and the not-found exception thrown above, so the
                // caller cannot tell the two apart by exception type, only by message text.
                throw new Exception(ex.Message);
            }
        }

        public static Guid GetUniqueIdentifier(String SQLQuery, String SQLParam)
        {
            // Guid.Empty is the answer whenever ExecuteScalar yields null. Callers therefore
            // cannot tell "no row" apart from a row whose stored value equals Guid.Empty.
            Guid GuidResult = Guid.Empty;
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                // The statement runs exactly as written. ExecuteScalar keeps only the first column
                // of the first row and discards every other column and row, so a query returning
                // several rows silently yields the first one.
                DbCommand objCommand = objDatabase.GetSqlStringCommand(SQLQuery);

                // Trim removes leading and trailing white space before binding, so " A12 " is sent
                // as "A12". A null SQLParam throws NullReferenceException right here, before any
                // database call, and the catch turns it into a plain Exception.
                objDatabase.AddInParameter(objCommand, "@SQLParam", DbType.String, SQLParam.Trim());

                Object result = objDatabase.ExecuteScalar(objCommand);

                // ExecuteScalar returns null only when there is no row. A SQL NULL arrives as
                // DBNull.Value, passes this test, and is handed on as the empty string that
                // DBNull.ToString produces.
                if (result != null)
                {
                    // The scalar is converted through its text form. A uniqueidentifier column and
                    // a string column holding a GUID therefore take the same route through
                    // GenericConversion.ConvertToGUID.
                    GuidResult = GenericConversion.ConvertToGUID(result.ToString());
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // A single exit serves both the success path and the no-row path, which leaves
            // GuidResult at its initial Guid.Empty.
            return GuidResult;
        }

        public static String GetValueFromID(String SQLQuery, Guid SQLParam)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                DbCommand objCommand = objDatabase.GetSqlStringCommand(SQLQuery);

                // The GUID is bound as DbType.Guid exactly as given. No check on its value is made
                // here, so the result depends entirely on what the SQL text does with it.
                objDatabase.AddInParameter(objCommand, "@SQLParam", DbType.Guid, SQLParam);

                Object result = objDatabase.ExecuteScalar(objCommand);

                if (result != null)
                {
                    // ToString on the scalar formats numbers and dates with the current culture. A
                    // decimal 1.5, for example, becomes "1,5" under a culture whose decimal
                    // separator is a comma, so any caller that parses the text back must use the
                    // same culture.
                    return result.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed connection or a syntax error in SQLQuery, ends
                // here and yields String.Empty. No error ever reaches the caller of this method.
                return String.Empty;
            }
        }

        public static String GetValueFromValue(String SQLQuery, String SQLParam)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                DbCommand objCommand = objDatabase.GetSqlStringCommand(SQLQuery);

                // A null SQLParam goes straight to AddInParameter instead of failing on Trim as it
                // does in GetUniqueIdentifier. If that leads to any exception, the catch below
                // swallows it as well.
                objDatabase.AddInParameter(objCommand, "@SQLParam", DbType.String, SQLParam);

                Object result = objDatabase.ExecuteScalar(objCommand);

                if (result != null)
                {
                    return result.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            catch (Exception)
            {
                // As in GetValueFromID, a failure and an empty result both come back as
                // String.Empty. A caller that needs to detect errors cannot do so through this
                // method.
                return String.Empty;
            }
        }

        /// <summary>
        /// Parameterless overload that runs the SQL text as given and converts the first column of
        /// the first row into a Guid. Unlike the two-argument overload, it swallows every exception
        /// thrown while connecting, executing or converting. Guid.Empty therefore covers no row and
        /// all failures alike.
        /// </summary>
        public static Guid GetUniqueIdentifier(String SQLQuery)
        {
            Guid GuidResult = Guid.Empty;

            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                // Nothing is bound to this command, so the text must be complete on its own. Any
                // values it needs must already be written into the string by the caller.
                DbCommand objCommand = objDatabase.GetSqlStringCommand(SQLQuery);

                Object result = objDatabase.ExecuteScalar(objCommand);

                if (result != null)
                {
                    GuidResult = GenericConversion.ConvertToGUID(result.ToString());
                }
            }
            catch (Exception)
            {

            }

            // Reached both after success and after a swallowed exception. In the second case
            // GuidResult still holds its initial Guid.Empty.
            return GuidResult;
        }

        /// <summary>
        /// Returns the first cell of the first row that usp_Get_MenuName produces for a page name
        /// and a project name, or String.Empty when no row comes back. A SQL NULL in that cell also
        /// yields String.Empty, because DBNull.ToString returns an empty string.
        /// </summary>
        public static String GetMenuName(String PageName, String ProjectName)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuName"))
                {
                    objDatabase.AddInParameter(objCommand, "@PageName", DbType.String, PageName);
                    objDatabase.AddInParameter(objCommand, "@ProjectName", DbType.String, ProjectName);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // Rows[0][0] reads column position 0, not a named column. The value
                        // returned therefore depends on the column order of the procedure's first
                        // result set.
                        return dsData.Tables[0].Rows[0][0].ToString();
                    }
                    else
                    {
                        // A missing menu row is returned as an empty string rather than raised as
                        // an exception, which is the opposite of getDataRow's handling of a
                        // missing row.
                        return String.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same shape as GetMenuName, run against usp_Get_MenuNameWithParentMenuName: the first
        /// cell of the first row as text, String.Empty when there is no row, and database failures
        /// rethrown as a plain Exception.
        /// </summary>
        public static String GetMenuNameWithParentMenuName(String PageName, String ProjectName)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuNameWithParentMenuName"))
                {
                    objDatabase.AddInParameter(objCommand, "@PageName", DbType.String, PageName);
                    objDatabase.AddInParameter(objCommand, "@ProjectName", DbType.String, ProjectName);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // Only cell 0 is copied. Any combination of names that the procedure puts
                        // in that cell reaches the caller unchanged, and extra columns are
                        // ignored.
                        return dsData.Tables[0].Rows[0][0].ToString();
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_MenuMaster without parameters and returns the DataSet exactly as filled. No
        /// null or row-count check is made, so callers must test Tables.Count and Rows.Count
        /// themselves.
        /// </summary>
        public static DataSet GetMenuMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuMaster"))
                {
                    // Returning from inside the using block still disposes the command before the
                    // DataSet reaches the caller, which is fine because the DataSet holds its own
                    // copy of the rows.
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the menu list for one project name and one employee GUID through
        /// usp_Get_MenuList. The whole DataSet, with every result set the procedure emits, is
        /// returned without any row check.
        /// </summary>
        public static DataSet GetMenuList(String ProjectName, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuList"))
                {
                    objDatabase.AddInParameter(objCommand, "@ProjectName", DbType.String, ProjectName);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns usp_Get_RoleMaster's result sets as filled. The method takes no input, so every
        /// call sends an identical request.
        /// </summary>
        public static DataSet GetRoleMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_RoleMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same no-parameter pattern as GetRoleMaster, against usp_Get_ActiveRole. Any narrowing to
        /// active roles must come from the procedure, since nothing here filters rows.
        /// </summary>
        public static DataSet GetActiveRole()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ActiveRole"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_ProjectName with no parameters and returns its DataSet. Despite the
        /// singular name, the result may hold any number of rows, and nothing here picks one.
        /// </summary>
        public static DataSet GetProjectName()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ProjectName"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Fetches usp_Get_MenuListForRoleMapping for a project name and a role GUID and returns
        /// the result whole. An unknown RoleID shows up as whatever the procedure returns for it,
        /// not as an error raised here.
        /// </summary>
        public static DataSet GetMenuListForRoleMapping(String ProjectName, Guid RoleID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuListForRoleMapping"))
                {
                    objDatabase.AddInParameter(objCommand, "@ProjectName", DbType.String, ProjectName);
                    objDatabase.AddInParameter(objCommand, "@RoleID", DbType.Guid, RoleID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Counterpart of GetMenuListForRoleMapping keyed by an employee GUID instead of a role,
        /// through usp_Get_MenuListForEmployeeMapping. The same unchecked return applies.
        /// </summary>
        public static DataSet GetMenuListForEmployeeMapping(String ProjectName, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_MenuListForEmployeeMapping"))
                {
                    objDatabase.AddInParameter(objCommand, "@ProjectName", DbType.String, ProjectName);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the first row from usp_Get_EmployeeMasterRow for one employee GUID, or null when
        /// the procedure yields no row. Callers must null-check the result, whereas GetDataRow
        /// throws in the same situation.
        /// </summary>
        public static DataRow GetEmployeeRow(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmployeeMasterRow"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    // CommandTimeout counts seconds, so 999999 lets this call wait about 11.6 days
                    // (999999 / 86400) instead of the 30-second default that SqlClient commands
                    // start with. The same value recurs in several methods below.
                    objCommand.CommandTimeout = 999999;

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }

                    // null covers an unknown employee, an empty first result set and a procedure
                    // that returned no result set at all.
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same lookup shape and long timeout as GetEmployeeRow, but against
        /// usp_Get_EmployeeDetailRow. It returns the first row of the first result set, or null.
        /// </summary>
        public static DataRow GetEmployeeDetail(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmployeeDetailRow"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    // Same 999999-second wait as in GetEmployeeRow. A slow or blocked procedure
                    // holds the calling thread for that long before a timeout error is raised.
                    objCommand.CommandTimeout = 999999;

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_HolidayList for an integer Years value. It returns the whole DataSet only
        /// when the first table has at least one row, and null otherwise. Only the first table is
        /// tested, so a DataSet whose first table is empty becomes null even if a later table holds
        /// rows.
        /// </summary>
        public static DataSet GetHolidayList(int Years)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_HolidayList"))
                {
                    // Years is passed as given, with no range check here. Zero or a negative
                    // number reaches the procedure unchanged.
                    objDatabase.AddInParameter(objCommand, "@Years", DbType.Int32, Years);

                    objCommand.CommandTimeout = 999999;

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // The DataSet is returned whole, including any later tables, once the
                        // first table has passed the row check.
                        return dsData;
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetPlanner(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_Planner"))
                {
                    objDatabase.AddInParameter(objCommand, "@UserID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetDashboardEvent(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Dashboard_Event"))
                {
                    objDatabase.AddInParameter(objCommand, "@UserID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_BlogsCurrentDateOnly for one user GUID with the 999999-second timeout. No
        /// date is sent from here, so any restriction to the current date is applied by the
        /// procedure using the server's clock.
        /// </summary>
        public static DataSet GetBlogsCurrentDateOnly(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_BlogsCurrentDateOnly"))
                {
                    // The order of setting CommandTimeout and adding parameters does not matter.
                    // The timeout only has to be set before ExecuteDataSet runs.
                    objCommand.CommandTimeout = 999999;
                    objDatabase.AddInParameter(objCommand, "@UserID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetBlogsForDashboard(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_BlogsDashboard"))
                {
                    objCommand.CommandTimeout = 999999;
                    objDatabase.AddInParameter(objCommand, "@UserID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads the worksheet named Sheet1 from the workbook at path into a DataTable through OLE
        /// DB, without using the TellaVexDatabase connection. The UseMicrosoftJet app setting picks
        /// the provider, and the first sheet row supplies the column names. Any failure, from a
        /// missing setting to an absent file or sheet, reaches the caller as a plain Exception
        /// carrying only the message.
        /// </summary>
        public static DataTable GetExcelData(String path)
        {
            try
            {
                string strConnectionString = String.Empty;
                // AppSettings returns null for a missing UseMicrosoftJet key, and calling ToString
                // on that null throws NullReferenceException, which the outer catch turns into a
                // plain Exception. When the key exists, its text is interpreted by
                // GenericConversion.ConvertToBoolean.
                if (GenericConversion.ConvertToBoolean(ConfigurationManager.AppSettings["UseMicrosoftJet"].ToString()))
                {
                    // Jet 4.0 with Extended Properties "Excel 8.0" opens the older binary workbook
                    // format. HDR=YES makes the provider treat the first sheet row as column
                    // names, so a sheet headed Code and Name gives DataTable columns Code and
                    // Name, and the header row is not returned as data.
                    strConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + path + @";Extended Properties=""Excel 8.0;HDR=YES;""";
                }
                else
                {
                    // The ACE 12.0 provider is used whenever the setting converts to false. If
                    // that provider is not registered on the machine, Open throws
                    // InvalidOperationException, which skips the inner OleDbException handler and
                    // is wrapped by the outer catch instead.
                    strConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;" + "Data Source=" + path + @";Extended Properties=""Excel 12.0;HDR=YES;""";
                }

                OleDbConnection conexcel;

                // [Sheet1$] addresses the whole worksheet named Sheet1. A workbook whose sheet has
                // any other name fails at Fill with an OleDbException.
                string strExcelCmd = "Select * from [Sheet1$]";

                // The table is created before connecting, so a sheet that has headers but no data
                // rows still returns a table with columns and zero rows.
                DataTable tblExcelData = new DataTable();

                using (conexcel = new OleDbConnection(strConnectionString))
                {
                    try
                    {
                        // Open sits inside the inner try, so an OleDbException from a missing or
                        // locked file is handled by the same catch as one raised during Fill.
                        conexcel.Open();

                        using (OleDbDataAdapter conexceldapt = new OleDbDataAdapter(strExcelCmd, conexcel))
                        {
                            // Fill adds one DataColumn per sheet column and one DataRow per data
                            // row. The adapter is disposed straight after, leaving the data only
                            // in tblExcelData.
                            conexceldapt.Fill(tblExcelData);
                        }
                    }
                    catch (OleDbException exOLE)
                    {
                        // The OleDbException is rewrapped here and then again by the outer catch.
                        // The caller still receives the provider's original message text, but as a
                        // plain Exception.
                        throw new Exception(exOLE.Message);
                    }
                    finally
                    {
                        // Close runs whether Fill succeeded or threw. The using block then
                        // disposes a connection that is already closed.
                        conexcel.Close();
                    }

                    // The table is returned after the connection has been closed. It holds
                    // disconnected data and stays usable.
                    return tblExcelData;
                }
            }
            catch (Exception ex)
            {
                // Also catches the NullReferenceException from a missing app setting, errors that
                // are not OleDbException, and the exception rethrown by the inner handler.
                throw new Exception(ex.Message);
            }
        }

        public static Boolean IsAuthentication(String LoginID, String Password)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Validate_EmployeeLogin"))
                {
                    objDatabase.AddInParameter(objCommand, "@LoginID", DbType.String, LoginID);
                    objDatabase.AddInParameter(objCommand, "@Password", DbType.String, Password);
                    // The size 0 has no effect for a fixed-width Boolean. The parameter is
                    // output-only, so its value is whatever the procedure assigns to it.
                    objDatabase.AddOutParameter(objCommand, "@Result", DbType.Boolean, 0);

                    // ExecuteNonQuery is enough because only the output parameter matters. Output
                    // values can only be read after the command has finished, which is why
                    // GetParameterValue comes next.
                    objDatabase.ExecuteNonQuery(objCommand);

                    // If the procedure never assigns @Result, the value is DBNull.Value and this
                    // unboxing cast throws InvalidCastException. The DbException handler below
                    // does not intercept that exception.
                    return (Boolean)objDatabase.GetParameterValue(objCommand, "@Result");
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns usp_Get_SessionDetail's DataSet for one login name, without a row check. Like
        /// IsAuthentication, it rewraps only DbException.
        /// </summary>
        public static DataSet GetSeesionDetail(String LoginName)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_SessionDetail"))
                {
                    objDatabase.AddInParameter(objCommand, "@LoginName", DbType.String, LoginName);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sends login name, session id and IP address, all as strings, to
        /// usp_Validate_UserSession. It returns the first row of the first result set, or null when
        /// there is none. Any saving of the session that the method name suggests is done by the
        /// procedure, since this code only reads the returned row.
        /// </summary>
        public static DataRow GetAndSaveActiveUserSession(String LoginName, String SessionId, String IPAddress)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Validate_UserSession"))
                {
                    objDatabase.AddInParameter(objCommand, "@LoginName", DbType.String, LoginName);
                    objDatabase.AddInParameter(objCommand, "@SessionId", DbType.String, SessionId);
                    objDatabase.AddInParameter(objCommand, "@IPAddress", DbType.String, IPAddress);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }

                    return null;
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Looks up a row through usp_Get_Password by e-mail id and mobile number, both sent as
        /// strings. It returns the first row or null. Unlike the session methods nearby, it rewraps
        /// every exception type.
        /// </summary>
        public static DataRow GetPassword(String EmailID, String MobileNo)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_Password"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmailID", DbType.String, EmailID);
                    objDatabase.AddInParameter(objCommand, "@MobileNo", DbType.String, MobileNo);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Forwards to getActiveUserSession. Callers receive null, not an empty DataSet, when the
        /// procedure finds no session row.
        /// </summary>
        public static DataSet GetActiveUserSession(String LoginID, String OfficeCode)
        {
            return getActiveUserSession(LoginID, OfficeCode);
        }

        /// <summary>
        /// Runs usp_Get_ActiveUserSession for a login id and an office code. It returns the DataSet
        /// only when its first table has rows, and null otherwise. Only DbException is rewrapped.
        /// </summary>
        private static DataSet getActiveUserSession(String LoginID, String OfficeCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ActiveUserSession"))
                {
                    objDatabase.AddInParameter(objCommand, "@LoginID", DbType.String, LoginID);
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Fetches usp_Get_EmailSendingDetail for a recipient employee GUID and a menu name, using
        /// the 999999-second timeout. The DataSet is returned unchecked.
        /// </summary>
        public static DataSet GetEmailSendingDetail(Guid ToEmployeeID, String MenuName)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmailSendingDetail"))
                {
                    objCommand.CommandTimeout = 999999;
                    objDatabase.AddInParameter(objCommand, "@ToEmployeeID", DbType.Guid, ToEmployeeID);
                    objDatabase.AddInParameter(objCommand, "@MenuName", DbType.String, MenuName);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Forwards to getOfficeFromAuditorMappingWithBranches. That method runs
        /// usp_FMS_Get_OfficeFrom_AuditorMappingWithBranches for one employee GUID and returns the
        /// DataSet as filled.
        /// </summary>
        public static DataSet GetOfficeFromAuditorMappingWithBranches(Guid EmployeeID)
        {
            return getOfficeFromAuditorMappingWithBranches(EmployeeID);
        }

        private static DataSet getOfficeFromAuditorMappingWithBranches(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_OfficeFrom_AuditorMappingWithBranches"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Parameterless counterpart of GetOfficeFromAuditorMappingWithBranches.
        /// usp_FMS_Get_AuditorMappingWithBranches runs with no employee filter, so the procedure
        /// alone decides which rows come back.
        /// </summary>
        public static DataSet GetAuditorMappingWithBranches()
        {
            return getAuditorMappingWithBranches();
        }

        private static DataSet getAuditorMappingWithBranches()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_AuditorMappingWithBranches"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Area master list from usp_FMS_Get_AreaMaster. It takes no parameters and is returned
        /// without a row check.
        /// </summary>
        public static DataSet GetAreaMaster()
        {
            return getAreaMaster();
        }

        private static DataSet getAreaMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_AreaMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Workstation master list from usp_FMS_Get_WorkstationMaster, with the same pass-through
        /// shape as GetAreaMaster.
        /// </summary>
        public static DataSet GetWorkstationMaster()
        {
            return getWorkstationMaster();
        }

        private static DataSet getWorkstationMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_WorkstationMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Category master list from usp_FMS_Get_CategoryMaster. No input is sent and the DataSet
        /// is returned unchecked.
        /// </summary>
        public static DataSet GetCategoryMaster()
        {
            return getCategoryMaster();
        }

        private static DataSet getCategoryMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_CategoryMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Vendor type list from usp_FMS_Get_VendorTypeMaster, returned as filled.
        /// </summary>
        public static DataSet GetVendorTypeMaster()
        {
            return getVendorTypeMaster();
        }

        private static DataSet getVendorTypeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_VendorTypeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Vendor master list from usp_FMS_Get_VendorMaster. No filter is sent, so every call asks
        /// for the same data.
        /// </summary>
        public static DataSet GetVendorMaster()
        {
            return getVendorMaster();
        }

        private static DataSet getVendorMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_VendorMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Item group list from usp_FMS_Get_ItemGroupMaster, returned without a row or null check.
        /// </summary>
        public static DataSet GetItemGroupMaster()
        {
            return getItemGroupMaster();
        }

        private static DataSet getItemGroupMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_ItemGroupMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Item master list from usp_FMS_Get_ItemMaster. Per-office stock is read separately
        /// through FMS_Get_StockInHand.
        /// </summary>
        public static DataSet GetItemMaster()
        {
            return getItemMaster();
        }

        private static DataSet getItemMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_ItemMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// City list from usp_Get_CityMaster. Its twin catches every exception type, whereas the
        /// State and Company lookups that follow rewrap only DbException.
        /// </summary>
        public static DataSet GetCityDetail()
        {
            return getCityDetail();
        }

        private static DataSet getCityDetail()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_CityMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// State list from usp_Get_StateMaster. The twin rewraps only DbException, so a missing
        /// TellaVexDatabase entry surfaces here with its original exception type but from
        /// GetCityDetail as a plain Exception.
        /// </summary>
        public static DataSet GetStateDetail()
        {
            return getStateDetail();
        }

        private static DataSet getStateDetail()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_StateMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                // Only database errors reach this handler. Any other exception type, such as one
                // raised by DatabaseFactory, passes through with its own type.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Company list from usp_Get_CompanyDetail, returned whole. For a single company as a
        /// DataRow, use GetCompanyRow.
        /// </summary>
        public static DataSet GetCompanyDetail()
        {
            return getCompanyDetail();
        }

        private static DataSet getCompanyDetail()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_CompanyDetail"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the first row from usp_Get_CompanyRow for one company GUID, or null when there
        /// is none. Unlike the company list method above, it rewraps every exception type.
        /// </summary>
        public static DataRow GetCompanyRow(Guid CompanyID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_CompanyRow"))
                {
                    objDatabase.AddInParameter(objCommand, "@CompanyID", DbType.Guid, CompanyID);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Country list from usp_Get_CountryMaster. The twin rewraps only DbException.
        /// </summary>
        public static DataSet GetCountryMaster()
        {
            return getCountryMaster();
        }

        private static DataSet getCountryMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_CountryMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Department list from usp_Get_DepartmentMaster. Like GetCountryMaster, its twin rewraps
        /// only DbException.
        /// </summary>
        public static DataSet GetDepartmentMaster()
        {
            return getDepartmentMaster();
        }

        private static DataSet getDepartmentMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_DepartmentMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Designation list from usp_Get_DesignationMaster. Unlike the department lookup just
        /// above, its twin rewraps every exception type.
        /// </summary>
        public static DataSet GetDesignationMaster()
        {
            return getDesignationMaster();
        }

        private static DataSet getDesignationMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_DesignationMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Qualification list from usp_Get_QualificationMaster, returned as filled.
        /// </summary>
        public static DataSet GetQualificationMaster()
        {
            return getQualificationMaster();
        }

        private static DataSet getQualificationMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_QualificationMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Zone list for one company GUID from usp_Get_ZoneMaster. Unlike most master lookups here
        /// it is filtered by a parameter, so the rows returned depend on CompanyID.
        /// </summary>
        public static DataSet GetZoneMaster(Guid CompanyID)
        {
            return getZoneMaster(CompanyID);
        }

        private static DataSet getZoneMaster(Guid CompanyID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ZoneMaster"))
                {
                    objDatabase.AddInParameter(objCommand, "@CompanyID", DbType.Guid, CompanyID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Bank group list from usp_Get_BankGroupMaster, with no parameters and no row check.
        /// </summary>
        public static DataSet GetBankGroupMaster()
        {
            return getBankGroupMaster();
        }

        private static DataSet getBankGroupMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_BankGroupMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Product list from usp_Get_ProductMaster, returned unchanged.
        /// </summary>
        public static DataSet GetProductMaster()
        {
            return getProductMaster();
        }

        private static DataSet getProductMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ProductMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Office list from usp_Get_OfficeMaster. For one office as a DataRow, use
        /// GetOfficeDetailByID, which throws instead of returning empty.
        /// </summary>
        public static DataSet GetOfficeMaster()
        {
            return getOfficeMaster();
        }

        private static DataSet getOfficeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_OfficeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Full employee list from usp_Get_EmployeeMaster. For a single employee row, use
        /// GetEmployeeRow or GetEmployeeDetail.
        /// </summary>
        public static DataSet GetEmployeeMaster()
        {
            return getEmployeeMaster();
        }

        private static DataSet getEmployeeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmployeeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Office type list from usp_Get_OfficeTypeMaster. Its twin rewraps only DbException.
        /// </summary>
        public static DataSet GetOfficeTypeMaster()
        {
            return getOfficeTypeMaster();
        }

        private static DataSet getOfficeTypeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_OfficeTypeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Financial year list from usp_Get_FinancialYearMaster. Like the office type lookup, its
        /// twin rewraps only DbException.
        /// </summary>
        public static DataSet GetFinancialYearMaster()
        {
            return getFinancialYearMaster();
        }

        private static DataSet getFinancialYearMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FinancialYearMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Skill list from usp_FMS_Get_SkillMaster, with no parameters and rewrapping of every
        /// exception type.
        /// </summary>
        public static DataSet GetSkillMaster()
        {
            return getSkillMaster();
        }

        private static DataSet getSkillMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_SkillMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Three-argument overload that runs usp_FMS_Get_AuditPlanner with an employee GUID, an
        /// office GUID and the IsHeadOffice flag. The one-argument overload below calls a different
        /// procedure, so the two are not interchangeable.
        /// </summary>
        public static DataSet GetAuditPlanner(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getAuditPlanner(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getAuditPlanner(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_AuditPlanner"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    // The flag is bound as DbType.Boolean. How a head-office caller's results
                    // differ is decided entirely by the procedure.
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// One-argument overload that runs usp_FMS_Get_AuditPlannerList for an employee GUID only.
        /// The private getAuditPlanner overloads are told apart by arity, so adding a parameter to
        /// either must keep their signatures distinct.
        /// </summary>
        public static DataSet GetAuditPlanner(Guid EmployeeID)
        {
            return getAuditPlanner(EmployeeID);
        }

        private static DataSet getAuditPlanner(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_AuditPlannerList"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Audit checklist master from usp_FMS_Get_AuditChecklistMaster, returned as filled.
        /// GetFMSAuditChecklist and GetSupervisorAuditChecklist use other procedures.
        /// </summary>
        public static DataSet GetAuditChecklistMaster()
        {
            return getAuditChecklistMaster();
        }

        private static DataSet getAuditChecklistMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_AuditChecklistMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_FMS_Get_WorkstationAllocation. The arguments are OfficeID first and EmployeeID
        /// second, the reverse of GetAuditPlanner, and two swapped Guid arguments compile without
        /// any warning.
        /// </summary>
        public static DataSet GetWorkstationAllocation(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            return getWorkstationAllocation(OfficeID, EmployeeID, IsHeadOffice);
        }

        private static DataSet getWorkstationAllocation(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_WorkstationAllocation"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Library listing from usp_FMS_Get_FMSLibrary with no filter. GetFMSLibraryDataTypeWise is
        /// the document-type-filtered form.
        /// </summary>
        public static DataSet GetFMSLibrary()
        {
            return getFMSLibrary();
        }

        private static DataSet getFMSLibrary()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_FMSLibrary"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Status list from usp_FMS_Get_VOCStatus, returned unchanged.
        /// </summary>
        public static DataSet GetVOCStatus()
        {
            return getVOCStatus();
        }

        private static DataSet getVOCStatus()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_VOCStatus"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Status list from usp_FMS_Get_VOCStatus_ForCaseUpdation, a separate procedure from
        /// GetVOCStatus, so the two lists can differ.
        /// </summary>
        public static DataSet GetVOCStatusUpdation()
        {
            return getVOCStatusUpdation();
        }

        private static DataSet getVOCStatusUpdation()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_VOCStatus_ForCaseUpdation"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_FMS_Get_EmployeeByReporting for one employee GUID and returns the DataSet as
        /// filled.
        /// </summary>
        public static DataSet GetEmployeeByReporting(Guid EmployeeID)
        {
            return getEmployeeByReporting(EmployeeID);
        }

        private static DataSet getEmployeeByReporting(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_EmployeeByReporting"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Library rows from usp_GET_FMS_Library_DataTypeWise, filtered by a DocumentType string
        /// that is sent without trimming or validation.
        /// </summary>
        public static DataSet GetFMSLibraryDataTypeWise(String DocumentType)
        {
            return getFMSLibraryDataTypeWise(DocumentType);
        }

        private static DataSet getFMSLibraryDataTypeWise(String DocumentType)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_FMS_Library_DataTypeWise"))
                {
                    objDatabase.AddInParameter(objCommand, "@DocumentType", DbType.String, DocumentType);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetPIIndent_Request(Guid CreatedBy)
        {
            return getPIIndent_Request(CreatedBy);
        }

        private static DataSet getPIIndent_Request(Guid CreatedBy)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_PurchaseIndent_Request"))
                {
                    objDatabase.AddInParameter(objCommand, "@CreatedBy", DbType.Guid, CreatedBy);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Pending PI list from usp_Get_PendingPI for an office GUID and an employee GUID, in that
        /// order.
        /// </summary>
        public static DataSet GetPendingPI(Guid OfficeID, Guid EmployeeID)
        {
            return getPendingPI(OfficeID, EmployeeID);
        }

        private static DataSet getPendingPI(Guid OfficeID, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PendingPI"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_PendingPI_ForApproval for one PISummaryID and returns the DataSet without
        /// checks.
        /// </summary>
        public static DataSet GetPendingPIForApproval(Guid PISummaryID)
        {
            return getPendingPIForApproval(PISummaryID);
        }

        private static DataSet getPendingPIForApproval(Guid PISummaryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PendingPI_ForApproval"))
                {
                    objDatabase.AddInParameter(objCommand, "@PISummaryID", DbType.Guid, PISummaryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the QuantityAllowedForUse value from the first row of usp_FMS_Get_BalanceQty for
        /// one office and item, converted to Int32. When no row comes back, the answer is 0, which
        /// callers cannot tell apart from a stored quantity of zero.
        /// </summary>
        public static Int32 FMS_Get_StockInHand(Guid OfficeID, Guid ItemID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_BalanceQty"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@ItemID", DbType.Guid, ItemID);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // The column is read by name. If the procedure does not return
                        // QuantityAllowedForUse, the DataRow indexer throws ArgumentException,
                        // which the catch rewraps. A SQL NULL reaches the converter as an empty
                        // string.
                        return GenericConversion.ConvertToInt32(dsData.Tables[0].Rows[0]["QuantityAllowedForUse"].ToString());
                    }

                    // 0 is returned for an empty or missing first result set. A negative or
                    // fractional quantity only ever arrives through
                    // GenericConversion.ConvertToInt32.
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_FMS_Get_StockIssue_CurrentDate for an entry office GUID, a creator GUID and the
        /// head-office flag. No date is sent, so "current date" is whatever the procedure takes it
        /// to be.
        /// </summary>
        public static DataSet FMS_Get_StockIssue_CurrentDate(Guid EntryOfficeID, Guid CreatedBy, bool IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_StockIssue_CurrentDate"))
                {
                    objDatabase.AddInParameter(objCommand, "@EntryOfficeID", DbType.Guid, EntryOfficeID);
                    objDatabase.AddInParameter(objCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Pending PI purchase-entry list from usp_Get_PendingPI_PurchaseEntry for an entry office
        /// and a creator, returned as filled.
        /// </summary>
        public static DataSet FMS_Get_PendingPI_PurchaseEntry(Guid EntryOfficeID, Guid CreatedBy)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PendingPI_PurchaseEntry"))
                {
                    objDatabase.AddInParameter(objCommand, "@EntryOfficeID", DbType.Guid, EntryOfficeID);
                    objDatabase.AddInParameter(objCommand, "@CreatedBy", DbType.Guid, CreatedBy);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail rows for one PISummaryID and one SupplierID from
        /// usp_Get_PendingPI_PurchaseEntry_Detail. Both GUIDs are required by the signature.
        /// </summary>
        public static DataSet FMS_Get_PendingPI_PurchaseEntry_Detail(Guid PISummaryID, Guid SupplierID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PendingPI_PurchaseEntry_Detail"))
                {
                    objDatabase.AddInParameter(objCommand, "@PISummaryID", DbType.Guid, PISummaryID);
                    objDatabase.AddInParameter(objCommand, "@SupplierID", DbType.Guid, SupplierID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Rating rows for one SkillType string from usp_Get_JobSkillRating.
        /// </summary>
        public static DataSet FMS_Get_JobSkillRating(String SkillType)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_JobSkillRating"))
                {
                    objDatabase.AddInParameter(objCommand, "@SkillType", DbType.String, SkillType);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Wraps getFMSAuditChecklist in a second try/catch. An error is therefore rewrapped twice,
        /// and the caller still receives a plain Exception with the original message.
        /// </summary>
        public static DataSet GetFMSAuditChecklist()
        {
            try
            {
                return getFMSAuditChecklist();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        private static DataSet getFMSAuditChecklist()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_AuditChecklist"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same double-wrapping shape as GetFMSAuditChecklist, for
        /// usp_Get_Supervisor_AuditChecklist.
        /// </summary>
        public static DataSet GetSupervisorAuditChecklist()
        {
            try
            {
                return getSupervisorAuditChecklist();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        private static DataSet getSupervisorAuditChecklist()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_Supervisor_AuditChecklist"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_FMS_Get_SupervisiorAuditRequest for one employee GUID and returns the DataSet
        /// unchecked.
        /// </summary>
        public static DataSet GetSupervisiorAuditRequest(Guid EmployeeID)
        {
            return getSupervisiorAuditRequest(EmployeeID);
        }

        private static DataSet getSupervisiorAuditRequest(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_SupervisiorAuditRequest"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Dashboard data from usp_FMS_Dashboard for an office GUID and an employee GUID. The graph
        /// methods further down use their own procedures.
        /// </summary>
        public static DataSet GetDashboard(Guid OfficeID, Guid EmployeeID)
        {
            return getDashboard(OfficeID, EmployeeID);
        }

        private static DataSet getDashboard(Guid OfficeID, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Dashboard"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_FMS_RoleWiseTag for one employee GUID. GetRoleWiseTagPermission is the
        /// parameterless list form.
        /// </summary>
        public static DataSet GetRoleWiseTag(Guid EmployeeID)
        {
            return getRoleWiseTag(EmployeeID);
        }

        private static DataSet getRoleWiseTag(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_RoleWiseTag"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Handler list from usp_FMS_Get_ComplaintHandlers, with no parameters.
        /// </summary>
        public static DataSet GetComplaintHandlers()
        {
            return getComplaintHandlers();
        }

        private static DataSet getComplaintHandlers()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_ComplaintHandlers"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_VoiceOfCustomer for one employee GUID, returned as filled.
        /// </summary>
        public static DataSet GetVoiceOfCustomer(Guid EmployeeID)
        {
            return getVoiceOfCustomer(EmployeeID);
        }

        private static DataSet getVoiceOfCustomer(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_VoiceOfCustomer"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Summary from usp_Get_VOCSummary for an office GUID and an employee GUID, in that order.
        /// </summary>
        public static DataSet GetVOCSummary(Guid OfficeID, Guid EmployeeID)
        {
            return getVOCSummary(OfficeID, EmployeeID);
        }

        private static DataSet getVOCSummary(Guid OfficeID, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_VOCSummary"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Inventory rows from usp_Get_ItemInventory, keyed by office code and item code strings
        /// rather than GUIDs. The codes are sent without trimming.
        /// </summary>
        public static DataSet GetItemInventory(String OfficeCode, String ItemCode)
        {
            return getItemInventory(OfficeCode, ItemCode);
        }

        private static DataSet getItemInventory(String OfficeCode, String ItemCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_ItemInventory"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@ItemCode", DbType.String, ItemCode);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Purchase register from usp_Get_PurchaseRegister for office, item and supplier codes and
        /// a FromDate–ToDate range. The date order is not checked here, so FromDate later than
        /// ToDate reaches the procedure unchanged.
        /// </summary>
        public static DataSet GetPurchaseRegister(String OfficeCode, String ItemCode, DateTime FromDate, DateTime ToDate, String SupplierCode)
        {
            return getPurchaseRegister(OfficeCode, ItemCode, FromDate, ToDate, SupplierCode);
        }

        private static DataSet getPurchaseRegister(String OfficeCode, String ItemCode, DateTime FromDate, DateTime ToDate, String SupplierCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PurchaseRegister"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@ItemCode", DbType.String, ItemCode);
                    // Both dates are bound as DbType.DateTime with their time parts. A ToDate set
                    // to midnight is sent as midnight, so whether that day's entries are included
                    // depends on the procedure's comparison.
                    objDatabase.AddInParameter(objCommand, "@FromDate", DbType.DateTime, FromDate);
                    objDatabase.AddInParameter(objCommand, "@ToDate", DbType.DateTime, ToDate);
                    objDatabase.AddInParameter(objCommand, "@SupplierCode", DbType.String, SupplierCode);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Summary from usp_Get_WSSummary for an office GUID and an employee GUID.
        /// </summary>
        public static DataSet GetWSSummary(Guid OfficeID, Guid EmployeeID)
        {
            return getWSSummary(OfficeID, EmployeeID);
        }

        private static DataSet getWSSummary(Guid OfficeID, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_WSSummary"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly audit report from usp_FMS_Report_FMSAUDIT for an office code, a month and a
        /// year, all passed through as given.
        /// </summary>
        public static DataSet GetFMSAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            return getFMSAudit(OfficeCode, Month, Year);
        }

        private static DataSet getFMSAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Report_FMSAUDIT"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    // Month and Year are plain Int32 with no range check, so a Month of 13 or 0
                    // reaches the procedure unchanged.
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail for one employee and one audit day within a month and year, through
        /// usp_Get_FMS_FMSAuditReport_Detail. AuditDay is not checked against the month's length,
        /// so 31 is sent even for a 30-day month.
        /// </summary>
        public static DataSet GetFMSAUDITReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            return getFMSAUDITReportDetail(OfficeCode, EmployeeID, AuditDay, Month, Year);
        }

        private static DataSet getFMSAUDITReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_FMSAuditReport_Detail"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@AuditDay", DbType.Int32, AuditDay);
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly supervisor report from usp_FMS_Report_Supervisor, with the same office-code,
        /// month and year inputs as GetFMSAudit.
        /// </summary>
        public static DataSet GetSupervisorAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            return getSupervisorAudit(OfficeCode, Month, Year);
        }

        private static DataSet getSupervisorAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Report_Supervisor"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail counterpart of GetSupervisorAudit through
        /// usp_Get_FMS_SUPERVISORAUDITReport_Detail. It takes the same five arguments as
        /// GetFMSAUDITReportDetail.
        /// </summary>
        public static DataSet GetSUPERVISORAUDITReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            return getSUPERVISORAUDITReportDetail(OfficeCode, EmployeeID, AuditDay, Month, Year);
        }

        private static DataSet getSUPERVISORAUDITReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_SUPERVISORAUDITReport_Detail"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@AuditDay", DbType.Int32, AuditDay);
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly job-skill report from usp_FMS_Report_JobSkill, taking office code, month and
        /// year.
        /// </summary>
        public static DataSet GetJobSkillAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            return getJobSkillAudit(OfficeCode, Month, Year);
        }

        private static DataSet getJobSkillAudit(String OfficeCode, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Report_JobSkill"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail counterpart of GetJobSkillAudit through usp_Get_FMS_JobSkillAuditReport_Detail,
        /// keyed by office code, employee, day, month and year.
        /// </summary>
        public static DataSet GetJobSkillAuditReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            return getJobSkillAuditReportDetail(OfficeCode, EmployeeID, AuditDay, Month, Year);
        }

        private static DataSet getJobSkillAuditReportDetail(String OfficeCode, Guid EmployeeID, Int32 AuditDay, Int32 Month, Int32 Year)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_JobSkillAuditReport_Detail"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@AuditDay", DbType.Int32, AuditDay);
                    objDatabase.AddInParameter(objCommand, "@Month", DbType.Int32, Month);
                    objDatabase.AddInParameter(objCommand, "@Year", DbType.Int32, Year);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_FMS_Report_Audit with a ReportOf selector string, an office code and a date
        /// range. Which report the selector picks is decided by the procedure.
        /// </summary>
        public static DataSet GetAuditReport(String ReportOf, String OfficeCode, DateTime FromDate, DateTime ToDate)
        {
            return getAuditReport(ReportOf, OfficeCode, FromDate, ToDate);
        }

        private static DataSet getAuditReport(String ReportOf, String OfficeCode, DateTime FromDate, DateTime ToDate)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Report_Audit"))
                {
                    // ReportOf is sent as free text. A value the procedure does not recognise
                    // produces whatever it returns for that case, not an error raised here.
                    objDatabase.AddInParameter(objCommand, "@ReportOf", DbType.String, ReportOf);
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@FromDate", DbType.DateTime, FromDate);
                    objDatabase.AddInParameter(objCommand, "@ToDate", DbType.DateTime, ToDate);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail rows for one record GUID through usp_FMS_Report_AuditDetails. ReportOf should
        /// match the value used for GetAuditReport so the procedure reads the same kind of record.
        /// </summary>
        public static DataSet GetAuditReportDetails(Guid ID, String ReportOf)
        {
            return getAuditReportDetails(ID, ReportOf);
        }

        private static DataSet getAuditReportDetails(Guid ID, String ReportOf)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Report_AuditDetails"))
                {
                    objDatabase.AddInParameter(objCommand, "@ID", DbType.Guid, ID);
                    objDatabase.AddInParameter(objCommand, "@ReportOf", DbType.String, ReportOf);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Consumption report backed by usp_FMS_Get_StockIssue_Report, a procedure whose name
        /// differs from the method's. It takes office and item codes plus a date range.
        /// </summary>
        public static DataSet GetItemConsumptionReport(String OfficeCode, String ItemCode, DateTime FromDate, DateTime ToDate)
        {
            return getItemConsumptionReport(OfficeCode, ItemCode, FromDate, ToDate);
        }

        private static DataSet getItemConsumptionReport(String OfficeCode, String ItemCode, DateTime FromDate, DateTime ToDate)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_StockIssue_Report"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@ItemCode", DbType.String, ItemCode);
                    objDatabase.AddInParameter(objCommand, "@FromDate", DbType.DateTime, FromDate);
                    objDatabase.AddInParameter(objCommand, "@ToDate", DbType.DateTime, ToDate);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Report from usp_Get_FlexiReImbursementReport for an office code, an employee code and a
        /// date range, all passed as given.
        /// </summary>
        public static DataSet GetFlexiReImbursementReport(String OfficeCode, String EmployeeCode, DateTime FromDate, DateTime ToDate)
        {
            return getFlexiReImbursementReport(OfficeCode, EmployeeCode, FromDate, ToDate);
        }

        private static DataSet getFlexiReImbursementReport(String OfficeCode, String EmployeeCode, DateTime FromDate, DateTime ToDate)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FlexiReImbursementReport"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeCode", DbType.String, OfficeCode);
                    objDatabase.AddInParameter(objCommand, "@EmployeeCode", DbType.String, EmployeeCode);
                    objDatabase.AddInParameter(objCommand, "@FromDate", DbType.DateTime, FromDate);
                    objDatabase.AddInParameter(objCommand, "@ToDate", DbType.DateTime, ToDate);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_AuditPlanner_Wise_Office for one employee GUID and returns the DataSet as
        /// filled.
        /// </summary>
        public static DataSet GetAuditPlannerWiseOffice(Guid EmployeeID)
        {
            return getAuditPlannerWiseOffice(EmployeeID);
        }

        private static DataSet getAuditPlannerWiseOffice(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_AuditPlanner_Wise_Office"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Bill type list from usp_FMS_Get_BillTypeMaster, with no parameters.
        /// </summary>
        public static DataSet GetBillTypeMaster()
        {
            return getBillTypeMaster();
        }

        private static DataSet getBillTypeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_BillTypeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Bill registration rows from usp_FMS_Get_BillRegistration. No filter is sent, so every
        /// call asks for the same set.
        /// </summary>
        public static DataSet GetBillRegistration()
        {
            return getBillRegistration();
        }

        private static DataSet getBillRegistration()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_BillRegistration"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Bill entry rows from usp_FMS_Get_BillEntry, returned without a row check.
        /// </summary>
        public static DataSet GetBillEntry()
        {
            return getBillEntry();
        }

        private static DataSet getBillEntry()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_FMS_Get_BillEntry"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Forwards to getOfficeDetailByID. Unlike most single-row lookups here, a missing office
        /// raises an exception instead of returning null.
        /// </summary>
        public static DataRow GetOfficeDetailByID(Guid OfficeID)
        {
            return getOfficeDetailByID(OfficeID);
        }

        /// <summary>
        /// Runs usp_Get_OfficeDetailByID for one office GUID and returns the first row of the first
        /// result set. This is the same throw-on-empty pattern as getDataRow.
        /// </summary>
        private static DataRow getOfficeDetailByID(Guid OfficeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_OfficeDetailByID"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        return dsData.Tables[0].Rows[0];
                    }
                    else
                    {
                        // The not-found exception is caught by the catch below and rethrown with
                        // identical text, so callers see this message both for an unknown OfficeID
                        // and for an empty result set.
                        throw new Exception("Please contact to admin !");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Rent management rows from usp_Get_OfficeRentManagement, with no parameters.
        /// </summary>
        public static DataSet GetOfficeRentManagement()
        {
            return getOfficeRentManagement();
        }

        private static DataSet getOfficeRentManagement()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_OfficeRentManagement"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_AssetsManagement with employee, office and head-office flag in the same
        /// order as the three-argument GetAuditPlanner.
        /// </summary>
        public static DataSet GetAssetsManagement(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getAssetsManagement(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getAssetsManagement(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_AssetsManagement"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Request list from usp_Get_VirtualAuditRequest, with no parameters and no row check.
        /// </summary>
        public static DataSet GetVirtualAuditRequest()
        {
            return getVirtualAuditRequest();
        }

        private static DataSet getVirtualAuditRequest()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_VirtualAuditRequest"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_VirtualAudit for one employee GUID and returns the result whole.
        /// </summary>
        public static DataSet GetVirtualAudit(Guid EmployeeID)
        {
            return getVirtualAudit(EmployeeID);
        }

        private static DataSet getVirtualAudit(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_VirtualAudit"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reimbursement master list from usp_EMS_Get_ReImbursementMaster, returned as filled.
        /// </summary>
        public static DataSet GetReImbursementMaster()
        {
            return getReImbursementMaster();
        }

        private static DataSet getReImbursementMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_ReImbursementMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Transport mode master from usp_EMS_Get_TransportModeMaster. GetTransportModeCodeName
        /// calls a separate procedure.
        /// </summary>
        public static DataSet GetTransportModeMaster()
        {
            return getTransportModeMaster();
        }

        private static DataSet getTransportModeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_TransportModeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_EMS_Get_TransportModeCodeName with no parameters. It is a separate call from
        /// GetTransportModeMaster, so the two can return different columns.
        /// </summary>
        public static DataSet GetTransportModeCodeName()
        {
            return getTransportModeCodeName();
        }

        private static DataSet getTransportModeCodeName()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_TransportModeCodeName"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_EmployeeWiseTotalReImbursement for one employee GUID. It has no private
        /// twin; the try/catch lives directly in this method.
        /// </summary>
        public static DataSet GetEmployeeWiseTotalReImbursement(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmployeeWiseTotalReImbursement"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Amount column of the first row from usp_Get_EmployeeWiseHeadAmount for one
        /// employee and one head, converted to decimal. The result is 0 when no row comes back,
        /// which matches a stored zero amount.
        /// </summary>
        public static decimal GetEmployeeWiseHeadAmount(Guid EmployeeID, Guid HeadID)
        {
            try
            {
                // HeadAmount starts at 0.0M and is only overwritten when a row exists, which gives
                // the zero default for the empty case.
                Decimal HeadAmount = 0.0M;
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_EmployeeWiseHeadAmount"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@HeadID", DbType.Guid, HeadID);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // Amount is read by column name and through its text form. A missing
                        // column throws ArgumentException, which the catch rewraps, and a SQL NULL
                        // reaches ConvertToDecimal as an empty string.
                        HeadAmount = GenericConversion.ConvertToDecimal(dsData.Tables[0].Rows[0]["Amount"].ToString());
                    }
                }

                return HeadAmount;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_EMS_Get_EmployeeWiseReImbursementHead with employee, office and head-office
        /// flag, and returns the DataSet unchecked.
        /// </summary>
        public static DataSet GetEmployeeWiseReImbursementHead(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getEmployeeWiseReImbursementHead(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getEmployeeWiseReImbursementHead(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_EmployeeWiseReImbursementHead"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Parameterless overload that calls usp_EMS_Get_DesignationWiseTransportMode. The Guid
        /// overload below calls usp_EMS_Get_DesignationIDWiseTransportMode, so the two overloads
        /// use different procedures.
        /// </summary>
        public static DataSet GetDesignationWiseTransportMode()
        {
            return getDesignationWiseTransportMode();
        }

        private static DataSet getDesignationWiseTransportMode()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_DesignationWiseTransportMode"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Overload for a single designation GUID through
        /// usp_EMS_Get_DesignationIDWiseTransportMode. It resolves to the private twin of the same
        /// arity.
        /// </summary>
        public static DataSet GetDesignationWiseTransportMode(Guid DesignationID)
        {
            return getDesignationWiseTransportMode(DesignationID);
        }

        private static DataSet getDesignationWiseTransportMode(Guid DesignationID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_DesignationIDWiseTransportMode"))
                {
                    objDatabase.AddInParameter(objCommand, "@DesignationID", DbType.Guid, DesignationID);
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Claim rows from usp_EMS_Get_ReImbursementClaim for employee, office and head-office
        /// flag, returned as filled.
        /// </summary>
        public static DataSet GetReImbursementClaim(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getReImbursementClaim(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getReImbursementClaim(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_ReImbursementClaim"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Permission list from usp_Get_FMS_RoleWiseTagPermission, with no parameters.
        /// GetRoleWiseTag is the per-employee form.
        /// </summary>
        public static DataSet GetRoleWiseTagPermission()
        {
            return getRoleWiseTagPermission();
        }

        private static DataSet getRoleWiseTagPermission()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_RoleWiseTagPermission"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns only the first table from usp_Get_FMS_SupervisorAuditGraph, or null when it has
        /// no rows. Callers get a DataTable, not a DataSet, unlike GetDashboard_JobSkillAuditGraph.
        /// </summary>
        public static DataTable GetDashboard_SupervisorAuditGraph(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            return getDashboard_SupervisorAuditGraph(OfficeID, EmployeeID, IsHeadOffice);
        }

        private static DataTable getDashboard_SupervisorAuditGraph(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_SupervisorAuditGraph"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    DataSet dsData = objDatabase.ExecuteDataSet(objCommand);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        // The table remains attached to its DataSet, and any further result sets
                        // from the procedure are not handed to the caller.
                        return dsData.Tables[0];
                    }

                    // null covers an empty first table and a missing result set alike, so callers
                    // binding a chart must null-check first.
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the whole DataSet from usp_Get_FMS_JobSkillAuditGraph without the row check used
        /// by GetDashboard_SupervisorAuditGraph. No data therefore gives an empty DataSet rather
        /// than null.
        /// </summary>
        public static DataSet GetDashboard_JobSkillAuditGraph(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            return getDashboard_JobSkillAuditGraph(OfficeID, EmployeeID, IsHeadOffice);
        }

        private static DataSet getDashboard_JobSkillAuditGraph(Guid OfficeID, Guid EmployeeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_JobSkillAuditGraph"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Request list from usp_Get_FMS_FMSRequest, with no parameters.
        /// </summary>
        public static DataSet GetFMSRequest()
        {
            return getFMSRequest();
        }

        private static DataSet getFMSRequest()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_FMS_FMSRequest"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Job order list from usp_PMS_Get_JobOrderMaster for one office GUID and the head-office
        /// flag.
        /// </summary>
        public static DataSet GetJobOrderMaster(Guid OfficeID, Boolean IsHeadOffice)
        {
            return getJobOrderMaster(OfficeID, IsHeadOffice);
        }

        private static DataSet getJobOrderMaster(Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_JobOrderMaster"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_EMS_Get_JobOrderIDDetail for one JobOrderID. GetPMSJobOrderDetail takes the
        /// same kind of argument but calls usp_GET_PMS_JobOrderDetail, a different procedure.
        /// </summary>
        public static DataSet GetJobOrderIDDetail(Guid JobOrderID)
        {
            return getJobOrderIDDetail(JobOrderID);
        }

        private static DataSet getJobOrderIDDetail(Guid JobOrderID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_EMS_Get_JobOrderIDDetail"))
                {
                    objDatabase.AddInParameter(objCommand, "@JobOrderID", DbType.Guid, JobOrderID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Project stage master from usp_PMS_Get_ProjectStagesMaster, returned as filled.
        /// </summary>
        public static DataSet GetProjectStagesMaster()
        {
            return getProjectStagesMaster();
        }

        private static DataSet getProjectStagesMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_ProjectStagesMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Stage data from usp_PMS_Get_ProjectWiseProjectStageData for one office GUID and the
        /// head-office flag.
        /// </summary>
        public static DataSet GetProjectWiseProjectStageData(Guid OfficeID, Boolean IsHeadOffice)
        {
            return getProjectWiseProjectStageData(OfficeID, IsHeadOffice);
        }

        private static DataSet getProjectWiseProjectStageData(Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_ProjectWiseProjectStageData"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_GET_EmployeeWiseOfficeEmailAndMobileNo for one employee code string, not a
        /// GUID. The code is sent without trimming.
        /// </summary>
        public static DataSet GetEmployeeWiseOfficeEmailAndMobileNo(String EmployeeCode)
        {
            return getEmployeeWiseOfficeEmailAndMobileNo(EmployeeCode);
        }

        private static DataSet getEmployeeWiseOfficeEmailAndMobileNo(String EmployeeCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_EmployeeWiseOfficeEmailAndMobileNo"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeCode", DbType.String, EmployeeCode);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Rate rows for one transport mode code from usp_GET_TransportModeWiseRatePerKM. Any
        /// per-kilometre arithmetic is left to the caller or the procedure.
        /// </summary>
        public static DataSet GetTransportModeWiseRatePerKM(String TransportModeCode)
        {
            return getTransportModeWiseRatePerKM(TransportModeCode);
        }

        private static DataSet getTransportModeWiseRatePerKM(String TransportModeCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TransportModeWiseRatePerKM"))
                {
                    objDatabase.AddInParameter(objCommand, "@TransportModeCode", DbType.String, TransportModeCode);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Voucher rows from usp_GET_ConveyanceVoucher for one employee GUID.
        /// </summary>
        public static DataSet GetConveyanceVoucher(Guid EmployeeID)
        {
            return getConveyanceVoucher(EmployeeID);
        }

        private static DataSet getConveyanceVoucher(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_ConveyanceVoucher"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Voucher summary rows from usp_GET_ConveyanceVoucherSummary for one employee. The detail
        /// for a summary is fetched with GetConveyanceVoucherDetail.
        /// </summary>
        public static DataSet GetConveyanceVoucherSummary(Guid EmployeeID)
        {
            return getConveyanceVoucherSummary(EmployeeID);
        }

        private static DataSet getConveyanceVoucherSummary(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_ConveyanceVoucherSummary"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetConveyanceVoucherDetail(Guid ConveyanceVoucherSummeryID)
        {
            return getConveyanceVoucherDetail(ConveyanceVoucherSummeryID);
        }

        private static DataSet getConveyanceVoucherDetail(Guid ConveyanceVoucherSummeryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_ConveyanceVoucherDetail"))
                {
                    objDatabase.AddInParameter(objCommand, "@ConveyanceVoucherSummeryID", DbType.Guid, ConveyanceVoucherSummeryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Finance-side summary from usp_GET_ConveyanceVoucherSummaryForFinance for one employee
        /// GUID.
        /// </summary>
        public static DataSet GetConveyanceVoucherSummaryForFinance(Guid EmployeeID)
        {
            return getConveyanceVoucherSummaryForFinance(EmployeeID);
        }

        private static DataSet getConveyanceVoucherSummaryForFinance(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_ConveyanceVoucherSummaryForFinance"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Finance-side detail from usp_GET_ConveyanceVoucherDetailForFinance, keyed by the same
        /// summary GUID as GetConveyanceVoucherDetail.
        /// </summary>
        public static DataSet GetConveyanceVoucherDetailForFinance(Guid ConveyanceVoucherSummeryID)
        {
            return getConveyanceVoucherDetailForFinance(ConveyanceVoucherSummeryID);
        }

        private static DataSet getConveyanceVoucherDetailForFinance(Guid ConveyanceVoucherSummeryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_ConveyanceVoucherDetailForFinance"))
                {
                    objDatabase.AddInParameter(objCommand, "@ConveyanceVoucherSummeryID", DbType.Guid, ConveyanceVoucherSummeryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_GET_EMS_FinanceEmployee with employee, office and head-office flag.
        /// GetFinanceEmployee below has the same signature but calls a different procedure.
        /// </summary>
        public static DataSet GetEMSFinanceEmployee(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getEMSFinanceEmployee(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getEMSFinanceEmployee(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_EMS_FinanceEmployee"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same arguments as GetEMSFinanceEmployee but run through usp_GET_FinanceEmployee, so the
        /// two results can differ.
        /// </summary>
        public static DataSet GetFinanceEmployee(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            return getFinanceEmployee(EmployeeID, OfficeID, IsHeadOffice);
        }

        private static DataSet getFinanceEmployee(Guid EmployeeID, Guid OfficeID, Boolean IsHeadOffice)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_FinanceEmployee"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Tour plan rows from usp_GET_TourPlan for one employee GUID.
        /// </summary>
        public static DataSet GetTourPlan(Guid EmployeeID)
        {
            return getTourPlan(EmployeeID);
        }

        private static DataSet getTourPlan(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TourPlan"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Tour plan summary from usp_GET_TourPlanSummary for one employee. The per-summary detail
        /// comes from GetTourPlanDetailForTravelDesk.
        /// </summary>
        public static DataSet GetTourPlanSummary(Guid EmployeeID)
        {
            return getTourPlanSummary(EmployeeID);
        }

        private static DataSet getTourPlanSummary(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TourPlanSummary"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetTourPlanDetailForTravelDesk(Guid TourPlanSummeryID)
        {
            return getTourPlanDetailForTravelDesk(TourPlanSummeryID);
        }

        private static DataSet getTourPlanDetailForTravelDesk(Guid TourPlanSummeryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TourPlanDetailForTravelDesk"))
                {
                    objDatabase.AddInParameter(objCommand, "@TourPlanSummeryID", DbType.Guid, TourPlanSummeryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Purpose master list from usp_GET_PurposeMaster, with no parameters.
        /// </summary>
        public static DataSet GetPurposeMaster()
        {
            return getPurposeMaster();
        }

        private static DataSet getPurposeMaster()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_PurposeMaster"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Travelling voucher rows from usp_GET_TravellingVoucher for one employee GUID. It follows
        /// the same layout as the conveyance voucher methods above.
        /// </summary>
        public static DataSet GetTravellingVoucher(Guid EmployeeID)
        {
            return getTravellingVoucher(EmployeeID);
        }

        private static DataSet getTravellingVoucher(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TravellingVoucher"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Summary rows from usp_GET_TravellingVoucherSummary for one employee.
        /// </summary>
        public static DataSet GetTravellingVoucherSummary(Guid EmployeeID)
        {
            return getTravellingVoucherSummary(EmployeeID);
        }

        private static DataSet getTravellingVoucherSummary(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TravellingVoucherSummary"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static DataSet GetTravellingVoucherDetail(Guid TravellingVoucherSummeryID)
        {
            return getTravellingVoucherDetail(TravellingVoucherSummeryID);
        }

        private static DataSet getTravellingVoucherDetail(Guid TravellingVoucherSummeryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TravellingVoucherDetail"))
                {
                    objDatabase.AddInParameter(objCommand, "@TravellingVoucherSummeryID", DbType.Guid, TravellingVoucherSummeryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Finance-side summary from usp_GET_TravellingVoucherSummaryForFinance for one employee
        /// GUID.
        /// </summary>
        public static DataSet GetTravellingVoucherSummaryForFinance(Guid EmployeeID)
        {
            return getTravellingVoucherSummaryForFinance(EmployeeID);
        }

        private static DataSet getTravellingVoucherSummaryForFinance(Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TravellingVoucherSummaryForFinance"))
                {
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Finance-side detail from usp_GET_TravellingVoucherDetailForFinance, keyed by the same
        /// summary GUID as GetTravellingVoucherDetail.
        /// </summary>
        public static DataSet GetTravellingVoucherDetailForFinance(Guid TravellingVoucherSummeryID)
        {
            return getTravellingVoucherDetailForFinance(TravellingVoucherSummeryID);
        }

        private static DataSet getTravellingVoucherDetailForFinance(Guid TravellingVoucherSummeryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_TravellingVoucherDetailForFinance"))
                {
                    objDatabase.AddInParameter(objCommand, "@TravellingVoucherSummeryID", DbType.Guid, TravellingVoucherSummeryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_PMS_Get_JobOrderMaster_CPSCode with no parameters. Unlike GetJobOrderMaster, no
        /// office or head-office filter is sent.
        /// </summary>
        public static DataSet GetPMSJobOrderMasterCPSCode()
        {
            return getPMSJobOrderMasterCPSCode();
        }

        private static DataSet getPMSJobOrderMasterCPSCode()
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_JobOrderMaster_CPSCode"))
                {
                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Detail for one JobOrderID through usp_GET_PMS_JobOrderDetail, returned as filled.
        /// </summary>
        public static DataSet GetPMSJobOrderDetail(Guid JobOrderID)
        {
            return getPMSJobOrderDetail(JobOrderID);
        }

        private static DataSet getPMSJobOrderDetail(Guid JobOrderID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_GET_PMS_JobOrderDetail"))
                {
                    objDatabase.AddInParameter(objCommand, "@JobOrderID", DbType.Guid, JobOrderID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_PMS_Get_ProjectStageWiseMemberData with an office GUID, the head-office flag,
        /// an order code and a project stage code. Both codes are strings passed without trimming.
        /// </summary>
        public static DataSet GetProjectStageWiseMemberData(Guid OfficeID, Boolean IsHeadOffice, String OrderCode, string ProjectStageCode)
        {
            return getProjectStageWiseMemberData(OfficeID, IsHeadOffice, OrderCode, ProjectStageCode);
        }

        private static DataSet getProjectStageWiseMemberData(Guid OfficeID, Boolean IsHeadOffice, String OrderCode, string ProjectStageCode)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_ProjectStageWiseMemberData"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);
                    objDatabase.AddInParameter(objCommand, "@OrderCode", DbType.String, OrderCode);
                    objDatabase.AddInParameter(objCommand, "@ProjectStageCode", DbType.String, ProjectStageCode);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs usp_Get_PMSProjectUpdation for an office GUID and an employee GUID, in that order.
        /// </summary>
        public static DataSet GetPMSProjectUpdation(Guid OfficeID, Guid EmployeeID)
        {
            return getPMSProjectUpdation(OfficeID, EmployeeID);
        }

        private static DataSet getPMSProjectUpdation(Guid OfficeID, Guid EmployeeID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Get_PMSProjectUpdation"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Stage data for editing one project, from usp_PMS_Get_ProjectStageDataForUpdate. It takes
        /// office, head-office flag, employee and ProjectCreationSummaryID.
        /// </summary>
        public static DataSet GetPMSProjectStageDataForUpdate(Guid OfficeID, Boolean IsHeadOffice, Guid EmployeeID, Guid ProjectCreationSummaryID)
        {
            return getPMSProjectStageDataForUpdate(OfficeID, IsHeadOffice, EmployeeID, ProjectCreationSummaryID);
        }

        private static DataSet getPMSProjectStageDataForUpdate(Guid OfficeID, Boolean IsHeadOffice, Guid EmployeeID, Guid ProjectCreationSummaryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_ProjectStageDataForUpdate"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@ProjectCreationSummaryID", DbType.Guid, ProjectCreationSummaryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// View counterpart of GetPMSProjectStageDataForUpdate with identical arguments, run
        /// through usp_PMS_Get_PMSProjectStageUpdateView.
        /// </summary>
        public static DataSet GetPMSProjectStageUpdateView(Guid OfficeID, Boolean IsHeadOffice, Guid EmployeeID, Guid ProjectCreationSummaryID)
        {
            return getPMSProjectStageUpdateView(OfficeID, IsHeadOffice, EmployeeID, ProjectCreationSummaryID);
        }

        private static DataSet getPMSProjectStageUpdateView(Guid OfficeID, Boolean IsHeadOffice, Guid EmployeeID, Guid ProjectCreationSummaryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_PMS_Get_PMSProjectStageUpdateView"))
                {
                    objDatabase.AddInParameter(objCommand, "@OfficeID", DbType.Guid, OfficeID);
                    objDatabase.AddInParameter(objCommand, "@IsHeadOffice", DbType.Boolean, IsHeadOffice);
                    objDatabase.AddInParameter(objCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    objDatabase.AddInParameter(objCommand, "@ProjectCreationSummaryID", DbType.Guid, ProjectCreationSummaryID);

                    return objDatabase.ExecuteDataSet(objCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static Boolean Validate_PMS_IsStageClosed(Guid ProjectCreationSummaryID)
        {
            try
            {
                Database objDatabase = DatabaseFactory.CreateDatabase("TellaVexDatabase");

                using (DbCommand objCommand = objDatabase.GetStoredProcCommand("usp_Validate_PMS_IsStageClosed"))
                {
                    objDatabase.AddInParameter(objCommand, "@ProjectCreationSummaryID", DbType.Guid, ProjectCreationSummaryID);
                    // The output parameter starts without a value. The procedure must assign it,
                    // or the cast below meets DBNull.Value.
                    objDatabase.AddOutParameter(objCommand, "@Result", DbType.Boolean, 0);

                    objDatabase.ExecuteNonQuery(objCommand);

                    // The value can only be read after ExecuteNonQuery has completed. An
                    // unassigned @Result makes this unboxing cast throw InvalidCastException,
                    // which the DbException handler does not catch.
                    return (Boolean)objDatabase.GetParameterValue(objCommand, "@Result");
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
