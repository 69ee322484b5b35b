// ASP.NET on Mono creates each request's profile from the type "ProfileCommon" of the App_Code assembly; this hands it
// on to the ProfileCommon of the site assembly, which the pages are compiled against.
[assembly: System.Runtime.CompilerServices.TypeForwardedTo(typeof(ProfileCommon))]
