-- FMS procedures: audits and their reports, the dashboard, workstations, assets, bills, rent,
-- requests and voice of customer.

DELIMITER //

-- Offices the auditor covers: the mapped ones and their branches.
CREATE PROCEDURE usp_FMS_Get_OfficeFrom_AuditorMappingWithBranches(IN EmployeeID CHAR(36))
BEGIN
  SELECT o.OfficeID, o.OfficeCode, o.OfficeName FROM OfficeMaster o
  WHERE EXISTS (SELECT 1 FROM FMS_AuditorMapping m WHERE m.EmployeeID = EmployeeID
    AND (m.OfficeID = o.OfficeID OR m.OfficeID = o.ParentOfficeID))
  ORDER BY o.OfficeCode;
END //

CREATE PROCEDURE usp_FMS_Get_AuditorMappingWithBranches()
BEGIN
  SELECT m.AuditorMappingID, e.EmployeeID, e.EmployeeCode, e.EmployeeName, o.OfficeID, o.OfficeCode, o.OfficeName,
    (SELECT GROUP_CONCAT(b.OfficeCode ORDER BY b.OfficeCode SEPARATOR ', ') FROM OfficeMaster b
     WHERE b.ParentOfficeID = o.OfficeID) AS Branches
  FROM FMS_AuditorMapping m JOIN EmployeeMaster e ON e.EmployeeID = m.EmployeeID JOIN OfficeMaster o ON o.OfficeID = m.OfficeID
  ORDER BY e.EmployeeName, o.OfficeCode;
END //

