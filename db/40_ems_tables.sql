-- EMS (expense management): reimbursement heads from the master sync, employee-wise heads and
-- claims; transport modes and the modes allowed per designation; purposes; finance employees and
-- the offices they pass vouchers for; conveyance vouchers, tour plans and travelling vouchers
-- (summary and detail rows written by the generic Save, numbered by the Generate* procedures).

CREATE TABLE EMS_ReImbursementMaster (
  HeadID CHAR(36) NOT NULL PRIMARY KEY,
  HeadCode VARCHAR(20) NOT NULL,
  HeadName VARCHAR(200) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_ReImbursementMaster_HeadCode UNIQUE (HeadCode)
);

CREATE TABLE EMS_EmployeeWiseReImbursementHead (
  EmployeeWiseHeadID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  HeadID CHAR(36) NOT NULL,
  Description VARCHAR(200) NULL,
  PayStructureDate DATETIME NULL,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  EffectiveDate DATETIME NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_EmployeeWiseReImbursementHead_EmployeeID_HeadID UNIQUE (EmployeeID, HeadID),
  CONSTRAINT FK_EMS_EmployeeWiseReImbursementHead_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EMS_EmployeeWiseReImbursementHead_Head FOREIGN KEY (HeadID) REFERENCES EMS_ReImbursementMaster (HeadID)
);

CREATE TABLE EMS_ReImbursementClaim (
  ReImbursementClaimID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  Month INT NOT NULL,
  Year INT NOT NULL,
  HeadID CHAR(36) NOT NULL,
  EligibleAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  BillNo VARCHAR(50) NULL,
  BillDate DATETIME NOT NULL,
  BillAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ClaimAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  DocumentPath VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EMS_ReImbursementClaim_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EMS_ReImbursementClaim_Head FOREIGN KEY (HeadID) REFERENCES EMS_ReImbursementMaster (HeadID)
);

CREATE TABLE EMS_TransportModeMaster (
  TransportModeID CHAR(36) NOT NULL PRIMARY KEY,
  TransportModeCode VARCHAR(20) NOT NULL,
  TransportModeName VARCHAR(100) NOT NULL,
  RatePerKM DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_TransportModeMaster_TransportModeCode UNIQUE (TransportModeCode)
);

CREATE TABLE EMS_DesignationWiseTransportMode (
  DesignationWiseTransportModeID CHAR(36) NOT NULL PRIMARY KEY,
  DesignationID CHAR(36) NOT NULL,
  TransportModeID CHAR(36) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_DesignationWiseTransportMode_DesignationID UNIQUE (DesignationID, TransportModeID),
  CONSTRAINT FK_EMS_DesignationWiseTransportMode_Designation FOREIGN KEY (DesignationID) REFERENCES DesignationMaster (DesignationID),
  CONSTRAINT FK_EMS_DesignationWiseTransportMode_TransportMode FOREIGN KEY (TransportModeID) REFERENCES EMS_TransportModeMaster (TransportModeID)
);

CREATE TABLE EMS_PurposeMaster (
  PurposeID CHAR(36) NOT NULL PRIMARY KEY,
  PurposeName VARCHAR(200) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_PurposeMaster_PurposeName UNIQUE (PurposeName)
);

