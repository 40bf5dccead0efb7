/*
 * Checks WSHelper's autocomplete lookups, which answer with "code ~ name" strings, or a bare name
 * for departments and designations. When nothing matches they return a single Not Found entry.
 * CoreRowsPage adds the office and employee rows that these tests and the home page tests build
 * on. Each test puts the value of U() into its codes and names and searches by that text, so only
 * its own rows are counted.
 */
using System;
using System.Linq;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Rows that the autocomplete, PMS and home page tests write.</summary>
    public abstract class CoreRowsPage : SignedInPage
    {
        /// <summary>
        /// Adds an office named "Office" plus its code, under parent when one is given, and returns
        /// its id.
        /// </summary>
        protected static Guid Office(string code, Guid? parent = null)
        {
            return Add("OfficeMaster", "OfficeID", "OfficeCode", code, "OfficeName", "Office " + code, "ParentOfficeID", parent);
        }

        /// <summary>
        /// Adds an employee in office, reporting to reportTo when given, and active unless active
        /// is false.
        /// </summary>
        protected static Guid Emp(string code, string name, Guid office, Guid? reportTo = null, bool active = true)
        {
            return Add("EmployeeMaster", "EmployeeID", "EmployeeCode", code, "EmployeeName", name, "OfficeID", office, "ReportTo", reportTo, "IsActive", active);
        }
    }

    /// <summary>WSHelper's lookups over the core and PMS masters.</summary>
    public class HelpTests : CoreRowsPage
    {
        [Fact]
        public void OfficeAndEmployeeLookupsNarrowByOfficeReportingAndActive()
        {
            string u = U(), n = "N" + u;
            Insert("OfficeTypeMaster", "OfficeTypeID", Guid.NewGuid(), "OfficeTypeCode", "T" + u, "OfficeTypeName", "Type " + u);
            // A lowercase search text still finds the code, so the match is not case sensitive.
            Assert.Equal(new[] { "T" + u + " ~ Type " + u }, WSHelper.GetOfficeTypeHelp("t" + u));
            Guid parent = Office("P" + u), child = Office("C" + u, parent);
            // A search by office name finds exactly the parent. Helper.GetCode and GetName take
            // the code and the name back out of the pick.
            string pick = WSHelper.GetOfficeHelp("Office P" + u).Single();
            Assert.Equal("P" + u, Helper.GetCode(pick));
            Assert.Equal("Office P" + u, Helper.GetName(pick));

            // Boss heads a chain: R1 reports to Boss, R2 to R1 and R3 to R2. There is also an
            // inactive employee under R1 and one in the child office under Boss, and every name
            // starts with n.
            Guid boss = Emp("B" + u, n + " Boss", parent);
            Guid r1 = Emp("R1" + u, n + " R1", parent, boss);
            Guid r2 = Emp("R2" + u, n + " R2", parent, r1);
            Emp("R3" + u, n + " R3", parent, r2);
            Emp("X" + u, n + " Gone", parent, r1, false);
            Emp("Y" + u, n + " Child", child, boss);

            // All five employees of the parent office match n, active or not. A search by code
            // finds only the boss.
            Assert.Equal(5, WSHelper.GetEmployeeByOfficeHelp(n, "P" + u).Length);
            Assert.Equal(new[] { "B" + u + " ~ " + n + " Boss" }, WSHelper.GetEmployeeByOfficeHelp("B" + u, "P" + u));
            // Leaving out the inactive employee gives 4.
            Assert.Equal(4, WSHelper.GetActivetEmployeeByOfficeHelp(n, "P" + u).Length);
            // Self keeps to the five in the given office, while All also returns the employee in
            // the child office.
            Assert.Equal(5, WSHelper.GetEmployeeSelfOrAllHelp(n, "P" + u, "Self").Length);
            Assert.Contains("Y" + u + " ~ " + n + " Child", WSHelper.GetEmployeeSelfOrAllHelp(n, "P" + u, "All"));
            // The two-level lookup under boss returns R1 and R2, its first and second level of
            // reports. It leaves out R3, the inactive employee and the child-office employee.
            Assert.Equal(new[] { "R1" + u + " ~ " + n + " R1", "R2" + u + " ~ " + n + " R2" },
                WSHelper.GetActivetEmployeeByOffice_2Level_Help(n, parent, boss));
            // An office code that matches nothing yields the single Not Found entry, not an empty
            // array.
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetActivetEmployeeByOfficeHelp(n, "C" + u + "X"));
        }

        [Fact]
        public void PlaceDesignationDepartmentAndStageLookupsAndNotFound()
        {
            string u = U();
            Guid s1 = Guid.NewGuid(), s2 = Guid.NewGuid();
            Insert("StateMaster", "StateID", s1, "StateCode", "S1" + u, "StateName", "State1 " + u);
            Insert("StateMaster", "StateID", s2, "StateCode", "S2" + u, "StateName", "State2 " + u);
            Insert("CityMaster", "CityID", Guid.NewGuid(), "CityCode", "Y1" + u, "CityName", "City" + u + " A", "StateID", s1);
            Insert("CityMaster", "CityID", Guid.NewGuid(), "CityCode", "Y2" + u, "CityName", "City" + u + " B", "StateID", s2);
            Insert("DepartmentMaster", "DepartmentID", Guid.NewGuid(), "DepartmentCode", "D" + u, "DepartmentName", "Dept " + u);
            Insert("DesignationMaster", "DesignationID", Guid.NewGuid(), "DesignationCode", "G" + u, "DesignationName", "Desig " + u);
            Insert("PMS_ProjectStagesMaster", "ProjectStagesID", Guid.NewGuid(), "StageCode", "K" + u, "StageName", "Stage " + u);

            Assert.Equal(new[] { "S1" + u + " ~ State1 " + u }, WSHelper.GetStateHelp("State1 " + u));
            Assert.Equal(2, WSHelper.GetCityHelp("City" + u).Length);
            // The state can be given as a code or, as in the second call, as a name. Y matches
            // both city codes as a prefix, but the state filter keeps only one.
            Assert.Equal(new[] { "Y2" + u + " ~ City" + u + " B" }, WSHelper.GetCityByStateHelp("City" + u, "S2" + u));
            Assert.Equal(new[] { "Y1" + u + " ~ City" + u + " A" }, WSHelper.GetCityByStateHelp("Y", "State1 " + u));
            Assert.Equal(new[] { "Dept " + u }, WSHelper.GetDepartmentHelp("Dept " + u));
            Assert.Equal(new[] { "Desig " + u }, WSHelper.GetDesignationHelp("Desig " + u));
            Assert.Equal(new[] { "G" + u + " ~ Desig " + u }, WSHelper.GetDesignationCodeNameHelp("G" + u));
            Assert.Equal(new[] { "K" + u + " ~ Stage " + u }, WSHelper.GetProjectStageHelp("K" + u));

            // A city that exists, but in another state, counts as Not Found.
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetCityByStateHelp("Y1" + u, "S2" + u));
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetOfficeHelp("Nowhere " + u));
        }
    }
}
