using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SaciSecurity
{
    enum TypeSecurityValue
    {
        Unknow = -1,
        UnAutorized = 0,
        Autorized = 1

    }
    class SecurityValue
    {
        public TypeSecurityValue Value { get; set; }
        private DateTime TimeStampSecurityValueField;
        public DateTime TimeStampSecurityValue
        {
            get
            {
                return this.TimeStampSecurityValueField;
            }
        }
        public SecurityValue()
        {
            this.TimeStampSecurityValueField = DateTime.Now;
        }
    }
    class GarbageSecurity
    {
        public void Init()
        {
            while (true)
            {

                SecurityCache.GarbageRelease();
                System.Threading.Thread.Sleep(1000 * 10);
            }
        }



    }

    /// <summary>
    /// Esta clase simula un modelo de cache, para cuando una sesion llama a la función
    /// de autorización de un feature, revisar pues que tal sesion tenga el permiso para hacerlo.
    /// </summary>
    class SecurityCache
    {
        private static int GARBAGE_SECURITY_COLLECTOR_MAXLIMIT_MINUTES = 2;
        private static int EXPIRATION_SECURITY_CACHE_MINUTES = -5;
        private static Dictionary<String, SecurityCache> cache;
        // un solo candado para el cache y los permisos de cada sesion: lo usan los servicios y el hilo de limpieza a la vez
        private static readonly object cacheLock = new object();

        private Dictionary<String, SecurityValue> featureAuthorization = new Dictionary<String, SecurityValue>();
        public SecurityCache()
        {
        }
        /// <summary>
        /// Este bloque estatico se ejecuta una sola vez cuando un cliente hace la
        /// primera invocación a la clase (no se repite para las demás invocaciones del cliente)
        /// Y nos permite inicializar / instanciar/crear el objeto que va servir de cache para este modelo
        /// </summary>
        static SecurityCache()
        {
            cache = new Dictionary<string, SecurityCache>();
            Thread bGarbage = new Thread(new GarbageSecurity().Init);
            bGarbage.IsBackground = true;
            bGarbage.Start();

        }

        /// <summary>
        /// Verifica si el guid del feature tiene autorización para la sesion relacionada.
        /// </summary>
        /// <param name="aSession">guid de la sesión</param>
        /// <param name="aGuidFeature">guid del feature</param>
        /// <returns>El valor de autorización en cache para la sesión, o Unknow si no está en cache o ha expirado.</returns>
        public static TypeSecurityValue getfeatureAuthorization(String aSession, string aGuidFeature)
        {
            lock (cacheLock)
            {
                if (!cache.ContainsKey(aSession)) return TypeSecurityValue.Unknow;
                SecurityCache valueCache = cache[aSession];

                if (valueCache.featureAuthorization.ContainsKey(aGuidFeature))
                {
                    SecurityValue value = valueCache.featureAuthorization[aGuidFeature];
                    if (value.TimeStampSecurityValue < DateTime.Now.AddMinutes(EXPIRATION_SECURITY_CACHE_MINUTES))
                    {
                        valueCache.featureAuthorization.Remove(aGuidFeature);
                        return TypeSecurityValue.Unknow;
                    }
                    return value.Value;
                }
                return TypeSecurityValue.Unknow;
            }
        }
        /// <summary>
        ///     Agrega objeto al cache.
        /// </summary>
        /// <param name="aSession">guid de la sesión</param>
        /// <param name="aGuidFeature">guid del feature</param>
        /// <param name="aSecurityValue">tipo de autorización</param>
        public static void setfeatureAuthorization(String aSession, string aGuidFeature, TypeSecurityValue aSecurityValue)
        {

            lock (cacheLock)
            {
                if (cache.ContainsKey(aSession))
                {
                    SecurityCache values = cache[aSession];
                    values.featureAuthorization[aGuidFeature] = new SecurityValue() { Value = aSecurityValue };
                }
                else
                {
                    SecurityCache values = new SecurityCache();
                    values.featureAuthorization[aGuidFeature] = new SecurityValue() { Value = aSecurityValue };
                    cache[aSession] = values;
                }
            }


        }
        public static void release(String aSession)
        {
            lock (cacheLock)
            {
                cache.Remove(aSession);
            }
        }
        public static void GarbageRelease()
        {
            try
            {
                lock (cacheLock)
                {
                    foreach (var entrySecurityCache in cache.ToList())
                    {
                        foreach (var entryFeature in entrySecurityCache.Value.featureAuthorization.ToList()) // recorrido por features
                        {
                            if (entryFeature.Value.TimeStampSecurityValue.AddMinutes(GARBAGE_SECURITY_COLLECTOR_MAXLIMIT_MINUTES) < System.DateTime.Now)
                            {
                                entrySecurityCache.Value.featureAuthorization.Remove(entryFeature.Key);
                            }
                        }
                        if (entrySecurityCache.Value.featureAuthorization.Count == 0)
                        {
                            release(entrySecurityCache.Key);
                        }
                    }
                }
            }
            catch (Exception)
            {
               
            }
        }
    }
}
