using System;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using MiviVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiviVik.Tests
{
    /// <summary>
    /// Base of the tests: sets HttpContext.Current with a session that holds a signed-in employee,
    /// as ASP.NET gives a page. The employee, its office and company are written once through
    /// TransactionManager, as a page writes a master row.
    /// </summary>
    public abstract class SignedInPage
    {
        public static readonly Guid CompanyID = Guid.NewGuid();
        public static readonly Guid OfficeID = Guid.NewGuid();
        public static readonly Guid EmployeeID = Guid.NewGuid();
        private static bool written;

        static SignedInPage()
        {
            // Outside a hosted application Mono's System.Web swaps in a configuration system that
            // finds no Web.config; keep the one that reads the tests' App.config.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object appConfig = configSystem.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.Configuration.WebConfigurationManager).TypeHandle);
            configSystem.SetValue(null, appConfig);
        }

        protected SignedInPage()
        {
            HttpContext.Current = NewContext();
            SessionManager.EmployeeID = EmployeeID;
            SessionManager.OfficeID = OfficeID;
            SessionManager.CompanyID = CompanyID;
            SessionManager.CompanyName = "TellaVex Test Company";
            if (!written)
            {
                Insert("CompanyMaster", "CompanyID", CompanyID, "CompanyName", "TellaVex Test Company");
                Insert("OfficeMaster", "OfficeID", OfficeID, "OfficeCode", "HO", "OfficeName", "Head Office", "CompanyID", CompanyID, "IsHeadOffice", true);
                Insert("EmployeeMaster", "EmployeeID", EmployeeID, "EmployeeCode", "E001", "EmployeeName", "Test Employee", "LoginID", "test", "Password", "secret", "OfficeID", OfficeID, "EmailID", "test@tellavex.test", "MobileNo", "9876543210");
                written = true;
            }
        }

        /// <summary>A short unique suffix for the codes and names a test writes.</summary>
        protected static string U()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>The rows of a result table whose column shows the value.</summary>
        protected static DataRow[] Rows(DataSet ds, string col, object val, int table = 0)
        {
            return ds.Tables[table].Rows.Cast<DataRow>().Where(r => r[col].ToString() == val.ToString()).ToArray();
        }

        /// <summary>A request for Home.aspx with an empty session, as a page has it.</summary>
        protected static HttpContext NewContext()
        {
            HttpContext context = new HttpContext(new HttpRequest("Home.aspx", "http://127.0.0.1/Home.aspx", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return context;
        }

        /// <summary>Writes a row of the named columns and values through TransactionManager.Save.</summary>
        protected static DataRow Insert(string table, params object[] columnsAndValues)
        {
            return Put(null, table, columnsAndValues);
        }

        /// <summary>Writes a row under a new key through TransactionManager.Save.</summary>
        protected static Guid Add(string table, string key, params object[] cv)
        {
            Guid id = Guid.NewGuid();
            Insert(table, new object[] { key, id }.Concat(cv).ToArray());
            return id;
        }

        /// <summary>Writes a row through TransactionManager.Save, inside the transaction when one is given.</summary>
        protected static DataRow Put(DbTransaction tran, string table, params object[] columnsAndValues)
        {
            DataRow row = TransactionManager.CreateDataRow(table);
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1] ?? DBNull.Value;
            }
            if (tran == null) TransactionManager.Save(row, table); else TransactionManager.Save(row, table, tran);
            return row;
        }
    }
}
