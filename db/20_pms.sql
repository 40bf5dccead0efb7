-- PMS: customers and job orders (pending orders) that the master sync writes from the accounting
-- system, project stages, and project creation: one project per job order, its stage-wise members
-- and the members' updates of their stages. A stage of a project is closed once an update of it
-- says IsStageClosed.

CREATE TABLE PMS_CustomerMaster (
  CustomerID CHAR(36) NOT NULL PRIMARY KEY,
  CPSCode VARCHAR(50) NOT NULL,
  CPSName VARCHAR(200) NULL,
  Address VARCHAR(500) NULL, DoorNo VARCHAR(100) NULL, BuildingName VARCHAR(200) NULL,
  City VARCHAR(100) NULL, State VARCHAR(100) NULL, PIN VARCHAR(10) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PMS_CustomerMaster_CPSCode UNIQUE (CPSCode)
);

-- A pending order of the sync is a job order; its customer (CPSCode) may be synced after it, so
-- no foreign key there. OfficeID: the office the job order is allotted to (set by a page).
CREATE TABLE PMS_JobOrderMaster (
  JobOrderID CHAR(36) NOT NULL PRIMARY KEY,
  OrderCode VARCHAR(50) NOT NULL,
  OrderName VARCHAR(200) NULL,
  CPSCode VARCHAR(50) NULL,
  OfficeID CHAR(36) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PMS_JobOrderMaster_OrderCode UNIQUE (OrderCode),
  CONSTRAINT FK_PMS_JobOrderMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE PMS_ProjectStagesMaster (
  ProjectStagesID CHAR(36) NOT NULL PRIMARY KEY,
  StageCode VARCHAR(20) NOT NULL,
  StageName VARCHAR(100) NOT NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PMS_ProjectStagesMaster_StageCode UNIQUE (StageCode)
);

CREATE TABLE PMS_ProjectCreationSummary (
  ProjectCreationSummaryID CHAR(36) NOT NULL PRIMARY KEY,
  JobOrderID CHAR(36) NOT NULL,
  OfficeID CHAR(36) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PMS_ProjectCreationSummary_JobOrderID UNIQUE (JobOrderID),
  CONSTRAINT FK_PMS_ProjectCreationSummary_JobOrder FOREIGN KEY (JobOrderID) REFERENCES PMS_JobOrderMaster (JobOrderID),
  CONSTRAINT FK_PMS_ProjectCreationSummary_Office FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

-- One row per stage and member of a project.
CREATE TABLE PMS_ProjectCreationDetail (
  ProjectCreationDetailID CHAR(36) NOT NULL PRIMARY KEY,
  ProjectCreationSummaryID CHAR(36) NOT NULL,
  ProjectStagesID CHAR(36) NOT NULL,
  EmployeeID CHAR(36) NOT NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT Unique_PMS_ProjectCreationDetail_EmployeeID UNIQUE (ProjectCreationSummaryID, ProjectStagesID, EmployeeID),
  CONSTRAINT FK_PMS_ProjectCreationDetail_Summary FOREIGN KEY (ProjectCreationSummaryID) REFERENCES PMS_ProjectCreationSummary (ProjectCreationSummaryID),
  CONSTRAINT FK_PMS_ProjectCreationDetail_Stage FOREIGN KEY (ProjectStagesID) REFERENCES PMS_ProjectStagesMaster (ProjectStagesID),
  CONSTRAINT FK_PMS_ProjectCreationDetail_Employee FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE PMS_ProjectStageUpdation (
  ProjectStageUpdationID CHAR(36) NOT NULL PRIMARY KEY,
  ProjectCreationSummaryID CHAR(36) NOT NULL,
  ProjectStagesID CHAR(36) NOT NULL,
  EmployeeID CHAR(36) NOT NULL,
  Remarks VARCHAR(1000) NULL,
  IsStageClosed BOOLEAN NOT NULL DEFAULT 0,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_PMS_ProjectStageUpdation_Summary FOREIGN KEY (ProjectCreationSummaryID) REFERENCES PMS_ProjectCreationSummary (ProjectCreationSummaryID),
  CONSTRAINT FK_PMS_ProjectStageUpdation_Stage FOREIGN KEY (ProjectStagesID) REFERENCES PMS_ProjectStagesMaster (ProjectStagesID),
  CONSTRAINT FK_PMS_ProjectStageUpdation_Employee FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

DELIMITER //
-- Master sync: a pending order is added, or updated by its OrderCode.
CREATE PROCEDURE usp_API_PendingOrder(IN OrderCode VARCHAR(50), IN OrderName VARCHAR(200), IN CPSCode VARCHAR(50),
  IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  IF EXISTS (SELECT 1 FROM PMS_JobOrderMaster j WHERE j.OrderCode = OrderCode) THEN
    UPDATE PMS_JobOrderMaster j SET j.OrderName = OrderName, j.CPSCode = CPSCode, j.IsActive = IsActive,
      j.ModifiedBy = EmployeeID, j.ModifiedOn = NOW()
    WHERE j.OrderCode = OrderCode;
  ELSE
    INSERT INTO PMS_JobOrderMaster (JobOrderID, OrderCode, OrderName, CPSCode, IsActive, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
    VALUES (UUID(), OrderCode, OrderName, CPSCode, IsActive, EmployeeID, NOW(), EmployeeID, NOW());
  END IF;
END //

-- Master sync: a customer is added, or updated by its CPSCode. IsActive comes as text ("True").
CREATE PROCEDURE usp_API_CustomerMaster(IN CPSCode VARCHAR(50), IN CPSName VARCHAR(200), IN Address VARCHAR(500),
  IN DoorNo VARCHAR(100), IN BuildingName VARCHAR(200), IN City VARCHAR(100), IN State VARCHAR(100), IN PIN VARCHAR(10),
  IN IsActive VARCHAR(10), IN EmployeeID CHAR(36))
BEGIN
  IF EXISTS (SELECT 1 FROM PMS_CustomerMaster c WHERE c.CPSCode = CPSCode) THEN
    UPDATE PMS_CustomerMaster c SET c.CPSName = CPSName, c.Address = Address, c.DoorNo = DoorNo,
      c.BuildingName = BuildingName, c.City = City, c.State = State, c.PIN = PIN, c.IsActive = IsActive IN ('True', '1'),
      c.ModifiedBy = EmployeeID, c.ModifiedOn = NOW()
    WHERE c.CPSCode = CPSCode;
  ELSE
    INSERT INTO PMS_CustomerMaster (CustomerID, CPSCode, CPSName, Address, DoorNo, BuildingName, City, State, PIN, IsActive,
      CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
    VALUES (UUID(), CPSCode, CPSName, Address, DoorNo, BuildingName, City, State, PIN, IsActive IN ('True', '1'),
      EmployeeID, NOW(), EmployeeID, NOW());
  END IF;
END //

-- Job orders allotted to the office; the head office sees all.
CREATE PROCEDURE usp_PMS_Get_JobOrderMaster(IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT j.JobOrderID, j.OrderCode, j.OrderName, j.CPSCode, c.CPSName, j.OfficeID, o.OfficeName, j.IsActive
  FROM PMS_JobOrderMaster j
  LEFT JOIN PMS_CustomerMaster c ON c.CPSCode = j.CPSCode
  LEFT JOIN OfficeMaster o ON o.OfficeID = j.OfficeID
  WHERE IsHeadOffice OR j.OfficeID = OfficeID
  ORDER BY j.OrderCode;
END //

-- One job order with its customer's address.
CREATE PROCEDURE usp_EMS_Get_JobOrderIDDetail(IN JobOrderID CHAR(36))
BEGIN
  SELECT j.JobOrderID, j.OrderCode, j.OrderName, j.CPSCode, c.CPSName, c.Address, c.DoorNo, c.BuildingName,
    c.City, c.State, c.PIN
  FROM PMS_JobOrderMaster j LEFT JOIN PMS_CustomerMaster c ON c.CPSCode = j.CPSCode
  WHERE j.JobOrderID = JobOrderID;
END //

-- Active job orders with their customers, for a pick by customer code.
CREATE PROCEDURE usp_PMS_Get_JobOrderMaster_CPSCode()
BEGIN
  SELECT j.JobOrderID, j.OrderCode, j.OrderName, j.CPSCode, c.CPSName
  FROM PMS_JobOrderMaster j LEFT JOIN PMS_CustomerMaster c ON c.CPSCode = j.CPSCode
  WHERE j.IsActive = 1
  ORDER BY j.CPSCode, j.OrderCode;
END //

-- One job order (customer, office), then its project's stage-wise members.
CREATE PROCEDURE usp_GET_PMS_JobOrderDetail(IN JobOrderID CHAR(36))
BEGIN
  SELECT j.JobOrderID, j.OrderCode, j.OrderName, j.CPSCode, c.CPSName, o.OfficeName, ps.ProjectCreationSummaryID
  FROM PMS_JobOrderMaster j
  LEFT JOIN PMS_CustomerMaster c ON c.CPSCode = j.CPSCode
  LEFT JOIN OfficeMaster o ON o.OfficeID = j.OfficeID
  LEFT JOIN PMS_ProjectCreationSummary ps ON ps.JobOrderID = j.JobOrderID
  WHERE j.JobOrderID = JobOrderID;
  SELECT st.StageCode, st.StageName, e.EmployeeCode, e.EmployeeName
  FROM PMS_ProjectCreationSummary ps
  JOIN PMS_ProjectCreationDetail d ON d.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
  JOIN PMS_ProjectStagesMaster st ON st.ProjectStagesID = d.ProjectStagesID
  JOIN EmployeeMaster e ON e.EmployeeID = d.EmployeeID
  WHERE ps.JobOrderID = JobOrderID
  ORDER BY st.StageCode, e.EmployeeName;
END //

CREATE PROCEDURE usp_PMS_Get_ProjectStagesMaster()
BEGIN
  SELECT s.ProjectStagesID, s.StageCode, s.StageName, s.IsActive FROM PMS_ProjectStagesMaster s ORDER BY s.StageCode;
END //

-- The office's projects (all for the head office), one row per stage with its members.
CREATE PROCEDURE usp_PMS_Get_ProjectWiseProjectStageData(IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT ps.ProjectCreationSummaryID, j.OrderCode, j.OrderName, st.StageCode, st.StageName,
    GROUP_CONCAT(e.EmployeeName ORDER BY e.EmployeeName SEPARATOR ', ') AS Members,
    EXISTS (SELECT 1 FROM PMS_ProjectStageUpdation u WHERE u.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
      AND u.ProjectStagesID = st.ProjectStagesID AND u.IsStageClosed = 1) AS IsStageClosed
  FROM PMS_ProjectCreationSummary ps
  JOIN PMS_JobOrderMaster j ON j.JobOrderID = ps.JobOrderID
  JOIN PMS_ProjectCreationDetail d ON d.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
  JOIN PMS_ProjectStagesMaster st ON st.ProjectStagesID = d.ProjectStagesID
  JOIN EmployeeMaster e ON e.EmployeeID = d.EmployeeID
  WHERE IsHeadOffice OR ps.OfficeID = OfficeID
  GROUP BY ps.ProjectCreationSummaryID, j.OrderCode, j.OrderName, st.ProjectStagesID, st.StageCode, st.StageName
  ORDER BY j.OrderCode, st.StageCode;
END //

-- Members of the office's projects by stage; a NULL OrderCode or ProjectStageCode does not filter.
CREATE PROCEDURE usp_PMS_Get_ProjectStageWiseMemberData(IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN,
  IN OrderCode VARCHAR(50), IN ProjectStageCode VARCHAR(20))
BEGIN
  SELECT ps.ProjectCreationSummaryID, j.OrderCode, st.StageCode, st.StageName, e.EmployeeID, e.EmployeeCode, e.EmployeeName
  FROM PMS_ProjectCreationSummary ps
  JOIN PMS_JobOrderMaster j ON j.JobOrderID = ps.JobOrderID
  JOIN PMS_ProjectCreationDetail d ON d.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
  JOIN PMS_ProjectStagesMaster st ON st.ProjectStagesID = d.ProjectStagesID
  JOIN EmployeeMaster e ON e.EmployeeID = d.EmployeeID
  WHERE (IsHeadOffice OR ps.OfficeID = OfficeID)
    AND (OrderCode IS NULL OR j.OrderCode = OrderCode)
    AND (ProjectStageCode IS NULL OR st.StageCode = ProjectStageCode)
  ORDER BY j.OrderCode, st.StageCode, e.EmployeeName;
END //

-- The office's projects in which the employee is a member of a stage still open.
CREATE PROCEDURE usp_Get_PMSProjectUpdation(IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT DISTINCT ps.ProjectCreationSummaryID, j.OrderCode, j.OrderName, c.CPSName
  FROM PMS_ProjectCreationSummary ps
  JOIN PMS_JobOrderMaster j ON j.JobOrderID = ps.JobOrderID
  LEFT JOIN PMS_CustomerMaster c ON c.CPSCode = j.CPSCode
  JOIN PMS_ProjectCreationDetail d ON d.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
  WHERE ps.OfficeID = OfficeID AND d.EmployeeID = EmployeeID
    AND NOT EXISTS (SELECT 1 FROM PMS_ProjectStageUpdation u WHERE u.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
      AND u.ProjectStagesID = d.ProjectStagesID AND u.IsStageClosed = 1)
  ORDER BY j.OrderCode;
END //

-- The open stages of the project that the employee may update: the stages the employee is a
-- member of; at the head office every stage.
CREATE PROCEDURE usp_PMS_Get_ProjectStageDataForUpdate(IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN,
  IN EmployeeID CHAR(36), IN ProjectCreationSummaryID CHAR(36))
BEGIN
  SELECT DISTINCT ps.ProjectCreationSummaryID, j.OrderCode, j.OrderName, st.ProjectStagesID, st.StageCode, st.StageName
  FROM PMS_ProjectCreationSummary ps
  JOIN PMS_JobOrderMaster j ON j.JobOrderID = ps.JobOrderID
  JOIN PMS_ProjectCreationDetail d ON d.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
  JOIN PMS_ProjectStagesMaster st ON st.ProjectStagesID = d.ProjectStagesID
  WHERE ps.ProjectCreationSummaryID = ProjectCreationSummaryID
    AND (IsHeadOffice OR (ps.OfficeID = OfficeID AND d.EmployeeID = EmployeeID))
    AND NOT EXISTS (SELECT 1 FROM PMS_ProjectStageUpdation u WHERE u.ProjectCreationSummaryID = ps.ProjectCreationSummaryID
      AND u.ProjectStagesID = st.ProjectStagesID AND u.IsStageClosed = 1)
  ORDER BY st.StageCode;
END //

-- The updates of the project's stages that the employee is a member of (every stage at the head
-- office), newest first.
CREATE PROCEDURE usp_PMS_Get_PMSProjectStageUpdateView(IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN,
  IN EmployeeID CHAR(36), IN ProjectCreationSummaryID CHAR(36))
BEGIN
  SELECT u.ProjectStageUpdationID, st.StageCode, st.StageName, e.EmployeeName, u.Remarks, u.IsStageClosed, u.CreatedOn AS UpdatedOn
  FROM PMS_ProjectStageUpdation u
  JOIN PMS_ProjectCreationSummary ps ON ps.ProjectCreationSummaryID = u.ProjectCreationSummaryID
  JOIN PMS_ProjectStagesMaster st ON st.ProjectStagesID = u.ProjectStagesID
  JOIN EmployeeMaster e ON e.EmployeeID = u.EmployeeID
  WHERE u.ProjectCreationSummaryID = ProjectCreationSummaryID
    AND (IsHeadOffice OR (ps.OfficeID = OfficeID AND EXISTS (SELECT 1 FROM PMS_ProjectCreationDetail d
      WHERE d.ProjectCreationSummaryID = u.ProjectCreationSummaryID AND d.ProjectStagesID = u.ProjectStagesID
        AND d.EmployeeID = EmployeeID)))
  ORDER BY u.CreatedOn DESC, st.StageCode;
END //

-- Result: whether a stage of the project has been closed (its members and stages are then fixed).
CREATE PROCEDURE usp_Validate_PMS_IsStageClosed(IN ProjectCreationSummaryID CHAR(36), OUT Result BOOLEAN)
BEGIN
  SET Result = EXISTS (SELECT 1 FROM PMS_ProjectStageUpdation u
    WHERE u.ProjectCreationSummaryID = ProjectCreationSummaryID AND u.IsStageClosed = 1);
END //
DELIMITER ;
