using System;

namespace SellaRix
{
    /// <summary>
    /// Proxy de salida de las entregas, de la seccion AppSettings del componente Saci
    /// (ProxyServer, ProxyPort, ProxyUser, ProxyPassword cifrada); null si no hay proxy.
    /// </summary>
    public static class ProxyConfiguration
    {
        public static ConnectionSettings GetProxyConfiguration()
        {
            var configuration = new Configuration();
            string server = configuration.GetValueToString("Saci", Global.APPSETTINGS, "ProxyServer");
            if (string.IsNullOrEmpty(server))
                return null;
            return new ConnectionSettings
            {
                Server = server,
                Port = Convert.ToInt32(configuration.GetValueToString("Saci", Global.APPSETTINGS, "ProxyPort")),
                User = configuration.GetValueToString("Saci", Global.APPSETTINGS, "ProxyUser"),
                Password = configuration.GetValueToString("Saci", Global.APPSETTINGS, "ProxyPassword")
            };
        }
    }
}
