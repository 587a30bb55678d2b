/*
 * Checks an X.509 certificate, optionally with its private key and password, and collects error
 * and warning codes in a new ValidateCerResponse on each call. The checks run in turn on the same
 * certificate: chain building against root certificates from the pathSat directory, validity
 * dates, key-usage flags, RFC presence in the subject, and a test-issuer pattern. Root files and
 * the root collection are cached, and an exception ends the call with 12001 and a log entry.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using DSLCommon;
using Mono.Security.X509;
using SaciReferences.ConfigurationServices;

namespace Validator
{
    public class ValidateCertificate : ValidatorBase
    {
        /// <summary>
        /// One cache holds both per-file certificate bytes, keyed by path, and the root collection
        /// under a fixed key.
        /// </summary>
        private ICacheManager cache = CacheFactory.GetCacheManager("CacheManager");
        /// <summary>
        /// Matched against the upper-cased issuer; the escaped dots are literal and ".*" allows any
        /// text before "DE PRUEBAS". A match only adds warning 12006.
        /// </summary>
        private string ACPRUEBAS = @"CN=A\.C\..*DE PRUEBAS";
        private ConfigurationClient _config;

        /// <summary>
        /// Full check: builds a PFX from the certificate, key and password, then records every
        /// failing check instead of stopping at the first one. 12008 means no chain was built,
        /// 12005 means outside the validity dates, 12002 covers key usage, 12004 an RFC mismatch
        /// and 12006 a test issuer.
        /// </summary>
        public ValidateCerResponse ValidateDocument(byte[] bCER, string rfc, byte[] bKEY, string password, string pathSat)
        {
            var res = new ValidateCerResponse();
            _config = new ConfigurationClient();
            var stampingCerFiel = (string)_config.GetValue("DigitalStorage", "AppSettings", "FielStamping");

            try
            {
                X509Certificate2 uCert = null;
                // An exception from PFX generation skips every later check, so the response then
                // holds only 12001.
                var CerPfx = MakeCert.generatePFX(bCER, bKEY, password);
                res.PFX = (Byte[])CerPfx.Clone();
                uCert = new X509Certificate2(bCER);

                if (uCert != null)
                {
                    if (!certificadoEmitidoPorSat(pathSat, bCER))
                    {
                        res.AddError("12008");
                    }

                    if (DateTime.Now > uCert.NotAfter || DateTime.Now < uCert.NotBefore)
                    {
                        // The date error is suppressed when the marker file named here exists on
                        // the local disk.
                        if (!File.Exists(@"c:\ValidateCertificate.txt"))
                        {
                            res.AddError("12005");
                        }
                    }

                    if (!isCertificateNotFiel(uCert))
                    {
                        res.AddWarning("12002");
                        // Warning 12002 is always added for such certificates; it is added as an
                        // error too when the FielStamping setting reads false in any letter case.
                        if (stampingCerFiel.ToUpper() == "FALSE")
                        {
                            res.AddError("12002");
                        }
                    }

                    // A case-insensitive substring test plus a length floor: an 11-character rfc
                    // fails even if it appears in the subject, while a 12-character one passes
                    // when contained anywhere in it.
                    if (!uCert.Subject.ToUpper().Contains(rfc.ToUpper()) || rfc.Length < 12)
                    {
                        res.AddError("12004");
                    }

                    if (Regex.IsMatch(uCert.Issuer.ToUpper(), ACPRUEBAS))
                    {
                        res.AddWarning("12006");
                    }
                }
            }
            catch (Exception e)
            {
                var errorConfig = DSLErrorHandler.DSLErrorConvert("12001");
                res.AddError(errorConfig.Code);
                Logger.Write(new LogEntry(DSLErrorHandler.GetDetailErrorMessageExeption(e) + " || " + e.StackTrace, "ExceptionHandling", 1, 1, TraceEventType.Error, "CertificateValidation"));
            }

            return res;
        }

        /// <summary>
        /// Certificate-only overload: without a key or password there is no PFX and no RFC check,
        /// and the key-usage test only warns.
        /// </summary>
        public ValidateCerResponse ValidateDocument(byte[] bCER, string pathSat)
        {
            var res = new ValidateCerResponse();
            try
            {
                X509Certificate2 uCert = null;

                uCert = new X509Certificate2(bCER);
                if (uCert != null)
                {
                    if (!certificadoEmitidoPorSat(pathSat, bCER))
                    {
                        res.AddError("12008");
                    }

                    if (DateTime.Now > uCert.NotAfter || DateTime.Now < uCert.NotBefore)
                    {
                        if (!File.Exists(@"c:\ValidateCertificate.txt"))
                        {
                            res.AddError("12005");
                        }
                    }

                    if (!isCertificateNotFiel(uCert))
                    {
                        res.AddWarning("12002");
                    }

                    if (Regex.IsMatch(uCert.Issuer.ToUpper(), ACPRUEBAS))
                    {
                        res.AddWarning("12006");
                    }
                }
            }
            catch (Exception e)
            {
                var errorConfig = DSLErrorHandler.DSLErrorConvert("12001");
                res.AddError(errorConfig.Code);
                Logger.Write(new LogEntry(DSLErrorHandler.GetDetailErrorMessageExeption(e) + " || " + e.StackTrace, "ExceptionHandling", 1, 1, TraceEventType.Error, "CertificateValidation"));
            }

            return res;
        }

        /// <summary>
        /// Checks only that the key and password produce a PFX and that the subject contains the
        /// RFC; dates, chain and issuer are not examined.
        /// </summary>
        public ValidateCerResponse ValidateCertificatePassword(byte[] bCER, string rfc, byte[] bKEY, string password)
        {
            var res = new ValidateCerResponse();
            X509Certificate2 uCert = null;

            try
            {
                var CerPfx = MakeCert.generatePFX(bCER, bKEY, password);
                res.PFX = (Byte[])CerPfx.Clone();
                uCert = new X509Certificate2(bCER);

                if (uCert != null)
                {
                    if (!uCert.Subject.ToUpper().Contains(rfc.ToUpper()) || rfc.Length < 12)
                    {
                        res.AddError("12004");
                    }
                }
            }
            catch (Exception e)
            {
                res.AddError("12001");
                Logger.Write(new LogEntry(DSLErrorHandler.GetDetailErrorMessageExeption(e) + " || " + e.StackTrace, "ExceptionHandling", 1, 1, TraceEventType.Error, "CertificateValidation"));
            }
            return res;
        }

        /// <summary>
        /// Returns false when a key-usage extension lists KeyAgreement or DataEncipherment.
        /// KeyUsages.ToString() gives comma-separated flag names, so "KeyAgreement,
        /// DigitalSignature" sets isFiel and yields false, and a certificate with no key-usage
        /// extension yields true.
        /// </summary>
        private bool isCertificateNotFiel(X509Certificate2 certX509)
        {
            X509KeyUsageExtension ext;
            bool isFiel = false;
            for (int i = 0; i <= certX509.Extensions.Count; i++)
            {
                try
                {
                    ext = certX509.Extensions[i] as X509KeyUsageExtension;

                    if (ext != null)
                    {
                        if (ext.KeyUsages.ToString().Contains("KeyAgreement") || ext.KeyUsages.ToString().Contains("DataEncipherment"))
                        {
                            isFiel = true;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            return !isFiel;
        }

        /// <summary>
        /// Builds a chain from the certificate to the roots in pathSAT. A chain whose status is
        /// exactly NotTimeNested is still accepted, and unreadable certificate bytes throw to the
        /// caller's catch.
        /// </summary>
        private bool certificadoEmitidoPorSat(string pathSAT, byte[] certificateValidate)
        {
            bool certificateOk = false;
            Mono.Security.X509.X509CertificateCollection collection = new Mono.Security.X509.X509CertificateCollection();
            Mono.Security.X509.X509Certificate certA = new Mono.Security.X509.X509Certificate(certificateValidate);
            Mono.Security.X509.X509Chain vchain = new Mono.Security.X509.X509Chain();
            collection = GetCollection(pathSAT);
            vchain.TrustAnchors = collection;
            certificateOk = vchain.Build(certA);
            if (!certificateOk && vchain.Status == Mono.Security.X509.X509ChainStatusFlags.NotTimeNested)
            {
                certificateOk = true;
            }
            return certificateOk;
        }

        /// <summary>
        /// Caches file bytes by path; the FileDependency removes the entry when the file changes,
        /// so the next call reads the file again.
        /// </summary>
        private byte[] GetBytesFile(string pathFile)
        {
            byte[] key = (byte[])cache.GetData(pathFile);
            if (key == null)
            {
                var dependency = new FileDependency(pathFile);
                key = File.ReadAllBytes(pathFile);
                cache.Add(pathFile, key, CacheItemPriority.Normal, null, dependency);
            }
            return key;
        }

        /// <summary>
        /// Loads every .cer or .crt file, with the extension matched case-insensitively, into one
        /// collection cached for 24 hours. The cache key ignores the path, so the first directory
        /// loaded serves all calls until the entry expires. A missing directory returns an empty,
        /// uncached collection.
        /// </summary>
        private Mono.Security.X509.X509CertificateCollection GetCollection(string fullpath)
        {
            var c = (Mono.Security.X509.X509CertificateCollection)cache.GetData("CerRootCollection");
            if (c == null)
            {
                c = new Mono.Security.X509.X509CertificateCollection();
                if (Directory.Exists(fullpath))
                {
                    foreach (var f in Directory.GetFiles(fullpath))
                    {
                        if (f.ToLower().EndsWith(".cer") || f.ToLower().EndsWith(".crt"))
                        {
                            var key = GetBytesFile(f);
                            c.Add(new Mono.Security.X509.X509Certificate(key));
                        }
                    }
                    var expiration = new AbsoluteTime(TimeSpan.FromHours(24));
                    cache.Add("CerRootCollection", c, CacheItemPriority.Normal, null, expiration);
                }
            }
            return c;
        }
    }
}
