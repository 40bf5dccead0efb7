-- Procedures of the core jobs: sign-in and sessions, menus and roles, master reads, master sync
-- from the accounting system, who-is-who and the menu autocomplete.

DELIMITER //

-- ---------------------------------------------------------------- sign-in and session

CREATE PROCEDURE usp_Validate_EmployeeLogin(IN LoginID VARCHAR(50), IN Password VARCHAR(100), OUT Result BOOLEAN)
BEGIN
  SET Result = EXISTS (SELECT 1 FROM EmployeeMaster e
                       WHERE e.LoginID = LoginID AND e.Password = Password AND e.IsActive = 1);
END //

-- Columns named as SessionManager's properties. An office without a parent and an employee
-- without a manager give the empty Guid, since SessionManager's Guid getters need a value.
CREATE PROCEDURE usp_Get_SessionDetail(IN LoginName VARCHAR(50))
BEGIN
  SELECT c.CompanyID, c.CompanyName, c.CompanyAddress, c.CompanyLogo,
         o.OfficeID, o.OfficeName, o.OfficeCode, CONCAT(o.OfficeCode, ' ~ ', o.OfficeName) AS OfficeCodeName,
         IFNULL(p.OfficeID, '00000000-0000-0000-0000-000000000000') AS ParentOfficeID, p.OfficeName AS ParentOfficeName,
         p.OfficeCode AS ParentOfficeCode, CONCAT(p.OfficeCode, ' ~ ', p.OfficeName) AS ParentOfficeCodeName,
         e.EmployeeID, e.EmployeeName, e.EmployeeCode, CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS EmployeeCodeName,
         IFNULL(r.EmployeeID, '00000000-0000-0000-0000-000000000000') AS ReportingEmployeeID, r.EmployeeName AS ReportingEmployeeName,
         r.EmployeeCode AS ReportingEmployeeCode, CONCAT(r.EmployeeCode, ' ~ ', r.EmployeeName) AS ReportingEmployeeCodeName,
         e.EmailID AS EmployeeEmailID, o.IsHeadOffice, s.StateName AS EmployeeStateName, ci.CityName AS EmployeeCityName,
         e.EmployeePhoto
  FROM EmployeeMaster e
  LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  LEFT JOIN CompanyMaster c ON c.CompanyID = o.CompanyID
  LEFT JOIN OfficeMaster p ON p.OfficeID = o.ParentOfficeID
  LEFT JOIN EmployeeMaster r ON r.EmployeeID = e.ReportTo
  LEFT JOIN CityMaster ci ON ci.CityID = o.CityID
  LEFT JOIN StateMaster s ON s.StateID = o.StateID
  WHERE e.LoginID = LoginName AND e.IsActive = 1;
END //

-- One active session a login: another live session is returned (and nothing saved); otherwise
-- this session is saved and no row comes back.
CREATE PROCEDURE usp_Validate_UserSession(IN LoginName VARCHAR(50), IN SessionId VARCHAR(100), IN IPAddress VARCHAR(50))
BEGIN
  DECLARE emp CHAR(36) DEFAULT (SELECT e.EmployeeID FROM EmployeeMaster e WHERE e.LoginID = LoginName);
  IF EXISTS (SELECT 1 FROM ActiveUserSession a WHERE a.EmployeeID = emp AND a.IsActive = 1 AND a.SessionID <> SessionId) THEN
    SELECT a.SessionID, a.IPAddress, a.LoginOn, a.LastActivityOn
    FROM ActiveUserSession a WHERE a.EmployeeID = emp AND a.IsActive = 1 AND a.SessionID <> SessionId;
  ELSEIF emp IS NOT NULL AND NOT EXISTS (SELECT 1 FROM ActiveUserSession a WHERE a.EmployeeID = emp AND a.IsActive = 1) THEN
    INSERT INTO ActiveUserSession (ActiveUserSessionID, EmployeeID, SessionID, IPAddress, LoginOn, IsActive)
    VALUES (UUID(), emp, SessionId, IPAddress, NOW(), 1);
  END IF;
