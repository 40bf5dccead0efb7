/*
 * Tests the FMS master tables from three sides: InformationManager listings that join in related
 * names, PKMaster lookups from a name or code to a Guid, and WSHelper autocomplete lists. Every
 * code and name carries a fresh suffix from U(), so exact-match assertions only see rows made
 * here. Several help methods return a single "Not Found" entry when nothing matches, while their
 * WithoutNotFound variants return an empty list. The second test checks the vendor and item master
 * sync: saving the same code twice updates the row in place, converts string fields into typed
 * columns, and resolves related names.
 */
using System;
using System.Data;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>FMS masters, with their PKMaster lookups and autocomplete, and the FMS side of the master sync.</summary>
    public class FmsMasterTests : FmsPage
    {
        [Fact]
        public void MastersAreListedLookedUpAndOffered()
        {
            string u = U(), oc = "M" + u;
            Guid office = NewOffice(oc);
            Guid skills = Add("FMS_CategoryMaster", "CategoryID", "Category", "Skill " + u, "CategoryType", "Skill");
            Guid audits = Add("FMS_CategoryMaster", "CategoryID", "Category", "Audit " + u, "CategoryType", "Audit");
            Guid skill = Add("FMS_SkillMaster", "SkillID", "CategoryID", skills, "SkillName", "Mopping " + u);
            Guid check = Add("FMS_AuditChecklistMaster", "AuditChecklistMasterID", "CategoryID", audits, "AuditDescription", "Floor " + u);
            Guid type = Add("FMS_VendorTypeMaster", "VendorTypeID", "VendorType", "Type " + u);
            Guid vendor = Add("FMS_VendorMaster", "VendorID", "VendorTypeID", type, "VendorCode", "V" + u, "VendorName", "Vendor " + u);
            Guid group = Add("FMS_ItemGroupMaster", "ItemGroupID", "ItemGroup", "Group " + u);
            Guid item = Add("FMS_ItemMaster", "ItemID", "ItemGroupID", group, "ItemCode", "I" + u, "ItemName", "Item " + u);
            Guid bill = Add("FMS_BillTypeMaster", "BillTypeID", "BillType", "Power " + u);
            Guid recur = Add("FMS_ActivityRecurrence", "ActivityRecurrenceID", "ActivityRecurrence", "Weekly " + u);
            Guid area = Add("FMS_AreaMaster", "AreaID", "OfficeID", office, "AreaName", "Lobby " + u);
            Guid ws = Add("FMS_WorkstationMaster", "WorkstationID", "OfficeID", office, "WSCode", "WS" + u);
            Guid doc = Add("FMS_Library", "FMSLibraryID", "DocumentType", "Policy" + u, "DocumentName", "Doc " + u);
            Guid dept = Add("DepartmentMaster", "DepartmentID", "DepartmentName", "Admin " + u);
            Guid handler = Add("FMS_ComplaintHandlers", "ComplaintHandlerID", "DepartmentID", dept, "EmployeeID", EmployeeID);

            // The listings join the owning office, category, vendor type, item group or department
            // by ID and return its name or code.
            Assert.Equal(oc, Row(InformationManager.GetAreaMaster(), "AreaID", area)["OfficeCode"]);
            Assert.Equal(oc, Row(InformationManager.GetWorkstationMaster(), "WorkstationID", ws)["OfficeCode"]);
            Assert.Equal("Skill", Row(InformationManager.GetCategoryMaster(), "CategoryID", skills)["CategoryType"]);
            Assert.Equal("Skill " + u, Row(InformationManager.GetSkillMaster(), "SkillID", skill)["Category"]);
            Assert.Equal("Audit " + u, Row(InformationManager.GetAuditChecklistMaster(), "AuditChecklistMasterID", check)["Category"]);
            Row(InformationManager.GetVendorTypeMaster(), "VendorTypeID", type);
            Assert.Equal("Type " + u, Row(InformationManager.GetVendorMaster(), "VendorID", vendor)["VendorType"]);
            Row(InformationManager.GetItemGroupMaster(), "ItemGroupID", group);
            Assert.Equal("Group " + u, Row(InformationManager.GetItemMaster(), "ItemID", item)["ItemGroup"]);
            Row(InformationManager.GetBillTypeMaster(), "BillTypeID", bill);
            Row(InformationManager.GetFMSLibrary(), "FMSLibraryID", doc);
            Row(InformationManager.GetFMSLibraryDataTypeWise("Policy" + u), "FMSLibraryID", doc);
            // A document type with no documents gives an empty table, not a missing one.
            Assert.Empty(InformationManager.GetFMSLibraryDataTypeWise("None" + u).Tables[0].Rows);
            Assert.Equal("Admin " + u, Row(InformationManager.GetComplaintHandlers(), "ComplaintHandlerID", handler)["DepartmentName"]);

            Assert.Equal(type, PKMaster.GetVendorTypeIDByName("Type " + u));
            Assert.Equal(vendor, PKMaster.GetVendorID("V" + u));
            Assert.Equal(group, PKMaster.GetItemGroupIDByName("Group " + u));
            Assert.Equal(group, PKMaster.GetItemGroupID("Group " + u));
            Assert.Equal(item, PKMaster.GetItemID("I" + u));
            Assert.Equal(skills, PKMaster.GetCategoryID("Skill " + u));
            Assert.Equal(recur, PKMaster.GetActivityRecurrenceID("Weekly " + u));
            Assert.Equal(ws, PKMaster.GetWorkstationID(office, "WS" + u));
            // Workstation lookup is scoped to the office, so the same code under another office
            // gives Guid.Empty.
            Assert.Equal(Guid.Empty, PKMaster.GetWorkstationID(OfficeID, "WS" + u));
            Assert.Equal(check, PKMaster.GetAuditChecklistMasterID("Floor " + u));
            Assert.Equal(bill, PKMaster.GetBillType("Power " + u));
            Assert.Equal(EmployeeID, PKMaster.GetComplaintHandlers_EmployeeID(dept));

            // A supplier saved twice under one name stays one supplier.
            Assert.True(TransactionManager.SaveSupplier("Shop " + u, EmployeeID));
            // The second save's result is not checked. Only the single help entry below shows that
            // no duplicate was added.
            TransactionManager.SaveSupplier("Shop " + u, EmployeeID);
            Assert.Equal(new[] { "Shop " + u }, WSHelper.GetSupplierHelp("Shop " + u));
            Assert.Equal(new[] { "Shop " + u }, WSHelper.GetSupplierHelp_WithoutNotFound("Shop " + u));
            Assert.NotEqual(Guid.Empty, PKMaster.GetSupplierIDByName("Shop " + u));

            // Vendor help matches on name and returns "code ~ name". Item help below matches on
            // code in the same format.
            Assert.Equal(new[] { "V" + u + " ~ Vendor " + u }, WSHelper.GetVendorHelp("Vendor " + u));
            Assert.Equal(new[] { "I" + u + " ~ Item " + u }, WSHelper.GetItemHelp("I" + u));
            Assert.Equal(new[] { "Type " + u }, WSHelper.GetVendorTypeHelp("Type " + u));
            Assert.Equal(new[] { "Skill " + u }, WSHelper.GetCategoryHelp("Skill " + u));
            Assert.Equal(new[] { "Skill " + u }, WSHelper.GetCategory_SkillHelp("Skill " + u));
            // Audit category help filters by CategoryType, so a skill category's name gives "Not
            // Found".
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetCategory_AuditHelp("Skill " + u));
            Assert.Equal(new[] { "Audit " + u }, WSHelper.GetCategory_AuditHelp("Audit " + u));
            Assert.Equal(new[] { "Weekly " + u }, WSHelper.GetActivityRecurrenceHelp("Weekly " + u));
            Assert.Equal(new[] { "WS" + u }, WSHelper.GetWorkStationHelp("WS" + u, oc));
            // Workstation help is filtered by office code, and "HO" has no such workstation.
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetWorkStationHelp("WS" + u, "HO"));
            Assert.Equal(new[] { "Group " + u }, WSHelper.GetItemGroupHelp("Group " + u));
            Assert.Equal(new[] { "Group " + u }, WSHelper.GetItemGroup_WithoutNotFound_Help("Group " + u));
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetItemGroupHelp("None" + u));
            // For the same unmatched input, the plain helper returns "Not Found" while the
            // WithoutNotFound variants return an empty list.
            Assert.Empty(WSHelper.GetItemGroup_WithoutNotFound_Help("None" + u));
            Assert.Empty(WSHelper.GetSupplierHelp_WithoutNotFound("None" + u));
            // Area help by office matches the partial text "Lob" against the new office's area.
            Assert.Equal(new[] { "Lobby " + u }, WSHelper.GetOfficeWiseAreaNameHelp("Lob", oc));
            Assert.Equal(new[] { "Lobby " + u }, WSHelper.GetAreaHelp("Lobby " + u));
            Assert.Equal(new[] { "Power " + u }, WSHelper.GetBillTypeHelp("Power " + u));
        }

        [Fact]
        public void VendorAndItemSyncAddsThenUpdatesByCode()
        {
            string u = U();
            Add("CityMaster", "CityID", "CityCode", "C" + u, "CityName", "City " + u);
            // Vendor fields arrive as strings: IsActive "1" is stored as true, and the vendor type
            // and city are named rather than given by ID. The city must already exist, which is
            // why it is added first.
            Vendor vendor = new Vendor { VendorType = "Sync " + u, VendorID = "SV" + u, Name = "First", City = "City " + u, IsActive = "1" };
            Assert.True(TransactionManager.SaveVendorMaster(vendor, EmployeeID));
            vendor.Name = "Second";
            // Saving again with the same VendorID updates the row. Row asserts that only one row
            // holds the code, with the new name.
            TransactionManager.SaveVendorMaster(vendor, EmployeeID);
            DataRow row = Row(InformationManager.GetVendorMaster(), "VendorCode", "SV" + u);
            Assert.Equal("Second", row["VendorName"]);
            // No vendor type of this name was added beforehand, yet the listing shows it after the
            // sync.
            Assert.Equal("Sync " + u, row["VendorType"]);
            Assert.Equal("City " + u, row["CityName"]);
            Assert.Equal(true, row["IsActive"]);

            Item item = new Item { ItemCode = "SI" + u, ItemName = "Paper", ItemGroup = "Paper " + u, ItemMaxPurchaseRate = "12.50", MinimumQty = "4", IsActive = true };
            Assert.True(TransactionManager.SaveItemMaster(item, EmployeeID));
            item.MinimumQty = "6";
            item.IsActive = false;
            TransactionManager.SaveItemMaster(item, EmployeeID);
            row = Row(InformationManager.GetItemMaster(), "ItemCode", "SI" + u);
            Assert.Equal(6, row["MinimumQty"]);
            // The string "12.50" is stored as the decimal 12.5 and "6" as the integer 6.
            Assert.Equal(12.5m, row["ItemMaxPurchaseRate"]);
            Assert.Equal(false, row["IsActive"]);
            // The item group created by the sync is found the same way by both group lookups.
            Assert.Equal(PKMaster.GetItemGroupIDByName("Paper " + u), PKMaster.GetItemGroupID("Paper " + u));
            // Once the item is inactive, item help no longer offers it and returns "Not Found".
            Assert.Equal(new[] { "Not Found" }, WSHelper.GetItemHelp("SI" + u));
        }
    }
}
