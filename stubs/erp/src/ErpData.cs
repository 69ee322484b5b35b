// Stand-in for the ERP's SOAP services (which can't be had here): the data access they share. The services answer
// from the ERP tables through the stand-in's procedures (stubs/erp/erp_services.sql), called through the Enterprise
// Library replacement on the connection string "eServiceBaanDBConnectionString" (the ERP's), values as parameters.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ErpStandIn
{
    internal static class ErpData
    {
        private const string ConnectionName = "eServiceBaanDBConnectionString";

        /// <summary>Runs the procedure with the parameters given as name, value pairs and gives its results.</summary>
        public static DataSet Query(string procedure, params object[] nameValues)
        {
            Database db = DatabaseFactory.CreateDatabase(ConnectionName);
            DbCommand command = db.GetStoredProcCommand("[" + (ConfigurationManager.AppSettings["DBObjectOwner"] ?? "dbo") + "].[" + procedure + "]");
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                object value = nameValues[i + 1];
                db.AddInParameter(command, "@" + nameValues[i], TypeOf(value), value ?? DBNull.Value);
            }
            return db.ExecuteDataSet(command);
        }

        private static DbType TypeOf(object value)
        {
            if (value is int) return DbType.Int32;
            if (value is long) return DbType.Int64;
            if (value is decimal) return DbType.Decimal;
            if (value is DateTime) return DbType.DateTime;
            return DbType.String;
        }

        /// <summary>
        /// The company the request is for: the one of the SOAP header Activation, else the one in the request, else the
        /// ERP user's default company (appSetting "DefaultCompany"), as the ERP takes a request without activation.
        /// </summary>
        public static string Company(int? activation, string requested)
        {
            if (activation.HasValue && activation.Value != 0)
                return activation.Value.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrWhiteSpace(requested))
                return requested.Trim();
            return ConfigurationManager.AppSettings["DefaultCompany"] ?? "";
        }

        public static string Text(DataRow row, string column)
        {
            return row.IsNull(column) ? "" : Convert.ToString(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>A quantity or hours, without trailing zeros as the ERP writes them: 2.000 is 2.</summary>
        public static decimal Number(DataRow row, string column)
        {
            return Amount(row, column) / 1.000000000000000000000000000000000m;
        }

        /// <summary>An amount of money as stored (two decimals).</summary>
        public static decimal Amount(DataRow row, string column)
        {
            return row.IsNull(column) ? 0m : Convert.ToDecimal(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>A time of the ERP (UTC) as the services write it ("2026-12-16T14:00:00"), "" when none.</summary>
        public static string Time(DataRow row, string column)
        {
            return row.IsNull(column) ? "" : Convert.ToDateTime(row[column]).ToString("s", CultureInfo.InvariantCulture);
        }

        /// <summary>A whole number sent as text ("2"), or null when it is not one.</summary>
        public static int? Integer(string text)
        {
            int value;
            return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }
    }
}
