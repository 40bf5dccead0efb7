-- FMS (facility management): masters, purchase indents and entries, stock, audits, workstations,
-- assets, bills, rent, requests and voice of customer. Tables that pages write through the generic
-- Save carry the audit columns.

CREATE TABLE FMS_AreaMaster (
  AreaID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  AreaName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_AreaMaster_AreaName UNIQUE (OfficeID, AreaName),
  CONSTRAINT FK_FMS_AreaMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE FMS_WorkstationMaster (
  WorkstationID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  WSCode VARCHAR(50) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_WorkstationMaster_WSCode UNIQUE (OfficeID, WSCode),
  CONSTRAINT FK_FMS_WorkstationMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

-- CategoryType: 'Skill' (job-skill audit categories), 'Audit' (checklist categories) or 'General'.
CREATE TABLE FMS_CategoryMaster (
  CategoryID CHAR(36) NOT NULL PRIMARY KEY,
  Category VARCHAR(100) NOT NULL,
  CategoryType VARCHAR(20) NOT NULL DEFAULT 'General',
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_CategoryMaster_Category UNIQUE (Category)
);

CREATE TABLE FMS_SkillMaster (
  SkillID CHAR(36) NOT NULL PRIMARY KEY,
  CategoryID CHAR(36) NOT NULL,
  SkillName VARCHAR(200) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_SkillMaster_SkillName UNIQUE (CategoryID, SkillName),
  CONSTRAINT FK_FMS_SkillMaster_CategoryMaster FOREIGN KEY (CategoryID) REFERENCES FMS_CategoryMaster (CategoryID)
);

CREATE TABLE FMS_ActivityRecurrence (
  ActivityRecurrenceID CHAR(36) NOT NULL PRIMARY KEY,
  ActivityRecurrence VARCHAR(50) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_ActivityRecurrence_ActivityRecurrence UNIQUE (ActivityRecurrence)
);

CREATE TABLE FMS_AuditChecklistMaster (
  AuditChecklistMasterID CHAR(36) NOT NULL PRIMARY KEY,
  CategoryID CHAR(36) NOT NULL,
  AuditDescription VARCHAR(300) NOT NULL,
  IsSupervisorAudit BOOLEAN NOT NULL DEFAULT 0,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_AuditChecklistMaster_AuditDescription UNIQUE (AuditDescription),
  CONSTRAINT FK_FMS_AuditChecklistMaster_CategoryMaster FOREIGN KEY (CategoryID) REFERENCES FMS_CategoryMaster (CategoryID)
);

CREATE TABLE FMS_VendorTypeMaster (
  VendorTypeID CHAR(36) NOT NULL PRIMARY KEY,
  VendorType VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_VendorTypeMaster_VendorType UNIQUE (VendorType)
);

CREATE TABLE FMS_VendorMaster (
  VendorID CHAR(36) NOT NULL PRIMARY KEY,
  VendorTypeID CHAR(36) NULL,
  VendorCode VARCHAR(50) NOT NULL,
  VendorName VARCHAR(200) NOT NULL,
  Address1 VARCHAR(200) NULL, Address2 VARCHAR(200) NULL, Address3 VARCHAR(200) NULL,
  CityID CHAR(36) NULL,
  Phone VARCHAR(50) NULL,
  GSTNo VARCHAR(20) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_VendorMaster_VendorCode UNIQUE (VendorCode),
  CONSTRAINT FK_FMS_VendorMaster_VendorTypeMaster FOREIGN KEY (VendorTypeID) REFERENCES FMS_VendorTypeMaster (VendorTypeID),
  CONSTRAINT FK_FMS_VendorMaster_CityMaster FOREIGN KEY (CityID) REFERENCES CityMaster (CityID)
);

CREATE TABLE FMS_ItemGroupMaster (
  ItemGroupID CHAR(36) NOT NULL PRIMARY KEY,
  ItemGroup VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_ItemGroupMaster_ItemGroup UNIQUE (ItemGroup)
);

CREATE TABLE FMS_ItemMaster (
  ItemID CHAR(36) NOT NULL PRIMARY KEY,
  ItemGroupID CHAR(36) NULL,
  ItemCode VARCHAR(50) NOT NULL,
  ItemName VARCHAR(200) NOT NULL,
  ItemType VARCHAR(50) NULL,
  ItemMaxPurchaseRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  MinimumQty INT NOT NULL DEFAULT 0,
  IsAllowPurchaseLocally BOOLEAN NOT NULL DEFAULT 0,
  IsGSTApplicable BOOLEAN NOT NULL DEFAULT 0,
  GSTPercentage DECIMAL(5,2) NOT NULL DEFAULT 0,
  HSNCode VARCHAR(20) NULL,
  ItemImagePath VARCHAR(500) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_ItemMaster_ItemCode UNIQUE (ItemCode),
  CONSTRAINT FK_FMS_ItemMaster_ItemGroupMaster FOREIGN KEY (ItemGroupID) REFERENCES FMS_ItemGroupMaster (ItemGroupID)
);

-- Local shops that a purchase entry names beside the indent's vendor; added by name.
CREATE TABLE FMS_SupplierMaster (
  SupplierID CHAR(36) NOT NULL PRIMARY KEY,
  SupplierName VARCHAR(200) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL
);

CREATE TABLE FMS_BillTypeMaster (
  BillTypeID CHAR(36) NOT NULL PRIMARY KEY,
  BillType VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_BillTypeMaster_BillType UNIQUE (BillType)
);

CREATE TABLE FMS_Library (
  FMSLibraryID CHAR(36) NOT NULL PRIMARY KEY,
  DocumentType VARCHAR(50) NOT NULL,
  DocumentName VARCHAR(200) NOT NULL,
  FilePath VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL
);

CREATE TABLE FMS_ComplaintHandlers (
  ComplaintHandlerID CHAR(36) NOT NULL PRIMARY KEY,
  DepartmentID CHAR(36) NOT NULL,
  EmployeeID CHAR(36) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_ComplaintHandlers_DepartmentMaster FOREIGN KEY (DepartmentID) REFERENCES DepartmentMaster (DepartmentID),
  CONSTRAINT FK_FMS_ComplaintHandlers_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE FMS_VOCStatusMaster (
  VOCStatusID CHAR(36) NOT NULL PRIMARY KEY,
  VOCStatus VARCHAR(50) NOT NULL,
  IsForCaseUpdation BOOLEAN NOT NULL DEFAULT 1,
  IsClosed BOOLEAN NOT NULL DEFAULT 0,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_VOCStatusMaster_VOCStatus UNIQUE (VOCStatus)
);

-- Purchase indents: summary and detail rows come from the generic Save; SupplierID is the vendor
-- the item is to be bought from.
CREATE TABLE FMS_PISummary (
  PISummaryID CHAR(36) NOT NULL PRIMARY KEY,
  PINumber VARCHAR(50) NULL,
  OfficeID CHAR(36) NOT NULL,
  PIDate DATETIME NOT NULL,
  Remarks VARCHAR(500) NULL,
  IsApproved BOOLEAN NOT NULL DEFAULT 0,
  IsRejected BOOLEAN NOT NULL DEFAULT 0,
  ApprovalRemarks VARCHAR(500) NULL,
  IsPOCompleted BOOLEAN NOT NULL DEFAULT 0,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_PISummary_PINumber UNIQUE (PINumber),
  CONSTRAINT FK_FMS_PISummary_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE FMS_PIDetail (
  PIDetailID CHAR(36) NOT NULL PRIMARY KEY,
  PISummaryID CHAR(36) NOT NULL,
  ItemID CHAR(36) NOT NULL,
  SupplierID CHAR(36) NOT NULL,
  Quantity INT NOT NULL,
  Remarks VARCHAR(500) NULL,
  IsApproved BOOLEAN NOT NULL DEFAULT 0,
  IsRejected BOOLEAN NOT NULL DEFAULT 0,
  ApprovalRemarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_PIDetail_PISummary FOREIGN KEY (PISummaryID) REFERENCES FMS_PISummary (PISummaryID),
  CONSTRAINT FK_FMS_PIDetail_ItemMaster FOREIGN KEY (ItemID) REFERENCES FMS_ItemMaster (ItemID),
  CONSTRAINT FK_FMS_PIDetail_VendorMaster FOREIGN KEY (SupplierID) REFERENCES FMS_VendorMaster (VendorID)
);

CREATE TABLE FMS_POSummary (
  POSummaryID CHAR(36) NOT NULL PRIMARY KEY,
  PISummaryID CHAR(36) NOT NULL,
  EntryOfficeID CHAR(36) NOT NULL,
  SupplierID CHAR(36) NOT NULL,
  PurchaseSupplierID CHAR(36) NULL,
  BillNumber VARCHAR(50) NULL,
  BillDate DATETIME NULL,
  PurchaseDate DATETIME NOT NULL,
  FilePath VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL,
  CONSTRAINT FK_FMS_POSummary_PISummary FOREIGN KEY (PISummaryID) REFERENCES FMS_PISummary (PISummaryID),
  CONSTRAINT FK_FMS_POSummary_OfficeMaster FOREIGN KEY (EntryOfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_POSummary_VendorMaster FOREIGN KEY (SupplierID) REFERENCES FMS_VendorMaster (VendorID),
  CONSTRAINT FK_FMS_POSummary_SupplierMaster FOREIGN KEY (PurchaseSupplierID) REFERENCES FMS_SupplierMaster (SupplierID)
);

CREATE TABLE FMS_PODetail (
  PODetailID CHAR(36) NOT NULL PRIMARY KEY,
  POSummaryID CHAR(36) NOT NULL,
  PIDetailID CHAR(36) NOT NULL,
  ItemID CHAR(36) NOT NULL,
  BuyQuantity INT NOT NULL,
  BuyRate DECIMAL(18,2) NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL,
  CONSTRAINT FK_FMS_PODetail_POSummary FOREIGN KEY (POSummaryID) REFERENCES FMS_POSummary (POSummaryID),
  CONSTRAINT FK_FMS_PODetail_PIDetail FOREIGN KEY (PIDetailID) REFERENCES FMS_PIDetail (PIDetailID),
  CONSTRAINT FK_FMS_PODetail_ItemMaster FOREIGN KEY (ItemID) REFERENCES FMS_ItemMaster (ItemID)
);

-- Stock in hand of an item at an office.
CREATE TABLE FMS_StockInventory (
  OfficeID CHAR(36) NOT NULL,
  ItemID CHAR(36) NOT NULL,
  BalanceQty INT NOT NULL DEFAULT 0,
  ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  PRIMARY KEY (OfficeID, ItemID),
  CONSTRAINT FK_FMS_StockInventory_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_StockInventory_ItemMaster FOREIGN KEY (ItemID) REFERENCES FMS_ItemMaster (ItemID)
);

-- IssueTo names what IssueToID is: an employee or an office.
CREATE TABLE FMS_StockIssue (
  StockIssueID CHAR(36) NOT NULL PRIMARY KEY,
  EntryOfficeID CHAR(36) NOT NULL,
  FromOfficeID CHAR(36) NOT NULL,
  ToOfficeID CHAR(36) NULL,
  IssueTo VARCHAR(20) NULL,
  IssueToID CHAR(36) NULL,
  IssueDate DATETIME NOT NULL,
  ItemID CHAR(36) NOT NULL,
  Quantity INT NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL,
  CONSTRAINT FK_FMS_StockIssue_EntryOffice FOREIGN KEY (EntryOfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_StockIssue_FromOffice FOREIGN KEY (FromOfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_StockIssue_ToOffice FOREIGN KEY (ToOfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_StockIssue_ItemMaster FOREIGN KEY (ItemID) REFERENCES FMS_ItemMaster (ItemID)
);

-- An auditor audits the mapped office and its branches (offices whose parent it is).
CREATE TABLE FMS_AuditorMapping (
  AuditorMappingID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  OfficeID CHAR(36) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_AuditorMapping_OfficeID UNIQUE (EmployeeID, OfficeID),
  CONSTRAINT FK_FMS_AuditorMapping_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_FMS_AuditorMapping_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

-- EmployeeID is the planned auditor; AuditBy and AuditOn are set when the audit is done.
CREATE TABLE FMS_AuditPlanner (
  AuditPlannerID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  EmployeeID CHAR(36) NOT NULL,
  ActivityRecurrenceID CHAR(36) NULL,
  PlanDate DATETIME NOT NULL,
  AuditBy CHAR(36) NULL, AuditOn DATETIME NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_AuditPlanner_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_AuditPlanner_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_FMS_AuditPlanner_ActivityRecurrence FOREIGN KEY (ActivityRecurrenceID) REFERENCES FMS_ActivityRecurrence (ActivityRecurrenceID)
);

CREATE TABLE FMS_SupervisorAuditRequest (
  SupervisorAuditRequestID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  RequestDate DATETIME NOT NULL,
  Remarks VARCHAR(500) NULL,
  AuditBy CHAR(36) NULL, AuditOn DATETIME NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_SupervisorAuditRequest_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE FMS_VirtualAuditRequest (
  VirtualAuditRequestID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  AreaName VARCHAR(100) NULL,
  AuditCompletionDate DATETIME NOT NULL,
  AuditCompletionTime VARCHAR(10) NULL,
  IsImageRequired BOOLEAN NOT NULL DEFAULT 0,
  IsVideoRequired BOOLEAN NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL,
  CONSTRAINT FK_FMS_VirtualAuditRequest_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

-- A done audit (AuditType 'FMS', 'SUPERVISOR' or 'JOBSKILL'; CreatedBy is the auditor) and its
-- rated points: checklist points for the first two, skills for a job-skill audit.
CREATE TABLE FMS_Audit (
  AuditID CHAR(36) NOT NULL PRIMARY KEY,
  AuditType VARCHAR(20) NOT NULL,
  OfficeID CHAR(36) NOT NULL,
  AuditDate DATETIME NOT NULL,
  AuditPlannerID CHAR(36) NULL,
  SupervisorAuditRequestID CHAR(36) NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_Audit_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_Audit_AuditPlanner FOREIGN KEY (AuditPlannerID) REFERENCES FMS_AuditPlanner (AuditPlannerID),
  CONSTRAINT FK_FMS_Audit_SupervisorAuditRequest FOREIGN KEY (SupervisorAuditRequestID) REFERENCES FMS_SupervisorAuditRequest (SupervisorAuditRequestID)
);

CREATE TABLE FMS_AuditDetail (
  AuditDetailID CHAR(36) NOT NULL PRIMARY KEY,
  AuditID CHAR(36) NOT NULL,
  AuditChecklistMasterID CHAR(36) NULL,
  SkillID CHAR(36) NULL,
  Rating INT NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_AuditDetail_Audit FOREIGN KEY (AuditID) REFERENCES FMS_Audit (AuditID),
  CONSTRAINT FK_FMS_AuditDetail_AuditChecklistMaster FOREIGN KEY (AuditChecklistMasterID) REFERENCES FMS_AuditChecklistMaster (AuditChecklistMasterID),
  CONSTRAINT FK_FMS_AuditDetail_SkillMaster FOREIGN KEY (SkillID) REFERENCES FMS_SkillMaster (SkillID)
);

CREATE TABLE FMS_WorkstationAllocation (
  WorkstationAllocationID CHAR(36) NOT NULL PRIMARY KEY,
  WorkstationID CHAR(36) NOT NULL,
  EmployeeID CHAR(36) NOT NULL,
  AllocationDate DATETIME NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_WorkstationAllocation_WorkstationMaster FOREIGN KEY (WorkstationID) REFERENCES FMS_WorkstationMaster (WorkstationID),
  CONSTRAINT FK_FMS_WorkstationAllocation_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

-- EmployeeID: the employee an asset is handed to, if any.
CREATE TABLE FMS_AssetsManagement (
  AssetID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  AssetCode VARCHAR(50) NOT NULL,
  AssetName VARCHAR(200) NOT NULL,
  EmployeeID CHAR(36) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_AssetsManagement_AssetCode UNIQUE (AssetCode),
  CONSTRAINT FK_FMS_AssetsManagement_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_AssetsManagement_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

-- A registered connection or account of an office (electricity, water...) and the bills against it.
CREATE TABLE FMS_BillRegistration (
  BillRegistrationID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  BillTypeID CHAR(36) NOT NULL,
  RegistrationNo VARCHAR(50) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_BillRegistration_RegistrationNo UNIQUE (BillTypeID, RegistrationNo),
  CONSTRAINT FK_FMS_BillRegistration_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_BillRegistration_BillTypeMaster FOREIGN KEY (BillTypeID) REFERENCES FMS_BillTypeMaster (BillTypeID)
);

CREATE TABLE FMS_BillEntry (
  BillEntryID CHAR(36) NOT NULL PRIMARY KEY,
  BillRegistrationID CHAR(36) NOT NULL,
  BillNo VARCHAR(50) NOT NULL,
  BillDate DATETIME NOT NULL,
  BillAmount DECIMAL(18,2) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_BillEntry_BillRegistration FOREIGN KEY (BillRegistrationID) REFERENCES FMS_BillRegistration (BillRegistrationID)
);

CREATE TABLE FMS_OfficeRentManagement (
  OfficeRentID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  OwnerName VARCHAR(200) NOT NULL,
  MonthlyRent DECIMAL(18,2) NOT NULL,
  FromDate DATETIME NOT NULL,
  ToDate DATETIME NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_OfficeRentManagement_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE FMS_Request (
  FMSRequestID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeID CHAR(36) NOT NULL,
  CategoryID CHAR(36) NOT NULL,
  RequestDetail VARCHAR(500) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_FMS_Request_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_Request_CategoryMaster FOREIGN KEY (CategoryID) REFERENCES FMS_CategoryMaster (CategoryID)
);

-- Voice-of-customer cases (raised through the generic Save) and each status update of them.
CREATE TABLE FMS_VoiceOfCustomer (
  VOCID CHAR(36) NOT NULL PRIMARY KEY,
  CaseNo VARCHAR(50) NOT NULL,
  OfficeID CHAR(36) NOT NULL,
  DepartmentID CHAR(36) NULL,
  CustomerName VARCHAR(200) NOT NULL,
  Complaint VARCHAR(1000) NOT NULL,
  VOCStatusID CHAR(36) NOT NULL,
  AssignTo CHAR(36) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FMS_VoiceOfCustomer_CaseNo UNIQUE (CaseNo),
  CONSTRAINT FK_FMS_VoiceOfCustomer_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_FMS_VoiceOfCustomer_DepartmentMaster FOREIGN KEY (DepartmentID) REFERENCES DepartmentMaster (DepartmentID),
  CONSTRAINT FK_FMS_VoiceOfCustomer_VOCStatusMaster FOREIGN KEY (VOCStatusID) REFERENCES FMS_VOCStatusMaster (VOCStatusID),
  CONSTRAINT FK_FMS_VoiceOfCustomer_AssignTo FOREIGN KEY (AssignTo) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE FMS_VOCHistory (
  VOCHistoryID CHAR(36) NOT NULL PRIMARY KEY,
  VOCID CHAR(36) NOT NULL,
  VOCStatusID CHAR(36) NOT NULL,
  AssignTo CHAR(36) NULL,
  Remarks VARCHAR(1000) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL,
  CONSTRAINT FK_FMS_VOCHistory_VoiceOfCustomer FOREIGN KEY (VOCID) REFERENCES FMS_VoiceOfCustomer (VOCID),
  CONSTRAINT FK_FMS_VOCHistory_VOCStatusMaster FOREIGN KEY (VOCStatusID) REFERENCES FMS_VOCStatusMaster (VOCStatusID)
);
