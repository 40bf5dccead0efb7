/*
 * Tests the FMS audit cycle and the FMS dashboard. The first test builds a parent office and a
 * branch, maps the signed-in employee as auditor of the parent, and then checks a sequence of
 * steps. These are branch coverage, audit planning and its update, checklist and skill masters,
 * supervisor audit requests, virtual audits, and finally recorded audits with their monthly
 * averages and report details. The second test signs in as a new clerk of a fresh office and
 * checks the dashboard counts and the supervisor and job-skill audit graphs. The Audit helper
 * writes the header and one rated point that the reports aggregate.
 */
using System;
using System.Data;
using System.Data.Common;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Audits and the FMS dashboard.</summary>
    public class FmsAuditTests : FmsPage
    {
        /// <summary>
        /// Writes an FMS_Audit header and a single rated FMS_AuditDetail row. The point argument
        /// names the detail column to fill, AuditChecklistMasterID or SkillID, so one helper serves
        /// checklist, supervisor and job-skill audits alike.
        /// </summary>
        private static Guid Audit(string type, Guid office, DateTime date, string point, Guid pointID, int rating)
        {
            Guid audit = Add("FMS_Audit", "AuditID", "AuditType", type, "OfficeID", office, "AuditDate", date);
            Add("FMS_AuditDetail", "AuditDetailID", "AuditID", audit, point, pointID, "Rating", rating);
            return audit;
        }

        [Fact]
        public void AuditsArePlannedRequestedDoneAndReported()
        {
            string u = U(), pc = "P" + u, bc = "B" + u;
            Guid parent = NewOffice(pc), branch = NewOffice(bc, parent);
            Add("FMS_AuditorMapping", "AuditorMappingID", "EmployeeID", EmployeeID, "OfficeID", parent);
            // Mapping the auditor to the parent office alone is enough for its branch to be listed
            // as covered too.
            DataSet covered = InformationManager.GetOfficeFromAuditorMappingWithBranches(EmployeeID);
            Row(covered, "OfficeCode", pc);
            Row(covered, "OfficeCode", bc);
            // The Branches column on the parent's mapping row holds the branch's office code.
            Assert.Equal(bc, Row(InformationManager.GetAuditorMappingWithBranches(), "OfficeCode", pc)["Branches"]);
            // Auditor help for a branch returns the signed-in employee as "code ~ name", reached
            // through the parent office mapping.
            Assert.Equal(new[] { "E001 ~ Test Employee" }, WSHelper.GetAuditorHelp("E001", bc));

            Guid recur = Add("FMS_ActivityRecurrence", "ActivityRecurrenceID", "ActivityRecurrence", "Daily " + u);
            Guid plan = Add("FMS_AuditPlanner", "AuditPlannerID", "OfficeID", branch, "EmployeeID", EmployeeID, "ActivityRecurrenceID", recur, "PlanDate", DateTime.Today);
            Assert.Equal("Daily " + u, Row(InformationManager.GetAuditPlanner(EmployeeID, branch, false), "AuditPlannerID", plan)["ActivityRecurrence"]);
            Row(InformationManager.GetAuditPlanner(EmployeeID), "AuditPlannerID", plan);
            Row(InformationManager.GetAuditPlannerWiseOffice(EmployeeID), "OfficeCode", bc);
            // The call passes Guid.Empty as its second argument, yet afterwards AuditBy holds
            // EmployeeID. The plan also drops out of GetAuditPlanner(EmployeeID), while it stays
            // findable through the branch filter with Guid.Empty as the employee.
            Assert.True(TransactionManager.FMS_Update_AuditPlanner(plan, Guid.Empty));
            Assert.Equal(EmployeeID, Row(InformationManager.GetAuditPlanner(Guid.Empty, branch, false), "AuditPlannerID", plan)["AuditBy"]);
            Assert.Empty(Rows(InformationManager.GetAuditPlanner(EmployeeID), "AuditPlannerID", plan));

            Guid auditCat = Add("FMS_CategoryMaster", "CategoryID", "Category", "Audit " + u, "CategoryType", "Audit");
            Guid skillCat = Add("FMS_CategoryMaster", "CategoryID", "Category", "Skill " + u, "CategoryType", "Skill");
            Guid floor = Add("FMS_AuditChecklistMaster", "AuditChecklistMasterID", "CategoryID", auditCat, "AuditDescription", "Floor " + u);
            Guid staff = Add("FMS_AuditChecklistMaster", "AuditChecklistMasterID", "CategoryID", auditCat, "AuditDescription", "Staff " + u, "IsSupervisorAudit", true);
            Guid skill = Add("FMS_SkillMaster", "SkillID", "CategoryID", skillCat, "SkillName", "Mopping " + u);
            Row(InformationManager.GetFMSAuditChecklist(), "AuditChecklistMasterID", floor);
            // A checklist item flagged IsSupervisorAudit is kept out of the FMS checklist and only
            // offered in the supervisor checklist.
            Assert.Empty(Rows(InformationManager.GetFMSAuditChecklist(), "AuditChecklistMasterID", staff));
            Row(InformationManager.GetSupervisorAuditChecklist(), "AuditChecklistMasterID", staff);
            // Job skill ratings are looked up by category name and return that category's one
            // skill.
            Assert.Equal(skill, One(InformationManager.FMS_Get_JobSkillRating("Skill " + u))["SkillID"]);

            Guid request = Add("FMS_SupervisorAuditRequest", "SupervisorAuditRequestID", "OfficeID", branch, "RequestDate", DateTime.Today);
            Row(InformationManager.GetSupervisiorAuditRequest(EmployeeID), "SupervisorAuditRequestID", request);
            // The request is listed for the mapped auditor but not for an unknown employee.
            Assert.Empty(Rows(InformationManager.GetSupervisiorAuditRequest(Guid.NewGuid()), "SupervisorAuditRequestID", request));
            Assert.True(TransactionManager.FMS_Update_SupervisorAuditRequest(request, EmployeeID));
            // Once updated with the employee, the request no longer appears in that employee's
            // list.
            Assert.Empty(Rows(InformationManager.GetSupervisiorAuditRequest(EmployeeID), "SupervisorAuditRequestID", request));

            Assert.True(TransactionManager.FMS_Save_VirtualAudit(branch, "Lobby " + u, DateTime.Today, "10:00", true, false, "", EmployeeID));
            Assert.True(TransactionManager.FMS_Save_VirtualAudit(Guid.Empty, "Pantry " + u, DateTime.Today, "11:00", false, true, "", EmployeeID));
            Assert.Equal(bc, Row(InformationManager.GetVirtualAuditRequest(), "AreaName", "Lobby " + u)["OfficeCode"]);
            // A virtual audit saved with Guid.Empty as its office is reported under office code
            // "HO".
            Assert.Equal("HO", Row(InformationManager.GetVirtualAudit(EmployeeID), "AreaName", "Pantry " + u)["OfficeCode"]);
            // The two saves differ only in their boolean flags, and that difference decides
            // whether an area appears in GetVirtualAudit or in GetVirtualAuditRequest.
            Assert.Empty(Rows(InformationManager.GetVirtualAudit(EmployeeID), "AreaName", "Lobby " + u));

            // The report queries below ask for March 2021 by month and year, so audits created on
            // other dates do not enter these averages.
            DateTime day = new DateTime(2021, 3, 15, 10, 0, 0);
            Guid fms = Audit("FMS", branch, day, "AuditChecklistMasterID", floor, 4);
            // A second detail row on the same FMS audit gives ratings 4 and 2, so the expected
            // AverageRating is (4 + 2) / 2 = 3 and the day's report detail has 2 rows.
            Add("FMS_AuditDetail", "AuditDetailID", "AuditID", fms, "AuditChecklistMasterID", floor, "Rating", 2);
            Audit("SUPERVISOR", branch, day, "AuditChecklistMasterID", staff, 5);
            Audit("JOBSKILL", branch, day, "SkillID", skill, 3);
            DataRow month = One(InformationManager.GetFMSAudit(bc, 3, 2021));
            Assert.Equal(15, month["AuditDay"]);
            Assert.Equal(3m, month["AverageRating"]);
            Assert.Equal(2, InformationManager.GetFMSAUDITReportDetail(bc, EmployeeID, 15, 3, 2021).Tables[0].Rows.Count);
            // Asking for April of the same year returns nothing, which shows the month filter is
            // applied.
            Assert.Empty(InformationManager.GetFMSAudit(bc, 4, 2021).Tables[0].Rows);
            Assert.Equal(5m, One(InformationManager.GetSupervisorAudit(bc, 3, 2021))["AverageRating"]);
            Assert.Equal("Staff " + u, One(InformationManager.GetSUPERVISORAUDITReportDetail(bc, EmployeeID, 15, 3, 2021))["AuditPoint"]);
            Assert.Single(InformationManager.GetJobSkillAudit(bc, 3, 2021).Tables[0].Rows);
            Assert.Equal("Mopping " + u, One(InformationManager.GetJobSkillAuditReportDetail(bc, EmployeeID, 15, 3, 2021))["AuditPoint"]);
            // TotalPoints is a long count of the audit's detail rows, which is 2 here.
            Assert.Equal(2L, Row(InformationManager.GetAuditReport("FMS", bc, day.Date, day.Date), "ID", fms)["TotalPoints"]);
            Assert.Equal(2, InformationManager.GetAuditReportDetails(fms, "FMS").Tables[0].Rows.Count);
            // The audit type passed must match the audit's own type. The FMS audit asked for as
            // JOBSKILL yields no detail rows.
            Assert.Empty(InformationManager.GetAuditReportDetails(fms, "JOBSKILL").Tables[0].Rows);
        }

        [Fact]
        public void DashboardCountsTheEmployeesOpenWorkAndGraphsTheAudits()
        {
            string u = U();
            Guid office = NewOffice("D" + u), clerk = NewEmployee("D" + u, office), item = NewItem("D" + u, 10);
            // The dashboard reads the signed-in employee from SessionManager, so the clerk is made
            // current before any data is added.
            SessionManager.EmployeeID = clerk;
            Add("FMS_PISummary", "PISummaryID", "OfficeID", office, "PIDate", DateTime.Today, "PINumber", "D" + u);
            Add("FMS_PISummary", "PISummaryID", "OfficeID", office, "PIDate", DateTime.Today, "IsApproved", true);
            Add("FMS_AuditPlanner", "AuditPlannerID", "OfficeID", office, "EmployeeID", clerk, "PlanDate", DateTime.Today);
            DbTransaction tran = TransactionManager.CreateTransaction();
            TransactionManager.FMS_UpdateStock_PurchaseOrder(office, item, 2, clerk, tran);
            tran.Commit();
            DataRow board = One(InformationManager.GetDashboard(office, clerk));
            // The dashboard returns a single row of five long counts. The rows set up above are
            // one indent with a number, one approved indent, one planned audit, and stock of 2
            // against a minimum of 10. The expected values are 1, 1, 1, 1 and 0, in that column
            // order.
            Assert.Equal(new object[] { 1L, 1L, 1L, 1L, 0L }, board.ItemArray);

            // With no supervisor audits yet, the supervisor graph returns null, while the
            // job-skill graph returns an empty table.
            Assert.Null(InformationManager.GetDashboard_SupervisorAuditGraph(office, clerk, false));
            Assert.Empty(InformationManager.GetDashboard_JobSkillAuditGraph(office, clerk, false).Tables[0].Rows);
            Guid skill = Add("FMS_SkillMaster", "SkillID", "CategoryID", Add("FMS_CategoryMaster", "CategoryID", "Category", "Skill " + u), "SkillName", "Skill");
            Audit("SUPERVISOR", office, DateTime.Today, "SkillID", skill, 4);
            Audit("JOBSKILL", office, DateTime.Today, "SkillID", skill, 4);
            Audit("JOBSKILL", office, DateTime.Today, "SkillID", skill, 1);
            Assert.Equal(1L, ((DataRow)Assert.Single(InformationManager.GetDashboard_SupervisorAuditGraph(office, clerk, false).Rows))["TotalAudits"]);
            // The job-skill ratings 4 and 1 average to 2.5. With the last argument true, querying
            // by the signed-in OfficeID still returns a row for the new office.
            Assert.Equal(2.5m, Row(InformationManager.GetDashboard_JobSkillAuditGraph(OfficeID, Guid.Empty, true), "OfficeCode", "D" + u)["AverageRating"]);
        }
    }
}
