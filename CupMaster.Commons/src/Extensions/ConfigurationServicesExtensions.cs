/*
 * Writes the mobile service URL and app key into the given configuration service under the
 * MobileServiceConstants keys, so later Get calls with the same keys can read them.
 */
using CupMaster.Commons.Services;
using CupMaster.Commons.Constants;
namespace CupMaster.Commons.Extensions
{
    public static class ConfigurationServicesExtensions
    {
        public static void AddCupMasterServiceData(this IConfigurationServices that) 
        {
            that.Set (MobileServiceConstants.ConfigurationUrl, "https://mobile-service.example/");
            that.Set (MobileServiceConstants.ConfigurationAppKey, "YOUR_MOBILE_SERVICE_APP_KEY");
        }
    }
}
