/*
 * Runs prefix-lookup stored procedures and turns each result into a string array of suggestions.
 * Every public static method has the same shape: resolve the "TellaVexDatabase" connection, build
 * a stored-procedure command, bind @prefixtext plus any extra filter arguments, load the rows into
 * a DataSet, and copy the first column of the first table into a list. The class holds no fields,
 * so calls share no state and need no set-up order. Zero rows become the single entry "Not Found",
 * except in the two _WithoutNotFound methods, which return an empty array. Failures are rethrown
 * as a plain Exception carrying only the original message, though six methods catch only
 * DbException and let other errors through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.Common;
using System.Data;
using System.Net.Mail;
using AjaxControlToolkit;
using Microsoft.Practices.EnterpriseLibrary.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;


namespace MiviVik
{
    public static class WSHelper
    {
        public static string[] GetOfficeHelp(string strPrefixText)
        {
            // Built fresh on each call, so no suggestions carry over between requests.
            List<string> custs = new List<string>();
            try
            {

                // Resolves the connection named "TellaVexDatabase" from configuration on every
                // call. A missing or misspelled name fails here, inside the try, so it reaches the
                // caller as a plain Exception.
                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                // The using block disposes the command when the block ends, whether the query
                // succeeds or throws.
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Office"))
                {
                    // CommandTimeout is in seconds, so 999999 allows about 277 hours, roughly 11.6
                    // days, before the provider gives up. Lookups without this line keep the
                    // provider's default timeout.
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    // ExecuteDataSet buffers every returned row in memory before the loop runs, so
                    // a very short or broad prefix loads the whole match set at once.
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    // Tables[0] assumes the procedure returns at least one result set. If it
                    // returns none, the indexer throws, and the catch below rewraps that error as
                    // a plain Exception.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only column 0 is read, and any other columns are ignored. A database
                        // NULL there becomes an empty string, because DBNull.ToString() returns
                        // "". For example, three rows whose first columns are "A", "B" and NULL
                        // give ["A", "B", ""].
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        // With zero rows the list gets the literal text "Not Found", so callers
                        // receive a one-element array rather than an empty one. To the caller, a
                        // real row whose first column holds that same text looks identical to it.
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing as new Exception(ex.Message) gives the caller only the message text.
                // The original exception type, its stack trace and any inner exception are not
                // attached. Because this catch takes Exception, configuration and table-index
                // errors are rewrapped too, not only database errors.
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            // The returned array has at least one element: either every first-column value or the
            // single marker.
            return custs.ToArray();
        }

        /// <summary>
        /// Office-type lookup through usp_Help_OfficeType. It follows the same flow as
        /// GetOfficeHelp, including the long command timeout, the Exception rewrap and the "Not
        /// Found" marker on zero rows.
        /// </summary>
        public static string[] GetOfficeTypeHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_OfficeType"))
                {
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Menu-entry lookup through usp_Help_MenuActive, narrowed by ProjectName as a second
        /// input. Both strings are bound as DbType.String. Which entries count as active, and how
        /// the project filter applies, is decided inside the procedure.
        /// </summary>
        public static string[] GetAllActiveMenuHelp(string strPrefixText, string ProjectName)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_MenuActive"))
                {
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    // Parameter names must match the names the procedure declares. A mismatch
                    // fails at execution as a database error, which the catch below rewraps.
                    objDB.AddInParameter(Cmd, "@ProjectName", DbType.String, ProjectName);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                // After this rewrap, a provider exception's extra properties, such as error
                // numbers, are no longer reachable by the caller; only its message text survives.
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Employee lookup filtered by OfficeCode through usp_Help_EmployeeByOffice. Unlike the
        /// office lookups, this one sets no CommandTimeout, so the provider default applies and a
        /// slow query fails sooner.
        /// </summary>
        public static string[] GetEmployeeByOfficeHelp(string strPrefixText, string OfficeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_EmployeeByOffice"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                // Only DbException is caught here. Errors of other types pass to the caller with
                // their original type and stack trace, unlike in the methods that catch Exception.
                // Examples are a configuration error from CreateDatabase, or the index error from
                // Tables[0] when no result set comes back.
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Employee lookup through usp_Help_EmployeeSelfOrAll with three inputs: the prefix,
        /// OfficeCode and SelfOrAll. SelfOrAll is passed through as a string with no check here, so
        /// the accepted values are whatever the procedure recognises.
        /// </summary>
        public static string[] GetEmployeeSelfOrAllHelp(string strPrefixText, string OfficeCode, string SelfOrAll)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_EmployeeSelfOrAll"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    objDB.AddInParameter(Cmd, "@SelfOrAll", DbType.String, SelfOrAll);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                // Same DbException-only policy as GetEmployeeByOfficeHelp: errors of any other
                // type escape without being rewrapped.
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Runs usp_Help_ActiveEmployeeByOffice with the prefix and OfficeCode. It takes the same
        /// inputs as GetEmployeeByOfficeHelp but catches Exception rather than DbException, so
        /// every failure reaches the caller as a plain Exception.
        /// </summary>
        public static string[] GetActivetEmployeeByOfficeHelp(string strPrefixText, string OfficeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ActiveEmployeeByOffice"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Takes the office and employee identifiers as Guid values, not as string codes. Guid is a
        /// value type, so neither argument can be null, and both are always bound to
        /// usp_Help_ActiveEmployeeByOffice_2Level.
        /// </summary>
        public static string[] GetActivetEmployeeByOffice_2Level_Help(string strPrefixText, Guid OfficeID, Guid EmployeeID)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ActiveEmployeeByOffice_2Level"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    // DbType.Guid makes the parameter carry the identifier as a GUID, not as text,
                    // so its value does not depend on how a string form would be formatted.
                    objDB.AddInParameter(Cmd, "@OfficeID", DbType.Guid, OfficeID);
                    objDB.AddInParameter(Cmd, "@EmployeeID", DbType.Guid, EmployeeID);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the Guid parameters, reaches the caller as a
                // plain Exception with the original message.
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// State lookup through usp_Help_State with only the prefix as input. It catches
        /// DbException only, so non-database errors keep their own type.
        /// </summary>
        public static string[] GetStateHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_State"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        public static string[] GetCityByStateHelp(string strPrefixText, string contextKey)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_City_ByState"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    // contextKey becomes @State here; renaming either side must keep this pairing
                    // intact.
                    objDB.AddInParameter(Cmd, "@State", DbType.String, contextKey);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Unfiltered city lookup through usp_Help_City. It differs from GetCityByStateHelp in
        /// having no state parameter and in catching Exception instead of DbException.
        /// </summary>
        public static string[] GetCityHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_City"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Department lookup through usp_Help_Department, with the prefix as its only input and the
        /// provider's default timeout.
        /// </summary>
        public static string[] GetDepartmentHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Department"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Designation lookup through usp_Help_Designation. GetDesignationCodeNameHelp below has
        /// the same shape but calls a separate procedure, so any difference in the returned text
        /// comes from the procedures, not from this code.
        /// </summary>
        public static string[] GetDesignationHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Designation"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Runs usp_Help_DesignationCodeName. Each suggestion is the procedure's first column
        /// exactly as returned; no formatting or joining of code and name happens here.
        /// </summary>
        public static string[] GetDesignationCodeNameHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_DesignationCodeName"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();

        }

        /// <summary>
        /// Vendor-type lookup through usp_Help_VendorType, with the marker on zero rows.
        /// </summary>
        public static string[] GetVendorTypeHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_VendorType"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Vendor lookup through usp_Help_Vendor, prefix only, with the Exception rewrap on
        /// failure.
        /// </summary>
        public static string[] GetVendorHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Vendor"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Category lookup through usp_Help_Category. GetCategory_SkillHelp and
        /// GetCategory_AuditHelp follow with the same body; only the procedure name changes.
        /// </summary>
        public static string[] GetCategoryHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Category"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Calls usp_Help_CategorySkill. The underscore in the method name does not appear in the
        /// procedure name, so a search for one will not find the other.
        /// </summary>
        public static string[] GetCategory_SkillHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_CategorySkill"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Calls usp_Help_CategoryAudit, with the prefix as its only input.
        /// </summary>
        public static string[] GetCategory_AuditHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_CategoryAudit"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Lists activity-recurrence values matching the prefix through
        /// usp_Help_ActivityRecurrence.
        /// </summary>
        public static string[] GetActivityRecurrenceHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ActivityRecurrence"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        public static string[] GetWorkStationHelp(string strPrefixText, string OfficeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_WorkStation_ByOffice"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Item-group lookup through usp_Help_ItemGroup, returning the "Not Found" marker on zero
        /// rows.
        /// </summary>
        public static string[] GetItemGroupHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ItemGroup"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Runs the same usp_Help_ItemGroup call as GetItemGroupHelp but never adds "Not Found".
        /// Zero rows give an empty array, so callers must check for Length == 0 rather than look
        /// for the marker.
        /// </summary>
        public static string[] GetItemGroup_WithoutNotFound_Help(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {
                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ItemGroup"))
                {
                   
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    // This branch has no else and there is no count check after the try; leaving
                    // out both is what lets the array come back empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // A prefix matching nothing yields string[0], and two matching rows yield a
            // two-element array; neither case contains a marker.
            return custs.ToArray();
        }

        /// <summary>
        /// Item lookup through usp_Help_Item, prefix only.
        /// </summary>
        public static string[] GetItemHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Item"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Supplier lookup through usp_Help_Supplier, with the marker on zero rows.
        /// GetSupplierHelp_WithoutNotFound runs the same procedure but returns an empty array
        /// instead.
        /// </summary>
        public static string[] GetSupplierHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Supplier"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        public static string[] GetHeadNameHelp(string strPrefixText, string EmployeeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_HeadName"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@EmployeeCode", DbType.String, EmployeeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Supplier lookup whose empty result is an empty array, mirroring
        /// GetItemGroup_WithoutNotFound_Help. Unlike GetSupplierHelp, the result may have zero
        /// elements.
        /// </summary>
        public static string[] GetSupplierHelp_WithoutNotFound(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Supplier"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return custs.ToArray();
        }

        public static string[] GetAuditorHelp(string strPrefixText, string OfficeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Auditor"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// This is the only lookup here whose procedure name starts with usp_get_ rather than
        /// usp_Help_. It is called the same way, with the prefix and OfficeCode, and it catches
        /// DbException only.
        /// </summary>
        public static string[] GetOfficeWiseAreaNameHelp(string strPrefixText, string OfficeCode)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_get_OfficeWiseAreaName"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    objDB.AddInParameter(Cmd, "@OfficeCode", DbType.String, OfficeCode);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Bill-type lookup through usp_Help_BillType, with the provider's default command timeout.
        /// </summary>
        public static string[] GetBillTypeHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_BillType"))
                {
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Area lookup through usp_Help_Area. Unlike GetOfficeWiseAreaNameHelp, it takes no office
        /// code, and it sets the long command timeout.
        /// </summary>
        public static string[] GetAreaHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Area"))
                {
                    // The same 999999-second limit as the office lookups, so a slow usp_Help_Area
                    // is not cut off at the provider default.
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Transport-mode lookup through usp_Help_TransportMode. Like the two methods after it, it
        /// raises the command timeout to 999999 seconds.
        /// </summary>
        public static string[] GetTransportModeHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_TransportMode"))
                {
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Project-stage lookup through usp_Help_ProjectStage, with the prefix as its only input.
        /// </summary>
        public static string[] GetProjectStageHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_ProjectStage"))
                {
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            return custs.ToArray();
        }

        /// <summary>
        /// Purpose lookup through usp_Help_Purpose. It shares the long timeout, the Exception
        /// rewrap and the "Not Found" marker with the office lookups at the top of the class.
        /// </summary>
        public static string[] GetPurposeHelp(string strPrefixText)
        {
            List<string> custs = new List<string>();
            try
            {

                Database objDB = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand Cmd = objDB.GetStoredProcCommand("usp_Help_Purpose"))
                {
                    Cmd.CommandTimeout = 999999;
                    objDB.AddInParameter(Cmd, "@prefixtext", DbType.String, strPrefixText);
                    DataSet ds = objDB.ExecuteDataSet(Cmd);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            custs.Add(dr[0].ToString());
                    }
                    else
                    {
                        custs.Add("Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            if (custs.Count == 0)
            {
                custs.Add("Not Found");
            }

            // As in the other marker-returning lookups, the caller gets either every matching
            // first-column value or exactly one "Not Found" entry.
            return custs.ToArray();
        }
    }
}
