/*
 * Exposes per-user values kept in ASP.NET session state as static, typed properties, and each
 * property reads and writes the session key of its own name. Setters store the value as given, so
 * Guid, bool and DateTime values are boxed. Getters cast strings with as string, pass Guid keys
 * through their text form to GenericConversion.ConvertToGUID, and hand dates to
 * GenericConversion.ConvertToDateTime. Getters wrap failures in a new Exception, while setters let
 * failures pass unchanged. Nothing here fills in a value by itself, so each property returns only
 * what some caller stored earlier in the same session.
 */
using System;
using System.Web;

namespace MiviVik
{
    /// <summary>
    /// Every member reads HttpContext.Current.Session, so it works only while a request with
    /// session state is being served. On a background thread, or where the session is disabled,
    /// Current or Session is null and the access throws.
    /// </summary>
    public class SessionManager
    {
        public static DateTime StartTime
              {
            get
            {
                try
                {
                    // The raw session object is passed without ToString, so an unset key does not
                    // throw at this step; the result for null is whatever ConvertToDateTime
                    // returns.
                    return GenericConversion.ConvertToDateTime(HttpContext.Current.Session["StartTime"]);
                }
                catch (Exception ex)
                {
                    // The new Exception carries only the message, so a NullReferenceException or
                    // FormatException reaches callers as a plain Exception without its stack
                    // trace; every getter below does the same.
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                // Setters have no try block, so a missing HttpContext or session surfaces here as
                // the original NullReferenceException.
                HttpContext.Current.Session["StartTime"] = value;
            }
        }

        public static string ProjectName
        {
            get
            {
                try
                {
                    // as string yields null both when the key was never set and when it holds a
                    // non-string, so string getters throw on neither case.
                    return HttpContext.Current.Session["ProjectName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                // Assigning null keeps the key with a null value, which the getter then returns as
                // null.
                HttpContext.Current.Session["ProjectName"] = value;
            }
        }

        public static string CompanyName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["CompanyName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["CompanyName"] = value;
            }

        }
        public static string CompanyLogo
        {
            get
            {
                try
                {
                    // Holds plain text only; nothing here checks whether the value is a path, a
                    // URL or anything else.
                    return HttpContext.Current.Session["CompanyLogo"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["CompanyLogo"] = value;
            }

        }

        public static Guid CompanyID
        {
            get
            {
                try
                {
                    // Unlike the string getters, ToString on an unset key throws
                    // NullReferenceException, so CompanyID must be set before it is read; there is
                    // no default value.
                    return GenericConversion.ConvertToGUID(HttpContext.Current.Session["CompanyID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                // The Guid is stored boxed and read back through its text form: the getter turns
                // it into its 36-character hyphenated string before handing it to ConvertToGUID.
                HttpContext.Current.Session["CompanyID"] = value;
            }
        }

        public static string CompanyAddress
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["CompanyAddress"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["CompanyAddress"] = value;
            }
        }

        public static Guid OfficeID
        {
            get
            {
                try
                {
                    // OfficeID, OfficeName, OfficeCode and OfficeCodeName are separate keys.
                    // Setting one leaves the others as they were, so callers must keep them
                    // consistent.
                    return GenericConversion.ConvertToGUID(HttpContext.Current.Session["OfficeID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["OfficeID"] = value;
            }
        }
        public static string OfficeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["OfficeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["OfficeName"] = value;
            }
        }

        public static string OfficeCode
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["OfficeCode"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["OfficeCode"] = value;
            }
        }
        public static string OfficeCodeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["OfficeCodeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["OfficeCodeName"] = value;
            }
        }


        public static Guid ParentOfficeID
        {
            get
            {
                try
                {
                    // ParentOfficeID is not derived from OfficeID here. Reading it before it has
                    // been set throws, in the same way as CompanyID.
                    return GenericConversion.ConvertToGUID(HttpContext.Current.Session["ParentOfficeID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ParentOfficeID"] = value;
            }
        }
        public static string ParentOfficeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ParentOfficeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ParentOfficeName"] = value;
            }
        }

        public static string ParentOfficeCode
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ParentOfficeCode"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ParentOfficeCode"] = value;
            }
        }

        public static string ParentOfficeCodeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ParentOfficeCodeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ParentOfficeCodeName"] = value;
            }
        }
        public static string EmployeeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["EmployeeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeName"] = value;
            }
        }

