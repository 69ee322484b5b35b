using System;
using System.Configuration;
using System.Web.Profile;

/// <summary>
/// The user's profile: the culture of the user interface, kept by the profile provider (web.config).
/// ASP.NET creates one for each request (App_Code/ProfileCommon.cs).
/// </summary>
public class ProfileCommon : ProfileBase
{
    public virtual string UICulture
    {
        get
        {
            SettingsPropertyCollection properties = new SettingsPropertyCollection();
            properties.Add(new SettingsProperty("UICulture") { PropertyType = typeof(string), SerializeAs = SettingsSerializeAs.String });
            SettingsContext context = new SettingsContext();
            context["UserName"] = UserName;
            return Convert.ToString(ProfileManager.Provider.GetPropertyValues(context, properties)["UICulture"].PropertyValue);
        }
    }

    public virtual ProfileCommon GetProfile(string username)
    {
        ProfileCommon profile = new ProfileCommon();
        profile.Initialize(username, true);
        return profile;
    }
}
