/*
 * Builds the application-wide Autofac container and publishes it through DependencyResolver before
 * any activity runs. The three view models are registered as single instances. Because of that,
 * data that MainActivity or LeagueActivity loads into a view model is the same data that the
 * adapters read when they resolve it later.
 */
using System;
using CupMaster.XamarinApps;
using Autofac;
using CupMaster.Commons.Extensions;
using CupMaster.Commons.Services;
using CupMaster.Shared;

namespace com.galvilix.cupmasterapp
{
	[global::Android.App.Application]
	public class CupMasterApplication: global::Android.App.Application
	{
		public CupMasterApplication (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer): 
			base(javaReference,transfer)
		{
			// The container is configured in the constructor, ahead of OnCreate and of every
			// activity, so later Resolve calls find their registrations.
			this.ConfigureDepedencyResolver ();
		}
		public override void OnCreate ()
		{								
			global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
			base.OnCreate ();
		}		

		private void AndroidEnvironment_UnhandledExceptionRaiser (object sender, global::Android.Runtime.RaiseThrowableEventArgs e)
		{
		}	
		private void ConfigureDepedencyResolver ()
		{
			var builder = new ContainerBuilder ();			
			var configuration = new DictionaryStorageConfiguration ();
			// The configuration is filled with the CupMaster service data before it is registered
			// as IConfigurationServices.
			configuration.AddCupMasterServiceData ();
			builder.RegisterInstance<IConfigurationServices> (configuration);						
			// With SingleInstance, every lifetime scope resolves the same object. Disposing a
			// short scope in an adapter therefore does not lose the loaded data.
			builder.RegisterType<LoadDataViewModel> ().SingleInstance ();
			builder.RegisterType<MatchViewModel> ().SingleInstance ();
			builder.RegisterType<BetViewModel> ().SingleInstance ();
			var container = builder.Build ();
			DependencyResolver.SetDependencyResolver (container);
		}		
	}
}