        public static string EmployeeCode
        {
            get
            {
                try
                {
                    // EmployeeCode and EmployeeCodeName are stored separately; the combined value
                    // is not built from the code and name here.
                    return HttpContext.Current.Session["EmployeeCode"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeCode"] = value;
            }
        }
        public static string EmployeeCodeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["EmployeeCodeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeCodeName"] = value;
            }
        }

        public static Guid EmployeeID
        {
            get
            {
                try
                {
                    // An Exception is raised on every read until EmployeeID has been stored in
                    // this session.
                    return GenericConversion.ConvertToGUID(HttpContext.Current.Session["EmployeeID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeID"] = value;
            }
        }

        public static string ReportingEmployeeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ReportingEmployeeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ReportingEmployeeName"] = value;
            }
        }

        public static string ReportingEmployeeCode
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ReportingEmployeeCode"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ReportingEmployeeCode"] = value;
            }
        }
        public static string ReportingEmployeeCodeName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["ReportingEmployeeCodeName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ReportingEmployeeCodeName"] = value;
            }
        }

        public static Guid ReportingEmployeeID
        {
            get
            {
                try
                {
                    // ReportingEmployeeID has its own key and is not looked up from EmployeeID, so
                    // it holds whatever Guid a caller stored.
                    return GenericConversion.ConvertToGUID(HttpContext.Current.Session["ReportingEmployeeID"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ReportingEmployeeID"] = value;
            }
        }

        public static string EmployeeEmailID
        {
            get
            {
                try
                {
                    // Stored text is returned unchanged; no format check is made on the email
                    // address.
                    return HttpContext.Current.Session["EmployeeEmailID"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeEmailID"] = value;
            }
        }
        public static string EmployeeIPAddress
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["EmployeeIPAddress"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeIPAddress"] = value;
            }
        }

        public static bool IsHeadOffice
        {
            get
            {
                try
                {
                    // The stored bool becomes "True" or "False", and Convert.ToBoolean parses that
                    // back regardless of case. A stored string "1" fails with FormatException, and
                    // an unset key throws instead of reading as false.
                    return Convert.ToBoolean(HttpContext.Current.Session["IsHeadOffice"].ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                // Stored as a boxed bool, whose text form the getter depends on.
                HttpContext.Current.Session["IsHeadOffice"] = value;
            }
        }

        public static DateTime ArchiveDate
        {
            get
            {
                try
                {
                    // Reads in the same way as StartTime but from its own key, so setting
                    // StartTime does not change ArchiveDate.
                    return GenericConversion.ConvertToDateTime(HttpContext.Current.Session["ArchiveDate"]);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["ArchiveDate"] = value;
            }
        }

        public static string EmployeeStateName
        {
            get
            {
                try
                {
                    // Holds a name as text that is not tied to a StateID, so nothing here checks
                    // it against any state record.
                    return HttpContext.Current.Session["EmployeeStateName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeStateName"] = value;
            }
        }
        public static string EmployeeCityName
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["EmployeeCityName"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeeCityName"] = value;
            }
        }
        public static string EmployeePhoto
        {
            get
            {
                try
                {
                    // Callers get null here until EmployeePhoto has been set, and must handle that
                    // before using the text.
                    return HttpContext.Current.Session["EmployeePhoto"] as string;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            set
            {
                HttpContext.Current.Session["EmployeePhoto"] = value;
            }
        }

    }
}
