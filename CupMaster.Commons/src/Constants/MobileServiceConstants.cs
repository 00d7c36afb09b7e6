/*
 * Compile-time string constants for the mobile service configuration key names and the default
 * authentication provider name.
 */
namespace CupMaster.Commons.Constants
{
	public static class MobileServiceConstants
	{
	    public const string ConfigurationAppKey = "MobileServiceAppKey";

        public const string ConfigurationUrl = "MobileServiceUrl";

        public const string DefaultAuthProvider = "Facebook";
	}
}
