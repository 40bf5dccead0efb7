/*
 * Collects shared values for the web application: message texts for insert, update and delete
 * outcomes, module titles, page paths and status words as compile-time constants, plus three
 * properties that read appSettings from the configuration file. Those properties read the
 * configuration again on every access rather than caching it, and each throws when its key is
 * absent or holds only whitespace. The two folder properties turn the configured virtual path into
 * a physical one through the current HTTP request and create that directory when it is missing, so
 * they can only be read while a request is being served.
 */
using System;
using System.IO;
using System.Configuration;
using System.Web;

namespace MiviVik
{
    public static class Constants
    {
        public const string TellaVexDatabase = "TellaVexDatabase";
        public const string ProjectName = "SETUP PROJECT";
        public const string ProjectName_FMS = "FMS MANAGEMENT";
        public const string ProjectName_EMS = "EXPENSE MANAGEMENT";
        public const string ProjectName_PMS = "PROJECT MANAGEMENT";
        public const string LoginURL = "~/LogIn.aspx";
        public const string UpdateSuccess = "Record updated successfully !";
        public const string UpdateError = "Updation failed !";
        public const string InsertSuccess = "Record added successfully !";
        public const string InsertError = "Insertion failed !";
        public const string DeleteSuccess = "Record deleted successfully !";
        public const string DeleteError = "Record in use !";
        public const string HomePage = "~/Home.aspx";
        public const string NotFound = "Not Found";

        

        /// <summary>
        /// Reads the PageSize setting each time; a missing key or one holding only spaces throws
        /// instead of falling back to a default, so any paged list fails until the setting exists.
        /// </summary>
        public static Int32 CommonPageSize
        {
            get
            {
                if (ConfigurationManager.AppSettings["PageSize"] != null && ConfigurationManager.AppSettings["PageSize"].ToString().Trim() != "")
                {
                    return GenericConversion.ConvertToInt16(ConfigurationManager.AppSettings["PageSize"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Page Size of Page");
                }
            }
        }

        public static string FileUploadFldr
        {
            get
            {
                if (ConfigurationManager.AppSettings["UploadedFolder"] != null && ConfigurationManager.AppSettings["UploadedFolder"].ToString().Trim() != "")
                {
                    // MapPath goes through HttpContext.Current, which is null outside a request,
                    // for example on a background thread, and then this line throws.
                    string _FldrPath = System.Web.HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["UploadedFolder"].ToString());
                    DirectoryInfo objDirectory = new DirectoryInfo(_FldrPath);
                    if (!objDirectory.Exists)
                    {
                        // Create also builds any missing parent folders, so a configured path
                        // several levels below a folder that does not yet exist works on first
                        // access.
                        objDirectory.Create();
                    }
                    return _FldrPath;
                }
                else
                {
                    throw new System.Exception("Invalid  Folder path");
                }
            }
        }

        /// <summary>
        /// Follows the same steps as FileUploadFldr with the DownloadFldr key; only the exception
        /// text differs.
        /// </summary>
        public static string DownloadFldr
        {
            get
            {
                if (ConfigurationManager.AppSettings["DownloadFldr"] != null && ConfigurationManager.AppSettings["DownloadFldr"].ToString().Trim() != "")
                {
                    string _FldrPath = System.Web.HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DownloadFldr"].ToString());
                    DirectoryInfo objDirectory = new DirectoryInfo(_FldrPath);
                    if (!objDirectory.Exists)
                    {
                        objDirectory.Create();
                    }
                    return _FldrPath;
                }
                else
                {
                    throw new System.Exception("Invalid Directory Path !");
                }
            }
        }

        public const string URL = "http://enterprise.smsgupshup.com/GatewayAPI/rest?method=sendMessage&send_to=#MobileNo#&msg=#Msg#&userid=#UserID#&password=#Password#&v=1.0&msg_type=TEXT&auth_scheme=PLAIN";

        public const string SUCCESS = "SUCCESS";
        public const string ERROR = "ERROR";
    }
}
