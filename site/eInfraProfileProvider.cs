/*
 * Stores ASP.NET profile values per user name in the eInfra database through two stored
 * procedures: one returns all of a user's stored values, the other writes one property per call.
 * GetPropertyValues first makes an entry for every requested property, then overwrites those the
 * procedure returns. SetPropertyValues writes back only the values marked dirty. Both return
 * without touching the database when the context has no user name. The schema owner of both
 * procedures comes from the DBObjectOwner app setting.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Web.Profile;
using MELNELIN.eInfra.Admin.DAL;
using Microsoft.Practices.EnterpriseLibrary.Data;

/// <summary>
/// Keeps the users' profile values in the eInfra database (procedures eInfra_GetUserProfile, eInfra_SetUserProfile).
/// The administration of profiles (listing, deleting) is not offered.
/// </summary>
public class eInfraProfileProvider : ProfileProvider
{
    public override string ApplicationName { get; set; }

    public override void Initialize(string name, NameValueCollection config)
    {
        // Falls back to eScheduler when the config has no applicationName attribute. Neither
        // procedure is given ApplicationName, so stored values are keyed by user name alone.
        ApplicationName = config["applicationName"] ?? "eScheduler";
        // The base gets an empty collection, so no other config attribute (description included)
        // reaches it; it still records the name, and it throws if Initialize runs twice.
        base.Initialize(name, new NameValueCollection());
    }

    private static DbCommand Command(Database database, string procedure)
    {
        // Builds the bracketed owner.procedure name, reading DBObjectOwner on each call. For
        // example, owner dbo and eInfra_GetUserProfile give [dbo].[eInfra_GetUserProfile].
        return database.GetStoredProcCommand("[" + ConfigurationManager.AppSettings["DBObjectOwner"] + "].[" + procedure + "]");
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
    {
        SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
        // Every requested property gets an entry before the query, so a property with no stored
        // row comes back with its default value.
        foreach (SettingsProperty property in properties)
            values.Add(new SettingsPropertyValue(property));
        string userName = (string)context["UserName"];
        // With no user name, the defaults are returned and no database call is made.
        if (string.IsNullOrEmpty(userName))
            return values;
        Database database = DatabaseFactory.CreateDatabase(eInfraConstants.CONNECTION_STRING);
        DbCommand command = Command(database, "eInfra_GetUserProfile");
        database.AddInParameter(command, "@UserName", DbType.String, userName);
        foreach (DataRow row in database.ExecuteDataSet(command).Tables[0].Rows)
        {
            // The collection indexer gives null for a PropertyName that was not requested, so such
            // rows are skipped.
            SettingsPropertyValue value = values[row["PropertyName"].ToString()];
            if (value != null)
            {
                // Stored values come back as text, and DBNull becomes null. Setting PropertyValue
                // marks the entry dirty, so the next line clears the flag; otherwise a value just
                // loaded would be written back by SetPropertyValues.
                value.PropertyValue = row["PropertyValue"] == DBNull.Value ? null : row["PropertyValue"].ToString();
                value.IsDirty = false;
            }
        }
        return values;
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
    {
        string userName = (string)context["UserName"];
        if (string.IsNullOrEmpty(userName))
            return;
        Database database = DatabaseFactory.CreateDatabase(eInfraConstants.CONNECTION_STRING);
        foreach (SettingsPropertyValue value in values)
        {
            // Only changed values are written, one procedure call each. The calls are not grouped,
            // so an exception midway leaves the earlier properties already stored.
            if (!value.IsDirty)
                continue;
            DbCommand command = Command(database, "eInfra_SetUserProfile");
            database.AddInParameter(command, "@UserName", DbType.String, userName);
            database.AddInParameter(command, "@PropertyName", DbType.String, value.Name);
            // Convert.ToString gives an empty string for null, so a cleared value is stored as ""
            // rather than NULL. Any other value is stored as its text form.
            database.AddInParameter(command, "@PropertyValue", DbType.String, Convert.ToString(value.PropertyValue));
            database.ExecuteNonQuery(command);
        }
    }

    public override int DeleteProfiles(ProfileInfoCollection profiles) { throw new NotSupportedException(); }
    public override int DeleteProfiles(string[] usernames) { throw new NotSupportedException(); }
    public override int DeleteInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }
    public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }
    public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption authenticationOption, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
}
