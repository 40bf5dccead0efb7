-- FMS procedures: masters, their autocomplete lookups and sync, purchase indents and entries, stock.

DELIMITER //

CREATE PROCEDURE usp_FMS_Get_AreaMaster()
BEGIN
  SELECT a.AreaID, a.OfficeID, o.OfficeCode, o.OfficeName, a.AreaName, a.IsActive
  FROM FMS_AreaMaster a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID
  ORDER BY o.OfficeCode, a.AreaName;
END //

CREATE PROCEDURE usp_FMS_Get_WorkstationMaster()
BEGIN
  SELECT w.WorkstationID, w.OfficeID, o.OfficeCode, o.OfficeName, w.WSCode, w.IsActive
  FROM FMS_WorkstationMaster w JOIN OfficeMaster o ON o.OfficeID = w.OfficeID
  ORDER BY o.OfficeCode, w.WSCode;
END //

CREATE PROCEDURE usp_FMS_Get_CategoryMaster()
BEGIN
  SELECT c.CategoryID, c.Category, c.CategoryType, c.IsActive FROM FMS_CategoryMaster c ORDER BY c.Category;
END //

CREATE PROCEDURE usp_FMS_Get_SkillMaster()
BEGIN
  SELECT s.SkillID, s.CategoryID, c.Category, s.SkillName, s.IsActive
  FROM FMS_SkillMaster s JOIN FMS_CategoryMaster c ON c.CategoryID = s.CategoryID
  ORDER BY c.Category, s.SkillName;
END //

CREATE PROCEDURE usp_FMS_Get_AuditChecklistMaster()
BEGIN
  SELECT a.AuditChecklistMasterID, a.CategoryID, c.Category, a.AuditDescription, a.IsSupervisorAudit, a.IsActive
  FROM FMS_AuditChecklistMaster a JOIN FMS_CategoryMaster c ON c.CategoryID = a.CategoryID
  ORDER BY c.Category, a.AuditDescription;
END //

CREATE PROCEDURE usp_FMS_Get_VendorTypeMaster()
BEGIN
  SELECT t.VendorTypeID, t.VendorType, t.IsActive FROM FMS_VendorTypeMaster t ORDER BY t.VendorType;
END //

CREATE PROCEDURE usp_FMS_Get_VendorMaster()
BEGIN
  SELECT v.VendorID, v.VendorCode, v.VendorName, t.VendorType, v.Address1, v.Address2, v.Address3,
    c.CityName, v.Phone, v.GSTNo, v.IsActive
  FROM FMS_VendorMaster v LEFT JOIN FMS_VendorTypeMaster t ON t.VendorTypeID = v.VendorTypeID
    LEFT JOIN CityMaster c ON c.CityID = v.CityID
  ORDER BY v.VendorName;
END //

CREATE PROCEDURE usp_FMS_Get_ItemGroupMaster()
BEGIN
  SELECT g.ItemGroupID, g.ItemGroup, g.IsActive FROM FMS_ItemGroupMaster g ORDER BY g.ItemGroup;
END //

CREATE PROCEDURE usp_FMS_Get_ItemMaster()
BEGIN
  SELECT i.ItemID, i.ItemCode, i.ItemName, g.ItemGroup, i.ItemType, i.ItemMaxPurchaseRate, i.MinimumQty,
    i.IsAllowPurchaseLocally, i.IsGSTApplicable, i.GSTPercentage, i.HSNCode, i.ItemImagePath, i.IsActive
  FROM FMS_ItemMaster i LEFT JOIN FMS_ItemGroupMaster g ON g.ItemGroupID = i.ItemGroupID
  ORDER BY i.ItemName;
END //

CREATE PROCEDURE usp_FMS_Get_BillTypeMaster()
BEGIN
  SELECT b.BillTypeID, b.BillType, b.IsActive FROM FMS_BillTypeMaster b ORDER BY b.BillType;
END //

CREATE PROCEDURE usp_FMS_Get_FMSLibrary()
BEGIN
  SELECT l.FMSLibraryID, l.DocumentType, l.DocumentName, l.FilePath, l.CreatedOn
  FROM FMS_Library l ORDER BY l.DocumentType, l.DocumentName;
END //

