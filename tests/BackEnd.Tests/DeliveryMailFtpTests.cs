using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Delivery;
using DSLCommon;
using SellaRix;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// 011 Delivery's mail, FTP and SMTP provider jobs, against servers of Debian's packages that the test starts on
    /// loopback (python3-aiosmtpd, python3-pyftpdlib) and kills when it ends.
    /// </summary>
    public partial class DeliveryTests : IDisposable
    {
        // STARTTLS server that needs TLS before MAIL and checks the account; it accepts TLS 1.0, the only version that
        // Mono's SmtpClient asks for (the aiosmtpd command line allows TLS 1.2 and up)
        private const string TlsSmtp = "import ssl,sys,threading;from aiosmtpd.controller import Controller;from aiosmtpd.handlers import Mailbox;" +
            "from aiosmtpd.smtp import AuthResult;a=sys.argv;x=ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER);x.minimum_version=ssl.TLSVersion.TLSv1;" +
            "x.set_ciphers('DEFAULT@SECLEVEL=0');x.load_cert_chain(a[2],a[3]);Controller(Mailbox(a[4]),hostname='127.0.0.1',port=int(a[1])," +
            "tls_context=x,require_starttls=True,authenticator=lambda s,n,e,m,d:AuthResult(success=(d.login,d.password)==(a[5].encode(),a[6].encode()))).start();" +
            "threading.Event().wait()";
        private readonly List<Process> _servers = new List<Process>();
        private string _trusted;

        private static string ProvidersFile
        {
            get { return Path.Combine(EntryHost.Dir, "EmailProviders.xml"); }
        }

        public void Dispose()
        {
            foreach (Process server in _servers.Where(s => !s.HasExited))
                server.Kill();
            if (_trusted != null)
                File.Delete(_trusted);
        }

        private string Temp()
        {
            return Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Starts a server with the Debian python on a free loopback port ({0} of the arguments), once it answers.</summary>
        private int Server(string arguments)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format(arguments, port)) { UseShellExecute = false, RedirectStandardError = true });
            server.BeginErrorReadLine();
            _servers.Add(server);
            for (int i = 0; ; i++)
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return port;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
        }

        private static string Run(string file, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// A certificate of localhost made for the test and trusted while it runs: the code takes only certificates without
        /// policy errors, and Mono's TLS finds trusted roots as hash-named PEM files in new-certs/Trust of its user store.
        /// </summary>
        private string Certificate(string dir)
        {
            string cert = Path.Combine(dir, "smtp.crt");
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=localhost/O=" + Guid.NewGuid().ToString("N") +
                " -addext subjectAltName=DNS:localhost -keyout " + Path.Combine(dir, "smtp.key") + " -out " + cert);
            string trust = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust")).FullName;
            _trusted = Path.Combine(trust, Run("openssl", "x509 -noout -subject_hash -in " + cert) + ".0");
            File.Copy(cert, _trusted);
            return cert;
        }

        private static void Providers(params string[] entries)
        {
            File.WriteAllText(ProvidersFile, "<MailConfigs>" + string.Concat(entries.Select(e => "<MailConfig smtp=\"localhost\" implicitSSL=\"false\" mailService=\"Config\" " + e + " />")) + "</MailConfigs>");
        }

        private static MailDocument Letter(string subject, string provider, string user, string password)
        {
            return new MailDocument
            {
                From = "saci@local", To = "cliente@local", Title = subject, Body = "Documento",
                MailConfig = new MailConfigsMailConfig { servername = provider, username = user, password = password, mailService = MailConfigsMailConfigMailService.Config }
            };
        }

        /// <summary>The mail of that subject once it is in the Maildir (the code sends in the background).</summary>
        private static string Received(string maildir, string subject)
        {
            for (int i = 0; i < 150; i++, Thread.Sleep(100))
                foreach (string file in Directory.Exists(Path.Combine(maildir, "new")) ? Directory.GetFiles(Path.Combine(maildir, "new")) : new string[0])
                    if (File.ReadAllText(file).Contains("Subject: " + subject))
                        return File.ReadAllText(file);
            throw new TimeoutException(subject);
        }

        private static Dictionary<string, byte[]> Attachments(string mail)
        {
            var files = new Dictionary<string, byte[]>();
            foreach (Match part in Regex.Matches(mail, "name=\"?([^\"\\r\\n;]+)[\\s\\S]*?\\r?\\n\\r?\\n([A-Za-z0-9+/=\\r\\n]+)"))
                files[part.Groups[1].Value] = Convert.FromBase64String(part.Groups[2].Value);
            return files;
        }

        private static string Refusal(string code)
        {
            return DSLErrorHandler.DSLErrorConvert(code).SaciMessage;
        }

        [Fact]
        public void MailsTheDocumentAsAttachments_ZippedOrNot_AndAPreparedMail_OverPlainSmtpAndStartTls()
        {
            string dir = Temp(), plain = Path.Combine(dir, "plain"), tls = Path.Combine(dir, "tls");
            int plainPort = Server("-m aiosmtpd -n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox " + plain);
            string cert = Certificate(dir);
            int tlsPort = Server("-c \"" + TlsSmtp + "\" {0} " + cert + " " + Path.Combine(dir, "smtp.key") + " " + tls + " cuenta@local secreto");
            Providers("servername=\"Local\" port=\"" + plainPort + "\" enableSSL=\"false\"",
                "servername=\"Seguro\" port=\"" + tlsPort + "\" enableSSL=\"true\" username=\"cuenta@local\" password=\"secreto\"");
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            var both = new[] { DocumentType.PDF, DocumentType.Xml };

            delivery.DeliverMail(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes, Letter("uno", "Local", "usuario@local", "clave"));
            AssertFixedXml(Encoding.UTF8.GetString(Attachments(Received(plain, "uno"))["factura.xml"]));
            delivery.DeliverMail2(_session, _invoice, both, _template, _fixes, Letter("dos", "Local", "usuario@local", "clave"), 0);
            Assert.Equal(Names("factura.pdf", "factura.xml"), Names(Attachments(Received(plain, "dos")).Keys.ToArray()));
            // a short user name takes the provider's account, which the STARTTLS server checks
            delivery.DeliverMail2(_session, _invoice, both, _template, _fixes, Letter("tres", "Seguro", "yo", ""), 1);
            Assert.Equal(Names("factura.pdf", "factura.xml"), Entries(Attachments(Received(tls, "tres"))["factura.zip"]));

            MailDocument prepared = Letter("cuatro", "", "usuario@local", "clave");
            prepared.MailConfig = new MailConfigsMailConfig { mailService = MailConfigsMailConfigMailService.NA, smtp = "localhost", port = tlsPort, enableSSL = true, username = "cuenta@local", password = "secreto" };
            prepared.Atachments.Add(new Atachment { FileName = "nota.txt", FileContentB64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("hola")) });
            delivery.DeliverMailBase(_session, prepared);
            Assert.Equal("hola", Encoding.UTF8.GetString(Attachments(Received(tls, "cuatro"))["nota.txt"]));

            // the implicit SSL path writes the attachments to files first: one named as a file of the application leaves it be
            string appFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmailProviders.xml"), appText = File.ReadAllText(appFile);
            prepared.Title = "cinco";
            prepared.MailConfig = new MailConfigsMailConfig { mailService = MailConfigsMailConfigMailService.NA, smtp = "localhost", port = plainPort, implicitSSL = true, username = "usuario@local", password = "clave" };
            prepared.Atachments[0].FileName = "EmailProviders.xml";
            delivery.DeliverMailBase(_session, prepared);
            Assert.Equal("hola", Encoding.UTF8.GetString(Attachments(Received(plain, "cinco"))["EmailProviders.xml"]));
            Assert.Equal(appText, File.ReadAllText(appFile));
        }

        [Fact]
        public void Mail_ToAProviderNotInTheList_OrWithoutPassword_IsRefused()
        {
            Providers("servername=\"Local\" port=\"25\" enableSSL=\"false\" username=\"\" password=\"\"");
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            Assert.Equal(Refusal("12309"), Assert.ThrowsAny<FaultException>(() =>
                delivery.DeliverMail(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes, Letter("x", "Otro", "usuario@local", "clave"))).Message);
            Assert.Equal(Refusal("12310"), Assert.ThrowsAny<FaultException>(() => delivery.DeliverMailBase(_session, Letter("x", "Local", "yo", ""))).Message);
        }

        // pyftpdlib answering 550 to the name list of an empty folder, as many FTP servers do
        private const string Ftp = "import os,sys;from pyftpdlib.handlers import FTPHandler;from pyftpdlib.servers import FTPServer;" +
            "from pyftpdlib.authorizers import DummyAuthorizer;a=DummyAuthorizer();a.add_user('entrega','clave',sys.argv[2],perm='elradfmw');" +
            "H=type('H',(FTPHandler,),dict(authorizer=a,ftp_NLST=lambda s,p:s.respond('550 No files found.') if os.path.isdir(p) and not os.listdir(p) else FTPHandler.ftp_NLST(s,p)));" +
            "FTPServer(('127.0.0.1',int(sys.argv[1])),H).serve_forever()";

        [Fact]
        public void UploadsTheDocumentToFtp_CreatingTheFolderWhenMissing()
        {
            string root = Temp();
            int port = Server("-c \"" + Ftp + "\" {0} " + root);
            var ftp = new ConnectionSettings { Server = "localhost:" + port, FolderName = "facturas", User = "entrega", Password = "clave" };
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            delivery.DeliverFTP(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes, ftp);
            AssertFixedXml(File.ReadAllText(Path.Combine(root, "facturas", "factura.xml")));
            delivery.DeliverFTP(_session, _invoice, new[] { DocumentType.PDF }, _template, _fixes, ftp);
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(root, "facturas", "factura.pdf")));
            // a folder that is there but empty
            ftp.FolderName = Directory.CreateDirectory(Path.Combine(root, "vacia")).Name;
            delivery.DeliverFTP(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes, ftp);
            Assert.True(File.Exists(Path.Combine(root, "vacia", "factura.xml")));

            ftp.FolderName = "sin/carpeta";   // one folder level is made, not two
            Assert.Equal(Refusal("12308"), Assert.ThrowsAny<FaultException>(() => delivery.DeliverFTP(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes, ftp)).Message);
        }

        [Fact]
        public void ProviderList_IsListed_AndProvidersAddedChangedOrDeleted_OnDisk()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmailProviders.xml"), ProvidersFile, true);
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            Assert.Equal(new[] { "Gmail", "Hotmail", "Yahoo" }, delivery.GetMailConfig(_session).Select(p => p.servername));

            var local = new MailConfigsMailConfig { servername = "Local", smtp = "localhost", port = 2525, mailService = MailConfigsMailConfigMailService.Config };
            Assert.True(delivery.SaveMailConfig(_session, local, SaveType.New));
            Assert.ThrowsAny<FaultException>(() => delivery.SaveMailConfig(_session, local, SaveType.New));
            local.port = 2526;
            local.enableSSL = true;
            Assert.True(delivery.SaveMailConfig(_session, local, SaveType.Modify));
            MailConfigsMailConfig saved = Serializer.DeserializeObject<MailConfigs>(File.ReadAllText(ProvidersFile)).MailConfig.Single(p => p.servername == "Local");
            Assert.Equal(new object[] { 2526, true, MailConfigsMailConfigMailService.Config }, new object[] { saved.port, saved.enableSSL, saved.mailService });

            Assert.True(delivery.SaveMailConfig(_session, new MailConfigsMailConfig { servername = "gmail", mailService = MailConfigsMailConfigMailService.Gmail }, SaveType.Delete));
            Assert.Equal(new[] { "Hotmail", "Yahoo", "Local" }, delivery.GetMailConfig(_session).Select(p => p.servername));
            local.servername = "SinSmtp";
            local.smtp = "";
            Assert.ThrowsAny<FaultException>(() => delivery.SaveMailConfig(_session, local, SaveType.New));
            Assert.ThrowsAny<FaultException>(() => delivery.SaveMailConfig(_session, local, SaveType.Delete));
        }
    }
}
