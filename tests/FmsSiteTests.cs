/*
 * Tests two facility-management flows against the database. The first builds an office and an
 * employee, then adds workstations, a seat allocation, an asset, a bill registration and entry, an
 * office rent and a request, and checks that each listing joins in the related code or name. The
 * second walks a voice-of-customer case from an open status, through an update, to closure. Each
 * assertion finds a row in a result by the key that Add returned, using Row, or shows that the row
 * is absent by passing Rows to Assert.Empty. Later steps depend on rows added earlier in the same
 * test, so the order of the steps matters.
 */
using System;
using System.Data;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Workstations, assets, bills, rent, requests and voice of customer.</summary>
    public class FmsSiteTests : FmsPage
    {
        [Fact]
        public void WorkstationsAssetsBillsRentAndRequestsAreListed()
        {
            string u = U(), oc = "W" + u;
            Guid office = NewOffice(oc), staff = NewEmployee("W" + u, office);
            // The check expects false before the allocation row exists and true after it. So it
            // follows the allocation table, not the employee record.
            Assert.False(TransactionManager.IsEmployeeExistsIn_WSA(staff));
            // Two workstations are added but only the first gets a seat. The summary below counts
            // both.
            Guid ws = Add("FMS_WorkstationMaster", "WorkstationID", "OfficeID", office, "WSCode", "A" + u);
            Add("FMS_WorkstationMaster", "WorkstationID", "OfficeID", office, "WSCode", "B" + u);
            Guid seat = Add("FMS_WorkstationAllocation", "WorkstationAllocationID", "WorkstationID", ws, "EmployeeID", staff, "AllocationDate", DateTime.Today);
            Assert.True(TransactionManager.IsEmployeeExistsIn_WSA(staff));
            // Filtering by the new office and employee finds the seat with its workstation code
            // joined in. The signed-in OfficeID with Guid.Empty must not see it, because the seat
            // belongs to another office.
            Assert.Equal("A" + u, Row(InformationManager.GetWorkstationAllocation(office, staff, false), "WorkstationAllocationID", seat)["WSCode"]);
            Assert.Empty(Rows(InformationManager.GetWorkstationAllocation(OfficeID, Guid.Empty, false), "WorkstationAllocationID", seat));
            DataRow summary = One(InformationManager.GetWSSummary(office, staff));
            // The summary is compared value by value on ItemArray: office code, office name, a
            // long 2 for the two workstations, then two decimal 1s. The types must match as well
            // as the values, so 2 and 2L would not be equal.
            Assert.Equal(new object[] { oc, "Office " + oc, 2L, 1m, 1m }, summary.ItemArray);

            Guid asset = Add("FMS_AssetsManagement", "AssetID", "OfficeID", office, "AssetCode", "AS" + u, "AssetName", "Laptop", "EmployeeID", staff);
            // The asset is listed with the employee's name joined in. With Guid.Empty, the
            // signed-in office and false it is hidden. Passing true brings it back, and the bare
            // Row call below is the presence check.
            Assert.Equal("Emp W" + u, Row(InformationManager.GetAssetsManagement(staff, office, false), "AssetID", asset)["EmployeeName"]);
            Assert.Empty(Rows(InformationManager.GetAssetsManagement(Guid.Empty, OfficeID, false), "AssetID", asset));
            Row(InformationManager.GetAssetsManagement(Guid.Empty, OfficeID, true), "AssetID", asset);

            // Each master row is added before the rows that point to it: bill type before
            // registration, and registration before entry.
            Guid type = Add("FMS_BillTypeMaster", "BillTypeID", "BillType", "Water " + u);
            Guid reg = Add("FMS_BillRegistration", "BillRegistrationID", "OfficeID", office, "BillTypeID", type, "RegistrationNo", "R" + u);
            Guid bill = Add("FMS_BillEntry", "BillEntryID", "BillRegistrationID", reg, "BillNo", "N1", "BillDate", DateTime.Today, "BillAmount", 99.5m);
            // The getters without parameters are checked for the joined text: the bill type, the
            // registration number, the office code and the category.
            Assert.Equal("Water " + u, Row(InformationManager.GetBillRegistration(), "BillRegistrationID", reg)["BillType"]);
            Assert.Equal("R" + u, Row(InformationManager.GetBillEntry(), "BillEntryID", bill)["RegistrationNo"]);
            Guid rent = Add("FMS_OfficeRentManagement", "OfficeRentID", "OfficeID", office, "OwnerName", "Owner", "MonthlyRent", 1000m, "FromDate", DateTime.Today, "ToDate", DateTime.Today.AddYears(1));
            Assert.Equal(oc, Row(InformationManager.GetOfficeRentManagement(), "OfficeRentID", rent)["OfficeCode"]);
            Guid cat = Add("FMS_CategoryMaster", "CategoryID", "Category", "Repair " + u);
            Guid req = Add("FMS_Request", "FMSRequestID", "OfficeID", office, "CategoryID", cat, "RequestDetail", "Fix the door");
            Assert.Equal("Repair " + u, Row(InformationManager.GetFMSRequest(), "FMSRequestID", req)["Category"]);
        }

        [Fact]
        public void VoiceOfCustomerCaseIsUpdatedLoggedAndSummed()
        {
            string u = U();
            // The handler is tied to the department through the complaint-handler table. The
            // case's AssignTo is read back with PKMaster.GetComplaintHandlers_EmployeeID, so the
            // case appears on the handler's list.
            Guid office = NewOffice("V" + u), handler = NewEmployee("V" + u, office);
            Guid dept = Add("DepartmentMaster", "DepartmentID", "DepartmentName", "Care " + u);
            Add("FMS_ComplaintHandlers", "ComplaintHandlerID", "DepartmentID", dept, "EmployeeID", handler);
            // There are three statuses. Open is not for case updation, done is closed, and work
            // keeps the defaults. The full status list holds open, while the updation list leaves
            // open out and includes done.
            Guid open = Add("FMS_VOCStatusMaster", "VOCStatusID", "VOCStatus", "Open " + u, "IsForCaseUpdation", false);
            Guid work = Add("FMS_VOCStatusMaster", "VOCStatusID", "VOCStatus", "Work " + u);
            Guid done = Add("FMS_VOCStatusMaster", "VOCStatusID", "VOCStatus", "Done " + u, "IsClosed", true);
            Row(InformationManager.GetVOCStatus(), "VOCStatusID", open);
            Assert.Empty(Rows(InformationManager.GetVOCStatusUpdation(), "VOCStatusID", open));
            Row(InformationManager.GetVOCStatusUpdation(), "VOCStatusID", done);
            Assert.Equal(work, PKMaster.GetVOCStatusID("Work " + u));

            Add("FMS_VoiceOfCustomer", "VOCID", "CaseNo", "C" + u, "OfficeID", office, "DepartmentID", dept, "CustomerName", "Ann",
                "Complaint", "Late delivery", "VOCStatusID", open, "AssignTo", PKMaster.GetComplaintHandlers_EmployeeID(dept));
            // The case moves to work with a remark by the signed-in employee and Guid.Empty as the
            // last argument, and the call returns true. The case then shows the new status, with
            // the remark as LastRemarks.
            Assert.True(TransactionManager.Insert_Update_VOC("C" + u, work, "Calling the branch", EmployeeID, Guid.Empty));
            DataRow kase = Row(InformationManager.GetVoiceOfCustomer(handler), "CaseNo", "C" + u);
            Assert.Equal("Work " + u, kase["VOCStatus"]);
            Assert.Equal("Calling the branch", kase["LastRemarks"]);
            // The summary by office and handler counts 1 case in work and 0 in open, since the
            // case has moved. Under the signed-in OfficeID it counts 0, since the case belongs to
            // the new office.
            Assert.Equal(1L, Row(InformationManager.GetVOCSummary(office, handler), "VOCStatusID", work)["TotalCases"]);
            Assert.Equal(0L, Row(InformationManager.GetVOCSummary(office, handler), "VOCStatusID", open)["TotalCases"]);
            Assert.Equal(0L, Row(InformationManager.GetVOCSummary(OfficeID, handler), "VOCStatusID", work)["TotalCases"]);

            // An unknown case number throws a plain Exception carrying this message.
            Exception ex = Assert.Throws<Exception>(() => TransactionManager.Insert_Update_VOC("X" + u, done, "", EmployeeID, handler));
            Assert.Equal("Case number not found !", ex.Message);
            // Closing with EmployeeID as the last argument takes the case off the handler's list.
            // It then appears on the signed-in employee's list with IsClosed true.
            TransactionManager.Insert_Update_VOC("C" + u, done, "Delivered", EmployeeID, EmployeeID);
            Assert.Empty(Rows(InformationManager.GetVoiceOfCustomer(handler), "CaseNo", "C" + u));
            Assert.Equal(true, Row(InformationManager.GetVoiceOfCustomer(EmployeeID), "CaseNo", "C" + u)["IsClosed"]);
        }
    }
}
