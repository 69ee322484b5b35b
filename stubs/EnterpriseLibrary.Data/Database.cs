// Stand-in for Enterprise Library Data's Database and DatabaseFactory (the library can't be had from a registry).
// It hands each call on to the ADO.NET provider factory named by the appSetting "DataProviderFactory"
// (for example "MySqlConnector.MySqlConnectorFactory, MySqlConnector"), because Mono ignores the
// DbProviderFactories section of web.config. SQL Server style names "[owner].[name]" become "`owner`.`name`",
// so MySqlConnector binds stored-procedure parameters by name.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("No connection string named '" + name + "' in the configuration.");
            string factoryType = ConfigurationManager.AppSettings["DataProviderFactory"];
            DbProviderFactory factory = string.IsNullOrEmpty(factoryType)
                ? DbProviderFactories.GetFactory(settings.ProviderName)
                : (DbProviderFactory)Type.GetType(factoryType, true)
                    .GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return new Database(settings.ConnectionString, factory);
        }
    }

    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        public Database(string connectionString, DbProviderFactory factory)
        {
            this.connectionString = connectionString;
            this.factory = factory;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            // A null name throws a NullReferenceException at the Replace calls below; Enterprise
            // Library's GetStoredProcCommand checks the name itself and throws an
            // ArgumentException for a null or empty one.
            DbCommand command = factory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName.Replace('[', '`').Replace(']', '`');
            // Enterprise Library gives back a command with no connection and attaches a connection
            // only when the command is executed; this stub attaches a new, unopened connection
            // here, which Run opens and then closes on every Execute call.
            command.Connection = factory.CreateConnection();
            command.Connection.ConnectionString = connectionString;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, DBNull.Value);
        }

        private static void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            return Run(command, () =>
            {
                DataSet dataSet = new DataSet();
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(dataSet);
                return dataSet;
            });
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return Run(command, command.ExecuteNonQuery);
        }

        public object ExecuteScalar(DbCommand command)
        {
            return Run(command, command.ExecuteScalar);
        }

        private static T Run<T>(DbCommand command, Func<T> action)
        {
            if (command.Connection.State != ConnectionState.Open)
                command.Connection.Open();
            try
            {
                return action();
            }
            finally
            {
                command.Connection.Close();
            }
        }
    }
}