-- Planned audits: every office's for the head office, else the office's and the employee's own.
CREATE PROCEDURE usp_FMS_Get_AuditPlanner(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT p.AuditPlannerID, p.OfficeID, o.OfficeCode, o.OfficeName, p.EmployeeID, e.EmployeeCode, e.EmployeeName,
    r.ActivityRecurrence, p.PlanDate, p.AuditBy, a.EmployeeName AS AuditByName, p.AuditOn
  FROM FMS_AuditPlanner p JOIN OfficeMaster o ON o.OfficeID = p.OfficeID JOIN EmployeeMaster e ON e.EmployeeID = p.EmployeeID
    LEFT JOIN FMS_ActivityRecurrence r ON r.ActivityRecurrenceID = p.ActivityRecurrenceID
    LEFT JOIN EmployeeMaster a ON a.EmployeeID = p.AuditBy
  WHERE IsHeadOffice OR p.OfficeID = OfficeID OR p.EmployeeID = EmployeeID
  ORDER BY p.PlanDate, o.OfficeCode;
END //

-- The auditor's audits still to do.
CREATE PROCEDURE usp_FMS_Get_AuditPlannerList(IN EmployeeID CHAR(36))
BEGIN
  SELECT p.AuditPlannerID, p.OfficeID, o.OfficeCode, o.OfficeName, r.ActivityRecurrence, p.PlanDate
  FROM FMS_AuditPlanner p JOIN OfficeMaster o ON o.OfficeID = p.OfficeID
    LEFT JOIN FMS_ActivityRecurrence r ON r.ActivityRecurrenceID = p.ActivityRecurrenceID
  WHERE p.EmployeeID = EmployeeID AND p.AuditBy IS NULL
  ORDER BY p.PlanDate, o.OfficeCode;
END //

CREATE PROCEDURE usp_Get_AuditPlanner_Wise_Office(IN EmployeeID CHAR(36))
BEGIN
  SELECT DISTINCT o.OfficeID, o.OfficeCode, o.OfficeName
  FROM FMS_AuditPlanner p JOIN OfficeMaster o ON o.OfficeID = p.OfficeID
  WHERE p.EmployeeID = EmployeeID AND p.AuditBy IS NULL
  ORDER BY o.OfficeCode;
END //

-- Done by AuditBy; when left out, by the planned auditor.
CREATE PROCEDURE usp_Update_FMS_AuditPlanner(IN AuditPlannerID CHAR(36), IN AuditBy CHAR(36))
BEGIN
  UPDATE FMS_AuditPlanner p SET p.AuditBy = IFNULL(AuditBy, p.EmployeeID), p.AuditOn = NOW(),
    p.ModifiedBy = IFNULL(AuditBy, p.EmployeeID), p.ModifiedOn = NOW()
  WHERE p.AuditPlannerID = AuditPlannerID;
END //

CREATE PROCEDURE usp_FMS_ChecklistRows(IN IsSupervisorAudit BOOLEAN)
BEGIN
  SELECT a.AuditChecklistMasterID, a.CategoryID, c.Category, a.AuditDescription
  FROM FMS_AuditChecklistMaster a JOIN FMS_CategoryMaster c ON c.CategoryID = a.CategoryID
  WHERE a.IsActive AND a.IsSupervisorAudit = IsSupervisorAudit
  ORDER BY c.Category, a.AuditDescription;
END //

CREATE PROCEDURE usp_Get_FMS_AuditChecklist()
BEGIN
  CALL usp_FMS_ChecklistRows(0);
END //

CREATE PROCEDURE usp_Get_Supervisor_AuditChecklist()
BEGIN
  CALL usp_FMS_ChecklistRows(1);
END //

-- Supervisor audits still to do in the offices the employee audits.
CREATE PROCEDURE usp_FMS_Get_SupervisiorAuditRequest(IN EmployeeID CHAR(36))
BEGIN
  SELECT r.SupervisorAuditRequestID, r.OfficeID, o.OfficeCode, o.OfficeName, r.RequestDate, r.Remarks,
    e.EmployeeName AS RequestBy
  FROM FMS_SupervisorAuditRequest r JOIN OfficeMaster o ON o.OfficeID = r.OfficeID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = r.CreatedBy
  WHERE r.AuditBy IS NULL AND EXISTS (SELECT 1 FROM FMS_AuditorMapping m WHERE m.EmployeeID = EmployeeID
    AND (m.OfficeID = o.OfficeID OR m.OfficeID = o.ParentOfficeID))
  ORDER BY r.RequestDate;
END //

CREATE PROCEDURE usp_Update_FMS_SupervisorAuditRequest(IN SupervisorAuditRequestID CHAR(36), IN AuditBy CHAR(36))
BEGIN
  UPDATE FMS_SupervisorAuditRequest r SET r.AuditBy = AuditBy, r.AuditOn = NOW(), r.ModifiedBy = AuditBy, r.ModifiedOn = NOW()
  WHERE r.SupervisorAuditRequestID = SupervisorAuditRequestID;
END //

-- The skills of a job-skill category, to be rated.
CREATE PROCEDURE usp_Get_JobSkillRating(IN SkillType VARCHAR(100))
BEGIN
  SELECT s.SkillID, c.Category, s.SkillName
  FROM FMS_SkillMaster s JOIN FMS_CategoryMaster c ON c.CategoryID = s.CategoryID
  WHERE s.IsActive AND c.CategoryType = 'Skill' AND c.Category = SkillType
  ORDER BY s.SkillName;
END //

-- Without an office the request is for the requester's own office.
CREATE PROCEDURE usp_Insert_FMS_VirtualAuditRequest(IN OfficeID CHAR(36), IN AreaName VARCHAR(100), IN AuditCompletionDate DATETIME,
  IN AuditCompletionTime VARCHAR(10), IN IsImageRequired BOOLEAN, IN IsVideoRequired BOOLEAN, IN Remarks VARCHAR(500),
  IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_VirtualAuditRequest (VirtualAuditRequestID, OfficeID, AreaName, AuditCompletionDate, AuditCompletionTime,
    IsImageRequired, IsVideoRequired, Remarks, CreatedBy, CreatedOn)
  VALUES (UUID(), IFNULL(OfficeID, (SELECT e.OfficeID FROM EmployeeMaster e WHERE e.EmployeeID = CreatedBy)), AreaName,
    AuditCompletionDate, AuditCompletionTime, IsImageRequired, IsVideoRequired, Remarks, CreatedBy, NOW());
END //

CREATE PROCEDURE usp_FMS_VirtualAuditRows(IN EmployeeID CHAR(36))
BEGIN
  SELECT v.VirtualAuditRequestID, v.OfficeID, o.OfficeCode, o.OfficeName, v.AreaName, v.AuditCompletionDate,
    v.AuditCompletionTime, v.IsImageRequired, v.IsVideoRequired, v.Remarks, e.EmployeeName AS RequestBy, v.CreatedOn
  FROM FMS_VirtualAuditRequest v JOIN OfficeMaster o ON o.OfficeID = v.OfficeID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = v.CreatedBy
  WHERE EmployeeID IS NULL OR v.OfficeID = (SELECT me.OfficeID FROM EmployeeMaster me WHERE me.EmployeeID = EmployeeID)
  ORDER BY v.AuditCompletionDate, o.OfficeCode;
END //

CREATE PROCEDURE usp_Get_VirtualAuditRequest()
BEGIN
  CALL usp_FMS_VirtualAuditRows(NULL);
END //

-- The virtual audits asked of the employee's office.
CREATE PROCEDURE usp_Get_VirtualAudit(IN EmployeeID CHAR(36))
BEGIN
  CALL usp_FMS_VirtualAuditRows(EmployeeID);
END //

-- Audits of a kind in an office (all offices for a blank code) by month: per auditor and day.
CREATE PROCEDURE usp_FMS_AuditMonth(IN AuditType VARCHAR(20), IN OfficeCode VARCHAR(20), IN Month INT, IN Year INT)
BEGIN
  SELECT e.EmployeeID, e.EmployeeCode, e.EmployeeName, DAY(a.AuditDate) AS AuditDay, COUNT(DISTINCT a.AuditID) AS TotalAudits,
    AVG(d.Rating) AS AverageRating
  FROM FMS_Audit a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID JOIN EmployeeMaster e ON e.EmployeeID = a.CreatedBy
    LEFT JOIN FMS_AuditDetail d ON d.AuditID = a.AuditID
  WHERE a.AuditType = AuditType AND MONTH(a.AuditDate) = Month AND YEAR(a.AuditDate) = Year
    AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)
  GROUP BY e.EmployeeID, e.EmployeeCode, e.EmployeeName, DAY(a.AuditDate)
  ORDER BY e.EmployeeName, AuditDay;
END //

-- Rated points of audits of a kind, picked by audit or by office, auditor and day.
CREATE PROCEDURE usp_FMS_AuditPoints(IN AuditType VARCHAR(20), IN AuditID CHAR(36), IN OfficeCode VARCHAR(20),
  IN EmployeeID CHAR(36), IN AuditDay INT, IN Month INT, IN Year INT)
BEGIN
  SELECT a.AuditID, o.OfficeCode, o.OfficeName, e.EmployeeName AS AuditBy, a.AuditDate,
    COALESCE(c.AuditDescription, s.SkillName) AS AuditPoint, d.Rating, d.Remarks
  FROM FMS_Audit a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID JOIN FMS_AuditDetail d ON d.AuditID = a.AuditID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = a.CreatedBy
    LEFT JOIN FMS_AuditChecklistMaster c ON c.AuditChecklistMasterID = d.AuditChecklistMasterID
    LEFT JOIN FMS_SkillMaster s ON s.SkillID = d.SkillID
  WHERE a.AuditType = AuditType AND (AuditID IS NULL OR a.AuditID = AuditID)
    AND (AuditID IS NOT NULL OR (a.CreatedBy = EmployeeID AND DAY(a.AuditDate) = AuditDay AND MONTH(a.AuditDate) = Month
      AND YEAR(a.AuditDate) = Year AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)))
  ORDER BY a.AuditDate, AuditPoint;
