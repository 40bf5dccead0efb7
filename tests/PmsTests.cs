/*
 * Checks PMS job-order and project-stage queries on rows written through TransactionManager. The
 * first test saves synced customer and pending-order data, then reads the resulting job orders by
 * office and code. The second builds stages, members and a project by hand, then checks which
 * stages each member sees before and after update rows close one. Each test suffixes its codes
 * with U() and filters the results by them, since the queries also return other tests' rows.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>PMS job orders from the master sync, project stages, members and updates.</summary>
    public class PmsTests : CoreRowsPage
    {
        [Fact]
        public void SyncedPendingOrdersAndCustomersBecomeJobOrders()
        {
            string u = U();
            // The pincode has a leading zero, to check it is kept as text in the job-order detail.
            Assert.True(TransactionManager.SaveCustomerAddress(new CustomerAddress { CPS_CODE = "C" + u, CPS_NAME = "Client " + u,
                LOCALITY = "MG Road", DOOR_NO = "12", BUILDING_NAME = "Tower", TOWN = "Pune", STATE = "MH", PIN = "011001" }, EmployeeID));
            Assert.True(TransactionManager.SavePendingOrder(new PendingOrder { PROSPECTCODE = "J" + u, CPS_NAME = "Old", CPS_CODE = "C" + u }, EmployeeID));
            // A second pending order with the same code must leave one job order carrying the
            // later name, as the Single and OrderName checks below require.
            Assert.True(TransactionManager.SavePendingOrder(new PendingOrder { PROSPECTCODE = "J" + u, CPS_NAME = "Order " + u, CPS_CODE = "C" + u }, EmployeeID));

            DataRow order = Rows(InformationManager.GetJobOrderMaster(OfficeID, true), "OrderCode", "J" + u).Single();
            Assert.Equal("Order " + u, order["OrderName"]);
            Assert.Equal("Client " + u, order["CPSName"]);
            Assert.True((bool)order["IsActive"]);
            Guid id = PKMaster.GetJobOrderID("J" + u);
            Assert.Equal(order["JobOrderID"], id);
            // A newly created branch office, queried with the flag false, sees no job order for
            // this code.
            Assert.Empty(Rows(InformationManager.GetJobOrderMaster(Office("B" + u), false), "OrderCode", "J" + u));
            Assert.Single(Rows(InformationManager.GetPMSJobOrderMasterCPSCode(), "CPSCode", "C" + u));

            DataRow detail = InformationManager.GetJobOrderIDDetail(id).Tables[0].Rows[0];
            Assert.Equal("011001", detail["PIN"]);
            Assert.Equal("Tower", detail["BuildingName"]);
            // An unknown order code gives Guid.Empty instead of throwing.
            Assert.Equal(Guid.Empty, PKMaster.GetJobOrderID("Z" + u));
        }

        [Fact]
        public void StageMembersSeeTheirOpenStagesUntilAnUpdateClosesThem()
        {
            string u = U();
            // A new branch keeps the member lists and stage queries limited to the rows this test
            // writes.
            Guid branch = Office("B" + u), job = Guid.NewGuid(), project = Guid.NewGuid(), s1 = Guid.NewGuid(), s2 = Guid.NewGuid();
            Insert("PMS_ProjectStagesMaster", "ProjectStagesID", s1, "StageCode", "S1" + u, "StageName", "Design");
            Insert("PMS_ProjectStagesMaster", "ProjectStagesID", s2, "StageCode", "S2" + u, "StageName", "Build");
            Assert.Equal(s2, PKMaster.GetProjectStageID("S2" + u));
            Assert.Single(Rows(InformationManager.GetProjectStagesMaster(), "StageCode", "S1" + u));
            Guid m1 = Emp("M1" + u, "Anu " + u, branch), m2 = Emp("M2" + u, "Ben " + u, branch);
            Insert("PMS_JobOrderMaster", "JobOrderID", job, "OrderCode", "J" + u, "OfficeID", branch);
            Insert("PMS_ProjectCreationSummary", "ProjectCreationSummaryID", project, "JobOrderID", job, "OfficeID", branch);
            // Three stage-member pairs: the first stage with both members, the second with only
            // the first member.
            foreach (var sm in new[] { Tuple.Create(s1, m1), Tuple.Create(s1, m2), Tuple.Create(s2, m1) })
                Insert("PMS_ProjectCreationDetail", "ProjectCreationDetailID", Guid.NewGuid(), "ProjectCreationSummaryID", project, "ProjectStagesID", sm.Item1, "EmployeeID", sm.Item2);
            // Repeating the second stage's pair with the first member is refused, surfacing as a
            // plain Exception with a duplicate-entry message.
            Exception dup = Assert.Throws<Exception>(() => Insert("PMS_ProjectCreationDetail", "ProjectCreationDetailID", Guid.NewGuid(),
                "ProjectCreationSummaryID", project, "ProjectStagesID", s2, "EmployeeID", m1));
            Assert.Equal("Duplicate Entry. Please check record !", dup.Message);

            DataRow[] stages = Rows(InformationManager.GetProjectWiseProjectStageData(branch, false), "OrderCode", "J" + u);
            // The members of a stage come back joined by a comma and a space in one column.
            Assert.Equal("Anu " + u + ", Ben " + u, stages.Single(r => (string)r["StageCode"] == "S1" + u)["Members"]);
            // With the flag true, the head office sees the branch project's two stages; with false
            // it sees none, so the flag widens the query beyond the given office.
            Assert.Equal(2, Rows(InformationManager.GetProjectWiseProjectStageData(OfficeID, true), "OrderCode", "J" + u).Length);
            Assert.Empty(Rows(InformationManager.GetProjectWiseProjectStageData(OfficeID, false), "OrderCode", "J" + u));
            Assert.Equal(2, InformationManager.GetProjectStageWiseMemberData(branch, false, "J" + u, "S1" + u).Tables[0].Rows.Count);
            // Filtering by stage gives its two members, a null stage gives all three pairs, and an
            // unknown order gives none.
            Assert.Equal(3, InformationManager.GetProjectStageWiseMemberData(branch, false, "J" + u, null).Tables[0].Rows.Count);
            Assert.Equal(0, InformationManager.GetProjectStageWiseMemberData(branch, false, "Z" + u, null).Tables[0].Rows.Count);
            Assert.Equal(3, InformationManager.GetPMSJobOrderDetail(job).Tables[1].Rows.Count);
            Assert.Single(Rows(InformationManager.GetPMSProjectUpdation(branch, m2), "ProjectCreationSummaryID", project.ToString()));
            // Before any update, both of the first member's stages are open for update.
            Assert.Equal(2, InformationManager.GetPMSProjectStageDataForUpdate(branch, false, m1, project).Tables[0].Rows.Count);
            Assert.False(InformationManager.Validate_PMS_IsStageClosed(project));

            // The second member closes the first stage, while the first member's update on the
            // second stage leaves it open.
            Insert("PMS_ProjectStageUpdation", "ProjectStageUpdationID", Guid.NewGuid(), "ProjectCreationSummaryID", project, "ProjectStagesID", s1, "EmployeeID", m2, "Remarks", "Drawn", "IsStageClosed", true);
            Insert("PMS_ProjectStageUpdation", "ProjectStageUpdationID", Guid.NewGuid(), "ProjectCreationSummaryID", project, "ProjectStagesID", s2, "EmployeeID", m1, "Remarks", "Started", "IsStageClosed", false);
            // This turns true once one of the project's two stages has a closed update.
            Assert.True(InformationManager.Validate_PMS_IsStageClosed(project));
            // The first member keeps only the second stage, and the second member, whose only
            // stage is closed, has none left.
            Assert.Equal(new object[] { "S2" + u }, InformationManager.GetPMSProjectStageDataForUpdate(branch, false, m1, project).Tables[0].Rows.Cast<DataRow>().Select(r => r["StageCode"]));
            Assert.Equal(0, InformationManager.GetPMSProjectStageDataForUpdate(branch, false, m2, project).Tables[0].Rows.Count);
            Assert.Empty(Rows(InformationManager.GetPMSProjectUpdation(branch, m2), "ProjectCreationSummaryID", project.ToString()));
            // Each member's view shows only their own update, while the head office with the flag
            // true sees both.
            Assert.Equal("Drawn", InformationManager.GetPMSProjectStageUpdateView(branch, false, m2, project).Tables[0].Rows.Cast<DataRow>().Single()["Remarks"]);
            Assert.Equal(2, InformationManager.GetPMSProjectStageUpdateView(OfficeID, true, EmployeeID, project).Tables[0].Rows.Count);
        }
    }
}
