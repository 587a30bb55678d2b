using System;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;
using DSLCommon;
using DSLCommon.CFDI;
using Mono.Security;
using Mono.Security.Cryptography;
using Mono.Security.X509;
using Mono.Security.X509.Extensions;
using Validator;
using Xunit;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace BackEnd.Tests
{
    /// <summary>
    /// 017 on the example's small XSDs (same namespaces and file names as the SAT's) and on certificates made here.
    /// </summary>
    public class ValidatorTests
    {
        private const string Rfc = "AAA010101AAA";
        private const string Password = "12345678a";
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "017") + Path.DirectorySeparatorChar;
        private static readonly RSA CaKey = new RSACryptoServiceProvider(1024);
        private static readonly RSA Key = new RSACryptoServiceProvider(1024);
        private static readonly string CaFolder = CreateCaFolder();

        private static string Read(string file)
        {
            return File.ReadAllText(Data + file);
        }

        // the same document with an attribute that its schema does not declare on its root
        private static string Invalid(string xml)
        {
            return new Regex("(?i) version=").Replace(xml, " bad=\"1\"$0", 1);
        }

        private static ValidateXMLResponse Validate(string file, string xml)
        {
            switch (file)
            {
                case "cfdi.xml": return new ValidateCFDI().ValidaComprobante(Serializer.DeserializeObject<Comprobante>(xml), xml, Data);
                case "cfd.xml": return new ValidateCFD().ValidaComprobante(Serializer.DeserializeObject<DSLCommon.CFD.Comprobante>(xml), xml, Data);
                case "retenciones.xml": return new ValidateRetenciones().ValidaComprobante(Serializer.DeserializeObject<Retenciones>(xml), xml, Data);
                case "doctodigital.xml": return new ValidateDoctoDigital_1_0().ValidaComprobante(Serializer.DeserializeObject<DoctoDigital_1_0>(xml), xml, Data);
                default: return new ValidateBriefAccounting_1_3().ValidaComprobante(new BalanzaSACI_1_3 { Version = "1.3" }, xml, Data);
            }
        }

        // DigitalStorage.config of the test domain, read through the configuration service
        private static void Settings()
        {
            File.WriteAllText(Path.Combine(EntryHost.Dir, "DigitalStorage.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"PathXSD\" value=\"" + Data + "\" /><add key=\"FielStamping\" value=\"FALSE\" /></appSettings></configuration>");
            Hosts.Open(typeof(SellaRix.Configuration));
        }

        [Theory]
        [InlineData("cfdi.xml")]
        [InlineData("cfd.xml")]
        [InlineData("retenciones.xml")]
        [InlineData("doctodigital.xml")]
        [InlineData("balanza.xml")]
        public void ValidaComprobante_ValidDocumentPasses_InvalidOneGetsItsSchemaErrors(string file)
        {
            string xml = Read(file);
            ValidateXMLResponse valid = Validate(file, xml);
            ValidateXMLResponse invalid = Validate(file, Invalid(xml));

            // read after the second call: one call's errors stay in its own response
            Assert.Empty(valid.Errors);
            Assert.Contains(invalid.Errors, e => e.Contains("bad"));
        }

        [Fact]
        public void ValidateComprobanteSchema_ValidatesByTheSchemasItsSchemaLocationNames_FromPathXSD()
        {
            Settings();
            string xml = Read("cfdi.xml");

            Assert.Empty(new ValidateComprobanteSchema().ValidaComprobante(xml).Errors);
            ValidateXMLResponse invalid = new ValidateComprobanteSchema().ValidaComprobante(Invalid(xml).Replace("UUID=", "UID="));
            Assert.Contains(invalid.Errors, e => e.Contains("bad"));
            Assert.Contains(invalid.Errors, e => e.Contains("UUID"));
        }

        [Fact]
        public void ValidateMetadataDocument_ChecksTheHashOfTheDocumentBody()
        {
            var body = new XmlDocument();
            body.LoadXml(Read("cfdi.xml"));
            var metadata = new Metadata { Document = new Document { Type = DocumentType.Xml, Body = body.DocumentElement } };
            metadata.Hash = Util.GetHashCodeFromString(Serializer.SerializeObject(body.DocumentElement));

            Assert.Empty(new ValidateMetadata().ValidateMetadataDocument(metadata).Errors);
            body.DocumentElement.SetAttribute("total", "1.00");
            Assert.Equal(new[] { "12011" }, new ValidateMetadata().ValidateMetadataDocument(metadata).Errors);
        }

        [Fact]
        public void ValidateDocument_WithKeyAndPassword_ChecksTheCertificate_AndBuildsItsPFX()
        {
            Settings();
            byte[] csd = Certificate("CN=A.C. del SAT", CaKey, KeyUsages.digitalSignature | KeyUsages.nonRepudiation, DateTime.Now.AddYears(1));
            byte[] fiel = Certificate("CN=A.C. del SAT", CaKey, KeyUsages.digitalSignature | KeyUsages.dataEncipherment | KeyUsages.keyAgreement, DateTime.Now.AddYears(1));
            byte[] key = KeyFile(Key, Password);

            ValidateCerResponse res = new ValidateCertificate().ValidateDocument(csd, Rfc, key, Password, CaFolder);
            Assert.Empty(res.Errors);
            Assert.Empty(res.Warnings);
            var pfx = new X509Certificate2(res.PFX, Password);
            Assert.True(pfx.HasPrivateKey);
            Assert.Equal(new X509Certificate2(csd).Thumbprint, pfx.Thumbprint);

            // FIEL: an error too, since FielStamping is FALSE
            res = new ValidateCertificate().ValidateDocument(fiel, Rfc, key, Password, CaFolder);
            Assert.Equal(new[] { "12002" }, res.Errors);
            Assert.Equal(new[] { "12002" }, res.Warnings);

            Assert.Equal(new[] { "12001" }, new ValidateCertificate().ValidateDocument(csd, Rfc, key, "wrong", CaFolder).Errors);
            Assert.Equal(new[] { "12001" }, new ValidateCertificate().ValidateCertificatePassword(csd, Rfc, KeyFile(CaKey, Password), Password).Errors);
            res = new ValidateCertificate().ValidateCertificatePassword(csd, "BBB010101BBB", key, Password);
            Assert.Equal(new[] { "12004" }, res.Errors);
            Assert.NotNull(res.PFX);
        }

        [Fact]
        public void ValidateDocument_ReportsChainDatesAndTestAuthority()
        {
            var usages = KeyUsages.digitalSignature | KeyUsages.nonRepudiation;
            byte[] expired = Certificate("CN=A.C. del SAT", CaKey, usages, DateTime.Now.AddDays(-1));
            byte[] ofTestAuthority = Certificate("CN=A.C. 2 de pruebas", Key, usages, DateTime.Now.AddYears(1));

            Assert.Contains("12005", new ValidateCertificate().ValidateDocument(expired, CaFolder).Errors);
            ValidateCerResponse res = new ValidateCertificate().ValidateDocument(ofTestAuthority, CaFolder);
            Assert.Equal(new[] { "12008" }, res.Errors);
            Assert.Equal(new[] { "12006" }, res.Warnings);
        }

        private static string CreateCaFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ca-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "AC.cer"), Build("CN=A.C. del SAT", CaKey, "CN=A.C. del SAT", CaKey, KeyUsages.keyCertSign, DateTime.Now.AddYears(1)));
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(folder, true);
            return folder;
        }

        private static byte[] Certificate(string issuer, RSA issuerKey, KeyUsages usages, DateTime notAfter)
        {
            return Build(issuer, issuerKey, "O=Empresa Demo, CN=" + Rfc, Key, usages, notAfter);
        }

        private static byte[] Build(string issuer, RSA issuerKey, string subject, RSA key, KeyUsages usages, DateTime notAfter)
        {
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = new byte[] { 1 },
                IssuerName = issuer,
                SubjectName = subject,
                NotBefore = DateTime.Now.AddYears(-1),
                NotAfter = notAfter,
                SubjectPublicKey = key,
                Hash = "SHA256"
            };
            builder.Extensions.Add(new KeyUsageExtension { KeyUsage = usages });
            if (issuer == subject)
            {
                builder.Extensions.Add(new BasicConstraintsExtension { CertificateAuthority = true });
            }
            return builder.Sign(issuerKey);
        }

        // a .key file as the SAT gives it: PKCS#8 encrypted with PBES2 (PBKDF2, HMAC-SHA1, 3DES-CBC)
        private static byte[] KeyFile(RSA key, string password)
        {
            byte[] salt = { 1, 2, 3, 4, 5, 6, 7, 8 }, iv = { 8, 7, 6, 5, 4, 3, 2, 1 };
            byte[] plain = new PKCS8.PrivateKeyInfo { Algorithm = "1.2.840.113549.1.1.1", PrivateKey = PKCS8.PrivateKeyInfo.Encode(key) }.GetBytes();
            var des = TripleDES.Create();
            des.Key = new Rfc2898DeriveBytes(password, salt, 2048).GetBytes(24);
            des.IV = iv;
            byte[] encrypted = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            ASN1 kdf = Sequence(ASN1Convert.FromOid("1.2.840.113549.1.5.12"), Sequence(new ASN1(0x04, salt), ASN1Convert.FromInt32(2048)));
            ASN1 scheme = Sequence(ASN1Convert.FromOid("1.2.840.113549.3.7"), new ASN1(0x04, iv));
            return Sequence(Sequence(ASN1Convert.FromOid("1.2.840.113549.1.5.13"), Sequence(kdf, scheme)), new ASN1(0x04, encrypted)).GetBytes();
        }

        private static ASN1 Sequence(params ASN1[] items)
        {
            var sequence = new ASN1(0x30);
            foreach (ASN1 item in items)
            {
                sequence.Add(item);
            }
            return sequence;
        }
    }
}