END //

-- Live sessions, filtered by login and office when those are given.
CREATE PROCEDURE usp_Get_ActiveUserSession(IN LoginID VARCHAR(50), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT a.ActiveUserSessionID, e.EmployeeID, e.LoginID, e.EmployeeCode, e.EmployeeName, o.OfficeCode, o.OfficeName,
         a.SessionID, a.IPAddress, a.LoginOn, a.LastActivityOn
  FROM ActiveUserSession a
  JOIN EmployeeMaster e ON e.EmployeeID = a.EmployeeID
  LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  WHERE a.IsActive = 1 AND (IFNULL(LoginID, '') = '' OR e.LoginID = LoginID)
    AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)
  ORDER BY a.LoginOn;
END //

-- The signed-in user's activity stamp.
CREATE PROCEDURE usp_Update_UserSession(IN UserID CHAR(36))
BEGIN
  UPDATE ActiveUserSession a SET a.LastActivityOn = NOW() WHERE a.EmployeeID = UserID AND a.IsActive = 1;
END //

-- Ends one session (sign-out or session end).
CREATE PROCEDURE usp_Update_UserSessionBySessionID(IN SessionID VARCHAR(100))
BEGIN
  UPDATE ActiveUserSession a SET a.IsActive = 0, a.LogoutOn = NOW() WHERE a.SessionID = SessionID AND a.IsActive = 1;
END //

-- Kills every live session of an employee.
CREATE PROCEDURE usp_Update_ActiveUserSession(IN EmployeeID CHAR(36))
BEGIN
  UPDATE ActiveUserSession a SET a.IsActive = 0, a.LogoutOn = NOW() WHERE a.EmployeeID = EmployeeID AND a.IsActive = 1;
END //

CREATE PROCEDURE usp_Get_Password(IN EmailID VARCHAR(100), IN MobileNo VARCHAR(20))
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, e.LoginID, e.Password, e.EmailID, e.MobileNo
  FROM EmployeeMaster e WHERE e.EmailID = EmailID AND e.MobileNo = MobileNo AND e.IsActive = 1;
END //

CREATE PROCEDURE usp_Update_Password(IN UserID CHAR(36), IN OldPassword VARCHAR(100), IN NewPassword VARCHAR(100), OUT Result VARCHAR(50))
BEGIN
  IF EXISTS (SELECT 1 FROM EmployeeMaster e WHERE e.EmployeeID = UserID AND e.Password = OldPassword) THEN
    UPDATE EmployeeMaster e SET e.Password = NewPassword, e.ModifiedBy = UserID, e.ModifiedOn = NOW() WHERE e.EmployeeID = UserID;
    SET Result = 'Password changed successfully.';
  ELSE
    SET Result = 'Old password does not match.';
  END IF;
END //

-- ---------------------------------------------------------------- menus, roles and rights

-- PageName is the last part of the page's URL; a menu's URL ends with it.
-- The menu whose URL is the page name as given, else the one whose URL is the page name less
-- its query string.
CREATE PROCEDURE usp_Get_MenuName(IN PageName VARCHAR(200), IN ProjectName VARCHAR(100))
BEGIN
  DECLARE Page VARCHAR(200) DEFAULT SUBSTRING_INDEX(PageName, '?', 1);
  SELECT m.MenuName FROM MenuMaster m
  WHERE m.ProjectName = ProjectName AND (m.URL IN (PageName, Page) OR m.URL LIKE CONCAT('%/', PageName) OR m.URL LIKE CONCAT('%/', Page))
  ORDER BY (m.URL = PageName OR m.URL LIKE CONCAT('%/', PageName)) DESC LIMIT 1;
END //

