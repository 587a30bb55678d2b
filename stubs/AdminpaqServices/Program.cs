// Stand-in host for the third-party accounting SDK services (see AdminpaqServices.cs).
using System;
using System.ServiceModel;

namespace AdminpaqServices
{
    public static class Program
    {
        public static void Main()
        {
            using (var host = new ServiceHost(typeof(AdminpaqServices)))
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                    Console.WriteLine(endpoint.Address);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
