-- The example's sign-in: one company, two offices, a role with two menus and its employee
-- (login admin, password admin123).
INSERT INTO CompanyMaster (CompanyID, CompanyName) VALUES ('6f1c2a10-0000-4000-8000-000000000001', 'Example Company');
INSERT INTO OfficeMaster (OfficeID, OfficeCode, OfficeName, CompanyID, IsHeadOffice) VALUES
  ('6f1c2a10-0000-4000-8000-000000000002', 'HO', 'Head Office', '6f1c2a10-0000-4000-8000-000000000001', 1),
  ('6f1c2a10-0000-4000-8000-000000000003', 'HYD', 'Hyderabad Branch', '6f1c2a10-0000-4000-8000-000000000001', 0);
UPDATE OfficeMaster SET ParentOfficeID = '6f1c2a10-0000-4000-8000-000000000002' WHERE OfficeCode = 'HYD';
INSERT INTO RoleMaster (RoleID, RoleName, IsDefaultRole) VALUES ('6f1c2a10-0000-4000-8000-000000000004', 'Administrator', 1);
INSERT INTO MenuMaster (MenuID, MenuName, ParentMenuID, ProjectName, URL) VALUES
  ('6f1c2a10-0000-4000-8000-000000000005', 'Masters', NULL, 'SETUP PROJECT', NULL),
  ('6f1c2a10-0000-4000-8000-000000000006', 'Office Master', '6f1c2a10-0000-4000-8000-000000000005', 'SETUP PROJECT', 'OfficeMaster.aspx');
INSERT INTO RoleWiseMenuMapping (RoleWiseMenuMappingID, RoleID, MenuID) VALUES
  ('6f1c2a10-0000-4000-8000-000000000007', '6f1c2a10-0000-4000-8000-000000000004', '6f1c2a10-0000-4000-8000-000000000006');
INSERT INTO EmployeeMaster (EmployeeID, EmployeeCode, EmployeeName, LoginID, Password, OfficeID, RoleID) VALUES
  ('6f1c2a10-0000-4000-8000-000000000008', 'E001', 'Example Admin', 'admin', 'admin123',
   '6f1c2a10-0000-4000-8000-000000000002', '6f1c2a10-0000-4000-8000-000000000004');