CREATE PROCEDURE usp_Get_MenuNameWithParentMenuName(IN PageName VARCHAR(200), IN ProjectName VARCHAR(100))
BEGIN
  DECLARE Page VARCHAR(200) DEFAULT SUBSTRING_INDEX(PageName, '?', 1);
  SELECT CONCAT_WS(' > ', p.MenuName, m.MenuName) AS MenuName
  FROM MenuMaster m LEFT JOIN MenuMaster p ON p.MenuID = m.ParentMenuID
  WHERE m.ProjectName = ProjectName AND (m.URL IN (PageName, Page) OR m.URL LIKE CONCAT('%/', PageName) OR m.URL LIKE CONCAT('%/', Page))
  ORDER BY (m.URL = PageName OR m.URL LIKE CONCAT('%/', PageName)) DESC LIMIT 1;
END //

CREATE PROCEDURE usp_Get_MenuMaster()
BEGIN
  SELECT m.MenuID, m.MenuName, m.ParentMenuID, p.MenuName AS ParentMenuName, m.ProjectName, m.URL, m.IsActive
  FROM MenuMaster m LEFT JOIN MenuMaster p ON p.MenuID = m.ParentMenuID
  ORDER BY m.ProjectName, p.MenuName, m.MenuName;
END //

CREATE PROCEDURE usp_Get_ProjectName()
BEGIN
  SELECT DISTINCT m.ProjectName FROM MenuMaster m WHERE m.IsActive = 1 ORDER BY m.ProjectName;
END //

-- The menus of the employee's role and of the employee's own mapping, with their parents.
CREATE PROCEDURE usp_Get_MenuList(IN ProjectName VARCHAR(100), IN EmployeeID CHAR(36))
BEGIN
  WITH mapped AS (
    SELECT rm.MenuID FROM RoleWiseMenuMapping rm JOIN EmployeeMaster e ON e.RoleID = rm.RoleID WHERE e.EmployeeID = EmployeeID
    UNION SELECT em.MenuID FROM EmployeeWiseMenuMapping em WHERE em.EmployeeID = EmployeeID)
  SELECT m.MenuID, m.MenuName, m.ParentMenuID, m.URL
  FROM MenuMaster m
  WHERE m.ProjectName = ProjectName AND m.IsActive = 1
    AND (m.MenuID IN (SELECT x.MenuID FROM mapped x)
         OR m.MenuID IN (SELECT c.ParentMenuID FROM MenuMaster c JOIN mapped x ON x.MenuID = c.MenuID))
  ORDER BY m.ParentMenuID IS NOT NULL, m.MenuName;
END //

CREATE PROCEDURE usp_Get_RoleMaster()
BEGIN
  SELECT r.RoleID, r.RoleName, r.IsDefaultRole, r.IsActive FROM RoleMaster r ORDER BY r.RoleName;
END //

CREATE PROCEDURE usp_Get_ActiveRole()
BEGIN
  SELECT r.RoleID, r.RoleName, r.IsDefaultRole FROM RoleMaster r WHERE r.IsActive = 1 ORDER BY r.RoleName;
END //

-- Every active menu of the project, IsMapped 1 where the role has it.
CREATE PROCEDURE usp_Get_MenuListForRoleMapping(IN ProjectName VARCHAR(100), IN RoleID CHAR(36))
BEGIN
  SELECT m.MenuID, m.MenuName, m.ParentMenuID, p.MenuName AS ParentMenuName, m.URL, rm.MenuID IS NOT NULL AS IsMapped
  FROM MenuMaster m
  LEFT JOIN MenuMaster p ON p.MenuID = m.ParentMenuID
  LEFT JOIN RoleWiseMenuMapping rm ON rm.MenuID = m.MenuID AND rm.RoleID = RoleID
  WHERE m.ProjectName = ProjectName AND m.IsActive = 1
  ORDER BY p.MenuName, m.MenuName;
END //

