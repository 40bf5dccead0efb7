-- Home page: the employee's planner, dashboard events and blogs. An event or a blog with no
-- OfficeID is for every office, otherwise for the employees of that office.

CREATE TABLE Planner (
  PlannerID CHAR(36) NOT NULL PRIMARY KEY,
  EmployeeID CHAR(36) NOT NULL,
  PlanDate DATETIME NOT NULL,
  Title VARCHAR(200) NOT NULL,
  Description VARCHAR(1000) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_Planner_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID)
);

CREATE TABLE EventMaster (
  EventID CHAR(36) NOT NULL PRIMARY KEY,
  EventDate DATETIME NOT NULL,
  EventTitle VARCHAR(200) NOT NULL,
  EventDescription VARCHAR(1000) NULL,
  OfficeID CHAR(36) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EventMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

CREATE TABLE BlogMaster (
  BlogID CHAR(36) NOT NULL PRIMARY KEY,
  BlogDate DATETIME NOT NULL,
  BlogTitle VARCHAR(200) NOT NULL,
  BlogText TEXT NULL,
  EmployeeID CHAR(36) NOT NULL,
  OfficeID CHAR(36) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_BlogMaster_EmployeeMaster FOREIGN KEY (EmployeeID) REFERENCES EmployeeMaster (EmployeeID),
  CONSTRAINT FK_BlogMaster_OfficeMaster FOREIGN KEY (OfficeID) REFERENCES OfficeMaster (OfficeID)
);

DELIMITER //
CREATE PROCEDURE usp_Get_Planner(IN UserID CHAR(36))
BEGIN
  SELECT p.PlannerID, p.PlanDate, p.Title, p.Description FROM Planner p
  WHERE p.EmployeeID = UserID ORDER BY p.PlanDate;
END //

-- Active events from today on, for the employee's office or every office.
CREATE PROCEDURE usp_Dashboard_Event(IN UserID CHAR(36))
BEGIN
  SELECT ev.EventID, ev.EventDate, ev.EventTitle, ev.EventDescription
  FROM EventMaster ev JOIN EmployeeMaster e ON e.EmployeeID = UserID
  WHERE ev.IsActive = 1 AND ev.EventDate >= CURDATE() AND (ev.OfficeID IS NULL OR ev.OfficeID = e.OfficeID)
  ORDER BY ev.EventDate;
END //

-- Active blogs of today, for the employee's office or every office.
CREATE PROCEDURE usp_Get_BlogsCurrentDateOnly(IN UserID CHAR(36))
BEGIN
  SELECT b.BlogID, b.BlogDate, b.BlogTitle, b.BlogText, a.EmployeeName AS PostedBy
  FROM BlogMaster b JOIN EmployeeMaster a ON a.EmployeeID = b.EmployeeID
  JOIN EmployeeMaster e ON e.EmployeeID = UserID
  WHERE b.IsActive = 1 AND b.BlogDate >= CURDATE() AND b.BlogDate < CURDATE() + INTERVAL 1 DAY
    AND (b.OfficeID IS NULL OR b.OfficeID = e.OfficeID)
  ORDER BY b.BlogDate DESC;
END //

-- Every active blog for the employee's office or every office, newest first.
CREATE PROCEDURE usp_Get_BlogsDashboard(IN UserID CHAR(36))
BEGIN
  SELECT b.BlogID, b.BlogDate, b.BlogTitle, b.BlogText, a.EmployeeName AS PostedBy
  FROM BlogMaster b JOIN EmployeeMaster a ON a.EmployeeID = b.EmployeeID
  JOIN EmployeeMaster e ON e.EmployeeID = UserID
  WHERE b.IsActive = 1 AND (b.OfficeID IS NULL OR b.OfficeID = e.OfficeID)
  ORDER BY b.BlogDate DESC;
END //
DELIMITER ;
