/*
 * Tests transport modes and the modes each designation may use. Mode inserts an active mode row
 * directly and returns it, and is internal so other tests can use it. Designations are mapped to
 * modes, the mappings deactivated, then deleted inside a transaction; Active reads back which
 * mapped modes are currently active.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Xunit;
using static MiviVik.Tests.EmsReimbursementTests;

namespace MiviVik.Tests
{
    /// <summary>Transport modes, their rate per km, and the modes each designation may use.</summary>
    public class EmsTransportModeTests : SignedInPage
    {
        internal static DataRow Mode(string code, string name, decimal rate)
        {
            return Insert("EMS_TransportModeMaster", "TransportModeID", Guid.NewGuid(), "TransportModeCode", code, "TransportModeName", name, "RatePerKM", rate, "IsActive", true);
        }

        private static string Active(Guid designation)
        {
            // Names of the designation's active modes, comma-joined; an empty string means none
            // are active.
            return string.Join(",", InformationManager.GetDesignationWiseTransportMode(designation).Tables[0].Select("IsActive = true").Select(r => r["TransportModeName"]));
        }

        [Fact]
        public void ModesRatesAndDesignationModesSaveUpdateDelete()
        {
            Guid d = Guid.NewGuid();
            // "N" formats the Guid as 32 hex digits, and the first 10 make the codes.
            string u = d.ToString("N"), c = u.Substring(0, 10);
            Guid bike = (Guid)Mode("B" + c, "Bike " + u, 3.5m)["TransportModeID"], car = (Guid)Mode("C" + c, "Car " + u, 9m)["TransportModeID"];
            Assert.Equal(bike, PKMaster.GetTransportModeID("B" + c));
            Assert.Equal(3.5m, Rows(InformationManager.GetTransportModeMaster(), "TransportModeCode", "B" + c).Single()["RatePerKM"]);
            Assert.Single(Rows(InformationManager.GetTransportModeCodeName(), "TransportModeCodeName", "C" + c + " ~ Car " + u));
            // GetCode takes the part before " ~ ", the mode code.
            Assert.Equal(9m, InformationManager.GetTransportModeWiseRatePerKM(Helper.GetCode("C" + c + " ~ Car " + u)).Tables[0].Rows[0]["RatePerKM"]);
            // An unknown code gives a table with no rows, not null.
            Assert.Empty(InformationManager.GetTransportModeWiseRatePerKM("NONE" + c).Tables[0].Rows);
            Assert.Equal(new[] { "B" + c + " ~ Bike " + u }, WSHelper.GetTransportModeHelp("Bike " + u));

            Insert("DesignationMaster", "DesignationID", d, "DesignationCode", c, "DesignationName", "Manager " + u);
            // False before any mapping exists, true after.
            Assert.False(TransactionManager.ValidateDesignationWiseTranspostMode(d));
            TransactionManager.SaveDesignationWiseTranspostMode(d, bike, true, EmployeeID);
            TransactionManager.SaveDesignationWiseTranspostMode(d, car, true, EmployeeID);
            Assert.True(TransactionManager.ValidateDesignationWiseTranspostMode(d));
            Assert.Equal("Bike " + u + ",Car " + u, Active(d));

            // Deactivates all of the designation's mappings, so no active mode remains until car
            // is saved again.
            Assert.True(TransactionManager.UpdateDesignationWiseTranspostMode(d, EmployeeID));
            Assert.Equal("", Active(d));
            TransactionManager.SaveDesignationWiseTranspostMode(d, car, true, EmployeeID);
            Assert.Equal("Car " + u, Active(d));
            Assert.Equal(new object[] { car }, Rows(InformationManager.GetDesignationWiseTransportMode(), "DesignationName", "Manager " + u).Select(r => r["TransportModeID"]).ToArray());

            DbTransaction tran = TransactionManager.CreateTransaction();
            Assert.True(TransactionManager.DeleteDesignationWiseTranspostMode(d, tran));
            // Rolling back undoes the delete, so the mappings are still found.
            tran.Rollback();
            Assert.True(TransactionManager.ValidateDesignationWiseTranspostMode(d));
            tran = TransactionManager.CreateTransaction();
            TransactionManager.DeleteDesignationWiseTranspostMode(d, tran);
            tran.Commit();
            Assert.False(TransactionManager.ValidateDesignationWiseTranspostMode(d));
        }

        [Fact]
        public void DuplicateCodeAndDeletingAModeInUseAreRefused()
        {
            string c = U();
            DataRow mode = Mode("T" + c, "Train " + c, 2m);
            // A second mode with the same code throws this message instead of inserting.
            Assert.Equal("Duplicate Entry. Please check record !", Assert.Throws<Exception>(() => Mode("T" + c, "Other " + c, 1m)).Message);
            Guid d = Guid.NewGuid();
            Insert("DesignationMaster", "DesignationID", d, "DesignationName", "Clerk " + c);
            TransactionManager.SaveDesignationWiseTranspostMode(d, (Guid)mode["TransportModeID"], true, EmployeeID);
            // A mode mapped to a designation can't be deleted; it is still found by its code
            // afterwards.
            Assert.Equal("Record is in used !", Assert.Throws<Exception>(() => TransactionManager.Delete(mode, "EMS_TransportModeMaster")).Message);
            Assert.Equal((Guid)mode["TransportModeID"], PKMaster.GetTransportModeID("T" + c));
        }
    }
}