CREATE PROCEDURE usp_Get_MenuListForEmployeeMapping(IN ProjectName VARCHAR(100), IN EmployeeID CHAR(36))
BEGIN
  SELECT m.MenuID, m.MenuName, m.ParentMenuID, p.MenuName AS ParentMenuName, m.URL, em.MenuID IS NOT NULL AS IsMapped
  FROM MenuMaster m
  LEFT JOIN MenuMaster p ON p.MenuID = m.ParentMenuID
  LEFT JOIN EmployeeWiseMenuMapping em ON em.MenuID = m.MenuID AND em.EmployeeID = EmployeeID
  WHERE m.ProjectName = ProjectName AND m.IsActive = 1
  ORDER BY p.MenuName, m.MenuName;
END //

CREATE PROCEDURE usp_Delete_RoleWiseModuleMapping(IN RoleID CHAR(36))
BEGIN
  DELETE rm FROM RoleWiseMenuMapping rm WHERE rm.RoleID = RoleID;
END //

CREATE PROCEDURE usp_Save_RoleWiseModuleMapping(IN RoleID CHAR(36), IN MenuID CHAR(36), IN CreatedBy CHAR(36), IN CreatedOn DATETIME)
BEGIN
  INSERT INTO RoleWiseMenuMapping (RoleWiseMenuMappingID, RoleID, MenuID, CreatedBy, CreatedOn)
  VALUES (UUID(), RoleID, MenuID, CreatedBy, CreatedOn);
END //

CREATE PROCEDURE usp_Delete_EmployeeWiseModuleMapping(IN EmployeeID CHAR(36))
BEGIN
  DELETE em FROM EmployeeWiseMenuMapping em WHERE em.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE usp_Save_EmployeeWiseModuleMapping(IN EmployeeID CHAR(36), IN MenuID CHAR(36), IN CreatedBy CHAR(36), IN CreatedOn DATETIME)
BEGIN
  INSERT INTO EmployeeWiseMenuMapping (EmployeeWiseMenuMappingID, EmployeeID, MenuID, CreatedBy, CreatedOn)
  VALUES (UUID(), EmployeeID, MenuID, CreatedBy, CreatedOn);
END //

-- True when the role is to be the default and another role already is.
CREATE PROCEDURE usp_Validate_DefaultRole(IN RoleID CHAR(36), IN IsDefaultRole BOOLEAN, OUT Result BOOLEAN)
BEGIN
  SET Result = IsDefaultRole = 1 AND EXISTS (SELECT 1 FROM RoleMaster r WHERE r.IsDefaultRole = 1 AND r.RoleID <> RoleID);
END //

CREATE PROCEDURE usp_Get_FMS_RoleWiseTag(IN EmployeeID CHAR(36))
BEGIN
  SELECT t.TagName FROM RoleWiseTag t JOIN EmployeeMaster e ON e.RoleID = t.RoleID
  WHERE e.EmployeeID = EmployeeID ORDER BY t.TagName;
END //

CREATE PROCEDURE usp_Get_FMS_RoleWiseTagPermission()
BEGIN
  SELECT r.RoleID, r.RoleName, t.TagName FROM RoleWiseTag t JOIN RoleMaster r ON r.RoleID = t.RoleID
  ORDER BY r.RoleName, t.TagName;
END //

-- ---------------------------------------------------------------- master data and record reads

-- Any table's row by a column, both given by name: the names are quoted, the value is a
-- parameter of the prepared statement.
CREATE PROCEDURE usp_Get_DataRow(IN TableName VARCHAR(128), IN PKFieldName VARCHAR(128), IN PKFieldValue VARCHAR(500))
BEGIN
  SET @sql = CONCAT('SELECT * FROM `', REPLACE(TableName, '`', '``'), '` t WHERE t.`', REPLACE(PKFieldName, '`', '``'), '` = ?');
  PREPARE stmt FROM @sql;
  EXECUTE stmt USING PKFieldValue;
  DEALLOCATE PREPARE stmt;