CREATE PROCEDURE usp_GET_FMS_Library_DataTypeWise(IN DocumentType VARCHAR(50))
BEGIN
  SELECT l.FMSLibraryID, l.DocumentType, l.DocumentName, l.FilePath, l.CreatedOn
  FROM FMS_Library l WHERE l.DocumentType = DocumentType ORDER BY l.DocumentName;
END //

CREATE PROCEDURE usp_FMS_Get_ComplaintHandlers()
BEGIN
  SELECT h.ComplaintHandlerID, h.DepartmentID, d.DepartmentName, h.EmployeeID, e.EmployeeCode, e.EmployeeName, h.IsActive
  FROM FMS_ComplaintHandlers h JOIN DepartmentMaster d ON d.DepartmentID = h.DepartmentID
    JOIN EmployeeMaster e ON e.EmployeeID = h.EmployeeID
  ORDER BY d.DepartmentName, e.EmployeeName;
END //

CREATE PROCEDURE usp_FMS_Get_VOCStatus()
BEGIN
  SELECT s.VOCStatusID, s.VOCStatus, s.IsForCaseUpdation, s.IsClosed FROM FMS_VOCStatusMaster s ORDER BY s.VOCStatus;
END //

CREATE PROCEDURE usp_FMS_Get_VOCStatus_ForCaseUpdation()
BEGIN
  SELECT s.VOCStatusID, s.VOCStatus FROM FMS_VOCStatusMaster s WHERE s.IsForCaseUpdation ORDER BY s.VOCStatus;
END //

