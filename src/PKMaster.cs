/*
 * Maps business keys such as names and codes to the Guid primary keys of master tables, plus a few
 * reverse lookups from an ID to a code. Each static method hands a one-column SELECT and its
 * lookup value to InformationManager, which runs it; the value goes in as a separate argument that
 * the query names @SQLParam. Where a query needs a second filter, that value is spliced into the
 * SQL text, and string values go through EscapeSqlLiteral first. Every query uses the NOLOCK table
 * hint, so it takes no shared locks and can see uncommitted rows.
 */
using System;

namespace MiviVik
{
    /// <summary>
    /// Holds no state, and every method is static and independent of the others, so they can be
    /// called in any order.
    /// </summary>
    public class PKMaster
    {
        public static System.Guid GetCompanyID(string CompanyName)
        {
            // The match is plain equality on CompanyName, so whether case or trailing spaces
            // matter follows the column's collation, not this code.
            return InformationManager.GetUniqueIdentifier(" SELECT cm.CompanyID FROM CompanyMaster cm(NOLOCK) WHERE cm.CompanyName = @SQLParam", CompanyName);
        }

        public static System.Guid GetEmployeeID(string EmployeeCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT um.EmployeeID FROM EmployeeMaster um(NOLOCK) WHERE um.EmployeeCode = @SQLParam", EmployeeCode);
        }
        public static System.Guid GetReportToEmployeeID(string EmployeeCode)
        {
            // Returns the employee row's ReportTo column rather than its EmployeeID, while still
            // looking the row up by EmployeeCode.
            return InformationManager.GetUniqueIdentifier("SELECT em.ReportTo FROM EmployeeMaster em(NOLOCK) where em.EmployeeCode = @SQLParam", EmployeeCode);
        }

        public static System.Guid GetStateIDByName(string StateName)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT StateID FROM StateMaster(NOLOCK) sm WHERE sm.StateName = @SQLParam", StateName);
        }
        public static System.Guid GetStateIDByCode(string StateCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT StateID FROM StateMaster(NOLOCK) sm WHERE sm.StateCode = @SQLParam", StateCode);
        }
        public static string GetStateCodeByStateID(Guid StateID)
        {
            // This is a reverse lookup that takes a Guid and returns text, so it goes through
            // GetValueFromID instead of GetUniqueIdentifier.
            return InformationManager.GetValueFromID(" SELECT sm.StateCode FROM StateMaster sm(NOLOCK) WHERE sm.StateID = @SQLParam", StateID);
        }
        public static string GetStateCodeByStateName(string StateName)
        {
            // TOP 1 has no ORDER BY, so if several states share a name, SQL Server may return the
            // code of any one of them.
            return InformationManager.GetValueFromValue(" SELECT top 1 sm.StateCode FROM StateMaster sm(NOLOCK) WHERE sm.StateName = @SQLParam", StateName);
        }

        public static System.Guid GetCityID(string CityCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT CityID FROM CityMaster(NOLOCK) cm WHERE cm.CityCode = @SQLParam", CityCode);
        }

        public static System.Guid GetCityByNameID(string CityName)
        {
            // Runs the same query as GetCityIDByName; both match on CityName, while GetCityID
            // matches on CityCode.
            return InformationManager.GetUniqueIdentifier(" SELECT CityID FROM CityMaster(NOLOCK) cm WHERE cm.CityName = @SQLParam", CityName);
        }