END //

CREATE PROCEDURE usp_Get_EmployeeMasterRow(IN EmployeeID CHAR(36))
BEGIN
  SELECT e.* FROM EmployeeMaster e WHERE e.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE usp_Get_EmployeeDetailRow(IN EmployeeID CHAR(36))
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, e.LoginID, e.EmailID, e.MobileNo, e.EmploymentType, e.EmployeePhoto, e.IsActive,
         o.OfficeID, o.OfficeCode, o.OfficeName, d.DepartmentID, d.DepartmentName, g.DesignationID, g.DesignationName,
         r.EmployeeID AS ReportingEmployeeID, r.EmployeeCode AS ReportingEmployeeCode, r.EmployeeName AS ReportingEmployeeName,
         ro.RoleID, ro.RoleName
  FROM EmployeeMaster e
  LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  LEFT JOIN DepartmentMaster d ON d.DepartmentID = e.DepartmentID
  LEFT JOIN DesignationMaster g ON g.DesignationID = e.DesignationID
  LEFT JOIN EmployeeMaster r ON r.EmployeeID = e.ReportTo
  LEFT JOIN RoleMaster ro ON ro.RoleID = e.RoleID
  WHERE e.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE usp_Get_EmployeeMaster()
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, e.LoginID, e.EmailID, e.MobileNo, e.EmploymentType, e.IsActive,
         o.OfficeCode, o.OfficeName, d.DepartmentName, g.DesignationName, r.EmployeeName AS ReportingEmployeeName, ro.RoleName
  FROM EmployeeMaster e
  LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  LEFT JOIN DepartmentMaster d ON d.DepartmentID = e.DepartmentID
  LEFT JOIN DesignationMaster g ON g.DesignationID = e.DesignationID
  LEFT JOIN EmployeeMaster r ON r.EmployeeID = e.ReportTo
  LEFT JOIN RoleMaster ro ON ro.RoleID = e.RoleID
  ORDER BY e.EmployeeName;
END //

CREATE PROCEDURE usp_FMS_Get_EmployeeByReporting(IN EmployeeID CHAR(36))
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS EmployeeCodeName
  FROM EmployeeMaster e WHERE e.ReportTo = EmployeeID AND e.IsActive = 1 ORDER BY e.EmployeeName;
END //

CREATE PROCEDURE usp_GET_EmployeeWiseOfficeEmailAndMobileNo(IN EmployeeCode VARCHAR(20))
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, e.EmailID, e.MobileNo,
         o.OfficeCode, o.OfficeName, o.Email AS OfficeEmail, o.Mobile AS OfficeMobile
  FROM EmployeeMaster e LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  WHERE e.EmployeeCode = EmployeeCode;
END //

CREATE PROCEDURE usp_Update_EmailID_Employee(IN EmployeeID CHAR(36), IN EmailID VARCHAR(100))
BEGIN
  UPDATE EmployeeMaster e SET e.EmailID = EmailID, e.ModifiedOn = NOW() WHERE e.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE usp_Get_CompanyDetail()
BEGIN
  SELECT c.CompanyID, c.CompanyName, c.CompanyAddress, c.CompanyLogo, c.IsActive FROM CompanyMaster c ORDER BY c.CompanyName;
END //

CREATE PROCEDURE usp_Get_CompanyRow(IN CompanyID CHAR(36))
BEGIN
  SELECT c.* FROM CompanyMaster c WHERE c.CompanyID = CompanyID;
END //

