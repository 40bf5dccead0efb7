/*
 * Tests the purchase side of FMS. An indent's summary and details are written in one transaction
 * and numbered with GeneratePI. The detail lines are approved or rejected, then bought vendor by
 * vendor until the indent is marked PO completed. The indent then appears in the purchase
 * register. Stock rises with purchases and falls with issues, and an issue larger than the stock
 * in hand is refused. Buy and Issue each run their steps in one transaction, so a failing step
 * takes the rows written before it along with it.
 */
using System;
using System.Data;
using System.Data.Common;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Purchase indents with their numbers (GeneratePI), purchase entry and stock.</summary>
    public class FmsPurchaseTests : FmsPage
    {
        private static void Summary(Guid id, DbTransaction tran)
        {
            Put(tran, "FMS_PISummary", "PISummaryID", id, "OfficeID", OfficeID, "PIDate", DateTime.Today);
        }

        private static void Detail(Guid id, Guid summary, Guid item, Guid vendor, int quantity, DbTransaction tran)
        {
            // The vendor goes into the SupplierID column of the indent detail. Purchase entry
            // later groups pending lines by that vendor.
            Put(tran, "FMS_PIDetail", "PIDetailID", id, "PISummaryID", summary, "ItemID", item, "SupplierID", vendor, "Quantity", quantity);
        }

        /// <summary>
        /// Saves the purchase order summary and its line, adds the bought quantity to stock, and
        /// updates the indent summary, all in one transaction that is committed at the end. The
        /// shop is passed separately from the vendor and may be Guid.Empty.
        /// </summary>
        private static void Buy(Guid summary, Guid vendor, Guid shop, Guid detail, Guid item, int quantity, decimal rate)
        {
            Guid po = Guid.NewGuid();
            DbTransaction tran = TransactionManager.CreateTransaction();
            TransactionManager.FMS_Save_PurchaseOrder_Summary(po, summary, OfficeID, vendor, shop, "B1", DateTime.Today, DateTime.Today, "", EmployeeID, tran);
            TransactionManager.FMS_Save_PurchaseOrder_Detail(po, Guid.NewGuid(), detail, item, quantity, rate, "", EmployeeID, tran);
            TransactionManager.FMS_UpdateStock_PurchaseOrder(OfficeID, item, quantity, EmployeeID, tran);
            TransactionManager.FMS_Update_PISummary_IsPOCompleted(summary, EmployeeID, tran);
            tran.Commit();
        }

        /// <summary>
        /// Saves the issue row and then lowers the stock. If the stock update throws, Commit is
        /// never reached and the issue row is not kept.
        /// </summary>
        private static void Issue(Guid item, int quantity)
        {
            DbTransaction tran = TransactionManager.CreateTransaction();
            TransactionManager.FMS_Save_StockIssue(OfficeID, OfficeID, Guid.Empty, "Employee", EmployeeID, DateTime.Now, item, quantity, "", EmployeeID, tran);
            TransactionManager.FMS_UpdateStock_StockIssue(OfficeID, item, quantity, EmployeeID, tran);
            tran.Commit();
        }

        [Fact]
        public void GeneratePINumbersASummaryOnceInsideItsTransaction()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            DbTransaction tran = TransactionManager.CreateTransaction();
            Summary(first, tran);
            string pi = UniqueCounter.GetUniqeCounter(CounterName.PurchaseIndent, tran);
            Assert.Matches(@"^PI\d{5}$", pi);
            // The first call stamps the number. A second call on the same summary returns false,
            // even with a different number.
            Assert.True(TransactionManager.GeneratePI(first, EmployeeID, pi, tran));
            Assert.False(TransactionManager.GeneratePI(first, EmployeeID, pi + "X", tran));
            tran.Commit();
            Assert.Equal(pi, Row(InformationManager.GetPIIndent_Request(EmployeeID), "PISummaryID", first)["PINumber"]);

            // A number already taken fails and rolls back the whole indent.
            tran = TransactionManager.CreateTransaction();
            Summary(second, tran);
            Exception ex = Assert.Throws<Exception>(() => TransactionManager.GeneratePI(second, EmployeeID, pi, tran));
            // The error names the unique constraint on PINumber, which is how a number already
            // taken is detected.
            Assert.Contains("Unique_FMS_PISummary_PINumber", ex.Message);
            Assert.Empty(Rows(InformationManager.GetPIIndent_Request(EmployeeID), "PISummaryID", second));
        }

        [Fact]
        public void IndentIsApprovedThenPurchasedVendorByVendorAndRegistered()
        {
            string u = U();
            Guid item1 = NewItem("A" + u), item2 = NewItem("B" + u), va = NewVendor("VA" + u), vb = NewVendor("VB" + u);
            Guid s = Guid.NewGuid(), d1 = Guid.NewGuid(), d2 = Guid.NewGuid(), d3 = Guid.NewGuid();
            DbTransaction tran = TransactionManager.CreateTransaction();
            Summary(s, tran);
            Detail(d1, s, item1, va, 4, tran);
            Detail(d2, s, item2, vb, 2, tran);
            // The second line for item2 uses vendor va, so vendor va has two lines and vendor vb
            // has one.
            Detail(d3, s, item2, va, 9, tran);
            string pi = UniqueCounter.GetUniqeCounter(CounterName.PurchaseIndent, tran);
            TransactionManager.GeneratePI(s, EmployeeID, pi, tran);
            tran.Commit();
            Assert.Equal("Pending", Row(InformationManager.GetPIIndent_Request(EmployeeID), "PINumber", pi)["Status"]);
            Row(InformationManager.GetPendingPI(OfficeID, EmployeeID), "PINumber", pi);
            Assert.Equal(3, InformationManager.GetPendingPIForApproval(s).Tables[0].Rows.Count);
            // An indent that has not been approved is not valid for a purchase order.
            Assert.False(TransactionManager.ValidatePI_PO(pi));

            tran = TransactionManager.CreateTransaction();
            TransactionManager.FMS_Update_PIDetail(d1, true, false, "ok", EmployeeID, tran);
            TransactionManager.FMS_Update_PIDetail(d2, true, false, "ok", EmployeeID, tran);
            // The line d3 is updated with the flags reversed. Afterwards only d1 and d2 reach
            // purchase entry.
            TransactionManager.FMS_Update_PIDetail(d3, false, true, "too many", EmployeeID, tran);
            TransactionManager.FMS_Update_PISummary(s, true, false, "ok", EmployeeID, tran);
            tran.Commit();
            Assert.Empty(Rows(InformationManager.GetPendingPI(OfficeID, EmployeeID), "PINumber", pi));
            Assert.Empty(InformationManager.GetPendingPIForApproval(s).Tables[0].Rows);
            Assert.True(TransactionManager.ValidatePI_PO(pi));
            Assert.False(TransactionManager.ValidatePI_PO("PI" + u));
            // Pending purchase entry gives one row per vendor on the indent, va and vb, so 2 rows.
            Assert.Equal(2, Rows(InformationManager.FMS_Get_PendingPI_PurchaseEntry(OfficeID, EmployeeID), "PINumber", pi).Length);
            // For vendor va only d1 remains, because d3 was not carried forward.
            Assert.Equal(d1, One(InformationManager.FMS_Get_PendingPI_PurchaseEntry_Detail(s, va))["PIDetailID"]);

            TransactionManager.SaveSupplier("Shop " + u, EmployeeID);
            Buy(s, va, PKMaster.GetSupplierIDByName("Shop " + u), d1, item1, 4, 10m);
            // After va is bought, the indent is still valid for a purchase order because vb's line
            // is still open.
            Assert.True(TransactionManager.ValidatePI_PO(pi));
            Assert.Equal("VB" + u, Row(InformationManager.FMS_Get_PendingPI_PurchaseEntry(OfficeID, EmployeeID), "PINumber", pi)["SupplierCode"]);
            Buy(s, vb, Guid.Empty, d2, item2, 2, 7.5m);
            // Once every vendor is bought, the indent is no longer valid for a purchase order and
            // its status reads "PO Completed".
            Assert.False(TransactionManager.ValidatePI_PO(pi));
            Assert.Equal("PO Completed", Row(InformationManager.GetPIIndent_Request(EmployeeID), "PINumber", pi)["Status"]);
            Assert.Empty(Rows(InformationManager.FMS_Get_PendingPI_PurchaseEntry(OfficeID, EmployeeID), "PINumber", pi));

            DataRow line = Row(InformationManager.GetPurchaseRegister("HO", "A" + u, DateTime.Today, DateTime.Today, "VA" + u), "PINumber", pi);
            // The amount is quantity × rate, 4 × 10 = 40.
            Assert.Equal(40m, line["Amount"]);
            Assert.Equal("Shop " + u, line["PurchaseSupplier"]);
            // Empty office and item filters are not applied, so filtering by vendor VB alone finds
            // its one line.
            Assert.Single(InformationManager.GetPurchaseRegister("", "", DateTime.Today, DateTime.Today, "VB" + u).Tables[0].Rows);
            Assert.Empty(InformationManager.GetPurchaseRegister("HO", "A" + u, DateTime.Today.AddDays(1), DateTime.Today.AddDays(9), "").Tables[0].Rows);
            // The purchase added 4 to item1's stock in hand.
            Assert.Equal(4, InformationManager.FMS_Get_StockInHand(OfficeID, item1));
        }

        [Fact]
        public void StockRisesWithPurchaseFallsWithIssueButNotBelowNothing()
        {
            string u = U();
            Guid item = NewItem("S" + u);
            Assert.Equal(0, InformationManager.FMS_Get_StockInHand(OfficeID, item));
            DbTransaction tran = TransactionManager.CreateTransaction();
            TransactionManager.FMS_UpdateStock_PurchaseOrder(OfficeID, item, 8, EmployeeID, tran);
            tran.Commit();
            Issue(item, 3);
            // Stock is 8 in minus 3 issued, which gives 5.
            Assert.Equal(5, InformationManager.FMS_Get_StockInHand(OfficeID, item));

            // Issuing more than is in hand fails and the issue row goes with it.
            Exception ex = Assert.Throws<Exception>(() => Issue(item, 6));
            Assert.Contains("less than the quantity", ex.Message);
            // The refused issue of 6 leaves the stock at 5.
            Assert.Equal(5, InformationManager.FMS_Get_StockInHand(OfficeID, item));

            DataRow today = Row(InformationManager.FMS_Get_StockIssue_CurrentDate(OfficeID, EmployeeID, false), "ItemCode", "S" + u);
            // The issue went to the signed-in employee, whose name is shown as IssueToName. Only
            // the successful issue of 3 is listed.
            Assert.Equal("Test Employee", today["IssueToName"]);
            Assert.Equal(3, today["Quantity"]);
            // Today's issues are filtered by employee, so an unknown employee sees none.
            Assert.Empty(Rows(InformationManager.FMS_Get_StockIssue_CurrentDate(OfficeID, Guid.NewGuid(), false), "ItemCode", "S" + u));
            Assert.Equal(5, Row(InformationManager.GetItemInventory("HO", "S" + u), "ItemCode", "S" + u)["BalanceQty"]);
            Assert.Equal(3, Row(InformationManager.GetItemConsumptionReport("HO", "S" + u, DateTime.Today, DateTime.Today), "ItemCode", "S" + u)["Quantity"]);
            // The only consumption is today's, so a range ending yesterday finds nothing.
            Assert.Empty(InformationManager.GetItemConsumptionReport("", "S" + u, DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-1)).Tables[0].Rows);
        }
    }
}
