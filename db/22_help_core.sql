-- Autocomplete lookups of WSHelper over the core and PMS masters: each returns one text column,
-- "Code ~ Name" where the entity is picked by its code (Helper.GetCode / GetName split it again),
-- the plain name where PKMaster looks the pick up by name (department, designation).

DELIMITER //
CREATE PROCEDURE usp_Help_Office(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(o.OfficeCode, ' ~ ', o.OfficeName) AS Office FROM OfficeMaster o
  WHERE o.IsActive = 1 AND (o.OfficeCode LIKE CONCAT(prefixtext, '%') OR o.OfficeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY o.OfficeName;
END //

CREATE PROCEDURE usp_Help_OfficeType(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(t.OfficeTypeCode, ' ~ ', t.OfficeTypeName) AS OfficeType FROM OfficeTypeMaster t
  WHERE t.OfficeTypeCode LIKE CONCAT(prefixtext, '%') OR t.OfficeTypeName LIKE CONCAT(prefixtext, '%')
  ORDER BY t.OfficeTypeName;
END //

-- Every employee (active or not) of the office with that code.
CREATE PROCEDURE usp_Help_EmployeeByOffice(IN prefixtext VARCHAR(200), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS Employee
  FROM EmployeeMaster e JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  WHERE o.OfficeCode = OfficeCode
    AND (e.EmployeeCode LIKE CONCAT(prefixtext, '%') OR e.EmployeeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY e.EmployeeName;
END //

-- SelfOrAll 'Self': the employees of the office itself; anything else ('All'): of the office
-- and of the offices under it.
CREATE PROCEDURE usp_Help_EmployeeSelfOrAll(IN prefixtext VARCHAR(200), IN OfficeCode VARCHAR(20), IN SelfOrAll VARCHAR(10))
BEGIN
  SELECT CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS Employee
  FROM EmployeeMaster e JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  LEFT JOIN OfficeMaster p ON p.OfficeID = o.ParentOfficeID
  WHERE (o.OfficeCode = OfficeCode OR (SelfOrAll <> 'Self' AND p.OfficeCode = OfficeCode))
    AND (e.EmployeeCode LIKE CONCAT(prefixtext, '%') OR e.EmployeeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY e.EmployeeName;
END //

CREATE PROCEDURE usp_Help_ActiveEmployeeByOffice(IN prefixtext VARCHAR(200), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS Employee
  FROM EmployeeMaster e JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  WHERE o.OfficeCode = OfficeCode AND e.IsActive = 1
    AND (e.EmployeeCode LIKE CONCAT(prefixtext, '%') OR e.EmployeeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY e.EmployeeName;
END //

-- Active employees of the office who report to EmployeeID directly or one level further down.
CREATE PROCEDURE usp_Help_ActiveEmployeeByOffice_2Level(IN prefixtext VARCHAR(200), IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName) AS Employee
  FROM EmployeeMaster e LEFT JOIN EmployeeMaster r ON r.EmployeeID = e.ReportTo
  WHERE e.OfficeID = OfficeID AND e.IsActive = 1
    AND (e.ReportTo = EmployeeID OR r.ReportTo = EmployeeID)
    AND (e.EmployeeCode LIKE CONCAT(prefixtext, '%') OR e.EmployeeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY e.EmployeeName;
END //

CREATE PROCEDURE usp_Help_State(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(s.StateCode, ' ~ ', s.StateName) AS State FROM StateMaster s
  WHERE s.IsActive = 1 AND (s.StateCode LIKE CONCAT(prefixtext, '%') OR s.StateName LIKE CONCAT(prefixtext, '%'))
  ORDER BY s.StateName;
END //

-- State: the state's code or name.
CREATE PROCEDURE usp_Help_City_ByState(IN prefixtext VARCHAR(200), IN State VARCHAR(100))
BEGIN
  SELECT CONCAT(c.CityCode, ' ~ ', c.CityName) AS City
  FROM CityMaster c JOIN StateMaster s ON s.StateID = c.StateID
  WHERE (s.StateCode = State OR s.StateName = State) AND c.IsActive = 1
    AND (c.CityCode LIKE CONCAT(prefixtext, '%') OR c.CityName LIKE CONCAT(prefixtext, '%'))
  ORDER BY c.CityName;
END //

CREATE PROCEDURE usp_Help_City(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(c.CityCode, ' ~ ', c.CityName) AS City FROM CityMaster c
  WHERE c.IsActive = 1 AND (c.CityCode LIKE CONCAT(prefixtext, '%') OR c.CityName LIKE CONCAT(prefixtext, '%'))
  ORDER BY c.CityName;
END //

CREATE PROCEDURE usp_Help_Department(IN prefixtext VARCHAR(200))
BEGIN
  SELECT d.DepartmentName FROM DepartmentMaster d
  WHERE d.IsActive = 1 AND d.DepartmentName LIKE CONCAT(prefixtext, '%')
  ORDER BY d.DepartmentName;
END //

CREATE PROCEDURE usp_Help_Designation(IN prefixtext VARCHAR(200))
BEGIN
  SELECT d.DesignationName FROM DesignationMaster d
  WHERE d.IsActive = 1 AND d.DesignationName LIKE CONCAT(prefixtext, '%')
  ORDER BY d.DesignationName;
END //

CREATE PROCEDURE usp_Help_DesignationCodeName(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(d.DesignationCode, ' ~ ', d.DesignationName) AS Designation FROM DesignationMaster d
  WHERE d.IsActive = 1 AND (d.DesignationCode LIKE CONCAT(prefixtext, '%') OR d.DesignationName LIKE CONCAT(prefixtext, '%'))
  ORDER BY d.DesignationName;
END //

CREATE PROCEDURE usp_Help_ProjectStage(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(s.StageCode, ' ~ ', s.StageName) AS ProjectStage FROM PMS_ProjectStagesMaster s
  WHERE s.IsActive = 1 AND (s.StageCode LIKE CONCAT(prefixtext, '%') OR s.StageName LIKE CONCAT(prefixtext, '%'))
  ORDER BY s.StageCode;
END //
DELIMITER ;