CREATE PROCEDURE usp_Get_OfficeDetailByID(IN OfficeID CHAR(36))
BEGIN
  SELECT o.*, t.OfficeTypeCode, t.OfficeTypeName, p.OfficeCode AS ParentOfficeCode, p.OfficeName AS ParentOfficeName,
         c.CompanyName, ci.CityName, s.StateName
  FROM OfficeMaster o
  LEFT JOIN OfficeTypeMaster t ON t.OfficeTypeID = o.OfficeTypeID
  LEFT JOIN OfficeMaster p ON p.OfficeID = o.ParentOfficeID
  LEFT JOIN CompanyMaster c ON c.CompanyID = o.CompanyID
  LEFT JOIN CityMaster ci ON ci.CityID = o.CityID
  LEFT JOIN StateMaster s ON s.StateID = o.StateID
  WHERE o.OfficeID = OfficeID;
END //

CREATE PROCEDURE usp_Get_OfficeMaster()
BEGIN
  SELECT o.*, t.OfficeTypeCode, t.OfficeTypeName, p.OfficeCode AS ParentOfficeCode, p.OfficeName AS ParentOfficeName,
         c.CompanyName, ci.CityName, s.StateName
  FROM OfficeMaster o
  LEFT JOIN OfficeTypeMaster t ON t.OfficeTypeID = o.OfficeTypeID
  LEFT JOIN OfficeMaster p ON p.OfficeID = o.ParentOfficeID
  LEFT JOIN CompanyMaster c ON c.CompanyID = o.CompanyID
  LEFT JOIN CityMaster ci ON ci.CityID = o.CityID
  LEFT JOIN StateMaster s ON s.StateID = o.StateID
  ORDER BY o.OfficeCode;
END //

CREATE PROCEDURE usp_Get_OfficeTypeMaster()
BEGIN
  SELECT t.OfficeTypeID, t.OfficeTypeCode, t.OfficeTypeName FROM OfficeTypeMaster t ORDER BY t.OfficeTypeCode;
END //

CREATE PROCEDURE usp_Get_CountryMaster()
BEGIN
  SELECT c.CountryID, c.CountryCode, c.CountryName, c.IsActive FROM CountryMaster c ORDER BY c.CountryName;
END //

CREATE PROCEDURE usp_Get_StateMaster()
BEGIN
  SELECT s.StateID, s.StateCode, s.StateName, s.GSTNo, s.IsActive FROM StateMaster s ORDER BY s.StateName;
END //

CREATE PROCEDURE usp_Get_CityMaster()
BEGIN
  SELECT c.CityID, c.CityCode, c.CityName, c.StateID, s.StateName, c.IsMetroCity, c.IsActive
  FROM CityMaster c LEFT JOIN StateMaster s ON s.StateID = c.StateID ORDER BY c.CityName;
END //

CREATE PROCEDURE usp_Get_ZoneMaster(IN CompanyID CHAR(36))
BEGIN
  SELECT z.ZoneID, z.ZoneName, z.CompanyID, z.IsActive FROM ZoneMaster z WHERE z.CompanyID = CompanyID ORDER BY z.ZoneName;
END //

CREATE PROCEDURE usp_Get_DepartmentMaster()
BEGIN
  SELECT d.DepartmentID, d.DepartmentCode, d.DepartmentName, d.IsActive FROM DepartmentMaster d ORDER BY d.DepartmentName;
END //

CREATE PROCEDURE usp_Get_DesignationMaster()
BEGIN
  SELECT d.DesignationID, d.DesignationCode, d.DesignationName, d.IsActive FROM DesignationMaster d ORDER BY d.DesignationName;
END //

CREATE PROCEDURE usp_Get_QualificationMaster()
BEGIN
  SELECT q.QualificationID, q.QualificationName, q.IsActive FROM QualificationMaster q ORDER BY q.QualificationName;
END //

CREATE PROCEDURE usp_Get_BankGroupMaster()
BEGIN
  SELECT b.BankGroupID, b.BankGroupName, b.IsActive FROM BankGroupMaster b ORDER BY b.BankGroupName;
END //

CREATE PROCEDURE usp_Get_ProductMaster()
BEGIN
  SELECT p.ProductID, p.ProductCode, p.ProductName, p.IsActive FROM ProductMaster p ORDER BY p.ProductName;
