/*
 * Tests the employee expense flow end to end. Conveyance vouchers, tour plans and travelling
 * vouchers are written as a summary row plus detail rows inside one database transaction. Each
 * summary gets a number from UniqueCounter in that same transaction and is stamped by a
 * TransactionManager Generate method before the commit. The rows are then read back through
 * InformationManager's employee, finance and travel-desk listings. The order matters: details need
 * the summary's Guid, and the number must be stamped before the commit for the listings to find
 * it. Finance listings only show vouchers once a finance employee exists in the signed-in
 * employee's office.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Xunit;
using static MiviVik.Tests.EmsReimbursementTests;

namespace MiviVik.Tests
{
    /// <summary>Conveyance vouchers, tour plans and travelling vouchers, with their numbers.</summary>
    public class EmsVoucherTests : SignedInPage
    {
        /// <summary>
        /// Casts the first element of Put's result to a Guid and returns it. Callers use that Guid
        /// as the key of the row they just wrote, for example to hang detail rows off a summary in
        /// the same transaction.
        /// </summary>
        private static Guid Save(DbTransaction tran, string table, params object[] cv)
        {
            return (Guid)Put(tran, table, cv)[0];
        }

        /// <summary>
        /// Adds an employee coded "F" plus the suffix in the signed-in OfficeID and registers it as
        /// an active finance employee for that office. The assertions on GetFinanceEmployee and the
        /// ForFinance listings show that this office link is what ties the finance employee to
        /// EmployeeID's vouchers.
        /// </summary>
        private static Guid FinanceEmployee(string u)
        {
            Guid fin = Add("EmployeeMaster", "EmployeeID", "EmployeeCode", "F" + u, "EmployeeName", "Finance " + u, "OfficeID", OfficeID, "EmailID", u + "@tellavex.test");
            Insert("EMS_FinanceEmployee", "FinanceEmployeeID", Guid.NewGuid(), "EmployeeID", fin, "OfficeID", OfficeID, "IsActive", true);
            return fin;
        }

        [Fact]
        public void ConveyanceVoucherIsNumberedInItsTransactionAndListedForEmployeeAndFinance()
        {
            string u = U();
            // The mode's rate of 4 drives the finance eligible amounts checked below: 10 km × 4 =
            // 40 and 12.5 km × 4 = 50.
            Guid mode = (Guid)EmsTransportModeTests.Mode("A" + u, "Auto " + u, 4m)["TransportModeID"], fin = FinanceEmployee(u);
            DbTransaction tran = TransactionManager.CreateTransaction();
            Guid cv = Save(tran, "EMS_ConveyanceVoucherSummary", "ConveyanceVoucherSummaryID", Guid.NewGuid(), "EmployeeID", EmployeeID, "VoucherDate", DateTime.Today);
            // The details are inserted July 2 first, then July 1, so the ordered assertions below
            // show that listings follow TravelDate rather than insertion order.
            Save(tran, "EMS_ConveyanceVoucherDetail", "ConveyanceVoucherDetailID", Guid.NewGuid(), "ConveyanceVoucherSummaryID", cv, "TravelDate", new DateTime(2024, 7, 2),
                "FromPlace", "Office", "ToPlace", "Client", "TransportModeID", mode, "Distance", 12.5m, "Amount", 60m);
            Save(tran, "EMS_ConveyanceVoucherDetail", "ConveyanceVoucherDetailID", Guid.NewGuid(), "ConveyanceVoucherSummaryID", cv, "TravelDate", new DateTime(2024, 7, 1),
                "FromPlace", "Client", "ToPlace", "Office", "TransportModeID", mode, "Distance", 10m, "Amount", 40m);
            // The number is drawn inside the voucher's own transaction and must be "CV" followed
            // by exactly five digits.
            string number = UniqueCounter.GetUniqeCounter(CounterName.ConveyanceVoucher, tran);
            Assert.Matches("^CV[0-9]{5}$", number);
            Assert.True(TransactionManager.GenerateConveyanceVoucher(cv, EmployeeID, number, tran));
            tran.Commit();

            // TotalAmount is 60 + 40 = 100 and TotalDistance is 12.5 + 10 = 22.5, both summed over
            // the two detail lines.
            DataRow summary = Rows(InformationManager.GetConveyanceVoucherSummary(EmployeeID), "ConveyanceVoucherNumber", number).Single();
            Assert.Equal(100m, summary["TotalAmount"]);
            Assert.Equal(22.5m, summary["TotalDistance"]);
            // The employee voucher listing returns one row per detail line, so this summary yields
            // 2 rows.
            Assert.Equal(2, Rows(InformationManager.GetConveyanceVoucher(EmployeeID), "ConveyanceVoucherSummaryID", cv).Length);
            // "Client" comes first because the July 1 line starts at Client, even though it was
            // inserted second.
            Assert.Equal(new object[] { "Client", "Office" }, InformationManager.GetConveyanceVoucherDetail(cv).Tables[0].Rows.Cast<DataRow>().Select(r => r["FromPlace"]).ToArray());
            Assert.Single(Rows(InformationManager.GetConveyanceVoucherSummaryForFinance(fin), "ConveyanceVoucherNumber", number));
            // Queried by the voucher's own employee, who is not a finance employee, the finance
            // listing does not contain the voucher.
            Assert.Empty(Rows(InformationManager.GetConveyanceVoucherSummaryForFinance(EmployeeID), "ConveyanceVoucherNumber", number));
            // Eligible amounts follow travel date order: July 1 (10 km → 40), then July 2 (12.5 km
            // → 50).
            Assert.Equal(new object[] { 40m, 50m }, InformationManager.GetConveyanceVoucherDetailForFinance(cv).Tables[0].Rows.Cast<DataRow>().Select(r => r["EligibleAmount"]).ToArray());

            Assert.Single(Rows(InformationManager.GetFinanceEmployee(EmployeeID, OfficeID, false), "EmployeeID", fin));
            // Queried as the finance employee itself, the lookup leaves that employee out of its
            // own results.
            Assert.Empty(Rows(InformationManager.GetFinanceEmployee(fin, OfficeID, false), "EmployeeID", fin));
            Assert.Single(Rows(InformationManager.GetEMSFinanceEmployee(EmployeeID, OfficeID, false), "EmployeeID", fin));

            tran = TransactionManager.CreateTransaction();
            // A summary that already has a number is not stamped again, and the call returns
            // false. The rollback then leaves the original number as the only one listed.
            Assert.False(TransactionManager.GenerateConveyanceVoucher(cv, EmployeeID, "CV-AGAIN", tran));
            tran.Rollback();
            Assert.Single(Rows(InformationManager.GetConveyanceVoucherSummary(EmployeeID), "ConveyanceVoucherNumber", number));
        }

        [Fact]
        public void VoucherWithABadLineIsNotSavedAtAll()
        {
            DbTransaction tran = TransactionManager.CreateTransaction();
            Guid cv = Save(tran, "EMS_ConveyanceVoucherSummary", "ConveyanceVoucherSummaryID", Guid.NewGuid(), "EmployeeID", EmployeeID, "VoucherDate", DateTime.Today);
            // The detail names a TransportModeID that has no mode row, so the insert fails with
            // the message checked below.
            Exception ex = Assert.Throws<Exception>(() => Save(tran, "EMS_ConveyanceVoucherDetail", "ConveyanceVoucherDetailID", Guid.NewGuid(), "ConveyanceVoucherSummaryID", cv,
                "TravelDate", DateTime.Today, "FromPlace", "A", "ToPlace", "B", "TransportModeID", Guid.NewGuid()));
            Assert.Equal("Record is in used !", ex.Message);
            // The summary was written earlier in the same transaction, yet it is gone. The failed
            // detail took the whole transaction with it, even though the test never calls
            // Rollback.
            Assert.Empty(Rows(InformationManager.GetConveyanceVoucherSummary(EmployeeID), "ConveyanceVoucherSummaryID", cv));
        }

        [Fact]
        public void TourPlanAndItsTravellingVoucherAreNumberedAndListed()
        {
            string u = U();
            Guid mode = (Guid)EmsTransportModeTests.Mode("R" + u, "Rail " + u, 1m)["TransportModeID"], fin = FinanceEmployee(u), purpose = Guid.NewGuid();
            Insert("EMS_PurposeMaster", "PurposeID", purpose, "PurposeName", "Audit visit " + u, "IsActive", true);
            Assert.Single(Rows(InformationManager.GetPurposeMaster(), "PurposeID", purpose));
            // Purpose help returns the exact purpose name, matched by that name.
            Assert.Equal(new[] { "Audit visit " + u }, WSHelper.GetPurposeHelp("Audit visit " + u));

            DbTransaction tran = TransactionManager.CreateTransaction();
            Guid tp = Save(tran, "EMS_TourPlanSummary", "TourPlanSummaryID", Guid.NewGuid(), "EmployeeID", EmployeeID, "PurposeID", purpose,
                "FromDate", new DateTime(2024, 8, 5), "ToDate", new DateTime(2024, 8, 7));
            Save(tran, "EMS_TourPlanDetail", "TourPlanDetailID", Guid.NewGuid(), "TourPlanSummaryID", tp, "TravelDate", new DateTime(2024, 8, 5), "FromPlace", "Pune", "ToPlace", "Mumbai", "TransportModeID", mode);
            Save(tran, "EMS_TourPlanDetail", "TourPlanDetailID", Guid.NewGuid(), "TourPlanSummaryID", tp, "TravelDate", new DateTime(2024, 8, 7), "FromPlace", "Mumbai", "ToPlace", "Pune", "TransportModeID", mode);
            // Asking to number a summary that does not exist returns false. The transaction stays
            // usable, because the real plan is numbered and committed right after.
            Assert.False(TransactionManager.GenerateTourPlan(Guid.NewGuid(), EmployeeID, "TP-NONE", tran));
            string plan = UniqueCounter.GetUniqeCounter(CounterName.TourPlan, tran);
            Assert.True(TransactionManager.GenerateTourPlan(tp, EmployeeID, plan, tran));
            tran.Commit();

            // The summary listing joins in the purpose by PurposeID.
            Assert.Equal("Audit visit " + u, Rows(InformationManager.GetTourPlanSummary(EmployeeID), "TourPlanNumber", plan).Single()["PurposeName"]);
            // One row per tour plan detail line comes back under the plan number.
            Assert.Equal(2, Rows(InformationManager.GetTourPlan(EmployeeID), "TourPlanNumber", plan).Length);
            DataTable desk = InformationManager.GetTourPlanDetailForTravelDesk(tp).Tables[0];
            Assert.Equal(new object[] { "Mumbai", "Pune" }, desk.Rows.Cast<DataRow>().Select(r => r["ToPlace"]).ToArray());
            // Each travel-desk row carries the employee's MobileNo alongside the travel line.
            Assert.Equal("9876543210", desk.Rows[0]["MobileNo"]);

            tran = TransactionManager.CreateTransaction();
            // The travelling voucher is tied to the committed tour plan through TourPlanSummaryID.
            // That link is what later surfaces the plan number on the voucher.
            Guid tv = Save(tran, "EMS_TravellingVoucherSummary", "TravellingVoucherSummaryID", Guid.NewGuid(), "EmployeeID", EmployeeID, "TourPlanSummaryID", tp, "VoucherDate", new DateTime(2024, 8, 8));
            Save(tran, "EMS_TravellingVoucherDetail", "TravellingVoucherDetailID", Guid.NewGuid(), "TravellingVoucherSummaryID", tv, "ExpenseDate", new DateTime(2024, 8, 5), "Particulars", "Train fare", "TransportModeID", mode, "Amount", 450m);
            // This line has no TransportModeID, and it still saves, so the mode is optional on
            // travelling voucher details.
            Save(tran, "EMS_TravellingVoucherDetail", "TravellingVoucherDetailID", Guid.NewGuid(), "TravellingVoucherSummaryID", tv, "ExpenseDate", new DateTime(2024, 8, 6), "Particulars", "Hotel", "Amount", 2200m);
            string number = UniqueCounter.GetUniqeCounter(CounterName.TravellingVoucher, tran);
            Assert.True(TransactionManager.GenerateTravellingVoucher(tv, EmployeeID, number, tran));
            tran.Commit();

            DataRow summary = Rows(InformationManager.GetTravellingVoucherSummary(EmployeeID), "TravellingVoucherNumber", number).Single();
            // TotalAmount is 450 + 2200 = 2650.
            Assert.Equal(2650m, summary["TotalAmount"]);
            Assert.Equal(plan, summary["TourPlanNumber"]);
            Assert.Equal(2, Rows(InformationManager.GetTravellingVoucher(EmployeeID), "TravellingVoucherNumber", number).Length);
            Assert.Equal(new object[] { "Train fare", "Hotel" }, InformationManager.GetTravellingVoucherDetail(tv).Tables[0].Rows.Cast<DataRow>().Select(r => r["Particulars"]).ToArray());
            Assert.Equal(2650m, Rows(InformationManager.GetTravellingVoucherSummaryForFinance(fin), "TravellingVoucherNumber", number).Single()["TotalAmount"]);
            // Each finance detail row repeats the linked tour plan's number, giving it twice for
            // two lines.
            Assert.Equal(new object[] { plan, plan }, InformationManager.GetTravellingVoucherDetailForFinance(tv).Tables[0].Rows.Cast<DataRow>().Select(r => r["TourPlanNumber"]).ToArray());
        }
    }
}