END //

CREATE PROCEDURE usp_FMS_Report_FMSAUDIT(IN OfficeCode VARCHAR(20), IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditMonth('FMS', OfficeCode, Month, Year);
END //

CREATE PROCEDURE usp_FMS_Report_Supervisor(IN OfficeCode VARCHAR(20), IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditMonth('SUPERVISOR', OfficeCode, Month, Year);
END //

CREATE PROCEDURE usp_FMS_Report_JobSkill(IN OfficeCode VARCHAR(20), IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditMonth('JOBSKILL', OfficeCode, Month, Year);
END //

CREATE PROCEDURE usp_Get_FMS_FMSAuditReport_Detail(IN OfficeCode VARCHAR(20), IN EmployeeID CHAR(36), IN AuditDay INT, IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditPoints('FMS', NULL, OfficeCode, EmployeeID, AuditDay, Month, Year);
END //

CREATE PROCEDURE usp_Get_FMS_SUPERVISORAUDITReport_Detail(IN OfficeCode VARCHAR(20), IN EmployeeID CHAR(36), IN AuditDay INT, IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditPoints('SUPERVISOR', NULL, OfficeCode, EmployeeID, AuditDay, Month, Year);
END //

CREATE PROCEDURE usp_Get_FMS_JobSkillAuditReport_Detail(IN OfficeCode VARCHAR(20), IN EmployeeID CHAR(36), IN AuditDay INT, IN Month INT, IN Year INT)
BEGIN
  CALL usp_FMS_AuditPoints('JOBSKILL', NULL, OfficeCode, EmployeeID, AuditDay, Month, Year);
END //

-- ReportOf: 'FMS', 'SUPERVISOR' or 'JOBSKILL'; one row per audit, ID names it for the details.
CREATE PROCEDURE usp_FMS_Report_Audit(IN ReportOf VARCHAR(20), IN OfficeCode VARCHAR(20), IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
  SELECT a.AuditID AS ID, o.OfficeCode, o.OfficeName, e.EmployeeName AS AuditBy, a.AuditDate, a.Remarks,
    COUNT(d.AuditDetailID) AS TotalPoints, AVG(d.Rating) AS AverageRating
  FROM FMS_Audit a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID LEFT JOIN EmployeeMaster e ON e.EmployeeID = a.CreatedBy
    LEFT JOIN FMS_AuditDetail d ON d.AuditID = a.AuditID
  WHERE a.AuditType = ReportOf AND DATE(a.AuditDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
    AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)
  GROUP BY a.AuditID, o.OfficeCode, o.OfficeName, e.EmployeeName, a.AuditDate, a.Remarks
  ORDER BY a.AuditDate, o.OfficeCode;
END //

CREATE PROCEDURE usp_FMS_Report_AuditDetails(IN ID CHAR(36), IN ReportOf VARCHAR(20))
BEGIN
  CALL usp_FMS_AuditPoints(ReportOf, ID, NULL, NULL, NULL, NULL, NULL);
END //

-- Dashboard: the employee's open work in one row.
CREATE PROCEDURE usp_FMS_Dashboard(IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT
    (SELECT COUNT(*) FROM FMS_PISummary s WHERE s.PINumber IS NOT NULL AND NOT s.IsApproved AND NOT s.IsRejected
      AND (s.OfficeID = OfficeID OR EXISTS (SELECT 1 FROM EmployeeMaster me JOIN OfficeMaster mo ON mo.OfficeID = me.OfficeID
        WHERE me.EmployeeID = EmployeeID AND mo.IsHeadOffice))) AS PendingPIForApproval,
    (SELECT COUNT(*) FROM FMS_PISummary s WHERE s.CreatedBy = EmployeeID AND s.IsApproved AND NOT s.IsPOCompleted) AS PendingPurchaseEntry,
    (SELECT COUNT(*) FROM FMS_StockInventory st JOIN FMS_ItemMaster i ON i.ItemID = st.ItemID
      WHERE st.OfficeID = OfficeID AND st.BalanceQty < i.MinimumQty) AS ItemsBelowMinimum,
    (SELECT COUNT(*) FROM FMS_AuditPlanner p WHERE p.EmployeeID = EmployeeID AND p.AuditBy IS NULL) AS PendingAudits,
    (SELECT COUNT(*) FROM FMS_VoiceOfCustomer v JOIN FMS_VOCStatusMaster st ON st.VOCStatusID = v.VOCStatusID
      WHERE v.AssignTo = EmployeeID AND NOT st.IsClosed) AS OpenVOC;
END //

-- Graphs: audits per office, every office's for the head office, else the office's and the
-- employee's own.
CREATE PROCEDURE usp_Get_FMS_SupervisorAuditGraph(IN OfficeID CHAR(36), IN EmployeeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT o.OfficeCode, o.OfficeName, COUNT(*) AS TotalAudits
  FROM FMS_Audit a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID
  WHERE a.AuditType = 'SUPERVISOR' AND (IsHeadOffice OR a.OfficeID = OfficeID OR a.CreatedBy = EmployeeID)
  GROUP BY o.OfficeCode, o.OfficeName ORDER BY o.OfficeCode;
END //

CREATE PROCEDURE usp_Get_FMS_JobSkillAuditGraph(IN OfficeID CHAR(36), IN EmployeeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT o.OfficeCode, o.OfficeName, COUNT(DISTINCT a.AuditID) AS TotalAudits, AVG(d.Rating) AS AverageRating
  FROM FMS_Audit a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID JOIN FMS_AuditDetail d ON d.AuditID = a.AuditID
  WHERE a.AuditType = 'JOBSKILL' AND (IsHeadOffice OR a.OfficeID = OfficeID OR a.CreatedBy = EmployeeID)
  GROUP BY o.OfficeCode, o.OfficeName ORDER BY o.OfficeCode;
END //

-- Workstations, assets, bills, rent and requests.
CREATE PROCEDURE usp_FMS_Get_WorkstationAllocation(IN OfficeID CHAR(36), IN EmployeeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT wa.WorkstationAllocationID, wa.WorkstationID, w.WSCode, o.OfficeCode, o.OfficeName, wa.EmployeeID, e.EmployeeCode,
    e.EmployeeName, wa.AllocationDate, wa.IsActive
  FROM FMS_WorkstationAllocation wa JOIN FMS_WorkstationMaster w ON w.WorkstationID = wa.WorkstationID
    JOIN OfficeMaster o ON o.OfficeID = w.OfficeID JOIN EmployeeMaster e ON e.EmployeeID = wa.EmployeeID
  WHERE IsHeadOffice OR w.OfficeID = OfficeID OR wa.EmployeeID = EmployeeID
  ORDER BY o.OfficeCode, w.WSCode;
END //

-- Per office: workstations, those allocated and those vacant.
CREATE PROCEDURE usp_Get_WSSummary(IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT o.OfficeCode, o.OfficeName, COUNT(*) AS TotalWorkstations, SUM(x.Allocated) AS Allocated,
    COUNT(*) - SUM(x.Allocated) AS Vacant
  FROM (SELECT w.OfficeID, EXISTS (SELECT 1 FROM FMS_WorkstationAllocation wa WHERE wa.WorkstationID = w.WorkstationID
      AND wa.IsActive) AS Allocated
    FROM FMS_WorkstationMaster w WHERE w.IsActive) x JOIN OfficeMaster o ON o.OfficeID = x.OfficeID
  WHERE x.OfficeID = OfficeID OR EXISTS (SELECT 1 FROM EmployeeMaster me JOIN OfficeMaster mo ON mo.OfficeID = me.OfficeID
    WHERE me.EmployeeID = EmployeeID AND mo.IsHeadOffice)
  GROUP BY o.OfficeCode, o.OfficeName ORDER BY o.OfficeCode;
END //

CREATE PROCEDURE usp_Validate_IsEmployeeMapped_WSA(IN EmployeeID CHAR(36), OUT Result BOOLEAN)
BEGIN
  SET Result = EXISTS (SELECT 1 FROM FMS_WorkstationAllocation wa WHERE wa.EmployeeID = EmployeeID AND wa.IsActive);
END //

CREATE PROCEDURE usp_Get_AssetsManagement(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT a.AssetID, a.AssetCode, a.AssetName, o.OfficeCode, o.OfficeName, a.EmployeeID, e.EmployeeName, a.IsActive
  FROM FMS_AssetsManagement a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID LEFT JOIN EmployeeMaster e ON e.EmployeeID = a.EmployeeID
  WHERE IsHeadOffice OR a.OfficeID = OfficeID OR a.EmployeeID = EmployeeID
  ORDER BY o.OfficeCode, a.AssetCode;
END //

CREATE PROCEDURE usp_FMS_Get_BillRegistration()
BEGIN
  SELECT r.BillRegistrationID, r.OfficeID, o.OfficeCode, o.OfficeName, r.BillTypeID, t.BillType, r.RegistrationNo, r.IsActive
  FROM FMS_BillRegistration r JOIN OfficeMaster o ON o.OfficeID = r.OfficeID JOIN FMS_BillTypeMaster t ON t.BillTypeID = r.BillTypeID
  ORDER BY o.OfficeCode, t.BillType, r.RegistrationNo;
END //

CREATE PROCEDURE usp_FMS_Get_BillEntry()
BEGIN
  SELECT b.BillEntryID, b.BillRegistrationID, o.OfficeCode, o.OfficeName, t.BillType, r.RegistrationNo, b.BillNo, b.BillDate, b.BillAmount
  FROM FMS_BillEntry b JOIN FMS_BillRegistration r ON r.BillRegistrationID = b.BillRegistrationID
    JOIN OfficeMaster o ON o.OfficeID = r.OfficeID JOIN FMS_BillTypeMaster t ON t.BillTypeID = r.BillTypeID
  ORDER BY b.BillDate DESC, o.OfficeCode;
END //

CREATE PROCEDURE usp_Get_OfficeRentManagement()
BEGIN
  SELECT r.OfficeRentID, r.OfficeID, o.OfficeCode, o.OfficeName, r.OwnerName, r.MonthlyRent, r.FromDate, r.ToDate
  FROM FMS_OfficeRentManagement r JOIN OfficeMaster o ON o.OfficeID = r.OfficeID
  ORDER BY o.OfficeCode, r.FromDate;
END //

CREATE PROCEDURE usp_Get_FMS_FMSRequest()
BEGIN
  SELECT q.FMSRequestID, q.OfficeID, o.OfficeCode, o.OfficeName, c.Category, q.RequestDetail, e.EmployeeName AS RequestBy, q.CreatedOn
  FROM FMS_Request q JOIN OfficeMaster o ON o.OfficeID = q.OfficeID JOIN FMS_CategoryMaster c ON c.CategoryID = q.CategoryID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = q.CreatedBy
  ORDER BY q.CreatedOn DESC;
END //

-- Voice of customer: a status update of a known case, logged with its remarks.
CREATE PROCEDURE usp_FMS_Insert_Update_VOC(IN CaseNo VARCHAR(50), IN VOCStatusID CHAR(36), IN Remarks VARCHAR(1000),
  IN CreatedBy CHAR(36), IN AssignTo CHAR(36))
BEGIN
  DECLARE vID CHAR(36);
  DECLARE vAssign CHAR(36) DEFAULT NULLIF(AssignTo, '00000000-0000-0000-0000-000000000000');
  SET vID = (SELECT v.VOCID FROM FMS_VoiceOfCustomer v WHERE v.CaseNo = CaseNo);
  IF vID IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Case number not found !';
  END IF;
  UPDATE FMS_VoiceOfCustomer v SET v.VOCStatusID = VOCStatusID, v.AssignTo = IFNULL(vAssign, v.AssignTo),
    v.ModifiedBy = CreatedBy, v.ModifiedOn = NOW()
  WHERE v.VOCID = vID;
  INSERT INTO FMS_VOCHistory (VOCHistoryID, VOCID, VOCStatusID, AssignTo, Remarks, CreatedBy, CreatedOn)
  VALUES (UUID(), vID, VOCStatusID, vAssign, Remarks, CreatedBy, NOW());
END //

-- Cases assigned to or raised by the employee, with their last remarks.
CREATE PROCEDURE usp_Get_VoiceOfCustomer(IN EmployeeID CHAR(36))
BEGIN
  SELECT v.VOCID, v.CaseNo, o.OfficeCode, o.OfficeName, d.DepartmentName, v.CustomerName, v.Complaint, v.VOCStatusID,
    st.VOCStatus, st.IsClosed, v.AssignTo, a.EmployeeName AS AssignToName, v.CreatedOn,
    (SELECT h.Remarks FROM FMS_VOCHistory h WHERE h.VOCID = v.VOCID ORDER BY h.CreatedOn DESC LIMIT 1) AS LastRemarks
  FROM FMS_VoiceOfCustomer v JOIN OfficeMaster o ON o.OfficeID = v.OfficeID
    JOIN FMS_VOCStatusMaster st ON st.VOCStatusID = v.VOCStatusID
    LEFT JOIN DepartmentMaster d ON d.DepartmentID = v.DepartmentID LEFT JOIN EmployeeMaster a ON a.EmployeeID = v.AssignTo
  WHERE v.AssignTo = EmployeeID OR v.CreatedBy = EmployeeID
  ORDER BY v.CreatedOn DESC;
END //

-- Cases per status: the office's, every office's for a head-office employee.
CREATE PROCEDURE usp_Get_VOCSummary(IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT st.VOCStatusID, st.VOCStatus, COUNT(v.VOCID) AS TotalCases
  FROM FMS_VOCStatusMaster st LEFT JOIN FMS_VoiceOfCustomer v ON v.VOCStatusID = st.VOCStatusID
    AND (v.OfficeID = OfficeID OR EXISTS (SELECT 1 FROM EmployeeMaster me JOIN OfficeMaster mo ON mo.OfficeID = me.OfficeID
      WHERE me.EmployeeID = EmployeeID AND mo.IsHeadOffice))
  GROUP BY st.VOCStatusID, st.VOCStatus ORDER BY st.VOCStatus;
END //

DELIMITER ;
