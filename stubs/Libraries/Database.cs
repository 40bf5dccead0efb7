// Stand-in for Enterprise Library's Data block (Microsoft.Practices.EnterpriseLibrary.Data), which
// no registry here serves. It holds only the members that src/ calls and does their work through
// the ADO.NET provider that the connection string's providerName names. When that provider is not
// SQL Server's own, GetSqlStringCommand rewrites the few T-SQL forms that src/'s given SQL uses.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        public Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public DbProviderFactory DbProviderFactory
        {
            get { return dbProviderFactory; }
        }

        private bool IsSqlServer
        {
            get { return dbProviderFactory.GetType().Namespace.EndsWith("SqlClient"); }
        }

        public DbConnection CreateConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public DbDataAdapter GetDataAdapter()
        {
            return dbProviderFactory.CreateDataAdapter();
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = IsSqlServer ? query : RewriteTransactSql(query);
            return command;
        }

        /// <summary>
        /// Turns the T-SQL forms that src/ writes into MariaDB's: table hints go, TOP n becomes
        /// LIMIT n, ISNULL becomes IFNULL, [name] becomes `name`, and the primary-key test of
        /// OBJECTPROPERTY becomes the name MariaDB gives every primary key.
        /// </summary>
        private static string RewriteTransactSql(string query)
        {
            string sql = Regex.Replace(query, @"\s*\(\s*nolock\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"OBJECTPROPERTY\s*\(\s*OBJECT_ID\s*\(\s*constraint_name\s*\)\s*,\s*'IsPrimaryKey'\s*\)\s*=\s*1",
                "constraint_name = 'PRIMARY' AND table_schema = DATABASE()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[([A-Za-z_][\w$ ]*)\]", "`$1`");
            Match top = Regex.Match(sql, @"\bTOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = sql.Remove(top.Index, top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
            }
            return sql;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = AddParameter(command, name, dbType, ParameterDirection.Input);
            parameter.Value = value ?? DBNull.Value;
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            DbParameter parameter = AddParameter(command, name, dbType, ParameterDirection.Output);
            parameter.Size = size;
        }

        private static DbParameter AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            command.Parameters.Add(parameter);
            return parameter;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            return Run(command, null, Fill);
        }

        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, Fill);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteScalar());
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteScalar());
        }

        /// <summary>
        /// Without a transaction the reader owns its connection and closes it when it is closed.
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            command.Connection = CreateConnection();
            command.Connection.Open();
            AddOmittedParameters(command);
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            return transaction == null ? ExecuteReader(command) : Run(command, transaction, c => c.ExecuteReader());
        }

        /// <summary>
        /// SQL Server gives a stored procedure's parameter that the caller leaves out its default.
        /// Other providers want every parameter, so each input parameter left out goes as NULL,
        /// which the procedure takes as its default.
        /// </summary>
        private void AddOmittedParameters(DbCommand command)
        {
            if (command.CommandType != CommandType.StoredProcedure || IsSqlServer)
            {
                return;
            }
            DbCommand declared = dbProviderFactory.CreateCommand();
            declared.CommandType = CommandType.StoredProcedure;
            declared.CommandText = command.CommandText;
            declared.Connection = command.Connection;
            declared.Transaction = command.Transaction;
            dbProviderFactory.CreateCommandBuilder().GetType().GetMethod("DeriveParameters").Invoke(null, new object[] { declared });
            foreach (DbParameter parameter in declared.Parameters)
            {
                string name = parameter.ParameterName.TrimStart('@');
                if (parameter.Direction == ParameterDirection.Input && !command.Parameters.Contains(name) && !command.Parameters.Contains("@" + name))
                {
                    AddInParameter(command, "@" + name, parameter.DbType, DBNull.Value);
                }
            }
        }

        private DataSet Fill(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            DbDataAdapter adapter = GetDataAdapter();
            adapter.SelectCommand = command;
            adapter.Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// With a transaction the command runs on the transaction's connection; without one it
        /// opens a connection of its own and closes it afterwards.
        /// </summary>
        private T Run<T>(DbCommand command, DbTransaction transaction, Func<DbCommand, T> work)
        {
            if (transaction != null)
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
                AddOmittedParameters(command);
                return work(command);
            }
            DbConnection connection = CreateConnection();
            command.Connection = connection;
            connection.Open();
            try
            {
                AddOmittedParameters(command);
                return work(command);
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
