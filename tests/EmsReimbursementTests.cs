/*
 * Tests reimbursement heads as the EMS sync writes them: heads by code, then each employee's
 * amount for a head, then claims against that amount and the totals and reports built on them.
 * SyncHead carries both sync steps, so each test sets up heads and amounts the way the sync would.
 * Deactivating every head before a resync leaves active only the heads sent again.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Reimbursement heads (with the EMS side of the master sync), amounts, claims and reports.</summary>
    public class EmsReimbursementTests : SignedInPage
    {
        /// <summary>
        /// The amount goes in as a string, for example "1500.50", and comes back as the decimal
        /// 1500.50; a null employee code saves only the head.
        /// </summary>
        private static void SyncHead(string code, string name, bool active, string empCode, string amount)
        {
            TransactionManager.SaveReimbursentMaster(new ReimbursentHead { Code = code, Description = name, IsActive = active }, EmployeeID);
            if (empCode != null)
                Assert.True(TransactionManager.SaveEmployeeWiseReimbursentHead(new EmployeeWiseReimbursentHead { EmpCode = empCode, HeadCode = code,
                    Description = name, PayStructureDate = new DateTime(2024, 4, 1), Amount = amount, EffectiveDate = new DateTime(2024, 4, 1) }, EmployeeID));
        }

        [Fact]
        public void SyncedHeadGivesAmountClaimTotalsAndFlexiReport()
        {
            string u = U(), code = "FU" + u, bill = "B" + u;
            // Every head is deactivated first, so only heads synced after it are active.
            Assert.True(TransactionManager.ReimbursentHeadDeactive());
            SyncHead(code, "Fuel " + u, true, "E001", "1500.50");
            Guid head = PKMaster.GetHeadID(code);
            Assert.Equal(1500.50m, InformationManager.GetEmployeeWiseHeadAmount(EmployeeID, head));
            // An unknown head gives 0, not null.
            Assert.Equal(0m, InformationManager.GetEmployeeWiseHeadAmount(EmployeeID, Guid.NewGuid()));
            Assert.Equal(new[] { code + " ~ Fuel " + u }, WSHelper.GetHeadNameHelp("Fuel " + u, "E001"));
            Assert.Equal(1500.50m, Rows(InformationManager.GetEmployeeWiseReImbursementHead(EmployeeID, OfficeID, true), "HeadCode", code).Single()["Amount"]);

            Assert.True(TransactionManager.SaveReimbursentClaim(EmployeeID, 5, 2024, head, 1500.50, bill, new DateTime(2024, 5, 10), 700, 600.25, "taxi", "~/Uploads/b.pdf", EmployeeID));
            DataRow total = Rows(InformationManager.GetEmployeeWiseTotalReImbursement(EmployeeID), "HeadCode", code).Single();
            Assert.Equal(600.25m, total["ClaimAmount"]);
            // Balance is the head amount less the claimed amount, 1500.50 − 600.25 = 900.25; the
            // bill amount of 700 doesn't enter it.
            Assert.Equal(900.25m, total["BalanceAmount"]);
            DataRow claim = Rows(InformationManager.GetReImbursementClaim(EmployeeID, OfficeID, false), "BillNo", bill).Single();
            Assert.Equal(700m, claim["BillAmount"]);
            Assert.Equal(5, Convert.ToInt32(claim["Month"]));

            Assert.Single(Rows(InformationManager.GetFlexiReImbursementReport("HO", "E001", new DateTime(2024, 5, 1), new DateTime(2024, 5, 10)), "BillNo", bill));
            // Empty office and employee codes add no filter, and a one-day range on the bill date
            // still finds the claim, so both ends of the range are inclusive.
            Assert.Single(Rows(InformationManager.GetFlexiReImbursementReport("", "", new DateTime(2024, 5, 10), new DateTime(2024, 5, 10)), "BillNo", bill));
            // A range that starts after the bill date leaves the claim out.
            Assert.Empty(Rows(InformationManager.GetFlexiReImbursementReport("HO", "E001", new DateTime(2024, 5, 11), new DateTime(2024, 6, 30)), "BillNo", bill));
        }

        [Fact]
        public void ResyncDeactivatesMissingHeadsUpdatesAmountsAndSkipsUnknownCodes()
        {
            string u = U(), keep = "K" + u, drop = "D" + u;
            SyncHead(keep, "Kept " + u, true, "E001", "100");
            SyncHead(drop, "Dropped " + u, true, "E001", "200");

            TransactionManager.ReimbursentHeadDeactive();
            // The resync renames the kept head, reactivates it, and raises its amount from 100 to
            // 150.75.
            SyncHead(keep, "Renamed " + u, true, "E001", "150.75");
            SyncHead(keep, "Renamed " + u, true, "NOBODY" + u, "99");
            // An unknown head code still returns true, yet no row appears for it, as the last
            // assertion shows.
            Assert.True(TransactionManager.SaveEmployeeWiseReimbursentHead(new EmployeeWiseReimbursentHead { EmpCode = "E001", HeadCode = "MISSING" + u, Amount = "5" }, EmployeeID));

            DataSet heads = InformationManager.GetReImbursementMaster();
            Assert.Equal(true, Rows(heads, "HeadCode", keep).Single()["IsActive"]);
            Assert.Equal("Renamed " + u, Rows(heads, "HeadCode", keep).Single()["HeadName"]);
            Assert.Equal(false, Rows(heads, "HeadCode", drop).Single()["IsActive"]);
            Assert.Equal(new[] { keep + " ~ Renamed " + u }, WSHelper.GetHeadNameHelp(keep, "E001"));
            // The dropped head stayed inactive, so help for it gives "Not Found".
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetHeadNameHelp(drop, "E001"));

            DataRow total = Rows(InformationManager.GetEmployeeWiseTotalReImbursement(EmployeeID), "HeadCode", keep).Single();
            Assert.Equal(150.75m, total["Amount"]);
            // With no claims, the claimed amount is 0 and the balance equals the amount.
            Assert.Equal(0m, total["ClaimAmount"]);
            Assert.Equal(150.75m, total["BalanceAmount"]);
            Assert.Empty(Rows(InformationManager.GetEmployeeWiseReImbursementHead(EmployeeID, OfficeID, true), "HeadCode", "MISSING" + u));
        }

        [Fact]
        public void BranchEmployeeSeesOnlyHisOfficeClaims()
        {
            string u = U(), code = "BR" + u;
            Guid branch = Guid.NewGuid(), clerk = Guid.NewGuid();
            Insert("OfficeMaster", "OfficeID", branch, "OfficeCode", "BR" + u, "OfficeName", "Branch " + u, "CompanyID", CompanyID);
            Insert("EmployeeMaster", "EmployeeID", clerk, "EmployeeCode", "C" + u, "EmployeeName", "Clerk " + u, "OfficeID", branch);
            SyncHead(code, "Phone " + u, true, "E001", "300");
            SyncHead(code, "Phone " + u, true, "C" + u, "300");
            Guid head = PKMaster.GetHeadID(code);
            // One claim from the head-office employee and one from the clerk in the branch, each
            // with its own bill number.
            TransactionManager.SaveReimbursentClaim(EmployeeID, 6, 2024, head, 300, "H" + u, new DateTime(2024, 6, 3), 250, 250, null, null, EmployeeID);
            TransactionManager.SaveReimbursentClaim(clerk, 6, 2024, head, 300, "C" + u, new DateTime(2024, 6, 3), 120, 120, null, null, clerk);

            // Bill numbers for this head, sorted and comma-joined, so the assertions don't depend
            // on row order.
            Func<DataSet, string> bills = ds => string.Join(",", Rows(ds, "HeadCode", code).Select(r => r["BillNo"]).OrderBy(b => b));
            // With false, the clerk sees only his own office's claim; the base employee with true
            // sees both.
            Assert.Equal("C" + u, bills(InformationManager.GetReImbursementClaim(clerk, branch, false)));
            Assert.Equal("C" + u + ",H" + u, bills(InformationManager.GetReImbursementClaim(EmployeeID, OfficeID, true)));
            Assert.Equal("C" + u, bills(InformationManager.GetFlexiReImbursementReport("BR" + u, "", new DateTime(2024, 6, 1), new DateTime(2024, 6, 30))));
            Assert.Single(Rows(InformationManager.GetEmployeeWiseReImbursementHead(clerk, branch, false), "HeadCode", code));
        }
    }
}
