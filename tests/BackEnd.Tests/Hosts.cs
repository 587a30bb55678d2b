using System;
using System.Collections.Generic;
using System.ServiceModel;
using Xunit;

// One test at a time: the services keep static state (sessions, caches) and WinForms wants one UI thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>
    /// Opens the program's WCF services in the test domain, as ServicesHost does, on the addresses of
    /// ServicesHost's App.config; each one once, left open until the domain unloads.
    /// </summary>
    public static class Hosts
    {
        private static readonly Dictionary<Type, ServiceHost> Opened = new Dictionary<Type, ServiceHost>();

        public static void Open(params Type[] services)
        {
            lock (Opened)
                foreach (Type service in services)
                    if (!Opened.ContainsKey(service))
                    {
                        var host = new ServiceHost(service);
                        host.Open();
                        Opened[service] = host;
                    }
        }

        /// <summary>A client of one of the opened services, on its own contract.</summary>
        public static T Channel<T>(string service)
        {
            return new ChannelFactory<T>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, TransferMode = service.EndsWith("Stream") ? TransferMode.Streamed : TransferMode.Buffered },
                                         "http://localhost:8733/saci/" + service).CreateChannel();
        }
    }
}