END //

CREATE PROCEDURE usp_Get_FinancialYearMaster()
BEGIN
  SELECT f.FinancialYearID, f.FinancialYear, f.FromDate, f.ToDate, f.IsActive FROM FinancialYearMaster f ORDER BY f.FromDate DESC;
END //

CREATE PROCEDURE usp_Get_HolidayList(IN Years INT)
BEGIN
  SELECT h.HolidayID, h.HolidayDate, h.HolidayName FROM HolidayMaster h
  WHERE YEAR(h.HolidayDate) = Years AND h.IsActive = 1 ORDER BY h.HolidayDate;
END //

-- ---------------------------------------------------------------- master sync (insert or update by code)

CREATE PROCEDURE usp_API_StateMaster(IN StateCode VARCHAR(20), IN StateName VARCHAR(100), IN GSTNo VARCHAR(20), IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  INSERT INTO StateMaster (StateID, StateCode, StateName, GSTNo, IsActive, CreatedBy, CreatedOn)
  VALUES (UUID(), StateCode, StateName, GSTNo, IsActive, EmployeeID, NOW())
  ON DUPLICATE KEY UPDATE StateName = VALUE(StateName), GSTNo = VALUE(GSTNo), IsActive = VALUE(IsActive),
    ModifiedBy = EmployeeID, ModifiedOn = NOW();
END //

CREATE PROCEDURE usp_API_CityMaster(IN CityCode VARCHAR(20), IN CityName VARCHAR(100), IN StateName VARCHAR(100), IN IsMetroCity BOOLEAN, IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  DECLARE st CHAR(36) DEFAULT (SELECT s.StateID FROM StateMaster s WHERE s.StateName = StateName LIMIT 1);
  INSERT INTO CityMaster (CityID, CityCode, CityName, StateID, IsMetroCity, IsActive, CreatedBy, CreatedOn)
  VALUES (UUID(), CityCode, CityName, st, IsMetroCity, IsActive, EmployeeID, NOW())
  ON DUPLICATE KEY UPDATE CityName = VALUE(CityName), StateID = VALUE(StateID), IsMetroCity = VALUE(IsMetroCity),
    IsActive = VALUE(IsActive), ModifiedBy = EmployeeID, ModifiedOn = NOW();
END //

-- The office type comes by code or name, the parent office by code, city and state by name.
CREATE PROCEDURE usp_API_OfficeMaster(IN OfficeType VARCHAR(100), IN ParentOffice VARCHAR(20), IN OfficeCode VARCHAR(20), IN OfficeName VARCHAR(200),
  IN OfficeAddress1 VARCHAR(200), IN OfficeAddress2 VARCHAR(200), IN OfficeAddress3 VARCHAR(200), IN Pincode VARCHAR(10),
  IN City VARCHAR(100), IN State VARCHAR(100), IN ContactPerson VARCHAR(100), IN Mobile VARCHAR(20), IN Phone VARCHAR(20),
  IN Email VARCHAR(100), IN PersonalNo VARCHAR(20), IN GSTNo VARCHAR(20), IN IsHeadOffice BOOLEAN, IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  DECLARE ty CHAR(36) DEFAULT (SELECT t.OfficeTypeID FROM OfficeTypeMaster t WHERE t.OfficeTypeCode = OfficeType OR t.OfficeTypeName = OfficeType LIMIT 1);
  DECLARE pa CHAR(36) DEFAULT (SELECT p.OfficeID FROM OfficeMaster p WHERE p.OfficeCode = ParentOffice);
  DECLARE ci CHAR(36) DEFAULT (SELECT c.CityID FROM CityMaster c WHERE c.CityName = City LIMIT 1);
  DECLARE st CHAR(36) DEFAULT (SELECT s.StateID FROM StateMaster s WHERE s.StateName = State LIMIT 1);
  INSERT INTO OfficeMaster (OfficeID, OfficeCode, OfficeName, OfficeTypeID, ParentOfficeID, OfficeAddress1, OfficeAddress2, OfficeAddress3,
    Pincode, CityID, StateID, ContactPerson, Mobile, Phone, Email, PersonalNo, GSTNo, IsHeadOffice, IsActive, CreatedBy, CreatedOn)
  VALUES (UUID(), OfficeCode, OfficeName, ty, pa, OfficeAddress1, OfficeAddress2, OfficeAddress3,
    Pincode, ci, st, ContactPerson, Mobile, Phone, Email, PersonalNo, GSTNo, IsHeadOffice, IsActive, EmployeeID, NOW())
  ON DUPLICATE KEY UPDATE OfficeName = VALUE(OfficeName), OfficeTypeID = VALUE(OfficeTypeID), ParentOfficeID = VALUE(ParentOfficeID),
    OfficeAddress1 = VALUE(OfficeAddress1), OfficeAddress2 = VALUE(OfficeAddress2), OfficeAddress3 = VALUE(OfficeAddress3),
    Pincode = VALUE(Pincode), CityID = VALUE(CityID), StateID = VALUE(StateID), ContactPerson = VALUE(ContactPerson),
    Mobile = VALUE(Mobile), Phone = VALUE(Phone), Email = VALUE(Email), PersonalNo = VALUE(PersonalNo), GSTNo = VALUE(GSTNo),
    IsHeadOffice = VALUE(IsHeadOffice), IsActive = VALUE(IsActive), ModifiedBy = EmployeeID, ModifiedOn = NOW();
END //

-- ---------------------------------------------------------------- who-is-who

-- Active employees; each filter left NULL or empty matches all.
CREATE PROCEDURE usp_Report_WhoIsWho(IN OfficeCode VARCHAR(20), IN EmployeeCode VARCHAR(20), IN DepartmentName VARCHAR(100),
  IN EmploymentType VARCHAR(50), IN Designation VARCHAR(100))
BEGIN
  SELECT e.EmployeeCode, e.EmployeeName, o.OfficeCode, o.OfficeName, d.DepartmentName, g.DesignationName, e.EmploymentType,
         e.EmailID, e.MobileNo, r.EmployeeName AS ReportingEmployeeName
  FROM EmployeeMaster e
  LEFT JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  LEFT JOIN DepartmentMaster d ON d.DepartmentID = e.DepartmentID
  LEFT JOIN DesignationMaster g ON g.DesignationID = e.DesignationID
  LEFT JOIN EmployeeMaster r ON r.EmployeeID = e.ReportTo
  WHERE e.IsActive = 1
    AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)
    AND (IFNULL(EmployeeCode, '') = '' OR e.EmployeeCode = EmployeeCode)
    AND (IFNULL(DepartmentName, '') = '' OR d.DepartmentName = DepartmentName)
    AND (IFNULL(EmploymentType, '') = '' OR e.EmploymentType = EmploymentType)
    AND (IFNULL(Designation, '') = '' OR g.DesignationName = Designation)
  ORDER BY o.OfficeCode, e.EmployeeName;
END //

-- ---------------------------------------------------------------- autocomplete

-- "Parent ~ Menu" (only the name for a top menu), as Helper.GetCode / GetName split it again.
CREATE PROCEDURE usp_Help_MenuActive(IN prefixtext VARCHAR(100), IN ProjectName VARCHAR(100))
BEGIN
  SELECT CONCAT_WS(' ~ ', p.MenuName, m.MenuName) AS MenuName
  FROM MenuMaster m LEFT JOIN MenuMaster p ON p.MenuID = m.ParentMenuID
  WHERE m.IsActive = 1 AND m.ProjectName = ProjectName
    AND (m.MenuName LIKE CONCAT(prefixtext, '%') OR p.MenuName LIKE CONCAT(prefixtext, '%'))
  ORDER BY 1;
END //

DELIMITER ;
