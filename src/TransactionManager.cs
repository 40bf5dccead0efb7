/*
 * Provides static data access over the Enterprise Library Database API against one SQL Server
 * connection entry, in two styles. Generic DataRow and DataTable helpers read a table's column
 * layout from a zero-row SELECT and look up its primary key columns in INFORMATION_SCHEMA. A
 * DbDataAdapter with a DbCommandBuilder, a hand-built DELETE, or SqlBulkCopy then writes the data.
 * The remaining methods each bind their arguments to one stored procedure and return true or the
 * procedure's @Result output. For atomic work a caller gets a DbTransaction from CreateTransaction
 * and passes it to the overloads that take one; most of those roll it back on failure before
 * rethrowing, so the caller must not commit after an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web;

namespace MiviVik
{
    #region TransactionManager

    /// <summary>
    /// Static data-access helpers. Every method opens its own Database from the "TellaVexDatabase"
    /// connection entry, so nothing is shared between calls except a DbTransaction the caller
    /// passes in.
    /// </summary>
    public sealed class TransactionManager
    {

        /// <summary>
        /// Returns a new Database for the configured entry so callers can build and run their own
        /// commands; nothing in this class keeps or reuses it.
        /// </summary>
        public static Database CreateDatabase()
        {
            return doCreateDatabase();
        }
        private static Database doCreateDatabase()
        {
            return DatabaseFactory.CreateDatabase("TellaVexDatabase");
        }


        /// <summary>
        /// Starts a transaction on a freshly opened connection and hands it to the caller, who owns
        /// both and must Commit or Rollback and then close dbTran.Connection. Keep a reference to
        /// that connection before finishing, because a completed SqlTransaction reports a null
        /// Connection.
        /// </summary>
        public static DbTransaction CreateTransaction()
        {
            return doCreateTransaction();
        }
        private static DbTransaction doCreateTransaction()
        {
            Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
            // The connection is opened here and never closed by this class; every helper given the
            // returned transaction runs its commands on this same connection.
            DbConnection connection = database.CreateConnection();
            connection.Open();
            // ReadUncommitted lets reads made through this transaction see rows other sessions
            // have written but not yet committed, and keeps those reads from waiting on other
            // sessions' locks.
            return connection.BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Gives a blank row shaped like the table and already added to its DataTable, so its
        /// RowState is Added and Save will INSERT it. The columns carry names and types from the
        /// result set but no keys or defaults, so any field left unset stays DBNull.
        /// </summary>
        public static DataRow CreateDataRow(string tableName)
        {
            return doCreateDataRow(tableName);
        }
        private static DataRow doCreateDataRow(string tableName)
        {
            // WHERE 1 = 2 is never true, so the query returns the column layout and no rows;
            // tableName goes into the SQL text as given.
            string sql = "SELECT * FROM " + tableName + "  tbl(nolock) WHERE 1 = 2";

            // Runs on a connection the Database opens and closes for the call, outside any
            // transaction.
            Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
            using (DbCommand cmd = database.GetSqlStringCommand(sql))
            {
                DataTable dt = database.ExecuteDataSet(cmd).Tables[0];
                // Adding NewRow to the table moves it from Detached to Added, which is what makes
                // the adapter in doSave treat it as an insert; the returned row is this same added
                // row.
                dt.Rows.Add(dt.NewRow());
                return dt.Rows[0];
            }
        }

        /// <summary>
        /// Returns an empty table with the destination's columns in the table's own order, which
        /// matches the positional column pairing SqlBulkCopy uses in SaveThroughSQLBulkCopy when no
        /// mappings are set.
        /// </summary>
        public static DataTable CreateDataTable(string tableName)
        {
            return doCreateDataTable(tableName);
        }
        private static DataTable doCreateDataTable(string tableName)
        {
            // Same zero-row schema query as doCreateDataRow; the table comes back with no rows and
            // is not attached to any connection afterwards.
            string sql = "SELECT * FROM " + tableName + "  tbl(nolock) WHERE 1 = 2";

            Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
            using (DbCommand cmd = database.GetSqlStringCommand(sql))
            {
                return database.ExecuteDataSet(cmd).Tables[0];
            }
        }

        #region Save records to database (Insert/Updation)

        /// <summary>
        /// Stamps whichever audit columns the row has, then inserts it inside dbTran. Created and
        /// Modified fields take the same user and time from one UserTrackingInfo, so a new record
        /// starts with equal created and modified values. Columns the table lacks are skipped, so
        /// rows from any table are accepted.
        /// </summary>
        public static bool Save(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            UserTrackingInfo logInfo = UserTrackingInfo.CreateNew();

            if (dr.Table.Columns.Contains("CreatedBy")) dr["CreatedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("CreatedOn")) dr["CreatedOn"] = logInfo.EnteredOn;

            if (dr.Table.Columns.Contains("ModifiedBy")) dr["ModifiedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("ModifiedOn")) dr["ModifiedOn"] = logInfo.EnteredOn;

            return doSave(dr, strTableName, dbTran);
        }
        /// <summary>
        /// Builds an adapter whose SELECT is the zero-row schema query on the caller's connection;
        /// the command builder derives the INSERT from it and da.Update sends the single row. The
        /// method returns true or throws; it never returns false.
        /// </summary>
        private static bool doSave(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            try
            {
                // DbDataAdapter.Update takes an array of rows, so the one row is wrapped in a
                // one-element array.
                DataRow[] _row = new DataRow[1];
                _row[0] = dr;

                String strTableSQL = "SELECT * FROM " + strTableName + "  tbl(nolock) WHERE 1 = 2";

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                DbCommand cmdTable = database.GetSqlStringCommand(strTableSQL);
                DbDataAdapter da = database.GetDataAdapter();
                da.SelectCommand = cmdTable;
                // The SELECT must sit on the transaction's connection and carry dbTran: on SQL
                // Server a command run on a connection with a pending local transaction fails
                // unless it is enlisted, and the command builder executes this SELECT to read the
                // schema.
                da.SelectCommand.Connection = dbTran.Connection;
                da.SelectCommand.Transaction = dbTran;// Assigns Transaction 
                // 99999 seconds is roughly 27.8 hours, so a blocked insert waits far longer than
                // the provider's default before timing out.
                da.SelectCommand.CommandTimeout = 99999;
                DbCommandBuilder builder = database.DbProviderFactory.CreateCommandBuilder();
                builder.DataAdapter = da;
                // Asking for the INSERT here makes the builder read the schema now, while the
                // connection and transaction are in place; the builder is attached to the adapter,
                // so Update uses its generated commands.
                builder.GetInsertCommand();
                // Update chooses the statement from the row's RowState: an Added row becomes an
                // INSERT, while an Unchanged row sends nothing and the method still returns true.
                da.Update(_row);
                return true;
            }
            catch (Exception ex)
            {
                // After a SqlTransaction completes, its Connection reads null, so this test skips
                // one already committed or rolled back; otherwise the caller's whole transaction,
                // including earlier work on it, is undone here and cannot be committed afterwards.
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                // The message text decides the wording. "unique" in any case is tested first, so a
                // message naming both keywords maps to the duplicate text; "REFERENCE" in any case
                // comes next; anything else keeps its text. Each path throws a new plain Exception
                // without the original as InnerException, so its type and stack trace do not reach
                // the caller.
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same audit stamping as the transactional overload, but the insert runs on its own
        /// connection and commits by itself.
        /// </summary>
        public static bool Save(DataRow dr, string strTableName)
        {
            UserTrackingInfo logInfo = UserTrackingInfo.CreateNew();

            if (dr.Table.Columns.Contains("CreatedBy")) dr["CreatedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("CreatedOn")) dr["CreatedOn"] = logInfo.EnteredOn;
            if (dr.Table.Columns.Contains("ModifiedBy")) dr["ModifiedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("ModifiedOn")) dr["ModifiedOn"] = logInfo.EnteredOn;

            return doSave(dr, strTableName);
        }
        /// <summary>
        /// Mirrors the transactional doSave without a transaction, so a failure leaves nothing to
        /// roll back; the row's RowState still decides what Update sends.
        /// </summary>
        private static bool doSave(DataRow dr, string strTableName)
        {
            try
            {
                DataRow[] _row = new DataRow[1];
                _row[0] = dr;

                // The alias differs from the other schema queries, but the query likewise returns
                // columns and no rows.
                String strTableSQL = "SELECT * FROM " + strTableName + " ot(nolock) WHERE 1 = 2";

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                DbCommand cmdTable = database.GetSqlStringCommand(strTableSQL);
                DbDataAdapter da = database.GetDataAdapter();
                da.SelectCommand = cmdTable;
                // The connection is created closed; DbDataAdapter.Update opens a closed connection
                // for the call and closes it again, so nothing is left open after the insert.
                da.SelectCommand.Connection = database.CreateConnection();
                da.SelectCommand.CommandTimeout = 99999;
                DbCommandBuilder cb = database.DbProviderFactory.CreateCommandBuilder();
                cb.DataAdapter = da;
                cb.GetInsertCommand();
                da.Update(_row);
                return true;
            }
            catch (Exception ex)
            {
                // Same keyword mapping as the transactional doSave, with no transaction to undo
                // before rethrowing.
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }

        }

        #endregion

        #region Delete records from database

        /// <summary>
        /// Deletes the stored record whose primary key values equal dr's, inside dbTran. Returns
        /// true once the DELETE runs, even when no record matched, because the affected-row count
        /// is not read; false only if the key lookup produces no result table.
        /// </summary>
        public static bool Delete(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            return doDelete(dr, strTableName, dbTran);
        }
        /// <summary>
        /// Three steps on dbTran's connection: read the key column names, build a WHERE clause with
        /// one numbered parameter per key, then run the DELETE through the same command object.
        /// </summary>
        private static bool doDelete(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            try
            {

                // Key columns are matched on table_name alone, so a schema-qualified name such as
                // dbo.Orders finds no key columns.
                string strPriCol = "SELECT column_name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 AND table_name = @TableName";

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                DbCommand cmdPriCol = database.GetSqlStringCommand(strPriCol);
                database.AddInParameter(cmdPriCol, "@TableName", DbType.String, strTableName);
                // The lookup command is enlisted in dbTran so it can run on the transaction's
                // connection, which already has a pending transaction.
                cmdPriCol.Transaction = dbTran;
                cmdPriCol.Connection = dbTran.Connection;

                // With a transaction argument, ExecuteDataSet runs on that transaction's
                // connection and leaves it open for the DELETE below.
                DataSet dsData = database.ExecuteDataSet(cmdPriCol, dbTran);
                string wherecol = string.Empty;
                // A SELECT returns a table even when it has no rows, so this check also passes for
                // a table without a primary key; wherecol then stays empty and the server rejects
                // "Delete FROM T where ", which the catch rewords.
                if (dsData.Tables.Count > 0)
                {
                    // i numbers the parameters from 1. For key columns OrderID and LineNo the loop
                    // builds "OrderID=@Key1 AND LineNo=@Key2", with @Key1 and @Key2 taken from
                    // dr's OrderID and LineNo.
                    int i = 1;
                    foreach (DataRow dataRow in dsData.Tables[0].Rows)
                    {
                        if (i > 1)
                        {
                            wherecol += " AND ";
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        else
                        {
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        // Each key value is sent as a string from dr's current version, leaving
                        // SQL Server to convert it to the column type. dr must contain every key
                        // column and must not be in Deleted state, or the indexer throws before
                        // any SQL runs.
                        database.AddInParameter(cmdPriCol, "@Key" + i, DbType.String, dr[dataRow[0].ToString()].ToString());
                        i++;
                    }
                    // strTableName and the key column names are placed into the SQL text; only the
                    // key values travel as parameters.
                    string sql = string.Format("Delete FROM {0} where {1}", strTableName, wherecol);
                    // The lookup command is reused, so @TableName stays attached even though the
                    // DELETE text no longer refers to it; it is sent unused.
                    cmdPriCol.CommandText = sql;
                    // The adapter only holds the command here; ExecuteNonQuery below runs it
                    // directly and no DataRow state is involved.
                    DbDataAdapter da = database.GetDataAdapter();
                    da.DeleteCommand = cmdPriCol;
                    da.DeleteCommand.Connection = dbTran.Connection;
                    da.DeleteCommand.Transaction = dbTran;// Assigns Transaction 
                    da.DeleteCommand.ExecuteNonQuery();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (DbException ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes by primary key like the transactional overload, but the DELETE commits by itself
        /// on a connection of its own.
        /// </summary>
        public static bool Delete(DataRow dr, string strTableName)
        {
            return doDelete(dr, strTableName);
        }
        /// <summary>
        /// Same key lookup and DELETE text as the transactional doDelete, each run outside any
        /// transaction, with the connection closed again once the DELETE has run.
        /// </summary>
        private static bool doDelete(DataRow dr, string strTableName)
        {
            try
            {

                string strPriCol = "SELECT column_name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 AND table_name = @TableName";

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                DbCommand cmdPriCol = database.GetSqlStringCommand(strPriCol);
                database.AddInParameter(cmdPriCol, "@TableName", DbType.String, strTableName);
                // ExecuteDataSet opens and closes a connection of its own for the lookup, so the
                // command's connection is set up again below before the DELETE runs.
                cmdPriCol.Connection = database.CreateConnection();
                DataSet dsData = database.ExecuteDataSet(cmdPriCol);
                string wherecol = string.Empty;
                if (dsData.Tables.Count > 0)
                {
                    int i = 1;
                    foreach (DataRow dataRow in dsData.Tables[0].Rows)
                    {
                        if (i > 1)
                        {
                            wherecol += " AND ";
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        else
                        {
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        database.AddInParameter(cmdPriCol, "@Key" + i, DbType.String, dr[dataRow[0].ToString()].ToString());
                        i++;
                    }
                    string sql = string.Format("Delete FROM {0} where {1}", strTableName, wherecol);
                    cmdPriCol.CommandText = sql;
                    // Assigning the configured string again and checking the state ensures the
                    // command holds an openable connection whatever the lookup left on it;
                    // ExecuteNonQuery needs an open connection.
                    cmdPriCol.Connection.ConnectionString = database.ConnectionString;
                    // A Closed or Broken connection is opened; one already Open is used as it is.
                    if (cmdPriCol.Connection.State == ConnectionState.Closed || cmdPriCol.Connection.State == ConnectionState.Broken)
                    {
                        cmdPriCol.Connection.Open();
                    }
                    DbDataAdapter da = database.GetDataAdapter();
                    da.DeleteCommand = cmdPriCol;
                    da.DeleteCommand.Connection = cmdPriCol.Connection;
                    // The finally closes the connection whether the DELETE succeeds or throws; an
                    // exception still reaches the outer catch for rewording.
                    try
                    {
                        da.DeleteCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        if (cmdPriCol.Connection.State == ConnectionState.Open)
                        {
                            cmdPriCol.Connection.Close();
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        #endregion

        #region Update Records
        
        /// <summary>
        /// Copies dr's values onto the stored record with the same primary key and writes that
        /// record back, stamping ModifiedBy and ModifiedOn first. Returns false when no stored
        /// record matches. Only the key values are taken from dr, so dr does not need to come from
        /// a fetch of this table.
        /// </summary>
        public static bool Update(DataRow dr, string strTableName)
        {
            UserTrackingInfo logInfo = UserTrackingInfo.CreateNew();

            if (dr.Table.Columns.Contains("ModifiedBy")) dr["ModifiedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("ModifiedOn")) dr["ModifiedOn"] = logInfo.EnteredOn;

            return doUpdate(dr, strTableName);
        }
        /// <summary>
        /// Three round trips: the key column names from INFORMATION_SCHEMA, the current record
        /// selected by those keys, then an UPDATE the command builder generates from that record.
        /// When several records match, only the first is changed.
        /// </summary>
        private static bool doUpdate(DataRow dr, string strTableName)
        {
            try
            {
                DataRow[] _row = new DataRow[1];
                string strPriCol = "SELECT column_name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 AND table_name = @TableName";


                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                DbCommand cmdPriCol = database.GetSqlStringCommand(strPriCol);
                database.AddInParameter(cmdPriCol, "@TableName", DbType.String, strTableName);
                // The lookup runs on a connection that ExecuteDataSet opens and closes for the
                // call.
                DataSet dsData = database.ExecuteDataSet(cmdPriCol);
                string wherecol = string.Empty;
                // keyValues keeps the values in the order the loop numbers @Key1, @Key2 and so on,
                // so parameters added to the new command line up with wherecol.
                List<string> keyValues = new List<string>();
                if (dsData.Tables.Count > 0)
                {
                    int i = 1;
                    foreach (DataRow dataRow in dsData.Tables[0].Rows)
                    {
                        if (i > 1)
                        {
                            wherecol += " AND ";
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        else
                        {
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        // Values are taken from dr's current version as strings; a key column
                        // missing from dr throws here and the catch rewords it.
                        keyValues.Add(dr[dataRow[0].ToString()].ToString());
                        i++;
                    }
                }
                // If the table reports no key columns, wherecol is empty and this becomes "SELECT
                // * FROM T where ", which the server rejects; the catch then rethrows its text.
                String sql = "SELECT * FROM " + strTableName + " where " + wherecol;
                cmdPriCol = database.GetSqlStringCommand(sql);
                // k counts from 0 while names count from 1: k = 0 binds @Key1 to keyValues[0], the
                // first key column's value, matching the clause built above.
                for (int k = 0; k < keyValues.Count; k++)
                {
                    database.AddInParameter(cmdPriCol, "@Key" + (k + 1), DbType.String, keyValues[k]);
                }
                cmdPriCol.Connection = database.CreateConnection();
                DbDataAdapter da = database.GetDataAdapter();
                DataSet ds = new DataSet();
                da.SelectCommand = cmdPriCol;
                da.SelectCommand.Connection = cmdPriCol.Connection;
                // Fill opens the closed connection, reads and closes it again; the fetched row
                // arrives Unchanged with its read values as the Original version.
                da.Fill(ds);

                // No matching record gives false here rather than an exception, unlike the
                // transactional overload.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    _row[0] = ds.Tables[0].Rows[0];
                    if (_row[0] != null)
                    {
                        // BeginEdit and EndEdit bracket the copies, so the row leaves Modified
                        // with the values Fill read kept as its Original version for the UPDATE.
                        _row[0].BeginEdit();
                        // For each stored column, the first dr column with the same name ignoring
                        // case is copied; rowtimestamp, createdby and createdon are skipped.
                        // Example: stored (ID, Name, CreatedOn) and dr (id, NAME, CreatedOn) copy
                        // ID and Name only. Stored columns missing from dr keep their values, and
                        // dr columns missing from the table are ignored.
                        for (int i = 0; i <= (_row[0].Table.Columns.Count - 1); i++)
                        {
                            foreach (DataColumn dataColumn in dr.Table.Columns)
                            {
                                if (_row[0].Table.Columns[i].ColumnName.ToLower() == dataColumn.ColumnName.ToLower()
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "rowtimestamp"
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "createdby"
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "createdon")
                                {                                    
                                    // The value is written under dr's spelling of the name; the
                                    // DataRow indexer finds the stored column because the name
                                    // lookup ignores case when only one column matches.
                                    _row[0][dataColumn.ColumnName] = dr[dataColumn];
                                    break;
                                }
                            }
                        }
                        _row[0].EndEdit();
                        // GetUpdateCommand needs key information from the SELECT's schema. Under
                        // the builder's default conflict option the UPDATE matches on the values
                        // Fill read, so a change by another session in between makes Update throw
                        // DBConcurrencyException, which the catch rewords.
                        DbCommandBuilder cb = database.DbProviderFactory.CreateCommandBuilder();
                        cb.DataAdapter = da;
                        cb.GetUpdateCommand();
                        da.Update(_row);
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }

        }

        /// <summary>
        /// Same as the plain Update, but reads and writes go through dbTran, a missing record
        /// throws instead of returning false, and any failure rolls dbTran back.
        /// </summary>
        public static bool Update(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            UserTrackingInfo logInfo = UserTrackingInfo.CreateNew();

            if (dr.Table.Columns.Contains("ModifiedBy")) dr["ModifiedBy"] = logInfo.EnteredBy;
            if (dr.Table.Columns.Contains("ModifiedOn")) dr["ModifiedOn"] = logInfo.EnteredOn;

            return doUpdate(dr, strTableName, dbTran);
        }
        /// <summary>
        /// Follows the plain doUpdate step for step; only the record read and the error handling
        /// differ, as noted below.
        /// </summary>
        private static bool doUpdate(DataRow dr, string strTableName, DbTransaction dbTran)
        {
            try
            {
                DataRow[] _row = new DataRow[1];
                string strPriCol = "SELECT column_name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 AND table_name = @TableName";

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                // The primary key lookup runs on a separate connection outside dbTran.
                DbCommand cmdPriCol = database.GetSqlStringCommand(strPriCol);
                database.AddInParameter(cmdPriCol, "@TableName", DbType.String, strTableName);
                DataSet dsData = database.ExecuteDataSet(cmdPriCol);
                // wherecol and keyValues are built exactly as in the plain doUpdate, pairing @Key1
                // with the first key column found.
                string wherecol = string.Empty;
                List<string> keyValues = new List<string>();
                if (dsData.Tables.Count > 0)
                {
                    int i = 1;
                    foreach (DataRow dataRow in dsData.Tables[0].Rows)
                    {
                        if (i > 1)
                        {
                            wherecol += " AND ";
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        else
                        {
                            wherecol += dataRow[0].ToString() + "=@Key" + i;
                        }
                        keyValues.Add(dr[dataRow[0].ToString()].ToString());
                        i++;
                    }
                }
                String sql = "SELECT * FROM " + strTableName + " where " + wherecol;
                cmdPriCol = database.GetSqlStringCommand(sql);
                for (int k = 0; k < keyValues.Count; k++)
                {
                    database.AddInParameter(cmdPriCol, "@Key" + (k + 1), DbType.String, keyValues[k]);
                }
                DbDataAdapter da = database.GetDataAdapter();
                DataSet ds = new DataSet();
                // Fill reads through dbTran on its connection, so it sees changes made earlier in
                // the same transaction, and it leaves that connection open.
                da.SelectCommand = cmdPriCol;
                da.SelectCommand.Connection = dbTran.Connection;
                da.SelectCommand.Transaction = dbTran;// Assigns Transaction 
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    _row[0] = ds.Tables[0].Rows[0];
                    if (_row[0] != null)
                    {
                        _row[0].BeginEdit();
                        for (int i = 0; i <= (_row[0].Table.Columns.Count - 1); i++)
                        {
                            foreach (DataColumn dataColumn in dr.Table.Columns)
                            {
                                // Same column filter as the plain doUpdate: names compared
                                // ignoring case, and the creation stamps and rowtimestamp left as
                                // stored.
                                if (_row[0].Table.Columns[i].ColumnName.ToLower() == dataColumn.ColumnName.ToLower()
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "rowtimestamp"
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "createdby"
                                    && _row[0].Table.Columns[i].ColumnName.ToLower() != "createdon")
                                {
                                    _row[0][dataColumn.ColumnName] = dr[dataColumn];
                                    break;
                                }
                            }
                        }
                        _row[0].EndEdit();
                        DbCommandBuilder cb = database.DbProviderFactory.CreateCommandBuilder();
                        cb.DataAdapter = da;
                        cb.GetUpdateCommand();
                        da.Update(_row);
                    }
                }
                else
                {
                    // This throw lands in this method's own catch: dbTran is rolled back and,
                    // since the text holds neither keyword, the same message is thrown again as a
                    // new Exception.
                    throw new Exception("Error in getting Schema for Updation !");
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing record, undoes the caller's whole transaction
                // before the keyword mapping runs.
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }

        }
        #endregion

        #region Save Through SQL BULK Copy
        /// <summary>
        /// Writes every row of dt into strTableName inside dbTran. dbTran must come from the
        /// SqlClient provider, because its connection and the transaction itself are cast to the
        /// SQL Server types.
        /// </summary>
        public static bool SaveThroughSQLBulkCopy(DataTable dt, string strTableName, DbTransaction dbTran)
        {
            return doSaveThroughSQLBulkCopy(dt, strTableName, dbTran);
        }
        private static bool doSaveThroughSQLBulkCopy(DataTable dt, string strTableName, DbTransaction dbTran)
        {

            try
            {
                // With no ColumnMappings, SqlBulkCopy pairs source and destination columns by
                // position, so dt's columns must follow the table's order, as CreateDataTable
                // provides. Under SqlBulkCopyOptions.Default, check constraints are not checked
                // and insert triggers do not fire. Rows go in batches of 10000, so 25000 rows take
                // three batches, all inside dbTran and undone together by a rollback. 999999
                // seconds is about 11.6 days.
                SqlBulkCopy sqlBC = new SqlBulkCopy((SqlConnection)dbTran.Connection, SqlBulkCopyOptions.Default, (SqlTransaction)dbTran)
                {
                    BatchSize = 10000,
                    BulkCopyTimeout = 999999,
                    DestinationTableName = strTableName
                };
                // WriteToServer(DataTable) copies every row except deleted ones, whatever their
                // other RowState; if it throws, the Close below is skipped.
                sqlBC.WriteToServer(dt);
                sqlBC.Close();
                return true;
            }
            catch (Exception ex)
            {

                // Rolls back the caller's transaction, so rows already sent in earlier batches are
                // undone too, then applies the same keyword mapping as the other helpers.
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                if (ex.Message.ToLower().Contains("unique"))
                {
                    throw new Exception("Duplicate Entry. Please check record !");
                }
                else if (ex.Message.ToUpper().Contains("REFERENCE"))
                {
                    throw new Exception("Record is in used !");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        #endregion

        #region Update Through SQL BULK Copy
        /// <summary>
        /// No SqlBulkCopy is involved: dt is serialized to one XML string and passed to the stored
        /// procedure procedureName inside dbTran.
        /// </summary>
        public static bool UpdateThroughSQLBulkCopy(DataTable dt, string procedureName, DbTransaction dbTran)
        {
            return doUpdateThroughSQLBulkCopy(dt, procedureName, dbTran);
        }
        private static bool doUpdateThroughSQLBulkCopy(DataTable dt, string procedureName, DbTransaction dbTran)
        {
            try
            {
                MemoryStream memorystream = new MemoryStream();
                // The rename makes each row serialize as a TableName element, which is the shape
                // the procedure must parse; the new name stays on the caller's DataTable after the
                // call.
                dt.TableName = "TableName";
                // The true argument is writeHierarchy, so rows of related child tables are written
                // as well; no schema is included in the output.
                dt.WriteXml(memorystream, true);
                // WriteXml leaves the position at the end of the stream; rewinding lets the reader
                // start from the first byte.
                memorystream.Seek(0, SeekOrigin.Begin);
                StreamReader streamReader = new StreamReader(memorystream);
                string strxml = streamReader.ReadToEnd();
                // Closing the reader also closes the underlying MemoryStream.
                streamReader.Close();
                streamReader.Dispose();

                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand(procedureName))
                {
                    database.AddInParameter(dbCommand, "@xmlString", DbType.String, strxml);
                    // 3600 seconds gives the procedure up to one hour.
                    dbCommand.CommandTimeout = 3600;
                    // With dbTran, ExecuteNonQuery runs on the transaction's connection and
                    // returns the affected-row count, which ConvertToBoolean turns into the
                    // result; a procedure that turns row counts off reports -1.
                    return GenericConversion.ConvertToBoolean(database.ExecuteNonQuery(dbCommand, dbTran));
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                // Unlike the other helpers, the original exception travels as InnerException and
                // its text is not reworded.
                throw new Exception(ex.Message, ex);
            }
        }
        #endregion


        #region Is Employee Present in WSA

        public static bool IsEmployeeExistsIn_WSA(Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Validate_IsEmployeeMapped_WSA"))
                {
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Update Active Session

        /// <summary>
        /// Runs usp_Update_UserSession for UserID on its own connection and reads nothing back; the
        /// work commits by itself.
        /// </summary>
        public static void UpdateActiveSession(Guid UserID)
        {
            doUpdateActiveSession(UserID);
        }

        private static void doUpdateActiveSession(Guid UserID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_UserSession"))
                {
                    database.AddInParameter(dbCommand, "@UserID", DbType.Guid, UserID);
                    // 999999 seconds, about 11.6 days, so in practice the call waits for the
                    // procedure to finish.
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same shape as UpdateActiveSession, but the session is identified by the string SessionID
        /// passed through unchanged to its own procedure.
        /// </summary>
        public static void UpdateActiveSessionBySessionID(string SessionID)
        {
            doUpdateActiveSessionBySessionID(SessionID);
        }

        private static void doUpdateActiveSessionBySessionID(string SessionID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_UserSessionBySessionID"))
                {
                    database.AddInParameter(dbCommand, "@SessionID", DbType.String, SessionID);
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Kill Active User Session

        /// <summary>
        /// Passes EmployeeID to usp_Update_ActiveUserSession. No CommandTimeout is set, so the
        /// provider's default applies (30 seconds for SqlClient). Only DbException is caught, so
        /// any other exception passes through unchanged.
        /// </summary>
        public static void KillActiveUserSession(Guid EmployeeID)
        {
            doKillActiveUserSession(EmployeeID);
        }

        private static void doKillActiveUserSession(Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_ActiveUserSession"))
                {
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Reset Password

        public static String ResetPassword(Guid UserID, String OldPassword, String NewPassword)
        {
            return doResetPassword(UserID, OldPassword, NewPassword);
        }
        private static string doResetPassword(Guid UserID, string OldPassword, string NewPassword)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_Password"))
                {
                    database.AddInParameter(dbCommand, "@UserID", DbType.Guid, UserID);
                    database.AddInParameter(dbCommand, "@OldPassword", DbType.String, OldPassword);
                    database.AddInParameter(dbCommand, "@NewPassword", DbType.String, NewPassword);
                    database.AddOutParameter(dbCommand, "@Result", DbType.String, 50);
                    database.ExecuteNonQuery(dbCommand);
                    return (string)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Role Wise Menu Mapping

        #region Delete

        /// <summary>
        /// Removes mappings for RoleID through the procedure and returns true whenever no exception
        /// occurs, with no count checked. Neither this nor SaveRoleWiseMenuMapping takes a
        /// transaction, so in a sequence of calls each one commits on its own, and a failure
        /// part-way leaves the earlier calls in place.
        /// </summary>
        public static bool DeleteRoleWiseMenuMapping(Guid RoleID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Delete_RoleWiseModuleMapping"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@RoleID", DbType.Guid, RoleID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Each call sends one RoleID and MenuID pair with the caller's CreatedBy and CreatedOn;
        /// the time is not stamped here, unlike Save.
        /// </summary>
        public static bool SaveRoleWiseMenuMapping(Guid RoleID, Guid MenuID, Guid CreatedBy, DateTime CreatedOn)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Save_RoleWiseModuleMapping"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@RoleID", DbType.Guid, RoleID);
                    database.AddInParameter(dbCommand, "@MenuID", DbType.Guid, MenuID);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@CreatedOn", DbType.DateTime, CreatedOn);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion


        #endregion

        #region Employee Wise Menu Mapping

        #region Delete

        /// <summary>
        /// Employee counterpart of DeleteRoleWiseMenuMapping: same timeout, no transaction, and
        /// true on any completion.
        /// </summary>
        public static bool DeleteEmployeeWiseMenuMapping(Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Delete_EmployeeWiseModuleMapping"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Sends one EmployeeID and MenuID pair per call with the caller's audit values; repeated
        /// calls commit independently.
        /// </summary>
        public static bool SaveEmployeeWiseMenuMapping(Guid EmployeeID, Guid MenuID, Guid CreatedBy, DateTime CreatedOn)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Save_EmployeeWiseModuleMapping"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.AddInParameter(dbCommand, "@MenuID", DbType.Guid, MenuID);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@CreatedOn", DbType.DateTime, CreatedOn);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion


        #endregion

        #region Check Weather Default Role or not
        public static bool CheckDefaultRole(Guid RoleID, bool IsDefaultRole)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Validate_DefaultRole"))
                {
                    database.AddInParameter(dbCommand, "@RoleID", DbType.Guid, RoleID);
                    database.AddInParameter(dbCommand, "@IsDefaultRole", DbType.Boolean, IsDefaultRole);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region SMS

        #region Save                       
        
        /// <summary>
        /// AWBNo and SenderMobileNo travel as Int64, so the caller must already hold them as
        /// numbers; the method returns true on any completion and reads no result.
        /// </summary>
        public static bool SaveSMS(Guid TemplateID, long AWBNo, string SMSText, long SenderMobileNo)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_SMS_Save"))
                {
                    database.AddInParameter(dbCommand, "@TemplateID", DbType.Guid, TemplateID);
                    database.AddInParameter(dbCommand, "@AWBNo", DbType.Int64, AWBNo);
                    database.AddInParameter(dbCommand, "@SMSText", DbType.String, SMSText);
                    database.AddInParameter(dbCommand, "@SenderMobileNo", DbType.Int64, SenderMobileNo);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Passes SMSID and ResponseMessage to usp_Component_Update_SMSDetail_Error;
        /// UpdateSMSDetail_IsSend sends the same pair to usp_Component_Update_SMSDetail, so the two
        /// differ only in the procedure called.
        /// </summary>
        public static bool UpdateSMSDetail_ErrorResponse(Guid SMSID, string ResponseMessage)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Component_Update_SMSDetail_Error"))
                {
                    database.AddInParameter(dbCommand, "@SMSID", DbType.Guid, SMSID);
                    database.AddInParameter(dbCommand, "@ResponseMessage", DbType.String, ResponseMessage);
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Same parameters and timeout as UpdateSMSDetail_ErrorResponse, sent to the other
        /// procedure.
        /// </summary>
        public static bool UpdateSMSDetail_IsSend(Guid SMSID, String ResponseMessage)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Component_Update_SMSDetail"))
                {
                    database.AddInParameter(dbCommand, "@SMSID", DbType.Guid, SMSID);
                    database.AddInParameter(dbCommand, "@ResponseMessage", DbType.String, ResponseMessage);
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Save SMSBefore Send

        public static bool SaveSMSBeforeSend(Guid SMSID, long MobileNo, string SMS, Guid SMSTemplateID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_MobileApp_Save_NetBankingSMS_Confirm"))
                {
                    database.AddInParameter(dbCommand, "@SMSID", DbType.Guid, SMSID);
                    database.AddInParameter(dbCommand, "@MobileNo", DbType.Int64, MobileNo);
                    database.AddInParameter(dbCommand, "@WelvovexNetSMS", DbType.String, SMS);
                    database.AddInParameter(dbCommand, "@WelvovexTemplateID", DbType.Guid, SMSTemplateID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #endregion       

        #region Update Employee EmailID Details
        /// <summary>
        /// EmailID is passed as given, with no format check here; true means only that the
        /// procedure ran without error.
        /// </summary>
        public static bool UpdateEmailID_Employee(Guid EmployeeID, string EmailID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_EmailID_Employee"))
                {
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.AddInParameter(dbCommand, "@EmailID", DbType.String, EmailID);
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VOC

        /// <summary>
        /// Sends all five values to usp_FMS_Insert_Update_VOC in one call; this method itself makes
        /// no choice between inserting and updating.
        /// </summary>
        public static bool Insert_Update_VOC(String CaseNo, Guid VOCStatusID, String Remarks, Guid CreatedBy, Guid AssignTo)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Insert_Update_VOC"))
                {
                    database.AddInParameter(dbCommand, "@CaseNo", DbType.String, CaseNo);
                    database.AddInParameter(dbCommand, "@VOCStatusID", DbType.Guid, VOCStatusID);
                    database.AddInParameter(dbCommand, "@Remarks", DbType.String, Remarks);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@AssignTo", DbType.Guid, AssignTo);
                    dbCommand.CommandTimeout = 999999;
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region FMS Save

        #region FMS_Supplier

        /// <summary>
        /// Sends SupplierName and CreatedBy to the procedure on its own connection and returns true
        /// once it completes.
        /// </summary>
        public static bool SaveSupplier(String SupplierName, Guid CreatedBy)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Save_Supplier"))
                {
                    database.AddInParameter(dbCommand, "@SupplierName", DbType.String, SupplierName);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region PI 

        public static bool GeneratePI(Guid PISummaryID, Guid CreatedBy, String PINumber, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_PINumber"))
                {
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@PISummaryID", DbType.Guid, PISummaryID);
                    database.AddInParameter(dbCommand, "@PINumber", DbType.String, PINumber);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// IsApproved, IsRejected and ApprovalRemarks are sent as given for PIDetailID inside
        /// dbTran; a failure rolls dbTran back, so earlier work in the same transaction is lost
        /// too.
        /// </summary>
        public static bool FMS_Update_PIDetail(Guid PIDetailID, bool IsApproved, bool IsRejected, string ApprovalRemarks, Guid CreatedBy, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_PIDetail"))
                {
                    database.AddInParameter(dbCommand, "@PIDetailID", DbType.Guid, PIDetailID);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@IsApproved", DbType.Boolean, IsApproved);
                    database.AddInParameter(dbCommand, "@IsRejected", DbType.Boolean, IsRejected);
                    database.AddInParameter(dbCommand, "@ApprovalRemarks", DbType.String, ApprovalRemarks);

                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Summary-level counterpart of FMS_Update_PIDetail with the same parameters and
        /// rollback-then-rethrow handling.
        /// </summary>
        public static bool FMS_Update_PISummary(Guid PISummaryID, bool IsApproved, bool IsRejected, string ApprovalRemarks, Guid CreatedBy, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_PISummary"))
                {
                    database.AddInParameter(dbCommand, "@PISummaryID", DbType.Guid, PISummaryID);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@IsApproved", DbType.Boolean, IsApproved);
                    database.AddInParameter(dbCommand, "@IsRejected", DbType.Boolean, IsRejected);
                    database.AddInParameter(dbCommand, "@ApprovalRemarks", DbType.String, ApprovalRemarks);

                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Stock

        public static bool FMS_UpdateStock_PurchaseOrder(Guid OfficeID, Guid ItemID, int Qunatity, Guid CreatedBy, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_StockInventory_PurchaseOrder"))
                {
                    database.AddInParameter(dbCommand, "@OfficeID", DbType.Guid, OfficeID);
                    database.AddInParameter(dbCommand, "@ItemID", DbType.Guid, ItemID);
                    database.AddInParameter(dbCommand, "@Qunatity", DbType.Int32, Qunatity);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Same parameters as FMS_UpdateStock_PurchaseOrder, sent to the stock-issue procedure
        /// inside dbTran.
        /// </summary>
        public static bool FMS_UpdateStock_StockIssue(Guid OfficeID, Guid ItemID, int Qunatity, Guid CreatedBy, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_StockInventory_StockIssue"))
                {
                    database.AddInParameter(dbCommand, "@OfficeID", DbType.Guid, OfficeID);
                    database.AddInParameter(dbCommand, "@ItemID", DbType.Guid, ItemID);
                    database.AddInParameter(dbCommand, "@Qunatity", DbType.Int32, Qunatity);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Passes the ten issue values, including IssueTo as text next to IssueToID, to the
        /// procedure inside dbTran; on failure the transaction is rolled back and the message
        /// rethrown without rewording.
        /// </summary>
        public static bool FMS_Save_StockIssue(Guid EntryOfficeID, Guid FromOfficeID, Guid ToOfficeID, string IssueTo, Guid IssueToID, DateTime IssueDate, Guid ItemID, int Qunatity, String Remarks, Guid CreatedBy, DbTransaction dbTran)
        {

            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Save_StockIssue"))
                {
                    database.AddInParameter(dbCommand, "@EntryOfficeID", DbType.Guid, EntryOfficeID);
                    database.AddInParameter(dbCommand, "@FromOfficeID", DbType.Guid, FromOfficeID);
                    database.AddInParameter(dbCommand, "@ToOfficeID", DbType.Guid, ToOfficeID);
                    database.AddInParameter(dbCommand, "@IssueTo", DbType.String, IssueTo);
                    database.AddInParameter(dbCommand, "@IssueToID", DbType.Guid, IssueToID);
                    database.AddInParameter(dbCommand, "@IssueDate", DbType.DateTime, IssueDate);
                    database.AddInParameter(dbCommand, "@ItemID", DbType.Guid, ItemID);
                    database.AddInParameter(dbCommand, "@Qunatity", DbType.Int32, Qunatity);
                    database.AddInParameter(dbCommand, "@Remarks", DbType.String, Remarks);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }

        }
        #endregion

        #region PurchaseEntry

        public static bool ValidatePI_PO(string PINumber)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_ValidatePI_PO"))
                {
                    database.AddInParameter(dbCommand, "@PINumber", DbType.String, PINumber);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (DbException ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Sends the summary record's ten values, including both SupplierID and PurchaseSupplierID,
        /// to the procedure inside dbTran; the id POSummaryID is supplied by the caller, not
        /// generated here.
        /// </summary>
        public static bool FMS_Save_PurchaseOrder_Summary(Guid POSummaryID, Guid PISummaryID, Guid EntryOfficeID,
                                                    Guid SupplierID, Guid PurchaseSupplierID, string BillNumber, DateTime BillDate,
                                                    DateTime PurchaseDate, string FilePath, Guid CreatedBy, DbTransaction dbTran)
        {

            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Save_PurchaseEntry_Summary"))
                {
                    database.AddInParameter(dbCommand, "@POSummaryID", DbType.Guid, POSummaryID);
                    database.AddInParameter(dbCommand, "@PISummaryID", DbType.Guid, PISummaryID);
                    database.AddInParameter(dbCommand, "@EntryOfficeID", DbType.Guid, EntryOfficeID);
                    database.AddInParameter(dbCommand, "@SupplierID", DbType.Guid, SupplierID);
                    database.AddInParameter(dbCommand, "@PurchaseSupplierID", DbType.Guid, PurchaseSupplierID);
                    database.AddInParameter(dbCommand, "@BillNumber", DbType.String, BillNumber);
                    database.AddInParameter(dbCommand, "@BillDate", DbType.DateTime, BillDate);
                    database.AddInParameter(dbCommand, "@PurchaseDate", DbType.DateTime, PurchaseDate);
                    database.AddInParameter(dbCommand, "@FilePath", DbType.String, FilePath);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// BuyQuantity goes as Int32 and BuyRate as Decimal; POSummaryID and PIDetailID tie the
        /// detail to records the caller supplies, all inside dbTran.
        /// </summary>
        public static bool FMS_Save_PurchaseOrder_Detail(Guid POSummaryID, Guid PODetailID, Guid PIDetailID, Guid ItemID, int BuyQuantity, Decimal BuyRate, String Remarks, Guid CreatedBy, DbTransaction dbTran)
        {

            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Save_PurchaseEntry_Detail"))
                {
                    database.AddInParameter(dbCommand, "@POSummaryID", DbType.Guid, POSummaryID);
                    database.AddInParameter(dbCommand, "@PODetailID", DbType.Guid, PODetailID);
                    database.AddInParameter(dbCommand, "@PIDetailID", DbType.Guid, PIDetailID);
                    database.AddInParameter(dbCommand, "@ItemID", DbType.Guid, ItemID);
                    database.AddInParameter(dbCommand, "@BuyQuantity", DbType.Int32, BuyQuantity);
                    database.AddInParameter(dbCommand, "@BuyRate", DbType.Decimal, BuyRate);
                    database.AddInParameter(dbCommand, "@Remarks", DbType.String, Remarks);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Passes PISummaryID and CreatedBy to the procedure inside dbTran and rolls back on
        /// failure like the other transactional helpers.
        /// </summary>
        public static bool FMS_Update_PISummary_IsPOCompleted(Guid PISummaryID, Guid CreatedBy,  DbTransaction dbTran)
        {

            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_FMS_Update_PISummary_IsPOCompleted"))
                {
                    database.AddInParameter(dbCommand, "@PISummaryID", DbType.Guid, PISummaryID);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }

        #endregion
        #region Virtual Audit

        public static bool FMS_Save_VirtualAudit(Guid OfficeID, String AreaName, DateTime AuditCompletionDate, String AuditCompletionTime, Boolean IsImageRequired, Boolean IsVideoRequired, String Remarks, Guid CreatedBy)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Insert_FMS_VirtualAuditRequest"))
                {
                    if (OfficeID != Guid.Empty)
                        database.AddInParameter(dbCommand, "@OfficeID", DbType.Guid, OfficeID);
                    database.AddInParameter(dbCommand, "@AreaName", DbType.String, AreaName);
                    database.AddInParameter(dbCommand, "@AuditCompletionDate", DbType.DateTime, AuditCompletionDate);
                    database.AddInParameter(dbCommand, "@AuditCompletionTime", DbType.String, AuditCompletionTime);
                    database.AddInParameter(dbCommand, "@IsImageRequired", DbType.Boolean, IsImageRequired);
                    database.AddInParameter(dbCommand, "@IsVideoRequired", DbType.Boolean, IsVideoRequired);
                    database.AddInParameter(dbCommand, "@Remarks", DbType.String, Remarks);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Each Guid parameter is added only when its value is not Guid.Empty, so a call can omit
        /// either or both; no transaction is used.
        /// </summary>
        public static bool FMS_Update_SupervisorAuditRequest(Guid SupervisorAuditRequestID, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_FMS_SupervisorAuditRequest"))
                {
                    if (SupervisorAuditRequestID != Guid.Empty)
                        database.AddInParameter(dbCommand, "@SupervisorAuditRequestID", DbType.Guid, SupervisorAuditRequestID);
                    if (EmployeeID != Guid.Empty)
                        database.AddInParameter(dbCommand, "@AuditBy", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same conditional parameters as FMS_Update_SupervisorAuditRequest, with AuditPlannerID in
        /// place of the request id.
        /// </summary>
        public static bool FMS_Update_AuditPlanner(Guid AuditPlannerID, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_FMS_AuditPlanner"))
                {
                    if (AuditPlannerID != Guid.Empty)
                        database.AddInParameter(dbCommand, "@AuditPlannerID", DbType.Guid, AuditPlannerID);
                    if (EmployeeID != Guid.Empty)
                        database.AddInParameter(dbCommand, "@AuditBy", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion

        #region Office Master
        public static bool SaveOfficeMaster(Branch objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_OfficeMaster"))
                {
                    database.AddInParameter(dbCommand, "@OfficeType", DbType.String, objapiData.Type);
                    database.AddInParameter(dbCommand, "@ParentOffice", DbType.String, objapiData.ParentBranch);
                    database.AddInParameter(dbCommand, "@OfficeCode", DbType.String, objapiData.Code);
                    database.AddInParameter(dbCommand, "@OfficeName", DbType.String, objapiData.Name);
                    database.AddInParameter(dbCommand, "@OfficeAddress1", DbType.String, objapiData.Address1);
                    database.AddInParameter(dbCommand, "@OfficeAddress2", DbType.String, objapiData.Address2);
                    database.AddInParameter(dbCommand, "@OfficeAddress3", DbType.String, objapiData.Address3);
                    database.AddInParameter(dbCommand, "@Pincode", DbType.String, objapiData.Zip);
                    database.AddInParameter(dbCommand, "@City", DbType.String, objapiData.City);
                    database.AddInParameter(dbCommand, "@State", DbType.String, objapiData.State);
                    database.AddInParameter(dbCommand, "@ContactPerson", DbType.String, objapiData.ContactPerson);
                    database.AddInParameter(dbCommand, "@Mobile", DbType.String, objapiData.Mobile);
                    database.AddInParameter(dbCommand, "@Phone", DbType.String, objapiData.PhoneNum);
                    database.AddInParameter(dbCommand, "@Email", DbType.String, objapiData.Email);
                    database.AddInParameter(dbCommand, "@PersonalNo", DbType.String, objapiData.PersonalNO);
                    database.AddInParameter(dbCommand, "@GSTNo", DbType.String, objapiData.GSTNO);
                    database.AddInParameter(dbCommand, "@IsHeadOffice", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsHeadOffice));
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Vendor Master

        public static bool SaveVendorMaster(Vendor objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_VendorMaster"))
                {
                    database.AddInParameter(dbCommand, "@VendorType", DbType.String, objapiData.VendorType);
                    database.AddInParameter(dbCommand, "@VendorCode", DbType.String, objapiData.VendorID);
                    database.AddInParameter(dbCommand, "@VendorName", DbType.String, objapiData.Name);
                    database.AddInParameter(dbCommand, "@Address1", DbType.String, objapiData.Address1);
                    database.AddInParameter(dbCommand, "@Address2", DbType.String, objapiData.Address2);
                    database.AddInParameter(dbCommand, "@Address3", DbType.String, objapiData.Address3);
                    database.AddInParameter(dbCommand, "@City", DbType.String, objapiData.City);
                    database.AddInParameter(dbCommand, "@Phone", DbType.String, objapiData.Phone);
                    database.AddInParameter(dbCommand, "@GSTNo", DbType.String, objapiData.T_GSTNo);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Item Master

        /// <summary>
        /// Rates, quantity and flags go through GenericConversion before binding, so the Item
        /// fields may hold text; the remaining fields pass through as strings.
        /// </summary>
        public static bool SaveItemMaster(Item objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_ItemMaster"))
                {
                    database.AddInParameter(dbCommand, "@ItemCode", DbType.String, objapiData.ItemCode);
                    database.AddInParameter(dbCommand, "@ItemName", DbType.String, objapiData.ItemName);
                    database.AddInParameter(dbCommand, "@ItemGroup", DbType.String, objapiData.ItemGroup);
                    database.AddInParameter(dbCommand, "@ItemType", DbType.String, objapiData.ItemType);
                    database.AddInParameter(dbCommand, "@ItemMaxPurchaseRate", DbType.Decimal, GenericConversion.ConvertToDecimal(objapiData.ItemMaxPurchaseRate));
                    database.AddInParameter(dbCommand, "@MinimumQty", DbType.Int32, GenericConversion.ConvertToInt32(objapiData.MinimumQty));
                    database.AddInParameter(dbCommand, "@IsAllowPurchaseLocally", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsAllowPurchaseLocally));
                    database.AddInParameter(dbCommand, "@IsGSTApplicable", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsGSTApplicable));
                    database.AddInParameter(dbCommand, "@GSTPercentage", DbType.Decimal, GenericConversion.ConvertToDecimal(objapiData.GSTPercentage));
                    database.AddInParameter(dbCommand, "@HSNCode", DbType.String, objapiData.HSNCode);
                    database.AddInParameter(dbCommand, "@ItemImagePath", DbType.String, objapiData.ItemImagePath);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region State Master

        /// <summary>
        /// Sends the four state fields plus EmployeeID to the procedure, converting IsActive to
        /// Boolean first.
        /// </summary>
        public static bool SaveStateMaster(StateMaster objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_StateMaster"))
                {
                    database.AddInParameter(dbCommand, "@StateCode", DbType.String, objapiData.StateCode);
                    database.AddInParameter(dbCommand, "@StateName", DbType.String, objapiData.StateName);
                    database.AddInParameter(dbCommand, "@GSTNo", DbType.String, objapiData.GSTNo);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region City Master

        public static bool SaveCityMaster(CityMaster objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_CityMaster"))
                {
                    database.AddInParameter(dbCommand, "@CityCode", DbType.String, objapiData.CityID);
                    database.AddInParameter(dbCommand, "@CityName", DbType.String, objapiData.CityName);
                    database.AddInParameter(dbCommand, "@StateName", DbType.String, objapiData.StateName);
                    database.AddInParameter(dbCommand, "@IsMetroCity", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsMetroCity));
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Reimbursent Head
        /// <summary>
        /// Runs the procedure with no parameters on its own connection and returns true once it
        /// completes.
        /// </summary>
        public static bool ReimbursentHeadDeactive()
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_ReimbursentHeadDeactive"))
                {
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Sends Code, Description and a converted IsActive with EmployeeID; no transaction, so
        /// each call commits on its own.
        /// </summary>
        public static bool SaveReimbursentMaster(ReimbursentHead objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_ReimbursentHead"))
                {
                    database.AddInParameter(dbCommand, "@Code", DbType.String, objapiData.Code);
                    database.AddInParameter(dbCommand, "@Description", DbType.String, objapiData.Description);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, GenericConversion.ConvertToBoolean(objapiData.IsActive));
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Employee Wise Reimbursent Head

        public static bool SaveEmployeeWiseReimbursentHead(EmployeeWiseReimbursentHead objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_EmployeeWiseReimbursentHead"))
                {
                    database.AddInParameter(dbCommand, "@EmpCode", DbType.String, objapiData.EmpCode);
                    database.AddInParameter(dbCommand, "@HeadCode", DbType.String, objapiData.HeadCode);
                    database.AddInParameter(dbCommand, "@Description", DbType.String, objapiData.Description);
                    database.AddInParameter(dbCommand, "@PayStructureDate", DbType.DateTime, objapiData.PayStructureDate);
                    database.AddInParameter(dbCommand, "@Amount", DbType.String, objapiData.Amount);
                    database.AddInParameter(dbCommand, "@EffectiveDate", DbType.DateTime, objapiData.EffectiveDate);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Pending Order

        public static bool SavePendingOrder(PendingOrder objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_PendingOrder"))
                {
                    database.AddInParameter(dbCommand, "@OrderCode", DbType.String, objapiData.PROSPECTCODE);
                    database.AddInParameter(dbCommand, "@OrderName", DbType.String, objapiData.CPS_NAME);
                    database.AddInParameter(dbCommand, "@CPSCode", DbType.String, objapiData.CPS_CODE);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, true);
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Customer Address

        public static bool SaveCustomerAddress(CustomerAddress objapiData, Guid EmployeeID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_API_CustomerMaster"))
                {
                    database.AddInParameter(dbCommand, "@CPSCode", DbType.String, objapiData.CPS_CODE);
                    database.AddInParameter(dbCommand, "@CPSName", DbType.String, objapiData.CPS_NAME);
                    database.AddInParameter(dbCommand, "@Address", DbType.String, objapiData.LOCALITY);
                    database.AddInParameter(dbCommand, "@DoorNo", DbType.String, objapiData.DOOR_NO);
                    database.AddInParameter(dbCommand, "@BuildingName", DbType.String, objapiData.BUILDING_NAME);
                    database.AddInParameter(dbCommand, "@City", DbType.String, objapiData.TOWN);
                    database.AddInParameter(dbCommand, "@State", DbType.String, objapiData.STATE);
                    database.AddInParameter(dbCommand, "@PIN", DbType.String, objapiData.PIN);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.String, true);
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region EMS

        #region Designation Wise Transport Mode

        public static bool ValidateDesignationWiseTranspostMode(Guid DesignationID)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Validate_DesignationWiseTranspostMode"))
                {
                    database.AddInParameter(dbCommand, "@DesignationID", DbType.Guid, DesignationID);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Sends one DesignationID and TransportModeID pair with IsActive and CreatedBy per call,
        /// on its own connection with no transaction.
        /// </summary>
        public static bool SaveDesignationWiseTranspostMode(Guid DesignationID, Guid TransportModeID, bool IsActive, Guid CreatedBy)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Save_DesignationWiseTranspostMode"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@DesignationID", DbType.Guid, DesignationID);
                    database.AddInParameter(dbCommand, "@TransportModeID", DbType.Guid, TransportModeID);
                    database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, IsActive);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Runs inside dbTran, but on failure this method does not roll the transaction back, so
        /// the caller still owns it and must decide to roll back.
        /// </summary>
        public static bool DeleteDesignationWiseTranspostMode(Guid DesignationID, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Delete_DesignationWiseTranspostMode"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@DesignationID", DbType.Guid, DesignationID);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Passes DesignationID and ModifiedBy to the procedure outside any transaction and returns
        /// true once it completes.
        /// </summary>
        public static bool UpdateDesignationWiseTranspostMode(Guid DesignationID, Guid ModifiedBy)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Update_DesignationWiseTranspostMode"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@DesignationID", DbType.Guid, DesignationID);
                    database.AddInParameter(dbCommand, "@ModifiedBy", DbType.Guid, ModifiedBy);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region ReimbursentClaim

        /// <summary>
        /// Month and Year go as Int32, and EligibleAmount, BillAmount and ClaimAmount go as Double;
        /// no check ties ClaimAmount to the other amounts here.
        /// </summary>
        public static bool SaveReimbursentClaim(Guid EmployeeID, int Month, int Year, Guid HeadID, Double EligibleAmount, string BillNo, DateTime BillDate, Double BillAmount, Double ClaimAmount, string Remarks, string DocumentPath, Guid CreatedBy)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_Save_ReimbursentClaim"))
                {
                    dbCommand.CommandTimeout = 999999;
                    database.AddInParameter(dbCommand, "@EmployeeID", DbType.Guid, EmployeeID);
                    database.AddInParameter(dbCommand, "@Month", DbType.Int32, Month);
                    database.AddInParameter(dbCommand, "@Year", DbType.Int32, Year);
                    database.AddInParameter(dbCommand, "@HeadID", DbType.Guid, HeadID);
                    database.AddInParameter(dbCommand, "@EligibleAmount", DbType.Double, EligibleAmount);
                    database.AddInParameter(dbCommand, "@BillNo", DbType.String, BillNo);
                    database.AddInParameter(dbCommand, "@BillDate", DbType.DateTime, BillDate);
                    database.AddInParameter(dbCommand, "@BillAmount", DbType.Double, BillAmount);
                    database.AddInParameter(dbCommand, "@ClaimAmount", DbType.Double, ClaimAmount);
                    database.AddInParameter(dbCommand, "@Remarks", DbType.String, Remarks);
                    database.AddInParameter(dbCommand, "@DocumentPath", DbType.String, DocumentPath);
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.ExecuteNonQuery(dbCommand);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Generate Conveyance Voucher

        public static bool GenerateConveyanceVoucher(Guid ConveyanceVoucherSummaryID, Guid CreatedBy, String ConveyanceVoucherNumber, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_EMS_Update_ConveyanceVoucherNumber"))
                {
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@ConveyanceVoucherSummaryID", DbType.Guid, ConveyanceVoucherSummaryID);
                    database.AddInParameter(dbCommand, "@ConveyanceVoucherNumber", DbType.String, ConveyanceVoucherNumber);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Tour Plan Number

        public static bool GenerateTourPlan(Guid TourPlanSummaryID, Guid CreatedBy, String TourPlanNumber, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_EMS_Update_TourPlanNumber"))
                {
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@TourPlanSummaryID", DbType.Guid, TourPlanSummaryID);
                    database.AddInParameter(dbCommand, "@TourPlanNumber", DbType.String, TourPlanNumber);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Generate Travelling Voucher

        /// <summary>
        /// Same shape again for travelling vouchers; a rollback here also undoes every earlier step
        /// the caller ran on dbTran.
        /// </summary>
        public static bool GenerateTravellingVoucher(Guid TravellingVoucherSummaryID, Guid CreatedBy, String TravellingVoucherNumber, DbTransaction dbTran)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase("TellaVexDatabase");
                using (DbCommand dbCommand = database.GetStoredProcCommand("usp_EMS_Update_TravellingVoucherNumber"))
                {
                    database.AddInParameter(dbCommand, "@CreatedBy", DbType.Guid, CreatedBy);
                    database.AddInParameter(dbCommand, "@TravellingVoucherSummaryID", DbType.Guid, TravellingVoucherSummaryID);
                    database.AddInParameter(dbCommand, "@TravellingVoucherNumber", DbType.String, TravellingVoucherNumber);
                    database.AddOutParameter(dbCommand, "@Result", DbType.Boolean, 0);
                    database.ExecuteNonQuery(dbCommand, dbTran);
                    return (bool)database.GetParameterValue(dbCommand, "@Result");
                }
            }
            catch (Exception ex)
            {
                if (dbTran != null && dbTran.Connection != null)
                {
                    dbTran.Rollback();
                }
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #endregion
        #endregion
    }

    #endregion
}
