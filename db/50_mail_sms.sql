-- E-mail and SMS records: who gets a menu's e-mail (usp_Get_EmailSendingDetail for
-- EmailManager.GetEmailDetail) and the SMS messages with the gateway's answer (TransactionManager's
-- SMS procedures, SMSSender.SendSMSWithDatabaseUpdate).

-- One row per extra address of a menu's e-mail; Subject is read from the first row.
CREATE TABLE EmailSendingDetail (
  EmailSendingDetailID CHAR(36) NOT NULL PRIMARY KEY,
  MenuID CHAR(36) NOT NULL,
  Subject VARCHAR(200) NOT NULL,
  AdditionEmailID VARCHAR(100) NULL,
  CreatedBy CHAR(36) NULL, CreatedOn DATETIME NULL, ModifiedBy CHAR(36) NULL, ModifiedOn DATETIME NULL,
  CONSTRAINT FK_EmailSendingDetail_MenuMaster FOREIGN KEY (MenuID) REFERENCES MenuMaster (MenuID)
);

-- A message to send and, once sent, the gateway's answer: IsSend with it on success, the error
-- text alone when the gateway refused it.
CREATE TABLE SMSDetail (
  SMSID CHAR(36) NOT NULL PRIMARY KEY,
  TemplateID CHAR(36) NULL,
  AWBNo BIGINT NULL,
  MobileNo BIGINT NOT NULL,
  SMSText VARCHAR(1000) NOT NULL,
  IsSend BOOLEAN NOT NULL DEFAULT 0,
  ResponseMessage VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL,
  ModifiedOn DATETIME NULL
);

DELIMITER //

CREATE PROCEDURE usp_Get_EmailSendingDetail(IN ToEmployeeID CHAR(36), IN MenuName VARCHAR(100))
BEGIN
  SELECT d.Subject, d.AdditionEmailID
  FROM EmailSendingDetail d JOIN MenuMaster m ON m.MenuID = d.MenuID
  WHERE m.MenuName = MenuName AND m.IsActive = 1
  ORDER BY d.CreatedOn;
  SELECT e.EmailID AS ToEmailID FROM EmployeeMaster e WHERE e.EmployeeID = ToEmployeeID;
END //

CREATE PROCEDURE usp_SMS_Save(IN TemplateID CHAR(36), IN AWBNo BIGINT, IN SMSText VARCHAR(1000), IN SenderMobileNo BIGINT)
BEGIN
  INSERT INTO SMSDetail (SMSID, TemplateID, AWBNo, MobileNo, SMSText, CreatedOn)
  VALUES (UUID(), TemplateID, AWBNo, SenderMobileNo, SMSText, NOW());
END //

CREATE PROCEDURE usp_MobileApp_Save_NetBankingSMS_Confirm(IN SMSID CHAR(36), IN MobileNo BIGINT, IN WelvovexNetSMS VARCHAR(1000), IN WelvovexTemplateID CHAR(36))
BEGIN
  INSERT INTO SMSDetail (SMSID, TemplateID, MobileNo, SMSText, CreatedOn)
  VALUES (SMSID, WelvovexTemplateID, MobileNo, WelvovexNetSMS, NOW());
END //

CREATE PROCEDURE usp_Component_Update_SMSDetail(IN SMSID CHAR(36), IN ResponseMessage VARCHAR(500))
BEGIN
  UPDATE SMSDetail s SET s.IsSend = 1, s.ResponseMessage = ResponseMessage, s.ModifiedOn = NOW()
  WHERE s.SMSID = SMSID;
END //

CREATE PROCEDURE usp_Component_Update_SMSDetail_Error(IN SMSID CHAR(36), IN ResponseMessage VARCHAR(500))
BEGIN
  UPDATE SMSDetail s SET s.IsSend = 0, s.ResponseMessage = ResponseMessage, s.ModifiedOn = NOW()
  WHERE s.SMSID = SMSID;
END //

DELIMITER ;
