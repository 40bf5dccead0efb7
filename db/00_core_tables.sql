-- Core masters that every module joins to: company, places, offices, departments, designations
-- and employees. Keys are CHAR(36) Guids; tables that the generic Save/Update reaches carry the
-- audit columns.

CREATE TABLE CompanyMaster (
  CompanyID CHAR(36) NOT NULL PRIMARY KEY,
  CompanyName VARCHAR(200) NOT NULL,
  CompanyAddress VARCHAR(500) NULL,
  CompanyLogo VARCHAR(500) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_CompanyMaster_CompanyName UNIQUE (CompanyName)
);

CREATE TABLE StateMaster (
  StateID CHAR(36) NOT NULL PRIMARY KEY,
  StateCode VARCHAR(20) NOT NULL,
  StateName VARCHAR(100) NOT NULL,
  GSTNo VARCHAR(20) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_StateMaster_StateCode UNIQUE (StateCode)
);

CREATE TABLE CityMaster (
  CityID CHAR(36) NOT NULL PRIMARY KEY,
  CityCode VARCHAR(20) NOT NULL,
  CityName VARCHAR(100) NOT NULL,
  StateID CHAR(36) NULL,
  IsMetroCity BOOLEAN NOT NULL DEFAULT 0,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_CityMaster_CityCode UNIQUE (CityCode),
  CONSTRAINT FK_CityMaster_StateMaster FOREIGN KEY (StateID) REFERENCES StateMaster (StateID)
);

CREATE TABLE OfficeTypeMaster (
  OfficeTypeID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeTypeCode VARCHAR(20) NOT NULL,
  OfficeTypeName VARCHAR(100) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_OfficeTypeMaster_OfficeTypeCode UNIQUE (OfficeTypeCode)
);

CREATE TABLE OfficeMaster (
  OfficeID CHAR(36) NOT NULL PRIMARY KEY,
  OfficeCode VARCHAR(20) NOT NULL,
  OfficeName VARCHAR(200) NOT NULL,
  OfficeTypeID CHAR(36) NULL,
  ParentOfficeID CHAR(36) NULL,
  CompanyID CHAR(36) NULL,
  OfficeAddress1 VARCHAR(200) NULL, OfficeAddress2 VARCHAR(200) NULL, OfficeAddress3 VARCHAR(200) NULL,
  Pincode VARCHAR(10) NULL,
  CityID CHAR(36) NULL,
  StateID CHAR(36) NULL,
  ContactPerson VARCHAR(100) NULL,
  Mobile VARCHAR(20) NULL, Phone VARCHAR(20) NULL, Email VARCHAR(100) NULL,
  PersonalNo VARCHAR(20) NULL, GSTNo VARCHAR(20) NULL,
  IsHeadOffice BOOLEAN NOT NULL DEFAULT 0,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_OfficeMaster_OfficeCode UNIQUE (OfficeCode),
  CONSTRAINT FK_OfficeMaster_ParentOffice FOREIGN KEY (ParentOfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_OfficeMaster_CompanyMaster FOREIGN KEY (CompanyID) REFERENCES CompanyMaster (CompanyID)
);

CREATE TABLE DepartmentMaster (
  DepartmentID CHAR(36) NOT NULL PRIMARY KEY,
  DepartmentCode VARCHAR(20) NULL,
  DepartmentName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_DepartmentMaster_DepartmentName UNIQUE (DepartmentName)
);

CREATE TABLE DesignationMaster (
  DesignationID CHAR(36) NOT NULL PRIMARY KEY,
  DesignationCode VARCHAR(20) NULL,
  DesignationName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_DesignationMaster_DesignationName UNIQUE (DesignationName)
);

CREATE TABLE EmployeeMaster (
  EmployeeID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeCode VARCHAR(20) NOT NULL,
  EmployeeName VARCHAR(200) NOT NULL,
  LoginID VARCHAR(50) NULL,
  Password VARCHAR(100) COLLATE utf8mb4_bin NULL, -- compared case-sensitively
  EmailID VARCHAR(100) NULL,
  MobileNo VARCHAR(20) NULL,
  OfficeID CHAR(36) NULL,
  DepartmentID CHAR(36) NULL,
  DesignationID CHAR(36) NULL,
  ReportTo CHAR(36) NULL,
  RoleID CHAR(36) NULL,
  EmploymentType VARCHAR(50) NULL,
  EmployeePhoto VARCHAR(500) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EmployeeMaster_EmployeeCode UNIQUE (EmployeeCode),
  CONSTRAINT Unique_EmployeeMaster_LoginID UNIQUE (LoginID),
  CONSTRAINT FK_EmployeeMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID),
  CONSTRAINT FK_EmployeeMaster_DepartmentMaster FOREIGN KEY (DepartmentID) REFERENCES DepartmentMaster (DepartmentID),
  CONSTRAINT FK_EmployeeMaster_DesignationMaster FOREIGN KEY (DesignationID) REFERENCES DesignationMaster (DesignationID),
  CONSTRAINT FK_EmployeeMaster_ReportTo FOREIGN KEY (ReportTo) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE MenuMaster (
  MenuID CHAR(36) NOT NULL PRIMARY KEY,
  MenuName VARCHAR(100) NOT NULL,
  ParentMenuID CHAR(36) NULL,
  ProjectName VARCHAR(100) NOT NULL,
  URL VARCHAR(200) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_MenuMaster_ParentMenu FOREIGN KEY (ParentMenuID) REFERENCES MenuMaster (MenuID)
);
