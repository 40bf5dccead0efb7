/*
 * Exercises TransactionManager's table-driven Save, Update and Delete on DepartmentMaster rows,
 * both alone and inside a DbTransaction. It also covers the duplicate-key error and the hand-off
 * of changed rows as XML to a stored procedure. Rows are built from the table's schema with
 * CreateDataRow and checked by reading the table back with a separate parameterised SELECT. Each
 * test makes its names unique with a new Guid, so runs against a shared database do not collide.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>The generic record save, update and delete of TransactionManager.</summary>
    public class GenericRecordTests : SignedInPage
    {
        /// <summary>
        /// Fills a schema-shaped row with a new key, the given name and IsActive true. Columns not
        /// set keep their defaults.
        /// </summary>
        private static DataRow NewDepartment(string name)
        {
            DataRow row = TransactionManager.CreateDataRow("DepartmentMaster");
            row["DepartmentID"] = Guid.NewGuid();
            row["DepartmentName"] = name;
            row["IsActive"] = true;
            return row;
        }

        private static DataRow Read(Guid departmentID)
        {
            return InformationManagerRow("DepartmentMaster", "DepartmentID", departmentID);
        }

        /// <summary>
        /// Returns the first row with the given key, or null when the SELECT finds none. The null
        /// is how deletes and rollbacks are checked.
        /// </summary>
        private static DataRow InformationManagerRow(string table, string key, Guid id)
        {
            using (DbCommand cmd = TransactionManager.CreateDatabase().GetSqlStringCommand("SELECT * FROM " + table + " WHERE " + key + " = @ID"))
            {
                TransactionManager.CreateDatabase().AddInParameter(cmd, "@ID", DbType.Guid, id);
                DataTable dt = TransactionManager.CreateDatabase().ExecuteDataSet(cmd).Tables[0];
                return dt.Rows.Count == 0 ? null : dt.Rows[0];
            }
        }

        [Fact]
        public void SaveUpdateDeleteWithoutTransactionStampsTheSignedInEmployee()
        {
            DataRow row = NewDepartment("Accounts " + Guid.NewGuid().ToString("N"));
            // The row never sets CreatedBy or ModifiedBy. Save without a transaction is expected
            // to fill both with the signed-in EmployeeID.
            Assert.True(TransactionManager.Save(row, "DepartmentMaster"));
            Guid id = (Guid)row["DepartmentID"];
            DataRow saved = Read(id);
            Assert.Equal(EmployeeID, saved["CreatedBy"]);
            Assert.Equal(EmployeeID, saved["ModifiedBy"]);

            row["DepartmentName"] = "Renamed " + id.ToString("N");
            Assert.True(TransactionManager.Update(row, "DepartmentMaster"));
            Assert.Equal(row["DepartmentName"], Read(id)["DepartmentName"]);

            // After Delete, Read finds nothing and returns null.
            Assert.True(TransactionManager.Delete(row, "DepartmentMaster"));
            Assert.Null(Read(id));
        }

        [Fact]
        public void SaveUpdateDeleteInsideATransactionCommitTogether()
        {
            DataRow row = NewDepartment("Stores " + Guid.NewGuid().ToString("N"));
            Guid id = (Guid)row["DepartmentID"];
            // Save and Update share one transaction, and the new DepartmentCode is read only after
            // Commit.
            DbTransaction tran = TransactionManager.CreateTransaction();
            Assert.True(TransactionManager.Save(row, "DepartmentMaster", tran));
            row["DepartmentCode"] = "ST";
            Assert.True(TransactionManager.Update(row, "DepartmentMaster", tran));
            tran.Commit();
            Assert.Equal("ST", Read(id)["DepartmentCode"]);

            // A delete that is rolled back leaves the row readable.
            tran = TransactionManager.CreateTransaction();
            Assert.True(TransactionManager.Delete(row, "DepartmentMaster", tran));
            tran.Rollback();
            Assert.NotNull(Read(id));
        }

        [Fact]
        public void DuplicateKeyIsReportedAndRollsBackTheTransaction()
        {
            string name = "Duplicate " + Guid.NewGuid().ToString("N");
            DataRow first = NewDepartment(name);
            // Saving a second row with the same name in the same transaction throws with this
            // message. The first Save is gone too, so the failure rolls back the whole
            // transaction, not just the failing statement.
            DbTransaction tran = TransactionManager.CreateTransaction();
            TransactionManager.Save(first, "DepartmentMaster", tran);
            Exception ex = Assert.Throws<Exception>(() => TransactionManager.Save(NewDepartment(name), "DepartmentMaster", tran));
            Assert.Equal("Duplicate Entry. Please check record !", ex.Message);
            Assert.Null(Read((Guid)first["DepartmentID"]));
        }

        [Fact]
        public void UpdateOfAMissingKeyReturnsFalse()
        {
            // A row whose new key matches nothing updates nothing and returns false rather than
            // throwing.
            Assert.False(TransactionManager.Update(NewDepartment("Nobody"), "DepartmentMaster"));
        }
    
        [Fact]
        public void UpdateThroughSQLBulkCopyHandsTheRowsToTheProcedureAsXml()
        {
            Database db = TransactionManager.CreateDatabase();
            // The procedure is created if absent. It reads the XML with ExtractValue, looping over
            // every TableName element and copying its DepartmentName onto the row with the same
            // DepartmentID. So it expects one TableName element per row, with children named after
            // the columns.
            db.ExecuteNonQuery(db.GetSqlStringCommand(@"CREATE PROCEDURE IF NOT EXISTS usp_Test_RenameDepartments(IN xmlString LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  WHILE i <= ExtractValue(xmlString, 'count(//TableName)') DO
    UPDATE DepartmentMaster d SET d.DepartmentName = ExtractValue(xmlString, CONCAT('//TableName[', i, ']/DepartmentName'))
    WHERE d.DepartmentID = ExtractValue(xmlString, CONCAT('//TableName[', i, ']/DepartmentID'));
    SET i = i + 1;
  END WHILE;
END"));
            DataRow row = NewDepartment("Bulk " + Guid.NewGuid().ToString("N"));
            TransactionManager.Save(row, "DepartmentMaster");
            // The row is added from NewRow's ItemArray, so it starts with column defaults. Only
            // the key and the new name are then set.
            DataTable changes = TransactionManager.CreateDataTable("DepartmentMaster");
            changes.Rows.Add(changes.NewRow().ItemArray);
            changes.Rows[0]["DepartmentID"] = row["DepartmentID"];
            changes.Rows[0]["DepartmentName"] = "Bulk renamed " + row["DepartmentID"];
            DbTransaction tran = TransactionManager.CreateTransaction();
            // The changes and the procedure run inside the transaction, and the rename is read
            // back only after Commit.
            Assert.True(TransactionManager.UpdateThroughSQLBulkCopy(changes, "usp_Test_RenameDepartments", tran));
            tran.Commit();
            Assert.Equal(changes.Rows[0]["DepartmentName"], Read((Guid)row["DepartmentID"])["DepartmentName"]);
        }
    }
}
