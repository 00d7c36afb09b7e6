/*
 * Lazily builds a single Azure Mobile Services client for the whole process, using a URL and
 * application key read from configuration services resolved through the Autofac container. Callers
 * get it through Instance and then the service property.
 */
namespace CupMaster.Mobile.Common
{
    using System;
    using Autofac;
    using Microsoft.WindowsAzure.MobileServices;
    using CupMaster.Commons.Services;
    using CupMaster.Commons.Constants;
    public sealed class CupMasterService
    {
        /// <summary>
        /// Marked volatile so the unlocked null check in Instance sees a fully constructed object
        /// once another thread has assigned it.
        /// </summary>
        private static volatile CupMasterService instance;
        private static object syncRoot = new Object();
        private MobileServiceClient mobileService;
        
        private CupMasterService()
        {
            IContainer container = CupMaster.Commons.Services.DependencyResolver.Current;
            IConfigurationServices configSvc = null;
            using (var scope = container.BeginLifetimeScope())
            {
                configSvc = scope.Resolve<IConfigurationServices>();
            }
            string url = configSvc.Get<String>(MobileServiceConstants.ConfigurationUrl);
            string key = configSvc.Get<String>(MobileServiceConstants.ConfigurationAppKey);
            mobileService = new MobileServiceClient(url, key);
        }

        public static CupMasterService Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check under the lock stops two threads that both saw null
                        // from each building a client.
                        if (instance == null)
                            instance = new CupMasterService();
                    }
                }

                return instance;
            }
        }
        
        public MobileServiceClient service
        { 
            get { return mobileService; }
        }
    }
}
