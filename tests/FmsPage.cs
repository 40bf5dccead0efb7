/*
 * Shared helpers for the FMS tests, built on SignedInPage. They add offices, employees, items and
 * vendors with derived names, and pick rows out of DataSet results, failing the test unless
 * exactly one row matches.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Base of the FMS tests: writes master rows as pages do and finds rows in results.</summary>
    public abstract class FmsPage : SignedInPage
    {
        /// <summary>
        /// Fails unless exactly one row has val in col, and returns that row.
        /// </summary>
        protected static DataRow Row(DataSet ds, string col, object val)
        {
            return Assert.Single(Rows(ds, col, val));
        }

        /// <summary>
        /// Fails unless the first table holds exactly one row.
        /// </summary>
        protected static DataRow One(DataSet ds)
        {
            return (DataRow)Assert.Single(ds.Tables[0].Rows);
        }

        /// <summary>
        /// When parent is left null the office gets no ParentOfficeID, so it has no parent office.
        /// Branch offices pass their parent's Guid.
        /// </summary>
        protected static Guid NewOffice(string code, object parent = null)
        {
            return Add("OfficeMaster", "OfficeID", "OfficeCode", code, "OfficeName", "Office " + code, "CompanyID", CompanyID, "ParentOfficeID", parent);
        }

        protected static Guid NewEmployee(string code, Guid office)
        {
            return Add("EmployeeMaster", "EmployeeID", "EmployeeCode", code, "EmployeeName", "Emp " + code, "OfficeID", office);
        }

        /// <summary>
        /// The minimum quantity defaults to 0. The dashboard test passes 10 so that a stock of 2
        /// falls below it.
        /// </summary>
        protected static Guid NewItem(string code, int minimumQty = 0)
        {
            return Add("FMS_ItemMaster", "ItemID", "ItemCode", code, "ItemName", "Item " + code, "MinimumQty", minimumQty);
        }

        protected static Guid NewVendor(string code)
        {
            return Add("FMS_VendorMaster", "VendorID", "VendorCode", code, "VendorName", "Vendor " + code);
        }
    }
}