        public static System.Guid GetCityIDByName(string CityName)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT CityID FROM CityMaster(NOLOCK) cm WHERE cm.CityName = @SQLParam", CityName);
        }


        public static System.Guid GetMenuID(string MenuName, string ProjectName, string ParentMenu)
        {
            // ProjectName and ParentMenu are spliced into the text after EscapeSqlLiteral, and
            // only MenuName goes in as @SQLParam. Because the WHERE clause tests
            // mmParent.MenuName, a menu whose ParentMenuID finds no row is filtered out, so only
            // menus with a named parent can be found. A null ProjectName concatenates as nothing,
            // which gives mm.ProjectName = '' in the query.
            return InformationManager.GetUniqueIdentifier(" \nSELECT mm.MenuID " +
                                                          "\nFROM   MenuMaster mm(NOLOCK) " +
                                                          "\n LEFT JOIN MenuMaster mmParent(NOLOCK) ON mmParent.MenuID = mm.ParentMenuID " +
                                                          "\n WHERE   mm.ProjectName = '" + EscapeSqlLiteral(ProjectName) + "' AND mmParent.MenuName = '" + EscapeSqlLiteral(ParentMenu) + "' AND mm.MenuName = @SQLParam", MenuName);
        }

        public static System.Guid GetPincodeID(string Pincode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT PinCodeID FROM PinCodeMaster pcm(NOLOCK)  WHERE  pcm.PinCode = @SQLParam", Pincode);
        }

        public static System.Guid GetParentMenuID(string ProjectName, string MenuName)
        {
            // ISNULL(mm.[URL],'')='' keeps only menus whose URL is null or empty. Unlike GetMenuID
            // there is no parent join, so top-level rows can match.
            return InformationManager.GetUniqueIdentifier(" \nSELECT mm.MenuID " +
                                                      "\nFROM   MenuMaster mm(NOLOCK) " +
                                                      "\n WHERE   mm.ProjectName = '" + EscapeSqlLiteral(ProjectName) + "' AND ISNULL(mm.[URL],'')='' AND mm.MenuName = @SQLParam", MenuName);
        }
        public static System.Guid GetZoneID(string ZoneName)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT zm.ZoneID FROM ZoneMaster zm(NOLOCK) WHERE zm.ZoneName = @SQLParam", ZoneName);
        }

        public static System.Guid GetOfficeID(string OfficeCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT om.OfficeID FROM OfficeMaster om(NOLOCK) WHERE  om.OfficeCode = @SQLParam", OfficeCode);
        }
        public static string GetOfficeCode(Guid OfficeID)
        {
            return InformationManager.GetValueFromID(" SELECT om.OfficeCode FROM OfficeMaster om(NOLOCK) WHERE  om.OfficeID = @SQLParam", OfficeID);
        }
        public static System.Guid GetDepartmentID(string DepartmentName)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT dm.DepartmentID FROM DepartmentMaster dm(NOLOCK) WHERE dm.DepartmentName = @SQLParam", DepartmentName);
        }
        public static System.Guid GetDesignationID(string DesignationName)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT dm.DesignationID FROM DesignationMaster dm(NOLOCK) WHERE dm.DesignationName = @SQLParam", DesignationName);
        }
        public static System.Guid GetOfficeTypeID(string OfficeTypeCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT otm.OfficeTypeID FROM OfficeTypeMaster otm(NOLOCK) WHERE otm.OfficeTypeCode = @SQLParam", OfficeTypeCode);
        }
        public static System.Guid GetVendorTypeIDByName(string VendorType)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT vtm.VendorTypeID FROM FMS_VendorTypeMaster(NOLOCK) vtm WHERE vtm.VendorType = @SQLParam", VendorType);
        }
        public static System.Guid GetItemGroupIDByName(string ItemGroup)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT igm.ItemGroupID FROM FMS_ItemGroupMaster(NOLOCK) igm WHERE igm.ItemGroup = @SQLParam", ItemGroup);
        }
        public static System.Guid GetCategoryID(string Category)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT fcm.CategoryID FROM FMS_CategoryMaster fcm(NOLOCK) WHERE fcm.Category = @SQLParam", Category);
        }
        public static System.Guid GetActivityRecurrenceID(string ActivityRecurrence)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT far.ActivityRecurrenceID FROM FMS_ActivityRecurrence far(NOLOCK) WHERE far.ActivityRecurrence = @SQLParam", ActivityRecurrence);
        }
        public static System.Guid GetWorkstationID(Guid OfficeID, string WSCode)
        {
            // OfficeID is written into the text in its default string form of hex digits and
            // hyphens, which contains no quote, so it skips EscapeSqlLiteral. A row is found only
            // when both OfficeID and WSCode match.
            return InformationManager.GetUniqueIdentifier(" \nSELECT fms.WorkstationID " +
                                                          "\nFROM FMS_WorkstationMaster fms(NOLOCK) " +
                                                          "\n WHERE   fms.OfficeID= '" + OfficeID.ToString() + "' AND fms.WSCode = @SQLParam", WSCode);
        }
        public static System.Guid GetItemID(string ItemCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT fim.ItemID FROM FMS_ItemMaster fim(NOLOCK) WHERE fim.ItemCode = @SQLParam", ItemCode);
        }
        public static System.Guid GetSupplierIDByName(string SupplierName)
        {
            // TOP 1 with no ORDER BY returns an arbitrary row when supplier names repeat.
            return InformationManager.GetUniqueIdentifier(" SELECT TOP 1 fsm.SupplierID FROM FMS_SupplierMaster fsm(NOLOCK) WHERE fsm.SupplierName = @SQLParam", SupplierName);
        }
        public static System.Guid GetAuditChecklistMasterID(string AuditDescription)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT facm.AuditChecklistMasterID FROM FMS_AuditChecklistMaster facm(NOLOCK) WHERE facm.AuditDescription =  @SQLParam", AuditDescription);
        }
        public static System.Guid GetVOCStatusID(string Status)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT fms.VOCStatusID FROM FMS_VOCStatusMaster fms(NOLOCK) WHERE fms.VOCStatus=  @SQLParam", Status);
        }
        public static System.Guid GetItemGroupID(string ItemGroup)
        {
            // Runs the same query as GetItemGroupIDByName and differs only in the table alias.
            return InformationManager.GetUniqueIdentifier("SELECT figm.ItemGroupID FROM FMS_ItemGroupMaster figm(NOLOCK) WHERE figm.ItemGroup = @SQLParam", ItemGroup);
        }
        public static System.Guid GetVendorID(string VendorCode)
        {
            return InformationManager.GetUniqueIdentifier("SELECT fvm.VendorID FROM FMS_VendorMaster fvm(NOLOCK) WHERE fvm.VendorCode = @SQLParam", VendorCode);
        }
        public static System.Guid GetHeadID(string HeadCode)
        {
            return InformationManager.GetUniqueIdentifier("SELECT erim.HeadID FROM EMS_ReImbursementMaster erim(NOLOCK) WHERE erim.HeadCode=@SQLParam", HeadCode);
        }
        public static System.Guid GetBillType(string BillType)
        {
            // Returns the BillTypeID Guid of the row whose BillType text equals the argument.
            return InformationManager.GetUniqueIdentifier("SELECT fbtm.BillTypeID FROM FMS_BillTypeMaster fbtm(NOLOCK) WHERE fbtm.BillType=@SQLParam", BillType);
        }

        public static System.Guid GetComplaintHandlers_EmployeeID(Guid DepartmentID)
        {
            // The department Guid is passed as text. Only rows with IsActive=1 are considered, so
            // inactive handlers of the department are ignored.
            return InformationManager.GetUniqueIdentifier("SELECT fch.EmployeeID  FROM FMS_ComplaintHandlers fch(NOLOCK) WHERE fch.IsActive=1 AND fch.DepartmentID=@SQLParam", DepartmentID.ToString());
        }

        public static System.Guid GetTransportModeID(string TransportModeCode)
        {
            return InformationManager.GetUniqueIdentifier("SELECT etmm.TransportModeID FROM EMS_TransportModeMaster etmm(NOLOCK) WHERE etmm.TransportModeCode=@SQLParam", TransportModeCode);
        }
        public static System.Guid GetProjectStageID(string ProjectStageCode)
        {
            // Reads the ProjectStagesID column and matches the argument against StageCode.
            return InformationManager.GetUniqueIdentifier("SELECT ppsm.ProjectStagesID FROM PMS_ProjectStagesMaster ppsm(NOLOCK) WHERE ppsm.StageCode=@SQLParam", ProjectStageCode);
        }
        public static System.Guid GetJobOrderID(string OrderCode)
        {
            return InformationManager.GetUniqueIdentifier(" SELECT pps.JobOrderID FROM PMS_JobOrderMaster pps(NOLOCK) WHERE pps.OrderCode = @SQLParam", OrderCode);
        }

        /// <summary>
        /// Doubles each single quote so that a value stays inside its '...' literal: Men's becomes
        /// Men''s. Null returns null, which string concatenation then treats as empty. It changes
        /// nothing other than single quotes.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
