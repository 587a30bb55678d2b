/*
 * Builds SmtpClient settings for a mail account from a list of provider entries kept in an XML
 * file, whose path comes from a configuration service when the object is constructed.
 * GetMailClient finds provider entries through GetEmailProvider, which gets the list through
 * GetConfigurationFromCache and GetList; together they deserialize the file again on every call.
 * SaveProvider reads the same file, then adds, replaces or removes one entry matched by server
 * name without regard to case, and writes the whole list back. Errors are written to the
 * Enterprise Library logger and rethrown, except in GetList, which logs the error and returns an
 * empty array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using DSLCommon;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Delivery.Utilities
{
    public class MailConfigSettings
    {
        /// <summary>
        /// Static, so one manager is shared by every instance; it is resolved by the name
        /// "CacheManager" in the caching block configuration.
        /// </summary>
        public static ICacheManager cache = CacheFactory.GetCacheManager("CacheManager");
        private const string _mailKey = "emailProviderList";
        private string _pathMailList;

        /// <summary>
        /// Constructor de clase que carga la ruta del archivo que contiene la lita de emails asi como las diferentes configuraciones a ser usadas para ser enviados
        /// </summary>
        public MailConfigSettings()
        {
            // The relative file name from the configuration service is joined to the entry
            // assembly's directory, so the list file sits beside the running executable unless the
            // configured value is a rooted path, which Path.Combine returns unchanged.
            _pathMailList = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), (string)new SaciReferences.ConfigurationServices.ConfigurationClient().GetValue("Delivery", "AppSettings", "EmailProvidersConfiguration"));
        }

        /// <summary>
        /// Obtiene la configuracion de un SmtpClient dada la configuracion de la cuenta de email 
        /// </summary>
        /// <param name="mailConfig"></param>
        /// <param name="implicitSSL"></param>
        /// <returns></returns>
        public SmtpClient GetMailClient(MailConfigsMailConfig mailConfig, ref bool implicitSSL)
        {
            // The client is created before any checks and is returned only when no exception is
            // raised on the way.
            SmtpClient mailClient = new SmtpClient();

            try
            {

                if (mailConfig != null)
                {
                    // Gmail, Hotmail, Yahoo and Config all take host, port and SSL flags from the
                    // stored provider entry; only NA uses the values carried on mailConfig itself.
                    if (mailConfig.mailService != MailConfigsMailConfigMailService.NA)
                    {
                        // The lookup goes by servername, not by mailService, so the enum value
                        // only decides which branch runs.
                        var emailProvider = GetEmailProvider(mailConfig.servername);

                        // When no entry matches, GetEmailProvider returns a new, empty
                        // MailConfigsMailConfig, and this test is how that miss is told apart from
                        // a found entry.
                        if (emailProvider.smtp != null)
                        {
                            mailClient.Host = emailProvider.smtp;
                            // implicitSSL is passed by ref so the caller learns whether the
                            // provider expects an implicit TLS connection, because SmtpClient has
                            // no setting for that.
                            implicitSSL = emailProvider.implicitSSL;

                            mailClient.UseDefaultCredentials = false;

                            var cred = new System.Net.NetworkCredential();

                            // The account's own credentials are used only when its trimmed
                            // username has at least 7 characters and a password is present. For
                            // example, " bob@x " trims to "bob@x", which has 5 characters, so the
                            // provider's stored username and password are used instead.
                            if (mailConfig.username == null || mailConfig.username.Trim().Length < 7 ||
                                string.IsNullOrEmpty(mailConfig.password))
                            {
                                cred = new System.Net.NetworkCredential(emailProvider.username.Trim(), emailProvider.password);
                            }
                            else
                            {
                                cred = new System.Net.NetworkCredential(mailConfig.username.Trim(), mailConfig.password);
                            }

                            mailClient.Credentials = cred;
                            mailClient.EnableSsl = emailProvider.enableSSL;
                            mailClient.Port = emailProvider.port;
                        }
                        else
                        {
                            throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12309").SaciMessage, "12309", new Exception(DSLErrorHandler.DSLErrorConvert("12309").SaciMessage));
                        }
                    }
                    else
                    {

                        // The NA branch copies everything from mailConfig without checks, and its
                        // username is used as given, without trimming.
                        mailClient.Host = mailConfig.smtp;
                        implicitSSL = mailConfig.implicitSSL;

                        mailClient.UseDefaultCredentials = false;

                        var cred = new System.Net.NetworkCredential(mailConfig.username, mailConfig.password);

                        mailClient.Credentials = cred;
                        mailClient.EnableSsl = mailConfig.enableSSL;
                        mailClient.Port = mailConfig.port;
                    }
                }
                else
                {
                    // This ExceptionDSL is caught by the handler below and logged a second time
                    // there before it is rethrown.
                    Logger.Write(new LogEntry(DSLErrorHandler.DSLErrorConvert("12305").SaciMessage, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail"));
                    throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12305").SaciMessage, "12305", new Exception(DSLErrorHandler.DSLErrorConvert("12305").SaciMessage));
                }
            }
            catch (Exception ex)
            {
                // ExceptionDSL errors raised above (12305, 12309) are logged and rethrown
                // unchanged. Any other failure, such as the Port setter rejecting a value of zero
                // or less, is wrapped in a 12305 ExceptionDSL that keeps the original as its inner
                // exception.
                if (ex is ExceptionDSL)
                {
                    Logger.Write(new LogEntry(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail"));
                    throw ex;
                }

                Logger.Write(new LogEntry(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail"));
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12305").SaciMessage, "12305", ex);
            }

            return mailClient;
        }

        private MailConfigsMailConfig GetEmailProvider(string provider)
        {
            var list = GetConfigurationFromCache();
            // Names are compared after ToLower, so "GMAIL" matches "gmail"; if several entries
            // share a name, the first in file order wins.
            var objEmail = list.Where(w => w.servername.ToLower() == provider.ToLower()).ToList();

            if (objEmail.Count() <= 0)
            {
                return new MailConfigsMailConfig();
            }
            else
            {
                return objEmail.First();
            }
        }

        private MailConfigsMailConfig GetEmailProvider(MailConfigsMailConfigMailService provider)
        {
            var list = GetConfigurationFromCache();
            // Same miss and first-match rules as the name lookup, applied to the mailService
            // value.
            var objEmail = list.Where(w => w.mailService == provider).ToList();

            if (objEmail.Count() <= 0)
            {
                return new MailConfigsMailConfig();
            }
            else
            {
                return objEmail.First();
            }
        }

        /// <summary>
        /// Devuelve una lista de la clase 
        /// </summary>
        /// <returns></returns>
        public List<MailConfigsMailConfig> GetConfigurationFromCache()
        {
            // The local starts as null on every call, so the branch always runs and the file is
            // read again through GetList each time; nothing is kept between calls.
            MailConfigs mailConfig = null;

            if (mailConfig == null)
            {
                var dependency = new FileDependency(this._pathMailList);

                mailConfig = new MailConfigs();

                mailConfig.MailConfig = GetList();
            }

            // ToList returns a new list, so callers can change it without touching the
            // deserialized array.
            return mailConfig.MailConfig != null ? mailConfig.MailConfig.ToList() : new List<MailConfigsMailConfig>();
        }

        /// <summary>
        /// Metodo que serializa el  listado de configuracion
        /// </summary>
        /// <param name="configProvider"></param>
        /// <param name="saveType"></param>
        /// <returns></returns>
        public bool SaveProvider(MailConfigsMailConfig configProvider, SaveType saveType)
        {
            try
            {
                // Unlike GetList, a read or parse failure here is not swallowed: it goes to the
                // catch and is rethrown, so the file is never overwritten after a failed read. A
                // null result from the deserializer becomes an empty MailConfigs.
                MailConfigs mailConfigs = Serializer.DeserializeObject<MailConfigs>(File.ReadAllText(_pathMailList)) ?? new MailConfigs();

                var lista = mailConfigs != null && mailConfigs.MailConfig != null ? mailConfigs.MailConfig : new MailConfigsMailConfig[] { };

                string xmlCt = "";

                List<MailConfigsMailConfig> config = lista.ToList<MailConfigsMailConfig>();

                // This query is deferred, so Count and First each run it again against config;
                // both calls happen before config is changed.
                var configList = config.Where(p => p.servername.ToLower() == configProvider.servername.ToLower());

                // Setting the Specified flags makes XmlSerializer write the mailService, port,
                // enableSSL and implicitSSL elements, which would otherwise be left out of the
                // file.
                configProvider.mailServiceSpecified = true;
                configProvider.portSpecified = true;
                configProvider.enableSSLSpecified = true;
                configProvider.implicitSSLSpecified = true;

                if (saveType == SaveType.New)
                {
                    if (configList.Count() > 0)
                    {
                        throw new Exception(string.Format("El servidor de correo {0} ya se enuentra configurado", configProvider.servername));
                    }

                    validateConfigMail(configProvider);
                    config.Add(configProvider);
                }
                else if (saveType == SaveType.Modify || saveType == SaveType.Delete)
                {
                    // Modify and Delete both need exactly one match, so zero matches and duplicate
                    // names both throw. Modify removes the entry and then appends it, which moves
                    // the edited entry to the end of the list.
                    if (configList.Count() == 1)
                    {
                        config.Remove(configList.First());
                    }
                    else
                    {
                        throw new Exception(string.Format("No se encontro servidor de correo {0}", configProvider.servername));
                    }

                    // Only New and Modify are validated; Delete removes the matched entry without
                    // checking it.
                    if (saveType == SaveType.Modify)
                    {
                        validateConfigMail(configProvider);
                        config.Add(configProvider);
                    }
                }

                mailConfigs.MailConfig = config.ToArray<MailConfigsMailConfig>();

                xmlCt = Serializer.SerializeObject(mailConfigs);

                // The whole file is replaced, and the next GetList call reads the new content
                // because nothing is held in memory.
                File.WriteAllText(_pathMailList, xmlCt);

                var dependency = new FileDependency(this._pathMailList);
            }
            catch (Exception ex)
            {
                Logger.Write(new LogEntry(ex.Message, "General", 1, 1, System.Diagnostics.TraceEventType.Error, "LoadMailListProviderError"));
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Valida los datos del objeto de la configuracion del email
        /// </summary>
        /// <param name="configProvider"></param>
        /// <returns></returns>
        private bool validateConfigMail(MailConfigsMailConfig configProvider)
        {
            // The method returns true or throws. A port of 0 is rejected, while any other number
            // passes here; a negative port fails later, in GetMailClient's Port setter.
            if (string.IsNullOrWhiteSpace(configProvider.servername))
            {
                throw new Exception(string.Format("El nombre del servicio es obligatorio"));
            }

            if (string.IsNullOrWhiteSpace(configProvider.smtp))
            {
                throw new Exception(string.Format("El smtp del servicio es obligatorio"));
            }

            if (configProvider.port == 0)
            {
                throw new Exception(string.Format("El puerto del servicio es obligatorio"));
            }

            return true;
        }

        /// <summary>
        /// Obtiene la lista de cofiguraciones deserealizando el archivo XML
        /// </summary>
        /// <returns></returns>
        private MailConfigsMailConfig[] GetList()
        {
            try
            {
                // On any failure the error is logged and an empty array is returned, so
                // GetEmailProvider then finds nothing and GetMailClient raises 12309.
                MailConfigs mailConfigs = Serializer.DeserializeObject<MailConfigs>(File.ReadAllText(_pathMailList));

                return mailConfigs != null && mailConfigs.MailConfig != null ? mailConfigs.MailConfig : new MailConfigsMailConfig[] { };
            }
            catch (Exception ex)
            {
                Logger.Write(new LogEntry(ex.Message, "General", 1, 1, System.Diagnostics.TraceEventType.Error, "LoadMailListProviderError"));
                return new MailConfigsMailConfig[] { };
            }
        }

        /// <summary>
        /// Lee todos los bytes de un stream
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static byte[] ReadFully(Stream input)
        {
            using (var ms = new MemoryStream())
            {
                // Copies from the stream's current position to its end.
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