-- A supplier already known by that name is not added again.
CREATE PROCEDURE usp_FMS_Save_Supplier(IN SupplierName VARCHAR(200), IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_SupplierMaster (SupplierID, SupplierName, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
  SELECT UUID(), TRIM(SupplierName), CreatedBy, NOW(), CreatedBy, NOW() FROM DUAL
  WHERE NOT EXISTS (SELECT 1 FROM FMS_SupplierMaster s WHERE s.SupplierName = TRIM(SupplierName));
END //

-- Autocomplete lookups.
CREATE PROCEDURE usp_Help_VendorType(IN prefixtext VARCHAR(100))
BEGIN
  SELECT t.VendorType FROM FMS_VendorTypeMaster t
  WHERE t.IsActive AND t.VendorType LIKE CONCAT(prefixtext, '%') ORDER BY t.VendorType;
END //

CREATE PROCEDURE usp_Help_Vendor(IN prefixtext VARCHAR(100))
BEGIN
  SELECT CONCAT(v.VendorCode, ' ~ ', v.VendorName) FROM FMS_VendorMaster v
  WHERE v.IsActive AND (v.VendorCode LIKE CONCAT(prefixtext, '%') OR v.VendorName LIKE CONCAT(prefixtext, '%'))
  ORDER BY v.VendorName;
END //

CREATE PROCEDURE usp_Help_Category(IN prefixtext VARCHAR(100))
BEGIN
  SELECT c.Category FROM FMS_CategoryMaster c
  WHERE c.IsActive AND c.Category LIKE CONCAT(prefixtext, '%') ORDER BY c.Category;
END //

CREATE PROCEDURE usp_Help_CategorySkill(IN prefixtext VARCHAR(100))
BEGIN
  SELECT c.Category FROM FMS_CategoryMaster c
  WHERE c.IsActive AND c.CategoryType = 'Skill' AND c.Category LIKE CONCAT(prefixtext, '%') ORDER BY c.Category;
END //

CREATE PROCEDURE usp_Help_CategoryAudit(IN prefixtext VARCHAR(100))
BEGIN
  SELECT c.Category FROM FMS_CategoryMaster c
  WHERE c.IsActive AND c.CategoryType = 'Audit' AND c.Category LIKE CONCAT(prefixtext, '%') ORDER BY c.Category;
END //

CREATE PROCEDURE usp_Help_ActivityRecurrence(IN prefixtext VARCHAR(100))
BEGIN
  SELECT r.ActivityRecurrence FROM FMS_ActivityRecurrence r
  WHERE r.ActivityRecurrence LIKE CONCAT(prefixtext, '%') ORDER BY r.ActivityRecurrence;
END //

CREATE PROCEDURE usp_Help_WorkStation_ByOffice(IN prefixtext VARCHAR(100), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT w.WSCode FROM FMS_WorkstationMaster w JOIN OfficeMaster o ON o.OfficeID = w.OfficeID
  WHERE w.IsActive AND o.OfficeCode = OfficeCode AND w.WSCode LIKE CONCAT(prefixtext, '%') ORDER BY w.WSCode;
END //

CREATE PROCEDURE usp_Help_ItemGroup(IN prefixtext VARCHAR(100))
BEGIN
  SELECT g.ItemGroup FROM FMS_ItemGroupMaster g
  WHERE g.IsActive AND g.ItemGroup LIKE CONCAT(prefixtext, '%') ORDER BY g.ItemGroup;
END //

CREATE PROCEDURE usp_Help_Item(IN prefixtext VARCHAR(100))
BEGIN
  SELECT CONCAT(i.ItemCode, ' ~ ', i.ItemName) FROM FMS_ItemMaster i
  WHERE i.IsActive AND (i.ItemCode LIKE CONCAT(prefixtext, '%') OR i.ItemName LIKE CONCAT(prefixtext, '%'))
  ORDER BY i.ItemName;
END //

CREATE PROCEDURE usp_Help_Supplier(IN prefixtext VARCHAR(100))
BEGIN
  SELECT s.SupplierName FROM FMS_SupplierMaster s
  WHERE s.IsActive AND s.SupplierName LIKE CONCAT(prefixtext, '%') ORDER BY s.SupplierName;
END //

-- Auditors mapped to the office or to its parent office.
CREATE PROCEDURE usp_Help_Auditor(IN prefixtext VARCHAR(100), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT DISTINCT CONCAT(e.EmployeeCode, ' ~ ', e.EmployeeName)
  FROM FMS_AuditorMapping m JOIN EmployeeMaster e ON e.EmployeeID = m.EmployeeID
    JOIN OfficeMaster o ON o.OfficeID = m.OfficeID OR o.ParentOfficeID = m.OfficeID
  WHERE e.IsActive AND o.OfficeCode = OfficeCode
    AND (e.EmployeeCode LIKE CONCAT(prefixtext, '%') OR e.EmployeeName LIKE CONCAT(prefixtext, '%'));
END //

CREATE PROCEDURE usp_get_OfficeWiseAreaName(IN prefixtext VARCHAR(100), IN OfficeCode VARCHAR(20))
BEGIN
  SELECT a.AreaName FROM FMS_AreaMaster a JOIN OfficeMaster o ON o.OfficeID = a.OfficeID
  WHERE a.IsActive AND o.OfficeCode = OfficeCode AND a.AreaName LIKE CONCAT(prefixtext, '%') ORDER BY a.AreaName;
END //

CREATE PROCEDURE usp_Help_BillType(IN prefixtext VARCHAR(100))
BEGIN
  SELECT b.BillType FROM FMS_BillTypeMaster b
  WHERE b.IsActive AND b.BillType LIKE CONCAT(prefixtext, '%') ORDER BY b.BillType;
END //

CREATE PROCEDURE usp_Help_Area(IN prefixtext VARCHAR(100))
BEGIN
  SELECT DISTINCT a.AreaName FROM FMS_AreaMaster a
  WHERE a.IsActive AND a.AreaName LIKE CONCAT(prefixtext, '%') ORDER BY a.AreaName;
END //

-- Master sync from the accounting system: insert or update by code; a vendor type or item group
-- not yet known is added.
CREATE PROCEDURE usp_API_VendorMaster(IN VendorType VARCHAR(100), IN VendorCode VARCHAR(50), IN VendorName VARCHAR(200),
  IN Address1 VARCHAR(200), IN Address2 VARCHAR(200), IN Address3 VARCHAR(200), IN City VARCHAR(100),
  IN Phone VARCHAR(50), IN GSTNo VARCHAR(20), IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  DECLARE typeID CHAR(36);
  DECLARE vCity CHAR(36);
  SET vCity = (SELECT c.CityID FROM CityMaster c WHERE c.CityName = City LIMIT 1);
  IF IFNULL(VendorType, '') <> '' THEN
    SET typeID = (SELECT t.VendorTypeID FROM FMS_VendorTypeMaster t WHERE t.VendorType = VendorType);
    IF typeID IS NULL THEN
      SET typeID = UUID();
      INSERT INTO FMS_VendorTypeMaster (VendorTypeID, VendorType, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
      VALUES (typeID, VendorType, EmployeeID, NOW(), EmployeeID, NOW());
    END IF;
  END IF;
  IF EXISTS (SELECT 1 FROM FMS_VendorMaster v WHERE v.VendorCode = VendorCode) THEN
    UPDATE FMS_VendorMaster v SET v.VendorTypeID = typeID, v.VendorName = VendorName, v.Address1 = Address1,
      v.Address2 = Address2, v.Address3 = Address3, v.CityID = vCity, v.Phone = Phone, v.GSTNo = GSTNo,
      v.IsActive = IsActive, v.ModifiedBy = EmployeeID, v.ModifiedOn = NOW()
    WHERE v.VendorCode = VendorCode;
  ELSE
    INSERT INTO FMS_VendorMaster (VendorID, VendorTypeID, VendorCode, VendorName, Address1, Address2, Address3, CityID,
      Phone, GSTNo, IsActive, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
    VALUES (UUID(), typeID, VendorCode, VendorName, Address1, Address2, Address3, vCity,
      Phone, GSTNo, IsActive, EmployeeID, NOW(), EmployeeID, NOW());
  END IF;
END //

CREATE PROCEDURE usp_API_ItemMaster(IN ItemCode VARCHAR(50), IN ItemName VARCHAR(200), IN ItemGroup VARCHAR(100),
  IN ItemType VARCHAR(50), IN ItemMaxPurchaseRate DECIMAL(18,2), IN MinimumQty INT, IN IsAllowPurchaseLocally BOOLEAN,
  IN IsGSTApplicable BOOLEAN, IN GSTPercentage DECIMAL(5,2), IN HSNCode VARCHAR(20), IN ItemImagePath VARCHAR(500),
  IN IsActive BOOLEAN, IN EmployeeID CHAR(36))
BEGIN
  DECLARE groupID CHAR(36);
  IF IFNULL(ItemGroup, '') <> '' THEN
    SET groupID = (SELECT g.ItemGroupID FROM FMS_ItemGroupMaster g WHERE g.ItemGroup = ItemGroup);
    IF groupID IS NULL THEN
      SET groupID = UUID();
      INSERT INTO FMS_ItemGroupMaster (ItemGroupID, ItemGroup, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
      VALUES (groupID, ItemGroup, EmployeeID, NOW(), EmployeeID, NOW());
    END IF;
  END IF;
  IF EXISTS (SELECT 1 FROM FMS_ItemMaster i WHERE i.ItemCode = ItemCode) THEN
    UPDATE FMS_ItemMaster i SET i.ItemGroupID = groupID, i.ItemName = ItemName, i.ItemType = ItemType,
      i.ItemMaxPurchaseRate = ItemMaxPurchaseRate, i.MinimumQty = MinimumQty, i.IsAllowPurchaseLocally = IsAllowPurchaseLocally,
      i.IsGSTApplicable = IsGSTApplicable, i.GSTPercentage = GSTPercentage, i.HSNCode = HSNCode,
      i.ItemImagePath = ItemImagePath, i.IsActive = IsActive, i.ModifiedBy = EmployeeID, i.ModifiedOn = NOW()
    WHERE i.ItemCode = ItemCode;
  ELSE
    INSERT INTO FMS_ItemMaster (ItemID, ItemGroupID, ItemCode, ItemName, ItemType, ItemMaxPurchaseRate, MinimumQty,
      IsAllowPurchaseLocally, IsGSTApplicable, GSTPercentage, HSNCode, ItemImagePath, IsActive, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn)
    VALUES (UUID(), groupID, ItemCode, ItemName, ItemType, ItemMaxPurchaseRate, MinimumQty,
      IsAllowPurchaseLocally, IsGSTApplicable, GSTPercentage, HSNCode, ItemImagePath, IsActive, EmployeeID, NOW(), EmployeeID, NOW());
  END IF;
END //

-- Purchase indents. A summary takes its number once (Result false when it has one already).
CREATE PROCEDURE usp_FMS_Update_PINumber(IN CreatedBy CHAR(36), IN PISummaryID CHAR(36), IN PINumber VARCHAR(50), OUT Result BOOLEAN)
BEGIN
  UPDATE FMS_PISummary s SET s.PINumber = PINumber, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.PISummaryID = PISummaryID AND s.PINumber IS NULL;
  SET Result = ROW_COUNT() > 0;
END //

CREATE PROCEDURE usp_FMS_Update_PIDetail(IN PIDetailID CHAR(36), IN CreatedBy CHAR(36), IN IsApproved BOOLEAN,
  IN IsRejected BOOLEAN, IN ApprovalRemarks VARCHAR(500))
BEGIN
  UPDATE FMS_PIDetail d SET d.IsApproved = IsApproved, d.IsRejected = IsRejected, d.ApprovalRemarks = ApprovalRemarks,
    d.ModifiedBy = CreatedBy, d.ModifiedOn = NOW()
  WHERE d.PIDetailID = PIDetailID;
END //

CREATE PROCEDURE usp_FMS_Update_PISummary(IN PISummaryID CHAR(36), IN CreatedBy CHAR(36), IN IsApproved BOOLEAN,
  IN IsRejected BOOLEAN, IN ApprovalRemarks VARCHAR(500))
BEGIN
  UPDATE FMS_PISummary s SET s.IsApproved = IsApproved, s.IsRejected = IsRejected, s.ApprovalRemarks = ApprovalRemarks,
    s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.PISummaryID = PISummaryID;
END //

CREATE PROCEDURE usp_FMS_Get_PurchaseIndent_Request(IN CreatedBy CHAR(36))
BEGIN
  SELECT s.PISummaryID, s.PINumber, s.PIDate, o.OfficeCode, o.OfficeName, s.Remarks, s.IsApproved, s.IsRejected,
    s.ApprovalRemarks, s.IsPOCompleted,
    CASE WHEN s.IsPOCompleted THEN 'PO Completed' WHEN s.IsRejected THEN 'Rejected' WHEN s.IsApproved THEN 'Approved'
      ELSE 'Pending' END AS Status,
    (SELECT COUNT(*) FROM FMS_PIDetail d WHERE d.PISummaryID = s.PISummaryID) AS TotalItems
  FROM FMS_PISummary s JOIN OfficeMaster o ON o.OfficeID = s.OfficeID
  WHERE s.CreatedBy = CreatedBy ORDER BY s.PIDate DESC, s.PINumber DESC;
END //

-- Numbered indents awaiting approval: those of the office, of every office for a head-office employee.
CREATE PROCEDURE usp_Get_PendingPI(IN OfficeID CHAR(36), IN EmployeeID CHAR(36))
BEGIN
  SELECT s.PISummaryID, s.PINumber, s.PIDate, o.OfficeCode, o.OfficeName, e.EmployeeName AS IndentBy, s.Remarks
  FROM FMS_PISummary s JOIN OfficeMaster o ON o.OfficeID = s.OfficeID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = s.CreatedBy
  WHERE s.PINumber IS NOT NULL AND NOT s.IsApproved AND NOT s.IsRejected
    AND (s.OfficeID = OfficeID OR EXISTS (SELECT 1 FROM EmployeeMaster me JOIN OfficeMaster mo ON mo.OfficeID = me.OfficeID
      WHERE me.EmployeeID = EmployeeID AND mo.IsHeadOffice))
  ORDER BY s.PIDate, s.PINumber;
END //

CREATE PROCEDURE usp_Get_PendingPI_ForApproval(IN PISummaryID CHAR(36))
BEGIN
  SELECT d.PIDetailID, d.PISummaryID, s.PINumber, d.ItemID, i.ItemCode, i.ItemName, d.SupplierID, v.VendorName AS SupplierName,
    d.Quantity, IFNULL(st.BalanceQty, 0) AS StockInHand, d.Remarks
  FROM FMS_PIDetail d JOIN FMS_PISummary s ON s.PISummaryID = d.PISummaryID
    JOIN FMS_ItemMaster i ON i.ItemID = d.ItemID JOIN FMS_VendorMaster v ON v.VendorID = d.SupplierID
    LEFT JOIN FMS_StockInventory st ON st.OfficeID = s.OfficeID AND st.ItemID = d.ItemID
  WHERE d.PISummaryID = PISummaryID AND NOT d.IsApproved AND NOT d.IsRejected
  ORDER BY i.ItemName;
END //

-- A number names an indent ready for purchase entry: approved and not yet fully purchased.
CREATE PROCEDURE usp_ValidatePI_PO(IN PINumber VARCHAR(50), OUT Result BOOLEAN)
BEGIN
  SET Result = EXISTS (SELECT 1 FROM FMS_PISummary s WHERE s.PINumber = PINumber AND s.IsApproved AND NOT s.IsPOCompleted);
END //

-- The raiser's approved indents at the office, one row per vendor that still has items to buy.
CREATE PROCEDURE usp_Get_PendingPI_PurchaseEntry(IN EntryOfficeID CHAR(36), IN CreatedBy CHAR(36))
BEGIN
  SELECT s.PISummaryID, s.PINumber, s.PIDate, d.SupplierID, v.VendorCode AS SupplierCode, v.VendorName AS SupplierName,
    COUNT(*) AS TotalItems
  FROM FMS_PISummary s JOIN FMS_PIDetail d ON d.PISummaryID = s.PISummaryID
    JOIN FMS_VendorMaster v ON v.VendorID = d.SupplierID
  WHERE s.OfficeID = EntryOfficeID AND s.CreatedBy = CreatedBy AND s.IsApproved AND NOT s.IsPOCompleted AND d.IsApproved
    AND NOT EXISTS (SELECT 1 FROM FMS_PODetail p WHERE p.PIDetailID = d.PIDetailID)
  GROUP BY s.PISummaryID, s.PINumber, s.PIDate, d.SupplierID, v.VendorCode, v.VendorName
  ORDER BY s.PIDate, s.PINumber;
END //

CREATE PROCEDURE usp_Get_PendingPI_PurchaseEntry_Detail(IN PISummaryID CHAR(36), IN SupplierID CHAR(36))
BEGIN
  SELECT d.PIDetailID, d.ItemID, i.ItemCode, i.ItemName, d.Quantity, i.ItemMaxPurchaseRate, i.IsGSTApplicable, i.GSTPercentage
  FROM FMS_PIDetail d JOIN FMS_ItemMaster i ON i.ItemID = d.ItemID
  WHERE d.PISummaryID = PISummaryID AND d.SupplierID = SupplierID AND d.IsApproved
    AND NOT EXISTS (SELECT 1 FROM FMS_PODetail p WHERE p.PIDetailID = d.PIDetailID)
  ORDER BY i.ItemName;
END //

CREATE PROCEDURE usp_FMS_Save_PurchaseEntry_Summary(IN POSummaryID CHAR(36), IN PISummaryID CHAR(36), IN EntryOfficeID CHAR(36),
  IN SupplierID CHAR(36), IN PurchaseSupplierID CHAR(36), IN BillNumber VARCHAR(50), IN BillDate DATETIME,
  IN PurchaseDate DATETIME, IN FilePath VARCHAR(500), IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_POSummary (POSummaryID, PISummaryID, EntryOfficeID, SupplierID, PurchaseSupplierID, BillNumber, BillDate,
    PurchaseDate, FilePath, CreatedBy, CreatedOn)
  VALUES (POSummaryID, PISummaryID, EntryOfficeID, SupplierID, NULLIF(PurchaseSupplierID, '00000000-0000-0000-0000-000000000000'),
    BillNumber, BillDate, PurchaseDate, FilePath, CreatedBy, NOW());
END //

CREATE PROCEDURE usp_FMS_Save_PurchaseEntry_Detail(IN POSummaryID CHAR(36), IN PODetailID CHAR(36), IN PIDetailID CHAR(36),
  IN ItemID CHAR(36), IN BuyQuantity INT, IN BuyRate DECIMAL(18,2), IN Remarks VARCHAR(500), IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_PODetail (PODetailID, POSummaryID, PIDetailID, ItemID, BuyQuantity, BuyRate, Remarks, CreatedBy, CreatedOn)
  VALUES (PODetailID, POSummaryID, PIDetailID, ItemID, BuyQuantity, BuyRate, Remarks, CreatedBy, NOW());
END //

-- The indent is PO-completed once every approved item of it has been purchased.
CREATE PROCEDURE usp_FMS_Update_PISummary_IsPOCompleted(IN PISummaryID CHAR(36), IN CreatedBy CHAR(36))
BEGIN
  UPDATE FMS_PISummary s SET s.IsPOCompleted = 1, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.PISummaryID = PISummaryID AND NOT EXISTS (SELECT 1 FROM FMS_PIDetail d WHERE d.PISummaryID = s.PISummaryID
    AND d.IsApproved AND NOT EXISTS (SELECT 1 FROM FMS_PODetail p WHERE p.PIDetailID = d.PIDetailID));
END //

CREATE PROCEDURE usp_Get_PurchaseRegister(IN OfficeCode VARCHAR(20), IN ItemCode VARCHAR(50), IN FromDate DATETIME,
  IN ToDate DATETIME, IN SupplierCode VARCHAR(50))
BEGIN
  SELECT p.PurchaseDate, s.PINumber, o.OfficeCode, o.OfficeName, v.VendorCode AS SupplierCode, v.VendorName AS SupplierName,
    sp.SupplierName AS PurchaseSupplier, p.BillNumber, p.BillDate, i.ItemCode, i.ItemName, d.BuyQuantity, d.BuyRate,
    d.BuyQuantity * d.BuyRate AS Amount, d.Remarks
  FROM FMS_POSummary p JOIN FMS_PODetail d ON d.POSummaryID = p.POSummaryID
    JOIN FMS_PISummary s ON s.PISummaryID = p.PISummaryID JOIN OfficeMaster o ON o.OfficeID = p.EntryOfficeID
    JOIN FMS_VendorMaster v ON v.VendorID = p.SupplierID JOIN FMS_ItemMaster i ON i.ItemID = d.ItemID
    LEFT JOIN FMS_SupplierMaster sp ON sp.SupplierID = p.PurchaseSupplierID
  WHERE DATE(p.PurchaseDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
    AND (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode)
    AND (IFNULL(ItemCode, '') = '' OR i.ItemCode = ItemCode)
    AND (IFNULL(SupplierCode, '') = '' OR v.VendorCode = SupplierCode)
  ORDER BY p.PurchaseDate, s.PINumber, i.ItemName;
END //

-- Stock: a purchase entry raises the office's stock of the item, an issue lowers it and may not
-- take more than is in hand.
CREATE PROCEDURE usp_FMS_Update_StockInventory_PurchaseOrder(IN OfficeID CHAR(36), IN ItemID CHAR(36), IN Qunatity INT, IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_StockInventory (OfficeID, ItemID, BalanceQty, ModifiedBy, ModifiedOn)
  VALUES (OfficeID, ItemID, Qunatity, CreatedBy, NOW())
  ON DUPLICATE KEY UPDATE BalanceQty = FMS_StockInventory.BalanceQty + Qunatity, ModifiedBy = CreatedBy, ModifiedOn = NOW();
END //

CREATE PROCEDURE usp_FMS_Update_StockInventory_StockIssue(IN OfficeID CHAR(36), IN ItemID CHAR(36), IN Qunatity INT, IN CreatedBy CHAR(36))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM FMS_StockInventory s WHERE s.OfficeID = OfficeID AND s.ItemID = ItemID AND s.BalanceQty >= Qunatity) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stock in hand is less than the quantity to issue !';
  END IF;
  UPDATE FMS_StockInventory s SET s.BalanceQty = s.BalanceQty - Qunatity, s.ModifiedBy = CreatedBy, s.ModifiedOn = NOW()
  WHERE s.OfficeID = OfficeID AND s.ItemID = ItemID;
END //

CREATE PROCEDURE usp_FMS_Save_StockIssue(IN EntryOfficeID CHAR(36), IN FromOfficeID CHAR(36), IN ToOfficeID CHAR(36),
  IN IssueTo VARCHAR(20), IN IssueToID CHAR(36), IN IssueDate DATETIME, IN ItemID CHAR(36), IN Qunatity INT,
  IN Remarks VARCHAR(500), IN CreatedBy CHAR(36))
BEGIN
  INSERT INTO FMS_StockIssue (StockIssueID, EntryOfficeID, FromOfficeID, ToOfficeID, IssueTo, IssueToID, IssueDate, ItemID,
    Quantity, Remarks, CreatedBy, CreatedOn)
  VALUES (UUID(), EntryOfficeID, FromOfficeID, NULLIF(ToOfficeID, '00000000-0000-0000-0000-000000000000'), IssueTo,
    NULLIF(IssueToID, '00000000-0000-0000-0000-000000000000'), IssueDate, ItemID, Qunatity, Remarks, CreatedBy, NOW());
END //

CREATE PROCEDURE usp_FMS_Get_BalanceQty(IN OfficeID CHAR(36), IN ItemID CHAR(36))
BEGIN
  SELECT s.BalanceQty AS QuantityAllowedForUse FROM FMS_StockInventory s WHERE s.OfficeID = OfficeID AND s.ItemID = ItemID;
END //

-- Issue rows with what they were issued to: an employee's or an office's name.
CREATE PROCEDURE usp_FMS_StockIssueRows(IN OfficeID CHAR(36), IN CreatedBy CHAR(36), IN AllOffices BOOLEAN,
  IN OfficeCode VARCHAR(20), IN ItemCode VARCHAR(50), IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
  SELECT si.StockIssueID, si.IssueDate, f.OfficeCode AS FromOfficeCode, f.OfficeName AS FromOfficeName,
    t.OfficeName AS ToOfficeName, si.IssueTo, COALESCE(e.EmployeeName, io.OfficeName) AS IssueToName,
    i.ItemCode, i.ItemName, si.Quantity, si.Remarks
  FROM FMS_StockIssue si JOIN OfficeMaster f ON f.OfficeID = si.FromOfficeID JOIN FMS_ItemMaster i ON i.ItemID = si.ItemID
    LEFT JOIN OfficeMaster t ON t.OfficeID = si.ToOfficeID
    LEFT JOIN EmployeeMaster e ON e.EmployeeID = si.IssueToID LEFT JOIN OfficeMaster io ON io.OfficeID = si.IssueToID
  WHERE DATE(si.IssueDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
    AND (AllOffices OR (si.EntryOfficeID = OfficeID AND si.CreatedBy = CreatedBy))
    AND (IFNULL(OfficeCode, '') = '' OR f.OfficeCode = OfficeCode)
    AND (IFNULL(ItemCode, '') = '' OR i.ItemCode = ItemCode)
  ORDER BY si.IssueDate, i.ItemName;
END //

-- The day's issues entered at the office by the employee, every office's for the head office.
CREATE PROCEDURE usp_FMS_Get_StockIssue_CurrentDate(IN EntryOfficeID CHAR(36), IN CreatedBy CHAR(36), IN IsHeadOffice BOOLEAN)
BEGIN
  CALL usp_FMS_StockIssueRows(EntryOfficeID, CreatedBy, IsHeadOffice, NULL, NULL, CURDATE(), CURDATE());
END //

CREATE PROCEDURE usp_FMS_Get_StockIssue_Report(IN OfficeCode VARCHAR(20), IN ItemCode VARCHAR(50), IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
  CALL usp_FMS_StockIssueRows(NULL, NULL, 1, OfficeCode, ItemCode, FromDate, ToDate);
END //

CREATE PROCEDURE usp_Get_ItemInventory(IN OfficeCode VARCHAR(20), IN ItemCode VARCHAR(50))
BEGIN
  SELECT o.OfficeCode, o.OfficeName, g.ItemGroup, i.ItemCode, i.ItemName, i.MinimumQty, s.BalanceQty
  FROM FMS_StockInventory s JOIN OfficeMaster o ON o.OfficeID = s.OfficeID JOIN FMS_ItemMaster i ON i.ItemID = s.ItemID
    LEFT JOIN FMS_ItemGroupMaster g ON g.ItemGroupID = i.ItemGroupID
  WHERE (IFNULL(OfficeCode, '') = '' OR o.OfficeCode = OfficeCode) AND (IFNULL(ItemCode, '') = '' OR i.ItemCode = ItemCode)
  ORDER BY o.OfficeCode, i.ItemName;
END //

DELIMITER ;
