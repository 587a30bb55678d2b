using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using ConfigurationManagement;
using ConfigurationManagement.AddConfigManager;
using SaciEntities.Saci;
using Session = SaciEntities.Sessions.Session;
using SaciServices.Implement;
using SaciSession;
using SaciSession.Implement;

namespace ServicesHost
{
    /// <summary>
    /// The start of the back end: creates or upgrades ConfigurationClient.config, opens one ServiceHost per
    /// service on the addresses of App.config, and runs until Enter or end of input.
    /// </summary>
    public static class Program
    {
        public static readonly Type[] Services =
        {
            typeof(SellaRix.Configuration),
            typeof(SessionServices),
            typeof(SaciSecurity.SecurityServices),
            typeof(SaciServicesCore.SaciServices),
            typeof(SaciServicesCore.SaciServices).Assembly.GetType("SaciServices.SaciServicesStream"),
            typeof(CFDStamp.StampServiceDocStyle),
            typeof(DigitalStorage.DigitalStorage),
            typeof(Delivery.Delivery),
            typeof(Delivery.DeliveryDocStyle),
            typeof(Reporting.ReportingServices)
        };

        // sets the service loader's session again, before the idle-session sweep (60 minutes) releases it
        private static Timer _serviceLoaderKeeper;

        public static void Main()
        {
            // the ten services' listeners hold pool threads: without more, the first call waits for the pool to grow
            ThreadPool.SetMinThreads(64, 64);
            // the .lock files of components left by a host that stopped during a Write
            new SellaRix.Configuration(true);
            new ConfigFileManager(AppDomain.CurrentDomain.BaseDirectory, new Config(false)).ApplyConfiguration();

            var hosts = new List<ServiceHost>();
            var loader = new ServiceLoader();
            foreach (Type service in Services)
            {
                var host = new ServiceHost(service);
                host.Open();
                hosts.Add(host);
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine(endpoint.Address);
                    loader.Services.Add(new Service { name = service.Name, url = endpoint.Address.ToString() });
                }
            }

            // the service loader's session, whose "serviceLoader" value the core service's GetProducts reads
            string services = loader.Serialize();
            TimerCallback keep = state =>
            {
                var session = new Session { guid = "ServiceLoader", isInternal = true };
                new GlobalSession().setSession(ref session);
                new SessionDAO().SetValue(session, "serviceLoader", services, false);
            };
            keep(null);
            _serviceLoaderKeeper = new Timer(keep, null, TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30));
            // the session clean-up thread starts when its attribute is made
            typeof(ISessionServices).GetCustomAttributes(typeof(SessionGarbage), false);
            // and so does the one of Delivery's temporary folder, whose files are served over HTTP
            typeof(Delivery.IDelivery).GetCustomAttributes(typeof(Delivery.Implement.FileGarbage), false);
            TemporallyServer.Start();

            Console.ReadLine();
            foreach (ServiceHost host in hosts)
                host.Close();
            // ends at once, without aborting the background threads (clean-ups, the temporary folder's server)
            Environment.Exit(0);
        }
    }
}
