-- Document counters that UniqueCounter reads by CounterName: each call advances the counter and
-- returns its format pattern (a .NET composite format) with the new value.

CREATE TABLE CounterMaster (
  CounterName VARCHAR(50) NOT NULL PRIMARY KEY,
  CFString VARCHAR(50) NOT NULL,
  LastCounter INT NOT NULL DEFAULT 0
);

INSERT INTO CounterMaster (CounterName, CFString, LastCounter) VALUES
  ('PurchaseIndent', 'PI{0:D5}', 0),
  ('ConveyanceVoucher', 'CV{0:D5}', 0),
  ('TourPlan', 'TP{0:D5}', 0),
  ('TravellingVoucher', 'TV{0:D5}', 0);

DELIMITER //
CREATE PROCEDURE usp_GetUniqueCounter(IN CounterName VARCHAR(50))
BEGIN
  UPDATE CounterMaster c SET c.LastCounter = c.LastCounter + 1 WHERE c.CounterName = CounterName;
  SELECT c.CFString, c.LastCounter FROM CounterMaster c WHERE c.CounterName = CounterName;
END //
DELIMITER ;
