/*
 * Checks, as xUnit tests on a signed-in base page, that the managers' sign-in, session, menu,
 * role, master-read, key-lookup, counter, sync and who-is-who code returns what was just written.
 * Each test writes its own master rows through New, then reads them back and narrows shared lists
 * to its own rows with Col and a DataTable.Select filter. SignIn swaps in a new HttpContext and
 * copies a sign-in row into its session, so later SessionManager reads see only that login. Rows
 * written by the base page, namely its company, the head office coded "HO" and its employee, are
 * used as parents and expected values throughout.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Sign-in, menus and roles, master reads, key lookups, counters, master sync, who-is-who.</summary>
    public class CoreTests : SignedInPage
    {
        /// <summary>Writes a row of table with a new key (table name less "Master", plus "ID") and returns the key.</summary>
        private static Guid New(string table, params object[] columnsAndValues)
        {
            // The key column is built from the table name, for example "EmployeeMaster" gives
            // "EmployeeID" and "RoleWiseTag", which has no "Master", gives "RoleWiseTagID".
            return Add(table, table.Replace("Master", "") + "ID", columnsAndValues);
        }

        /// <summary>
        /// Takes rows of the first table only, and an empty filter selects every row; the array
        /// keeps the table's row order, so the ordered array comparisons below depend on the order
        /// the query returned.
        /// </summary>
        private static string[] Col(DataSet ds, string column, string filter = "") =>
            ds.Tables[0].Select(filter).Select(r => r[column].ToString()).ToArray();

        /// <summary>Fills a fresh session with the sign-in row's values, its columns named as SessionManager's keys.</summary>
        private static void SignIn(string login)
        {
            // A new context is needed on each call: the first test signs in twice, and the second
            // login's session must not keep keys left by the first.
            HttpContext.Current = NewContext();
            // Only the first row of the first table is read, so the login must exist or Rows[0]
            // throws.
            DataRow row = InformationManager.GetSeesionDetail(login).Tables[0].Rows[0];
            // Null columns are skipped, so their keys stay unset; the boss's later sign-in expects
            // Guid.Empty for parent office and reporting employee.
            foreach (DataColumn c in row.Table.Columns)
                if (row[c] != DBNull.Value) HttpContext.Current.Session[c.ColumnName] = row[c];
        }

        /// <summary>
        /// Builds a branch office under the head office in a new city and state, an employee there
        /// reporting to a boss in the head office, then checks the session values, password change
        /// and password recovery.
        /// </summary>
        [Fact]
        public void SignInFillsTheSessionAndChecksThePassword()
        {
            string u = U(), login = "e" + u;
            Guid state = New("StateMaster", "StateCode", "S" + u, "StateName", "State " + u);
            Guid city = New("CityMaster", "CityCode", "C" + u, "CityName", "City " + u, "StateID", state);
            Guid office = New("OfficeMaster", "OfficeCode", "O" + u, "OfficeName", "Branch " + u, "ParentOfficeID", OfficeID, "CompanyID", CompanyID, "CityID", city, "StateID", state);
            Guid boss = New("EmployeeMaster", "EmployeeCode", "B" + u, "EmployeeName", "Boss " + u, "LoginID", "b" + u, "Password", "pw", "OfficeID", OfficeID);
            Guid emp = New("EmployeeMaster", "EmployeeCode", "E" + u, "EmployeeName", "Emp " + u, "LoginID", login, "Password", "Secret", "OfficeID", office,
                "ReportTo", boss, "EmailID", u + "@t.test", "MobileNo", "m" + u);

            // The check is case-sensitive: "secret" fails against "Secret".
            Assert.True(InformationManager.IsAuthentication(login, "Secret"));
            Assert.False(InformationManager.IsAuthentication(login, "secret"));
            SignIn(login);
            Assert.Equal(emp, SessionManager.EmployeeID);
            // Code-name values join code and name with " ~ ", the same form the help lists below
            // use.
            Assert.Equal("E" + u + " ~ Emp " + u, SessionManager.EmployeeCodeName);
            Assert.Equal("O" + u + " ~ Branch " + u, SessionManager.OfficeCodeName);
            // The branch's parent is the base head office, whose code is "HO".
            Assert.Equal(OfficeID, SessionManager.ParentOfficeID);
            Assert.Equal("HO", SessionManager.ParentOfficeCode);
            Assert.Equal(boss, SessionManager.ReportingEmployeeID);
            Assert.Equal("City " + u, SessionManager.EmployeeCityName);
            Assert.Equal("State " + u, SessionManager.EmployeeStateName);
            Assert.Equal("TellaVex Test Company", SessionManager.CompanyName);
            Assert.False(SessionManager.IsHeadOffice);
            // The boss sits in the head office itself, which has no parent office, and he reports
            // to no one, so both IDs read as Guid.Empty and IsHeadOffice flips to true.
            SignIn("b" + u);
            Assert.Equal(Guid.Empty, SessionManager.ParentOfficeID);
            Assert.Equal(Guid.Empty, SessionManager.ReportingEmployeeID);
            Assert.True(SessionManager.IsHeadOffice);

            // A wrong old password returns the message and leaves the stored one unchanged, as the
            // next line confirms.
            Assert.Equal("Old password does not match.", TransactionManager.ResetPassword(emp, "wrong", "New1"));
            Assert.True(InformationManager.IsAuthentication(login, "Secret"));
            Assert.Equal("Password changed successfully.", TransactionManager.ResetPassword(emp, "Secret", "New1"));
            Assert.True(InformationManager.IsAuthentication(login, "New1"));
            Assert.False(InformationManager.IsAuthentication(login, "Secret"));
            // Recovery needs both the email and the mobile number to match one employee; a wrong
            // mobile with the right email gives null, and a match returns the current password.
            Assert.Equal("New1", InformationManager.GetPassword(u + "@t.test", "m" + u)["Password"]);
            Assert.Null(InformationManager.GetPassword(u + "@t.test", "other"));
        }

        /// <summary>
        /// One login may hold a single live session: saving a second session ID returns the live
        /// row instead of replacing it, until the first is killed.
        /// </summary>
        [Fact]
        public void ASecondSessionOfALoginIsRefusedUntilTheFirstEnds()
        {
            string u = U(), login = "s" + u;
            Guid emp = New("EmployeeMaster", "EmployeeCode", "S" + u, "EmployeeName", "Emp " + u, "LoginID", login, "OfficeID", OfficeID);
            // Null means no live session existed and this session ID, with the IP address, has
            // been recorded.
            Assert.Null(InformationManager.GetAndSaveActiveUserSession(login, "one" + u, Helper.GetIPAddress()));
            DataRow live = InformationManager.GetActiveUserSession(login, "HO").Tables[0].Rows[0];
            Assert.Equal("one" + u, live["SessionID"]);
            // LastActivityOn starts null and is set only by UpdateActiveSession.
            Assert.Equal(DBNull.Value, live["LastActivityOn"]);
            TransactionManager.UpdateActiveSession(emp);
            Assert.NotEqual(DBNull.Value, InformationManager.GetActiveUserSession(login, "HO").Tables[0].Rows[0]["LastActivityOn"]);

            // The refused attempt returns the existing row, so the caller sees "one", not "two".
            Assert.Equal("one" + u, InformationManager.GetAndSaveActiveUserSession(login, "two" + u, "10.0.0.2")["SessionID"]);
            TransactionManager.KillActiveUserSession(emp);
            // Null, not an empty DataSet, once the session has been killed.
            Assert.Null(InformationManager.GetActiveUserSession(login, null));
            Assert.Null(InformationManager.GetAndSaveActiveUserSession(login, "two" + u, "10.0.0.2"));
            // An empty second argument still finds the live row, and it holds the IP address given
            // with session "two".
            Assert.Equal("10.0.0.2", InformationManager.GetActiveUserSession(login, "")?.Tables[0].Rows[0]["IPAddress"]);
            // Ending by session ID rather than employee ID: the test expects no live session for
            // the login afterwards.
            TransactionManager.UpdateActiveSessionBySessionID("two" + u);
            Assert.Null(InformationManager.GetActiveUserSession(login, "HO"));
        }

        /// <summary>
        /// Builds one parent menu with children A, B and C in a project of its own. A is mapped
        /// through the employee's role, B directly to the employee, and C to neither, then the test
        /// checks which menus the employee gets and how page URLs resolve to menu names.
        /// </summary>
        [Fact]
        public void MenusFollowTheRoleAndTheEmployeeMappings()
        {
            string u = U(), project = "P" + u;
            Guid top = New("MenuMaster", "MenuName", "Masters" + u, "ProjectName", project);
            Guid a = New("MenuMaster", "MenuName", "A" + u, "ProjectName", project, "ParentMenuID", top, "URL", "~/Core/A" + u + ".aspx");
            Guid b = New("MenuMaster", "MenuName", "B" + u, "ProjectName", project, "ParentMenuID", top, "URL", "~/Core/B" + u + ".aspx");
            New("MenuMaster", "MenuName", "C" + u, "ProjectName", project, "ParentMenuID", top, "URL", "C.aspx");
            Guid role = New("RoleMaster", "RoleName", "Role " + u);
            Guid emp = New("EmployeeMaster", "EmployeeCode", "M" + u, "EmployeeName", "Emp " + u, "OfficeID", OfficeID, "RoleID", role);

            Assert.True(TransactionManager.SaveRoleWiseMenuMapping(role, a, EmployeeID, DateTime.Now));
            Assert.True(TransactionManager.SaveEmployeeWiseMenuMapping(emp, b, EmployeeID, DateTime.Now));
            // The list is the union of role and employee mappings plus their parent; C has no
            // mapping and is left out.
            Assert.Equal(new[] { "Masters" + u, "A" + u, "B" + u }, Col(InformationManager.GetMenuList(project, emp), "MenuName"));
            Assert.Equal(new[] { "A" + u }, Col(InformationManager.GetMenuListForRoleMapping(project, role), "MenuName", "IsMapped = 1"));
            Assert.Equal(new[] { "B" + u }, Col(InformationManager.GetMenuListForEmployeeMapping(project, emp), "MenuName", "IsMapped = 1"));
            // Removing the role mapping drops A, but the parent stays because B is still mapped.
            Assert.True(TransactionManager.DeleteRoleWiseMenuMapping(role));
            Assert.Equal(new[] { "Masters" + u, "B" + u }, Col(InformationManager.GetMenuList(project, emp), "MenuName"));
            Assert.True(TransactionManager.DeleteEmployeeWiseMenuMapping(emp));
            // The parent itself was never mapped; it shows only while one of its children does, so
            // the list is now empty.
            Assert.Empty(Col(InformationManager.GetMenuList(project, emp), "MenuName"));

            // This menu has no parent and its URL differs from B's only by a query string.
            New("MenuMaster", "MenuName", "New B" + u, "ProjectName", project, "URL", "~/Core/B" + u + ".aspx?Mode=New");
            // The page file name alone matches a URL stored as "~/Core/A….aspx", but only within
            // the given project.
            Assert.Equal("A" + u, InformationManager.GetMenuName("A" + u + ".aspx", project));
            // The parent's name comes first, joined by " > ".
            Assert.Equal("Masters" + u + " > A" + u, InformationManager.GetMenuNameWithParentMenuName("A" + u + ".aspx", project));
            Assert.Equal("", InformationManager.GetMenuName("A" + u + ".aspx", "other"));
            // Helper reads the page from the current request, so a request for B's page is set up
            // by hand.
            HttpContext.Current = new HttpContext(new HttpRequest("B" + u + ".aspx", "http://127.0.0.1/Core/B" + u + ".aspx", ""), new HttpResponse(new StringWriter()));
            Assert.Equal("B" + u, Helper.GetMenuName(project));
            Assert.Equal("Masters" + u + " > B" + u, Helper.GetMenuNameWithParentMenuName(project));
            // A query string of ID=5 on the current request still resolves to the plain B menu.
            HttpContext.Current = new HttpContext(new HttpRequest("B" + u + ".aspx", "http://127.0.0.1/Core/B" + u + ".aspx?ID=5", "ID=5"), new HttpResponse(new StringWriter()));
            Assert.Equal("B" + u, Helper.GetMenuName(project));
            Assert.Equal("Masters" + u + " > B" + u, Helper.GetMenuNameWithParentMenuName(project));
            // Given the page with "?Mode=New" directly, the lookup picks the menu whose URL
            // carries that query string.
            Assert.Equal("New B" + u, InformationManager.GetMenuName("B" + u + ".aspx?Mode=New", project));

            Assert.Equal(new[] { "Masters" + u }, Col(InformationManager.GetMenuMaster(), "ParentMenuName", "MenuName = 'A" + u + "'"));
            // Several menus share this project, yet it is listed once.
            Assert.Single(Col(InformationManager.GetProjectName(), "ProjectName", "ProjectName = '" + project + "'"));
            string[] help = WSHelper.GetAllActiveMenuHelp("A" + u, project);
            // Help entries put the parent name before " ~ " and the menu name after it.
            Assert.Equal(new[] { "Masters" + u + " ~ A" + u }, help);
            // GetCode gives the part before " ~ ", here the parent, and GetName the part after it,
            // so splitting a help entry yields the name and parent that GetMenuID needs.
            Assert.Equal(a, PKMaster.GetMenuID(Helper.GetName(help[0]), project, Helper.GetCode(help[0])));
            // No match gives a one-entry array holding "Not Found", not an empty array.
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetAllActiveMenuHelp("Z" + u, project));
        }

        [Fact]
        public void OnlyOneRoleIsDefaultAndTagsComeWithTheRole()
        {
            string u = U();
            Guid def = New("RoleMaster", "RoleName", "Default " + u, "IsDefaultRole", true);
            Guid old = New("RoleMaster", "RoleName", "Old " + u, "IsActive", false);
            // True when asked to make a role default while a different role already is; asking for
            // the default role itself, or passing false, gives false.
            Assert.True(TransactionManager.CheckDefaultRole(old, true));
            Assert.False(TransactionManager.CheckDefaultRole(def, true));
            Assert.False(TransactionManager.CheckDefaultRole(old, false));
            // GetRoleMaster includes inactive roles; GetActiveRole on the next line drops the
            // inactive "Old" role.
            Assert.Equal(new[] { "Default " + u, "Old " + u }, Col(InformationManager.GetRoleMaster(), "RoleName", "RoleName LIKE '%" + u + "'"));
            Assert.Equal(new[] { "Default " + u }, Col(InformationManager.GetActiveRole(), "RoleName", "RoleName LIKE '%" + u + "'"));

            New("RoleWiseTag", "RoleID", def, "TagName", "Auditor");
            Guid emp = New("EmployeeMaster", "EmployeeCode", "G" + u, "EmployeeName", "Emp " + u, "OfficeID", OfficeID, "RoleID", def);
            // Tags are found through the employee's role; the employee has none of his own.
            Assert.Equal(new[] { "Auditor" }, Col(InformationManager.GetRoleWiseTag(emp), "TagName"));
            Assert.Empty(Col(InformationManager.GetRoleWiseTag(EmployeeID), "TagName"));
            // The permission list carries the role name, which is how the filter narrows it to
            // this role.
            Assert.Equal(new[] { "Auditor" }, Col(InformationManager.GetRoleWiseTagPermission(), "TagName", "RoleName = 'Default " + u + "'"));
        }

        [Fact]
        public void RecordReadsGiveTheRowsWritten()
        {
            string u = U();
            Guid dept = New("DepartmentMaster", "DepartmentName", "Dept " + u);
            Guid emp = New("EmployeeMaster", "EmployeeCode", "R" + u, "EmployeeName", "Emp " + u, "OfficeID", OfficeID, "DepartmentID", dept, "ReportTo", EmployeeID);

            Assert.Equal("Emp " + u, InformationManager.GetDataRow("EmployeeMaster", "EmployeeCode", "R" + u)["EmployeeName"]);
            // Neither an unknown code nor a value containing quotes finds a row, and both throw a
            // plain Exception with this message.
            foreach (string missing in new[] { "none", "x' OR '1'='1" })
                Assert.Equal("Please contact to admin !", Assert.Throws<Exception>(() => InformationManager.GetDataRow("EmployeeMaster", "EmployeeCode", missing)).Message);
            Assert.Equal("R" + u, InformationManager.GetEmployeeRow(emp)["EmployeeCode"]);
            // Unlike GetDataRow, an unknown ID here gives null rather than throwing;
            // GetOfficeDetailByID, by contrast, throws.
            Assert.Null(InformationManager.GetEmployeeRow(Guid.NewGuid()));
            DataRow detail = InformationManager.GetEmployeeDetail(emp);
            Assert.Equal("Dept " + u, detail["DepartmentName"]);
            // The reporting name is joined from ReportTo, here the base employee.
            Assert.Equal("Test Employee", detail["ReportingEmployeeName"]);
            Assert.Null(InformationManager.GetEmployeeDetail(Guid.NewGuid()));
            Assert.Equal("TellaVex Test Company", InformationManager.GetCompanyRow(CompanyID)["CompanyName"]);
            Assert.Null(InformationManager.GetCompanyRow(Guid.NewGuid()));
            Assert.Equal("TellaVex Test Company", InformationManager.GetOfficeDetailByID(OfficeID)["CompanyName"]);
            Assert.Equal("Please contact to admin !", Assert.Throws<Exception>(() => InformationManager.GetOfficeDetailByID(Guid.NewGuid())).Message);
            // Lists everyone who reports to the given employee, so the filter narrows it to the
            // new one.
            Assert.Equal(new[] { "R" + u + " ~ Emp " + u }, Col(InformationManager.GetEmployeeByReporting(EmployeeID), "EmployeeCodeName", "EmployeeCode = 'R" + u + "'"));

            Assert.True(TransactionManager.UpdateEmailID_Employee(emp, u + "@t.test"));
            // The row is looked up by employee code and carries the updated email with the
            // employee's office code.
            DataRow mail = InformationManager.GetEmployeeWiseOfficeEmailAndMobileNo("R" + u).Tables[0].Rows[0];
            Assert.Equal(u + "@t.test", mail["EmailID"]);
            Assert.Equal("HO", mail["OfficeCode"]);
        }

        /// <summary>
        /// Writes one row whose name column holds a new "N" value, followed by any extra
        /// column-value pairs, and asserts the list returns exactly one row with that name.
        /// </summary>
        private static void Listed(Func<DataSet> list, string table, string nameColumn, params object[] more)
        {
            string name = "N" + U();
            New(table, new object[] { nameColumn, name }.Concat(more).ToArray());
            // The name is quoted inside a DataTable.Select expression.
            Assert.Single(Col(list(), nameColumn, nameColumn + " = '" + name + "'"));
        }

        [Fact]
        public void MasterListsShowTheRowsWritten()
        {
            string u = U();
            Listed(InformationManager.GetCompanyDetail, "CompanyMaster", "CompanyName");
            // Country and city codes may both be "C" plus the same value because they go to
            // different tables.
            Listed(InformationManager.GetCountryMaster, "CountryMaster", "CountryName", "CountryCode", "C" + u);
            Listed(InformationManager.GetStateDetail, "StateMaster", "StateName", "StateCode", "S" + u);
            Listed(InformationManager.GetCityDetail, "CityMaster", "CityName", "CityCode", "C" + u);
            Listed(() => InformationManager.GetZoneMaster(CompanyID), "ZoneMaster", "ZoneName", "CompanyID", CompanyID);
            Listed(InformationManager.GetOfficeMaster, "OfficeMaster", "OfficeName", "OfficeCode", "O" + u);
            Listed(InformationManager.GetOfficeTypeMaster, "OfficeTypeMaster", "OfficeTypeName", "OfficeTypeCode", "T" + u);
            Listed(InformationManager.GetDepartmentMaster, "DepartmentMaster", "DepartmentName");
            Listed(InformationManager.GetDesignationMaster, "DesignationMaster", "DesignationName");
            Listed(InformationManager.GetQualificationMaster, "QualificationMaster", "QualificationName");
            Listed(InformationManager.GetBankGroupMaster, "BankGroupMaster", "BankGroupName");
            Listed(InformationManager.GetProductMaster, "ProductMaster", "ProductName", "ProductCode", "P" + u);
            Listed(InformationManager.GetEmployeeMaster, "EmployeeMaster", "EmployeeName", "EmployeeCode", "E" + u, "OfficeID", OfficeID);
            Listed(InformationManager.GetFinancialYearMaster, "FinancialYearMaster", "FinancialYear", "FromDate", DateTime.Today, "ToDate", DateTime.Today);
            // An unknown company gives a table with no rows, not null, so Col works on it.
            Assert.Empty(Col(InformationManager.GetZoneMaster(Guid.NewGuid()), "ZoneName"));

            // Random.Next(800) gives 0 to 799, so the year is 2100 to 2899 and year + 1000 falls
            // in 3100 to 3899, where nothing in this file writes a holiday.
            int year = 2100 + new Random().Next(800);
            New("HolidayMaster", "HolidayDate", new DateTime(year, 1, 26), "HolidayName", "Day " + u);
            Assert.Equal(new[] { "Day " + u }, Col(InformationManager.GetHolidayList(year), "HolidayName"));
            // A year without holidays gives null rather than an empty DataSet.
            Assert.Null(InformationManager.GetHolidayList(year + 1000));
        }

        [Fact]
        public void KeyLookupsFindRowsByCodeOrName()
        {
            string u = U();
            Guid state = New("StateMaster", "StateCode", "S" + u, "StateName", "State " + u);
            Guid city = New("CityMaster", "CityCode", "C" + u, "CityName", "City " + u, "StateID", state);
            Guid type = New("OfficeTypeMaster", "OfficeTypeCode", "T" + u, "OfficeTypeName", "Type " + u);
            Guid office = New("OfficeMaster", "OfficeCode", "O" + u, "OfficeName", "Office " + u, "OfficeTypeID", type);
            Guid dept = New("DepartmentMaster", "DepartmentName", "Dept " + u);
            Guid desig = New("DesignationMaster", "DesignationName", "Desig " + u);
            Guid zone = New("ZoneMaster", "ZoneName", "Zone " + u, "CompanyID", CompanyID);
            Guid pin = New("PinCodeMaster", "PinCode", u, "CityID", city);
            Guid emp = New("EmployeeMaster", "EmployeeCode", "K" + u, "EmployeeName", "Emp " + u, "OfficeID", office, "ReportTo", EmployeeID);
            Guid top = New("MenuMaster", "MenuName", "Top " + u, "ProjectName", "FMS");
            Guid page = New("MenuMaster", "MenuName", "Page " + u, "ProjectName", "FMS", "ParentMenuID", top, "URL", "P.aspx");

            Assert.Equal(CompanyID, PKMaster.GetCompanyID("TellaVex Test Company"));
            Assert.Equal(emp, PKMaster.GetEmployeeID("K" + u));
            // The base employee's code "E001" has no ReportTo, so the lookup gives Guid.Empty
            // instead of throwing.
            Assert.Equal(EmployeeID, PKMaster.GetReportToEmployeeID("K" + u));
            Assert.Equal(Guid.Empty, PKMaster.GetReportToEmployeeID("E001"));
            Assert.Equal(state, PKMaster.GetStateIDByName("State " + u));
            Assert.Equal(state, PKMaster.GetStateIDByCode("S" + u));
            Assert.Equal("S" + u, PKMaster.GetStateCodeByStateID(state));
            Assert.Equal("S" + u, PKMaster.GetStateCodeByStateName("State " + u));
            Assert.Equal(city, PKMaster.GetCityID("C" + u));
            Assert.Equal(city, PKMaster.GetCityByNameID("City " + u));
            Assert.Equal(city, PKMaster.GetCityIDByName("City " + u));
            Assert.Equal(page, PKMaster.GetMenuID("Page " + u, "FMS", "Top " + u));
            // A top-level menu passed with an empty parent is not found by GetMenuID;
            // GetParentMenuID finds it instead.
            Assert.Equal(Guid.Empty, PKMaster.GetMenuID("Top " + u, "FMS", ""));
            Assert.Equal(top, PKMaster.GetParentMenuID("FMS", "Top " + u));
            // A child menu's name gives Guid.Empty, so GetParentMenuID finds top-level menus only.
            Assert.Equal(Guid.Empty, PKMaster.GetParentMenuID("FMS", "Page " + u));
            Assert.Equal(pin, PKMaster.GetPincodeID(u));
            Assert.Equal(zone, PKMaster.GetZoneID("Zone " + u));
            // Spaces around the code are trimmed before the match.
            Assert.Equal(office, PKMaster.GetOfficeID(" O" + u + " "));
            Assert.Equal("O" + u, PKMaster.GetOfficeCode(office));
            Assert.Equal(dept, PKMaster.GetDepartmentID("Dept " + u));
            Assert.Equal(desig, PKMaster.GetDesignationID("Desig " + u));
            Assert.Equal(type, PKMaster.GetOfficeTypeID("T" + u));

            Assert.Equal(Guid.Empty, PKMaster.GetOfficeID("none" + u));
            Assert.Equal("", PKMaster.GetOfficeCode(Guid.NewGuid()));
            // Runs the given query and returns its first value as a Guid.
            Assert.Equal(office, InformationManager.GetUniqueIdentifier("SELECT om.OfficeID FROM OfficeMaster om(NOLOCK) WHERE om.OfficeCode = 'O" + u + "'"));
            // A query against a table that doesn't exist gives Guid.Empty instead of an exception.
            Assert.Equal(Guid.Empty, InformationManager.GetUniqueIdentifier("SELECT om.OfficeID FROM NoSuchTable om"));
        }

        /// <summary>
        /// A counter value taken inside a rolled-back transaction is handed out again, and the next
        /// one follows it by one, for example TP00041 twice, then TP00042.
        /// </summary>
        [Fact]
        public void DocumentNumbersFollowOnAndARolledBackNumberComesAgain()
        {
            DbTransaction tran = TransactionManager.CreateTransaction();
            // Read before Rollback, since a finished transaction may no longer expose its
            // connection, which is then closed by hand.
            DbConnection connection = tran.Connection;
            string first = UniqueCounter.GetUniqeCounter(CounterName.TourPlan, tran);
            tran.Rollback();
            connection.Close();
            // Null runs the counter outside any transaction, so the increment commits at once.
            string again = UniqueCounter.GetUniqeCounter(CounterName.TourPlan, null);
            string next = UniqueCounter.GetUniqeCounter(CounterName.TourPlan, null);
            Assert.Matches(@"^TP\d{5}$", first);
            Assert.Equal(first, again);
            // Substring(2) drops "TP" and leaves the five-digit number.
            Assert.Equal(int.Parse(again.Substring(2)) + 1, int.Parse(next.Substring(2)));
        }

        [Fact]
        public void MasterSyncInsertsByCodeAndUpdatesOnTheNextSync()
        {
            string u = U();
            // The first save inserts by code, and its result isn't checked.
            TransactionManager.SaveStateMaster(new StateMaster { StateCode = "S" + u, StateName = "Old " + u, GSTNo = "27", IsActive = "1" }, EmployeeID);
            Guid state = PKMaster.GetStateIDByCode("S" + u);
            // Saving again with the same code updates the row: the ID found by the new name equals
            // the ID the insert got. IsActive is accepted as "1" or "true".
            Assert.True(TransactionManager.SaveStateMaster(new StateMaster { StateCode = "S" + u, StateName = "State " + u, GSTNo = "27", IsActive = "true" }, EmployeeID));
            Assert.Equal(state, PKMaster.GetStateIDByName("State " + u));
            // CityID carries the city code here, which is why the row is read back by CityCode;
            // the state is resolved from its name and "1" becomes true.
            Assert.True(TransactionManager.SaveCityMaster(new CityMaster { CityID = "C" + u, CityName = "City " + u, StateName = "State " + u, IsMetroCity = "1", IsActive = "1" }, EmployeeID));
            DataRow city = InformationManager.GetDataRow("CityMaster", "CityCode", "C" + u);
            Assert.Equal(state, city["StateID"]);
            Assert.Equal(true, city["IsMetroCity"]);

            // The parent branch, city and state are given by code or name and resolved to IDs on
            // save.
            Branch branch = new Branch { ParentBranch = "HO", Code = "B" + u, Name = "Branch " + u, City = "City " + u, State = "State " + u, Zip = "400001", IsHeadOffice = "0", IsActive = "1" };
            Assert.True(TransactionManager.SaveOfficeMaster(branch, EmployeeID));
            Guid id = PKMaster.GetOfficeID("B" + u);
            Assert.Equal("HO", InformationManager.GetOfficeDetailByID(id)["ParentOfficeCode"]);
            branch.Name = "Renamed " + u;
            // An unknown parent code doesn't fail the save; it leaves ParentOfficeID null, as
            // asserted below.
            branch.ParentBranch = "none" + u;
            Assert.True(TransactionManager.SaveOfficeMaster(branch, EmployeeID));
            DataRow office = InformationManager.GetOfficeDetailByID(id);
            Assert.Equal("Renamed " + u, office["OfficeName"]);
            Assert.Equal("City " + u, office["CityName"]);
            Assert.Equal("State " + u, office["StateName"]);
            Assert.Equal(DBNull.Value, office["ParentOfficeID"]);
            // ModifiedBy set to the saving employee shows the second save took the update path for
            // the same code.
            Assert.Equal(EmployeeID, office["ModifiedBy"]);
        }

        [Fact]
        public void WhoIsWhoFiltersActiveEmployees()
        {
            string u = U();
            Guid office = New("OfficeMaster", "OfficeCode", "W" + u, "OfficeName", "Office " + u);
            Guid dept = New("DepartmentMaster", "DepartmentName", "Dept " + u);
            New("EmployeeMaster", "EmployeeCode", "W1" + u, "EmployeeName", "One", "OfficeID", office, "DepartmentID", dept, "EmploymentType", "Permanent");
            New("EmployeeMaster", "EmployeeCode", "W2" + u, "EmployeeName", "Two", "OfficeID", office, "EmploymentType", "Contract");
            New("EmployeeMaster", "EmployeeCode", "W3" + u, "EmployeeName", "Three", "OfficeID", office, "IsActive", false);

            // The first argument is matched against the office code; null arguments add no filter,
            // and the inactive "Three" is left out.
            Assert.Equal(new[] { "One", "Two" }, Col(ReportManager.GetWhoIsWho("W" + u, null, null, null, null), "EmployeeName"));
            // Empty strings also add no filter, and a department name keeps only "One".
            Assert.Equal(new[] { "One" }, Col(ReportManager.GetWhoIsWho("W" + u, "", "Dept " + u, "", ""), "EmployeeName"));
            // Without an office, the employment type filter spans all offices, so the rows are
            // narrowed by OfficeCode afterwards.
            Assert.Equal(new[] { "Two" }, Col(ReportManager.GetWhoIsWho(null, null, null, "Contract", null), "EmployeeName", "OfficeCode = 'W" + u + "'"));
            Assert.Empty(Col(ReportManager.GetWhoIsWho("W" + u, "none", null, null, null), "EmployeeName"));
        }
    }
}