-- A finance employee passes the vouchers of the employees of an office.
CREATE TABLE EMS_FinanceEmployee (
  FinanceEmployeeID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  OfficeID CHAR(36) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_FinanceEmployee_EmployeeID_OfficeID UNIQUE (EmployeeID, OfficeID),
  CONSTRAINT FK_EMS_FinanceEmployee_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EMS_FinanceEmployee_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE EMS_ConveyanceVoucherSummary (
  ConveyanceVoucherSummaryID CHAR(36) NOT NULL PRIMARY KEY,
  ConveyanceVoucherNumber VARCHAR(30) NULL,
  EmployeeID CHAR(36) NOT NULL,
  VoucherDate DATETIME NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_ConveyanceVoucherSummary_ConveyanceVoucherNumber UNIQUE (ConveyanceVoucherNumber),
  CONSTRAINT FK_EMS_ConveyanceVoucherSummary_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE EMS_ConveyanceVoucherDetail (
  ConveyanceVoucherDetailID CHAR(36) NOT NULL PRIMARY KEY,
  ConveyanceVoucherSummaryID CHAR(36) NOT NULL,
  TravelDate DATETIME NOT NULL,
  FromPlace VARCHAR(200) NOT NULL,
  ToPlace VARCHAR(200) NOT NULL,
  TransportModeID CHAR(36) NOT NULL,
  Distance DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EMS_ConveyanceVoucherDetail_Summary FOREIGN KEY (ConveyanceVoucherSummaryID) REFERENCES EMS_ConveyanceVoucherSummary (ConveyanceVoucherSummaryID),
  CONSTRAINT FK_EMS_ConveyanceVoucherDetail_TransportMode FOREIGN KEY (TransportModeID) REFERENCES EMS_TransportModeMaster (TransportModeID)
);

CREATE TABLE EMS_TourPlanSummary (
  TourPlanSummaryID CHAR(36) NOT NULL PRIMARY KEY,
  TourPlanNumber VARCHAR(30) NULL,
  EmployeeID CHAR(36) NOT NULL,
  PurposeID CHAR(36) NOT NULL,
  FromDate DATETIME NOT NULL,
  ToDate DATETIME NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_TourPlanSummary_TourPlanNumber UNIQUE (TourPlanNumber),
  CONSTRAINT FK_EMS_TourPlanSummary_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EMS_TourPlanSummary_Purpose FOREIGN KEY (PurposeID) REFERENCES EMS_PurposeMaster (PurposeID)
);

CREATE TABLE EMS_TourPlanDetail (
  TourPlanDetailID CHAR(36) NOT NULL PRIMARY KEY,
  TourPlanSummaryID CHAR(36) NOT NULL,
  TravelDate DATETIME NOT NULL,
  FromPlace VARCHAR(200) NOT NULL,
  ToPlace VARCHAR(200) NOT NULL,
  TransportModeID CHAR(36) NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EMS_TourPlanDetail_Summary FOREIGN KEY (TourPlanSummaryID) REFERENCES EMS_TourPlanSummary (TourPlanSummaryID),
  CONSTRAINT FK_EMS_TourPlanDetail_TransportMode FOREIGN KEY (TransportModeID) REFERENCES EMS_TransportModeMaster (TransportModeID)
);

CREATE TABLE EMS_TravellingVoucherSummary (
  TravellingVoucherSummaryID CHAR(36) NOT NULL PRIMARY KEY,
  TravellingVoucherNumber VARCHAR(30) NULL,
  EmployeeID CHAR(36) NOT NULL,
  TourPlanSummaryID CHAR(36) NULL,
  VoucherDate DATETIME NOT NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EMS_TravellingVoucherSummary_TravellingVoucherNumber UNIQUE (TravellingVoucherNumber),
  CONSTRAINT FK_EMS_TravellingVoucherSummary_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EMS_TravellingVoucherSummary_TourPlan FOREIGN KEY (TourPlanSummaryID) REFERENCES EMS_TourPlanSummary (TourPlanSummaryID)
);

CREATE TABLE EMS_TravellingVoucherDetail (
  TravellingVoucherDetailID CHAR(36) NOT NULL PRIMARY KEY,
  TravellingVoucherSummaryID CHAR(36) NOT NULL,
  ExpenseDate DATETIME NOT NULL,
  Particulars VARCHAR(200) NOT NULL,
  TransportModeID CHAR(36) NULL,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EMS_TravellingVoucherDetail_Summary FOREIGN KEY (TravellingVoucherSummaryID) REFERENCES EMS_TravellingVoucherSummary (TravellingVoucherSummaryID),
  CONSTRAINT FK_EMS_TravellingVoucherDetail_TransportMode FOREIGN KEY (TransportModeID) REFERENCES EMS_TransportModeMaster (TransportModeID)
);
