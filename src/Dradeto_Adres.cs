using System.Configuration;

static class Dradeto_Adres
{
    // The maker's site, ending in "/": the Url key in the appSettings of the program's .config.
    public static string Url = ConfigurationManager.AppSettings["Url"];
}
