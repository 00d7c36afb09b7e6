using System;
using System.Threading.Tasks;
using Android.App;
using CupMaster.Commons.Constants;
using CupMaster.Mobile.Common;
using Microsoft.WindowsAzure.MobileServices;

namespace CupMaster.XamarinApps
{
	public static class LoginHelper
	{
		/// <summary>
		/// The signed-in user, signing in with the default provider when nobody is; null when the
		/// sign-in fails.
		/// </summary>
		public static async Task<MobileServiceUser> Login (Activity activity)
		{
			var client = CupMasterService.Instance.service;
			if (client.CurrentUser != null)
				return client.CurrentUser;
			try {
				return await client.LoginAsync (activity, MobileServiceConstants.DefaultAuthProvider);
			} catch (InvalidOperationException) {
				return null;
			}
		}
	}
}
