-- EMS procedures. Where a caller passes (EmployeeID, OfficeID, IsHeadOffice) the list holds what
-- the signed-in employee may see: every office's rows at the head office, otherwise the rows of
-- his office and his own.

DELIMITER //

-- Master sync from the accounting system -------------------------------------------------------

-- Every head goes inactive; the heads the sync sends next come back with their own flag.
CREATE PROCEDURE usp_API_ReimbursentHeadDeactive()
BEGIN
  UPDATE EMS_ReImbursementMaster h SET h.IsActive = 0;
END //

CREATE PROCEDURE usp_API_ReimbursentHead(IN Code VARCHAR(20), IN Description VARCHAR(200),
  IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  INSERT INTO EMS_ReImbursementMaster (HeadID, HeadCode, HeadName, IsActive, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
  VALUES (UUID(), Code, Description, IsActive, EmployeeID, NOW(), EmployeeID, NOW())
  ON DUPLICATE KEY UPDATE EMS_ReImbursementMaster.HeadName = Description, EMS_ReImbursementMaster.IsActive = IsActive,
    EMS_ReImbursementMaster.ModifiedBy = EmployeeID, EMS_ReImbursementMaster.ModifiedOn = NOW();
END //

-- An employee's amount for a head; a code that names no employee or no head is skipped.
CREATE PROCEDURE usp_API_EmployeeWiseReimbursentHead(IN EmpCode VARCHAR(20), IN HeadCode VARCHAR(20),
  IN Description VARCHAR(200), IN PayStructureDate DATETIME, IN Amount VARCHAR(30), IN EffectiveDate DATETIME,
  IN CreatedBy CHAR(36))
BEGIN
  DECLARE amt DECIMAL(18,2) DEFAULT IFNULL(CAST(NULLIF(TRIM(Amount), '') AS DECIMAL(18,2)), 0);
  INSERT INTO EMS_EmployeeWiseReImbursementHead (EmployeeWiseHeadID, EmployeeID, HeadID, Description,
    PayStructureDate, Amount, EffectiveDate, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
  SELECT UUID(), e.EmployeeID, h.HeadID, Description, PayStructureDate, amt, EffectiveDate, CreatedBy, NOW(), CreatedBy, NOW()
  FROM EmployeeMaster e JOIN EMS_ReImbursementMaster h ON h.HeadCode = HeadCode
  WHERE e.EmployeeCode = EmpCode
  ON DUPLICATE KEY UPDATE EMS_EmployeeWiseReImbursementHead.Description = Description,
    EMS_EmployeeWiseReImbursementHead.PayStructureDate = PayStructureDate, EMS_EmployeeWiseReImbursementHead.Amount = amt,
    EMS_EmployeeWiseReImbursementHead.EffectiveDate = EffectiveDate,
    EMS_EmployeeWiseReImbursementHead.ModifiedBy = CreatedBy, EMS_EmployeeWiseReImbursementHead.ModifiedOn = NOW();
END //

-- Reimbursements ------------------------------------------------------------------------------

CREATE PROCEDURE usp_EMS_Get_ReImbursementMaster()
BEGIN
  SELECT h.HeadID, h.HeadCode, h.HeadName, h.IsActive FROM EMS_ReImbursementMaster h ORDER BY h.HeadCode;
END //

CREATE PROCEDURE usp_Get_EmployeeWiseHeadAmount(IN EmployeeID CHAR(36), IN HeadID CHAR(36))
BEGIN
  SELECT ew.Amount FROM EMS_EmployeeWiseReImbursementHead ew
  WHERE ew.EmployeeID = EmployeeID AND ew.HeadID = HeadID;
END //

CREATE PROCEDURE usp_EMS_Get_EmployeeWiseReImbursementHead(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT ew.EmployeeWiseHeadID, e.EmployeeID, e.EmployeeCode, e.EmployeeName, h.HeadID, h.HeadCode, h.HeadName,
    ew.Description, ew.PayStructureDate, ew.Amount, ew.EffectiveDate
  FROM EMS_EmployeeWiseReImbursementHead ew
  JOIN EmployeeMaster e ON e.EmployeeID = ew.EmployeeID
  JOIN EMS_ReImbursementMaster h ON h.HeadID = ew.HeadID
  WHERE IsHeadOffice OR e.OfficeID = OfficeID OR e.EmployeeID = EmployeeID
  ORDER BY e.EmployeeCode, h.HeadCode;
END //

-- Per head of the employee: the amount, what his claims came to, and the balance.
CREATE PROCEDURE usp_Get_EmployeeWiseTotalReImbursement(IN EmployeeID CHAR(36))
BEGIN
  SELECT h.HeadID, h.HeadCode, h.HeadName, ew.Amount,
    IFNULL(SUM(c.ClaimAmount), 0) AS ClaimAmount, ew.Amount - IFNULL(SUM(c.ClaimAmount), 0) AS BalanceAmount
  FROM EMS_EmployeeWiseReImbursementHead ew
  JOIN EMS_ReImbursementMaster h ON h.HeadID = ew.HeadID
  LEFT JOIN EMS_ReImbursementClaim c ON c.EmployeeID = ew.EmployeeID AND c.HeadID = ew.HeadID
  WHERE ew.EmployeeID = EmployeeID
  GROUP BY h.HeadID, h.HeadCode, h.HeadName, ew.Amount
  ORDER BY h.HeadCode;
END //

CREATE PROCEDURE usp_Save_ReimbursentClaim(IN EmployeeID CHAR(36), IN Month INT, IN Year INT, IN HeadID CHAR(36),
  IN EligibleAmount DOUBLE, IN BillNo VARCHAR(50), IN BillDate DATETIME, IN BillAmount DOUBLE, IN ClaimAmount DOUBLE,
  IN Remarks VARCHAR(500), IN DocumentPath VARCHAR(500), IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO EMS_ReImbursementClaim (ReImbursementClaimID, EmployeeID, Month, Year, HeadID, EligibleAmount, BillNo,
    BillDate, BillAmount, ClaimAmount, Remarks, DocumentPath, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
  VALUES (UUID(), EmployeeID, Month, Year, HeadID, EligibleAmount, BillNo, BillDate, BillAmount, ClaimAmount, Remarks,
    DocumentPath, CreatedBy, NOW(), CreatedBy, NOW());
END //

CREATE PROCEDURE usp_EMS_Get_ReImbursementClaim(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT c.ReImbursementClaimID, e.EmployeeID, e.EmployeeCode, e.EmployeeName, c.Month, c.Year, h.HeadID, h.HeadCode,
    h.HeadName, c.EligibleAmount, c.BillNo, c.BillDate, c.BillAmount, c.ClaimAmount, c.Remarks, c.DocumentPath
  FROM EMS_ReImbursementClaim c
  JOIN EmployeeMaster e ON e.EmployeeID = c.EmployeeID
  JOIN EMS_ReImbursementMaster h ON h.HeadID = c.HeadID
  WHERE IsHeadOffice OR e.OfficeID = OfficeID OR e.EmployeeID = EmployeeID
  ORDER BY c.Year DESC, c.Month DESC, e.EmployeeCode, c.BillDate;
END //

-- Claims with a bill date in the range (both days included); an empty office or employee code
-- means all.
CREATE PROCEDURE usp_Get_FlexiReImbursementReport(IN OfficeCode VARCHAR(20), IN EmployeeCode VARCHAR(20),
  IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
  SELECT o.OfficeCode, o.OfficeName, e.EmployeeCode, e.EmployeeName, h.HeadCode, h.HeadName, c.Month, c.Year,
    c.BillNo, c.BillDate, c.EligibleAmount, c.BillAmount, c.ClaimAmount, c.Remarks
  FROM EMS_ReImbursementClaim c
  JOIN EmployeeMaster e ON e.EmployeeID = c.EmployeeID
  JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  JOIN EMS_ReImbursementMaster h ON h.HeadID = c.HeadID
  WHERE IFNULL(OfficeCode, '') IN ('', o.OfficeCode) AND IFNULL(EmployeeCode, '') IN ('', e.EmployeeCode)
    AND DATE(c.BillDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
  ORDER BY o.OfficeCode, e.EmployeeCode, c.BillDate;
END //

CREATE PROCEDURE usp_Help_HeadName(IN prefixtext VARCHAR(200), IN EmployeeCode VARCHAR(20))
BEGIN
  SELECT CONCAT(h.HeadCode, ' ~ ', h.HeadName) AS HeadName
  FROM EMS_EmployeeWiseReImbursementHead ew
  JOIN EmployeeMaster e ON e.EmployeeID = ew.EmployeeID
  JOIN EMS_ReImbursementMaster h ON h.HeadID = ew.HeadID
  WHERE e.EmployeeCode = EmployeeCode AND h.IsActive
    AND (h.HeadCode LIKE CONCAT(prefixtext, '%') OR h.HeadName LIKE CONCAT(prefixtext, '%'))
  ORDER BY h.HeadCode;
END //

-- Transport modes -----------------------------------------------------------------------------

CREATE PROCEDURE usp_EMS_Get_TransportModeMaster()
BEGIN
  SELECT t.TransportModeID, t.TransportModeCode, t.TransportModeName, t.RatePerKM, t.IsActive
  FROM EMS_TransportModeMaster t ORDER BY t.TransportModeCode;
END //

CREATE PROCEDURE usp_EMS_Get_TransportModeCodeName()
BEGIN
  SELECT t.TransportModeID, CONCAT(t.TransportModeCode, ' ~ ', t.TransportModeName) AS TransportModeCodeName
  FROM EMS_TransportModeMaster t WHERE t.IsActive ORDER BY t.TransportModeCode;
END //

CREATE PROCEDURE usp_GET_TransportModeWiseRatePerKM(IN TransportModeCode VARCHAR(20))
BEGIN
  SELECT t.TransportModeID, t.TransportModeCode, t.TransportModeName, t.RatePerKM
  FROM EMS_TransportModeMaster t WHERE t.TransportModeCode = TransportModeCode;
END //

CREATE PROCEDURE usp_Help_TransportMode(IN prefixtext VARCHAR(200))
BEGIN
  SELECT CONCAT(t.TransportModeCode, ' ~ ', t.TransportModeName) AS TransportMode
  FROM EMS_TransportModeMaster t
  WHERE t.IsActive AND (t.TransportModeCode LIKE CONCAT(prefixtext, '%') OR t.TransportModeName LIKE CONCAT(prefixtext, '%'))
  ORDER BY t.TransportModeCode;
END //

-- Every designation's active modes.
CREATE PROCEDURE usp_EMS_Get_DesignationWiseTransportMode()
BEGIN
  SELECT dt.DesignationWiseTransportModeID, d.DesignationID, d.DesignationCode, d.DesignationName,
    t.TransportModeID, t.TransportModeCode, t.TransportModeName, t.RatePerKM
  FROM EMS_DesignationWiseTransportMode dt
  JOIN DesignationMaster d ON d.DesignationID = dt.DesignationID
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = dt.TransportModeID
  WHERE dt.IsActive
  ORDER BY d.DesignationName, t.TransportModeCode;
END //

-- The designation's modes, active or not.
CREATE PROCEDURE usp_EMS_Get_DesignationIDWiseTransportMode(IN DesignationID CHAR(36))
BEGIN
  SELECT dt.DesignationWiseTransportModeID, t.TransportModeID, t.TransportModeCode, t.TransportModeName, t.RatePerKM, dt.IsActive
  FROM EMS_DesignationWiseTransportMode dt
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = dt.TransportModeID
  WHERE dt.DesignationID = DesignationID
  ORDER BY t.TransportModeCode;
END //

-- Result: the designation already has transport modes (so the page updates rather than adds).
CREATE PROCEDURE usp_Validate_DesignationWiseTranspostMode(IN DesignationID CHAR(36), OUT Result BOOLEAN)
BEGIN
  SET Result = EXISTS (SELECT 1 FROM EMS_DesignationWiseTransportMode dt WHERE dt.DesignationID = DesignationID);
END //

CREATE PROCEDURE usp_Save_DesignationWiseTranspostMode(IN DesignationID CHAR(36), IN TransportModeID CHAR(36),
  IN IsActive BOOLEAN, IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO EMS_DesignationWiseTransportMode (DesignationWiseTransportModeID, DesignationID, TransportModeID, IsActive,
    CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
  VALUES (UUID(), DesignationID, TransportModeID, IsActive, CreatedBy, NOW(), CreatedBy, NOW())
  ON DUPLICATE KEY UPDATE EMS_DesignationWiseTransportMode.IsActive = IsActive,
    EMS_DesignationWiseTransportMode.ModifiedBy = CreatedBy, EMS_DesignationWiseTransportMode.ModifiedOn = NOW();
END //

CREATE PROCEDURE usp_Delete_DesignationWiseTranspostMode(IN DesignationID CHAR(36))
BEGIN
  DELETE dt FROM EMS_DesignationWiseTransportMode dt WHERE dt.DesignationID = DesignationID;
END //

-- Every mode of the designation goes inactive; the page then saves the modes it keeps.
CREATE PROCEDURE usp_Update_DesignationWiseTranspostMode(IN DesignationID CHAR(36), IN ModifiedBy CHAR(36))
BEGIN
  UPDATE EMS_DesignationWiseTransportMode dt SET dt.IsActive = 0, dt.ModifiedBy = ModifiedBy, dt.ModifiedOn = NOW()
  WHERE dt.DesignationID = DesignationID;
END //

-- Document numbers: a summary row takes its number once; Result is false when no unnumbered
-- row has that ID.
CREATE PROCEDURE usp_EMS_Update_ConveyanceVoucherNumber(IN CreatedBy CHAR(36), IN ConveyanceVoucherSummaryID CHAR(36),
  IN ConveyanceVoucherNumber VARCHAR(30), OUT Result BOOLEAN)
BEGIN
  UPDATE EMS_ConveyanceVoucherSummary s
  SET s.ConveyanceVoucherNumber = ConveyanceVoucherNumber, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.ConveyanceVoucherSummaryID = ConveyanceVoucherSummaryID AND s.ConveyanceVoucherNumber IS NULL;
  SET Result = ROW_COUNT() > 0;
END //

CREATE PROCEDURE usp_EMS_Update_TourPlanNumber(IN CreatedBy CHAR(36), IN TourPlanSummaryID CHAR(36),
  IN TourPlanNumber VARCHAR(30), OUT Result BOOLEAN)
BEGIN
  UPDATE EMS_TourPlanSummary s
  SET s.TourPlanNumber = TourPlanNumber, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.TourPlanSummaryID = TourPlanSummaryID AND s.TourPlanNumber IS NULL;
  SET Result = ROW_COUNT() > 0;
END //

CREATE PROCEDURE usp_EMS_Update_TravellingVoucherNumber(IN CreatedBy CHAR(36), IN TravellingVoucherSummaryID CHAR(36),
  IN TravellingVoucherNumber VARCHAR(30), OUT Result BOOLEAN)
BEGIN
  UPDATE EMS_TravellingVoucherSummary s
  SET s.TravellingVoucherNumber = TravellingVoucherNumber, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.TravellingVoucherSummaryID = TravellingVoucherSummaryID AND s.TravellingVoucherNumber IS NULL;
  SET Result = ROW_COUNT() > 0;
END //

-- Finance employees ---------------------------------------------------------------------------

-- The finance mappings the signed-in employee may see.
CREATE PROCEDURE usp_GET_EMS_FinanceEmployee(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT f.FinanceEmployeeID, e.EmployeeID, e.EmployeeCode, e.EmployeeName, o.OfficeID, o.OfficeCode, o.OfficeName, f.IsActive
  FROM EMS_FinanceEmployee f
  JOIN EmployeeMaster e ON e.EmployeeID = f.EmployeeID
  JOIN OfficeMaster o ON o.OfficeID = f.OfficeID
  WHERE IsHeadOffice OR f.OfficeID = OfficeID OR f.EmployeeID = EmployeeID
  ORDER BY o.OfficeCode, e.EmployeeCode;
END //

-- The active finance employees who pass the office's vouchers (any office's at the head office),
-- but not the signed-in employee himself: whom he may send a voucher to.
CREATE PROCEDURE usp_GET_FinanceEmployee(IN EmployeeID CHAR(36), IN OfficeID CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  SELECT DISTINCT e.EmployeeID, e.EmployeeCode, e.EmployeeName, e.EmailID, e.MobileNo
  FROM EMS_FinanceEmployee f
  JOIN EmployeeMaster e ON e.EmployeeID = f.EmployeeID
  WHERE f.IsActive AND e.IsActive AND (IsHeadOffice OR f.OfficeID = OfficeID) AND e.EmployeeID <> EmployeeID
  ORDER BY e.EmployeeCode;
END //

-- Conveyance vouchers -------------------------------------------------------------------------

-- The employee's voucher lines, newest voucher first.
CREATE PROCEDURE usp_GET_ConveyanceVoucher(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.ConveyanceVoucherSummaryID, s.ConveyanceVoucherNumber, s.VoucherDate, d.ConveyanceVoucherDetailID, d.TravelDate,
    d.FromPlace, d.ToPlace, t.TransportModeCode, t.TransportModeName, d.Distance, d.Amount, d.Remarks
  FROM EMS_ConveyanceVoucherSummary s
  JOIN EMS_ConveyanceVoucherDetail d ON d.ConveyanceVoucherSummaryID = s.ConveyanceVoucherSummaryID
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE s.EmployeeID = EmployeeID
  ORDER BY s.VoucherDate DESC, s.ConveyanceVoucherNumber, d.TravelDate;
END //

-- One row a voucher of the employee, with its totals.
CREATE PROCEDURE usp_GET_ConveyanceVoucherSummary(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.ConveyanceVoucherSummaryID, s.ConveyanceVoucherNumber, s.VoucherDate, s.Remarks,
    IFNULL(SUM(d.Distance), 0) AS TotalDistance, IFNULL(SUM(d.Amount), 0) AS TotalAmount
  FROM EMS_ConveyanceVoucherSummary s
  LEFT JOIN EMS_ConveyanceVoucherDetail d ON d.ConveyanceVoucherSummaryID = s.ConveyanceVoucherSummaryID
  WHERE s.EmployeeID = EmployeeID
  GROUP BY s.ConveyanceVoucherSummaryID, s.ConveyanceVoucherNumber, s.VoucherDate, s.Remarks
  ORDER BY s.VoucherDate DESC, s.ConveyanceVoucherNumber;
END //

CREATE PROCEDURE usp_GET_ConveyanceVoucherDetail(IN ConveyanceVoucherSummeryID CHAR(36))
BEGIN
  SELECT d.ConveyanceVoucherDetailID, d.TravelDate, d.FromPlace, d.ToPlace, t.TransportModeID, t.TransportModeCode,
    t.TransportModeName, d.Distance, d.Amount, d.Remarks
  FROM EMS_ConveyanceVoucherDetail d
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE d.ConveyanceVoucherSummaryID = ConveyanceVoucherSummeryID
  ORDER BY d.TravelDate;
END //

-- The numbered vouchers of the offices that the finance employee passes.
CREATE PROCEDURE usp_GET_ConveyanceVoucherSummaryForFinance(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.ConveyanceVoucherSummaryID, s.ConveyanceVoucherNumber, s.VoucherDate, e.EmployeeCode, e.EmployeeName,
    o.OfficeCode, o.OfficeName, s.Remarks, IFNULL(SUM(d.Distance), 0) AS TotalDistance, IFNULL(SUM(d.Amount), 0) AS TotalAmount
  FROM EMS_ConveyanceVoucherSummary s
  JOIN EmployeeMaster e ON e.EmployeeID = s.EmployeeID
  JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  JOIN EMS_FinanceEmployee f ON f.OfficeID = e.OfficeID AND f.EmployeeID = EmployeeID AND f.IsActive
  LEFT JOIN EMS_ConveyanceVoucherDetail d ON d.ConveyanceVoucherSummaryID = s.ConveyanceVoucherSummaryID
  WHERE s.ConveyanceVoucherNumber IS NOT NULL
  GROUP BY s.ConveyanceVoucherSummaryID, s.ConveyanceVoucherNumber, s.VoucherDate, e.EmployeeCode, e.EmployeeName,
    o.OfficeCode, o.OfficeName, s.Remarks
  ORDER BY s.VoucherDate DESC, s.ConveyanceVoucherNumber;
END //

-- The lines with what the mode's rate allows for the distance (EligibleAmount).
CREATE PROCEDURE usp_GET_ConveyanceVoucherDetailForFinance(IN ConveyanceVoucherSummeryID CHAR(36))
BEGIN
  SELECT s.ConveyanceVoucherNumber, e.EmployeeCode, e.EmployeeName, d.ConveyanceVoucherDetailID, d.TravelDate,
    d.FromPlace, d.ToPlace, t.TransportModeCode, t.TransportModeName, d.Distance, t.RatePerKM,
    ROUND(d.Distance * t.RatePerKM, 2) AS EligibleAmount, d.Amount, d.Remarks
  FROM EMS_ConveyanceVoucherDetail d
  JOIN EMS_ConveyanceVoucherSummary s ON s.ConveyanceVoucherSummaryID = d.ConveyanceVoucherSummaryID
  JOIN EmployeeMaster e ON e.EmployeeID = s.EmployeeID
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE d.ConveyanceVoucherSummaryID = ConveyanceVoucherSummeryID
  ORDER BY d.TravelDate;
END //

-- Tour plans ----------------------------------------------------------------------------------

CREATE PROCEDURE usp_GET_PurposeMaster()
BEGIN
  SELECT p.PurposeID, p.PurposeName, p.IsActive FROM EMS_PurposeMaster p ORDER BY p.PurposeName;
END //

CREATE PROCEDURE usp_Help_Purpose(IN prefixtext VARCHAR(200))
BEGIN
  SELECT p.PurposeName FROM EMS_PurposeMaster p
  WHERE p.IsActive AND p.PurposeName LIKE CONCAT(prefixtext, '%') ORDER BY p.PurposeName;
END //

-- The employee's tour plan lines, newest plan first.
CREATE PROCEDURE usp_GET_TourPlan(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.TourPlanSummaryID, s.TourPlanNumber, p.PurposeName, s.FromDate, s.ToDate, d.TourPlanDetailID, d.TravelDate,
    d.FromPlace, d.ToPlace, t.TransportModeCode, t.TransportModeName, d.Remarks
  FROM EMS_TourPlanSummary s
  JOIN EMS_PurposeMaster p ON p.PurposeID = s.PurposeID
  JOIN EMS_TourPlanDetail d ON d.TourPlanSummaryID = s.TourPlanSummaryID
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE s.EmployeeID = EmployeeID
  ORDER BY s.FromDate DESC, s.TourPlanNumber, d.TravelDate;
END //

CREATE PROCEDURE usp_GET_TourPlanSummary(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.TourPlanSummaryID, s.TourPlanNumber, p.PurposeID, p.PurposeName, s.FromDate, s.ToDate, s.Remarks
  FROM EMS_TourPlanSummary s
  JOIN EMS_PurposeMaster p ON p.PurposeID = s.PurposeID
  WHERE s.EmployeeID = EmployeeID
  ORDER BY s.FromDate DESC, s.TourPlanNumber;
END //

-- What the travel desk books: the plan's journeys with the traveller's contact.
CREATE PROCEDURE usp_GET_TourPlanDetailForTravelDesk(IN TourPlanSummeryID CHAR(36))
BEGIN
  SELECT s.TourPlanNumber, e.EmployeeCode, e.EmployeeName, e.MobileNo, e.EmailID, p.PurposeName, d.TourPlanDetailID,
    d.TravelDate, d.FromPlace, d.ToPlace, t.TransportModeCode, t.TransportModeName, d.Remarks
  FROM EMS_TourPlanDetail d
  JOIN EMS_TourPlanSummary s ON s.TourPlanSummaryID = d.TourPlanSummaryID
  JOIN EmployeeMaster e ON e.EmployeeID = s.EmployeeID
  JOIN EMS_PurposeMaster p ON p.PurposeID = s.PurposeID
  JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE d.TourPlanSummaryID = TourPlanSummeryID
  ORDER BY d.TravelDate;
END //

-- Travelling vouchers -------------------------------------------------------------------------

CREATE PROCEDURE usp_GET_TravellingVoucher(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.TravellingVoucherSummaryID, s.TravellingVoucherNumber, s.VoucherDate, tp.TourPlanNumber,
    d.TravellingVoucherDetailID, d.ExpenseDate, d.Particulars, t.TransportModeCode, t.TransportModeName, d.Amount, d.Remarks
  FROM EMS_TravellingVoucherSummary s
  JOIN EMS_TravellingVoucherDetail d ON d.TravellingVoucherSummaryID = s.TravellingVoucherSummaryID
  LEFT JOIN EMS_TourPlanSummary tp ON tp.TourPlanSummaryID = s.TourPlanSummaryID
  LEFT JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE s.EmployeeID = EmployeeID
  ORDER BY s.VoucherDate DESC, s.TravellingVoucherNumber, d.ExpenseDate;
END //

CREATE PROCEDURE usp_GET_TravellingVoucherSummary(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.TravellingVoucherSummaryID, s.TravellingVoucherNumber, s.VoucherDate, tp.TourPlanNumber, s.Remarks,
    IFNULL(SUM(d.Amount), 0) AS TotalAmount
  FROM EMS_TravellingVoucherSummary s
  LEFT JOIN EMS_TourPlanSummary tp ON tp.TourPlanSummaryID = s.TourPlanSummaryID
  LEFT JOIN EMS_TravellingVoucherDetail d ON d.TravellingVoucherSummaryID = s.TravellingVoucherSummaryID
  WHERE s.EmployeeID = EmployeeID
  GROUP BY s.TravellingVoucherSummaryID, s.TravellingVoucherNumber, s.VoucherDate, tp.TourPlanNumber, s.Remarks
  ORDER BY s.VoucherDate DESC, s.TravellingVoucherNumber;
END //

CREATE PROCEDURE usp_GET_TravellingVoucherDetail(IN TravellingVoucherSummeryID CHAR(36))
BEGIN
  SELECT d.TravellingVoucherDetailID, d.ExpenseDate, d.Particulars, t.TransportModeID, t.TransportModeCode,
    t.TransportModeName, d.Amount, d.Remarks
  FROM EMS_TravellingVoucherDetail d
  LEFT JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE d.TravellingVoucherSummaryID = TravellingVoucherSummeryID
  ORDER BY d.ExpenseDate;
END //

CREATE PROCEDURE usp_GET_TravellingVoucherSummaryForFinance(IN EmployeeID CHAR(36))
BEGIN
  SELECT s.TravellingVoucherSummaryID, s.TravellingVoucherNumber, s.VoucherDate, tp.TourPlanNumber, e.EmployeeCode,
    e.EmployeeName, o.OfficeCode, o.OfficeName, s.Remarks, IFNULL(SUM(d.Amount), 0) AS TotalAmount
  FROM EMS_TravellingVoucherSummary s
  JOIN EmployeeMaster e ON e.EmployeeID = s.EmployeeID
  JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
  JOIN EMS_FinanceEmployee f ON f.OfficeID = e.OfficeID AND f.EmployeeID = EmployeeID AND f.IsActive
  LEFT JOIN EMS_TourPlanSummary tp ON tp.TourPlanSummaryID = s.TourPlanSummaryID
  LEFT JOIN EMS_TravellingVoucherDetail d ON d.TravellingVoucherSummaryID = s.TravellingVoucherSummaryID
  WHERE s.TravellingVoucherNumber IS NOT NULL
  GROUP BY s.TravellingVoucherSummaryID, s.TravellingVoucherNumber, s.VoucherDate, tp.TourPlanNumber, e.EmployeeCode,
    e.EmployeeName, o.OfficeCode, o.OfficeName, s.Remarks
  ORDER BY s.VoucherDate DESC, s.TravellingVoucherNumber;
END //

CREATE PROCEDURE usp_GET_TravellingVoucherDetailForFinance(IN TravellingVoucherSummeryID CHAR(36))
BEGIN
  SELECT s.TravellingVoucherNumber, e.EmployeeCode, e.EmployeeName, tp.TourPlanNumber, d.TravellingVoucherDetailID,
    d.ExpenseDate, d.Particulars, t.TransportModeCode, t.TransportModeName, d.Amount, d.Remarks
  FROM EMS_TravellingVoucherDetail d
  JOIN EMS_TravellingVoucherSummary s ON s.TravellingVoucherSummaryID = d.TravellingVoucherSummaryID
  JOIN EmployeeMaster e ON e.EmployeeID = s.EmployeeID
  LEFT JOIN EMS_TourPlanSummary tp ON tp.TourPlanSummaryID = s.TourPlanSummaryID
  LEFT JOIN EMS_TransportModeMaster t ON t.TransportModeID = d.TransportModeID
  WHERE d.TravellingVoucherSummaryID = TravellingVoucherSummeryID
  ORDER BY d.ExpenseDate;
END //

DELIMITER ;
