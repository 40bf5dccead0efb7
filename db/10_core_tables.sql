-- The rest of the core: signed-in sessions, roles and their menu mappings and tags, and the small
-- masters (country, pincode, zone, qualification, bank group, product, financial year, holiday).

CREATE TABLE RoleMaster (
  RoleID CHAR(36) NOT NULL PRIMARY KEY,
  RoleName VARCHAR(100) NOT NULL,
  IsDefaultRole BOOLEAN NOT NULL DEFAULT 0,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_RoleMaster_RoleName UNIQUE (RoleName)
);

ALTER TABLE EmployeeMaster
  ADD CONSTRAINT FK_EmployeeMaster_RoleMaster FOREIGN KEY (RoleID) REFERENCES RoleMaster (RoleID);

CREATE TABLE RoleWiseMenuMapping (
  RoleWiseMenuMappingID CHAR(36) NOT NULL PRIMARY KEY,
  RoleID CHAR(36) NOT NULL,
  MenuID CHAR(36) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_RoleWiseMenuMapping_MenuID UNIQUE (RoleID, MenuID),
  CONSTRAINT FK_RoleWiseMenuMapping_RoleMaster FOREIGN KEY (RoleID) REFERENCES RoleMaster (RoleID),
  CONSTRAINT FK_RoleWiseMenuMapping_MenuMaster FOREIGN KEY (MenuID) REFERENCES MenuMaster (MenuID)
);

CREATE TABLE EmployeeWiseMenuMapping (
  EmployeeWiseMenuMappingID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  MenuID CHAR(36) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_EmployeeWiseMenuMapping_MenuID UNIQUE (EmployeeID, MenuID),
  CONSTRAINT FK_EmployeeWiseMenuMapping_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_EmployeeWiseMenuMapping_MenuMaster FOREIGN KEY (MenuID) REFERENCES MenuMaster (MenuID)
);

CREATE TABLE RoleWiseTag (
  RoleWiseTagID CHAR(36) NOT NULL PRIMARY KEY,
  RoleID CHAR(36) NOT NULL,
  TagName VARCHAR(50) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_RoleWiseTag_TagName UNIQUE (RoleID, TagName),
  CONSTRAINT FK_RoleWiseTag_RoleMaster FOREIGN KEY (RoleID) REFERENCES RoleMaster (RoleID)
);

-- One row a sign-in; IsActive until the session ends or is killed.
CREATE TABLE ActiveUserSession (
  ActiveUserSessionID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  SessionID VARCHAR(100) NOT NULL,
  IPAddress VARCHAR(50) NULL,
  LoginOn DATETIME NOT NULL,
  LastActivityOn DATETIME NULL,
  LogoutOn DATETIME NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CONSTRAINT FK_ActiveUserSession_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE CountryMaster (
  CountryID CHAR(36) NOT NULL PRIMARY KEY,
  CountryCode VARCHAR(20) NOT NULL,
  CountryName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_CountryMaster_CountryCode UNIQUE (CountryCode)
);

CREATE TABLE PinCodeMaster (
  PinCodeID CHAR(36) NOT NULL PRIMARY KEY,
  PinCode VARCHAR(10) NOT NULL,
  CityID CHAR(36) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PinCodeMaster_PinCode UNIQUE (PinCode),
  CONSTRAINT FK_PinCodeMaster_CityMaster FOREIGN KEY (CityID) REFERENCES CityMaster (CityID)
);

CREATE TABLE ZoneMaster (
  ZoneID CHAR(36) NOT NULL PRIMARY KEY,
  ZoneName VARCHAR(100) NOT NULL,
  CompanyID CHAR(36) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_ZoneMaster_ZoneName UNIQUE (ZoneName),
  CONSTRAINT FK_ZoneMaster_CompanyMaster FOREIGN KEY (CompanyID) REFERENCES CompanyMaster (CompanyID)
);

CREATE TABLE QualificationMaster (
  QualificationID CHAR(36) NOT NULL PRIMARY KEY,
  QualificationName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_QualificationMaster_QualificationName UNIQUE (QualificationName)
);

CREATE TABLE BankGroupMaster (
  BankGroupID CHAR(36) NOT NULL PRIMARY KEY,
  BankGroupName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_BankGroupMaster_BankGroupName UNIQUE (BankGroupName)
);

CREATE TABLE ProductMaster (
  ProductID CHAR(36) NOT NULL PRIMARY KEY,
  ProductCode VARCHAR(20) NOT NULL,
  ProductName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_ProductMaster_ProductCode UNIQUE (ProductCode)
);

CREATE TABLE FinancialYearMaster (
  FinancialYearID CHAR(36) NOT NULL PRIMARY KEY,
  FinancialYear VARCHAR(20) NOT NULL,
  FromDate DATETIME NOT NULL,
  ToDate DATETIME NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_FinancialYearMaster_FinancialYear UNIQUE (FinancialYear)
);

CREATE TABLE HolidayMaster (
  HolidayID CHAR(36) NOT NULL PRIMARY KEY,
  HolidayDate DATETIME NOT NULL,
  HolidayName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_HolidayMaster_HolidayDate UNIQUE (HolidayDate)
);
