/*
 * Declares plain data classes for API responses and their records, with no behaviour of their own.
 * Each response class is an envelope of Status, Message and Data, where Data holds a list of one
 * record type; only the email-credential envelope holds a single object. Records mostly use
 * strings, even for identifiers, flags and amounts, so consumers must parse values before
 * comparing or computing with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ExportLibrary;
using iTextSharp.text;
using iTextSharp.text.pdf;

#region " Customer Address Details Fetching from Tally System to ERP "

namespace MiviVik
{
    /// <summary>
    /// Status and Message describe the outcome of the whole call; Data is null unless something
    /// assigns it, so test it before iterating.
    /// </summary>
    public class CF_PMS_CustomerAddress_API_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<CustomerAddress> Data { get; set; }
    }
    /// <summary>
    /// Every field is text, PIN included, so codes keep any leading zeros as received.
    /// </summary>
    public class CustomerAddress
    {
        public string CPS_CODE { get; set; }
        public string CPS_NAME { get; set; }
        public string LOCALITY { get; set; }
        public string DOOR_NO { get; set; }
        public string BUILDING_NAME { get; set; }
        public string TOWN { get; set; }
        public string STATE { get; set; }
        public string PIN { get; set; }
    }
#endregion


#region " Pending Orders Fetching from Tally System to ERP "

    public class CF_PMS_PendingOrder_API_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<PendingOrder> Data { get; set; }
    }
    /// <summary>
    /// Shares CPS_CODE and CPS_NAME with CustomerAddress, the fields through which the two record
    /// types can be matched; PROSPECTCODE is its only field of its own.
    /// </summary>
    public class PendingOrder
    {
        public string PROSPECTCODE { get; set; }
        public string CPS_NAME { get; set; }
        public string CPS_CODE { get; set; }
    }
#endregion


#region "Employee Reimbursent Head"
    public class CF_EMS_EmployeeWiseReimbursentHead_API_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<EmployeeWiseReimbursentHead> Data { get; set; }
    }
    /// <summary>
    /// The two dates are non-nullable DateTime, so an unset one holds DateTime.MinValue, while
    /// Amount is a string that must be parsed before any arithmetic.
    /// </summary>
    public class EmployeeWiseReimbursentHead
    {
        public string EmpCode { get; set; }
        public string HeadCode { get; set; }
        public string Description { get; set; }
        public DateTime PayStructureDate { get; set; }
        public string Amount { get; set; }
        public DateTime EffectiveDate { get; set; }
    }
    #endregion


#region "Reimbursent Head"
    public class CF_EMS_ReimbursentHead_API_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<ReimbursentHead> Data { get; set; }
    }
    /// <summary>
    /// IsActive is a real bool here, unlike the string flags of the city, state, vendor and branch
    /// records.
    /// </summary>
    public class ReimbursentHead
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public Boolean IsActive { get; set; }
    }
    #endregion


#region  " GetEmployeeSignature "

    public class CFGetEmployeeSignatureAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<GetEmployeeSignature> Data { get; set; }
    }

    public class GetEmployeeSignature
    {
    }

    #endregion

#region " FMS Email Credential "

    /// <summary>
    /// Data is a single FMSEmailCredential rather than a list, unlike every other envelope in this
    /// file.
    /// </summary>
    public class CFFMSEmailCredentialAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public FMSEmailCredential Data { get; set; }
    }

    public class FMSEmailCredential
    {
    }


#endregion




#region "CityMaster"
    public class CFCityMasterAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<CityMaster> Data { get; set; }
    }

    /// <summary>
    /// Identifiers and both flags are strings, so a test such as IsActive must compare text rather
    /// than a boolean; StateID and StateName match the fields of the same names in StateMaster.
    /// </summary>
    public class CityMaster
    {
        public string CityID { get; set; }
        public string CityCode { get; set; }
        public string StateID { get; set; }
        public string StateName { get; set; }
        public string CityName { get; set; }
        public string IsMetroCity { get; set; }
        public string IsActive { get; set; }


    }

#endregion


#region "StateMaster"
    public class CFStateMasterAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<StateMaster> Data { get; set; }
    }

    /// <summary>
    /// StateID and StateName also appear on CityMaster records, which is how cities line up with
    /// these rows.
    /// </summary>
    public class StateMaster
    {
        public string StateID { get; set; }
        public string StateCode { get; set; }
        public string StateName { get; set; }
        public string GSTNo { get; set; }
        public string IsActive { get; set; }

    }
    #endregion


#region "Vendor"
    /// <summary>
    /// Status and Message apply to the whole batch of vendors, not to single records.
    /// </summary>
    public class CFVendorAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<Vendor> Data { get; set; }
    }

    /// <summary>
    /// Every field is a string, IsActive included, as in the city and state records.
    /// </summary>
    public class Vendor
    {
        public string VendorType { get; set; }
        public string VendorID { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string T_GSTNo { get; set; }
        public string IsActive { get; set; }
    }
    #endregion


#region "Branch"
    public class CFBranchAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<Branch> Data { get; set; }
    }

    /// <summary>
    /// Every field is a string, the IsHeadOffice and IsActive flags included.
    /// </summary>
    public class Branch
    {
        public string Type { get; set; }
        /// <summary>
        /// ParentBranch is a string, so the branch hierarchy is held by value and not by a
        /// reference to another Branch object.
        /// </summary>
        public string ParentBranch { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ContactPerson { get; set; }
        public string Mobile { get; set; }
        public string PhoneNum { get; set; }
        public string Email { get; set; }
        public string PersonalNO { get; set; }
        public string GSTNO { get; set; }
        public string IsHeadOffice { get; set; }
        public string IsActive { get; set; }
    }
    #endregion

#region "Item"
    /// <summary>
    /// Follows the same envelope shape as the other responses, with Item records.
    /// </summary>
    public class CFItemAPI_Data
    {
        public Boolean Status { get; set; }
        public string Message { get; set; }
        public List<Item> Data { get; set; }
    }

    /// <summary>
    /// The three flags are bool and are false when unset, while the rate, the minimum quantity and
    /// the GST percentage are strings that need parsing before any calculation.
    /// </summary>
    public class Item
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string ItemGroup { get; set; }
        public string ItemType { get; set; }
        public string ItemMaxPurchaseRate { get; set; }
        public string MinimumQty { get; set; }
        public bool IsAllowPurchaseLocally { get; set; }
        public bool IsGSTApplicable { get; set; }
        public string GSTPercentage { get; set; }
        public string HSNCode { get; set; }
        public string ItemImagePath { get; set; }
        public bool IsActive { get; set; }
    }
    #endregion
}
