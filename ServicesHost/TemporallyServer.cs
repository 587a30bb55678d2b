using System;
using System.IO;
using System.Net;
using System.Threading;
using ConfigurationManagement;

namespace ServicesHost
{
    /// <summary>
    /// Serves over HTTP the files that Delivery publishes in the temporary folder (temporally of the Saci component),
    /// on the address of their URLs: temporallyUri with [port] the SaciHttpPort of ConfigurationClient.config.
    /// </summary>
    public static class TemporallyServer
    {
        public static HttpListener Start()
        {
            var configuration = new SellaRix.Configuration();
            string folder = configuration.GetValueToString("Saci", "AppSettings", "temporally");
            string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
            Directory.CreateDirectory(folder);
            var listener = new HttpListener();
            listener.Prefixes.Add(configuration.GetValueToString("Saci", "AppSettings", "temporallyUri").Replace("[port]", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Serve(listener.GetContext(), folder);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex.Message);
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// The file of the folder named by the last segment of the request's path, or 404
        /// </summary>
        private static void Serve(HttpListenerContext context, string folder)
        {
            string file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            using (HttpListenerResponse response = context.Response)
            {
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] content = File.ReadAllBytes(file);
                response.ContentLength64 = content.Length;
                response.OutputStream.Write(content, 0, content.Length);
            }
        }
    }
}
