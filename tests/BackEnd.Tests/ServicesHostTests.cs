using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using AdminpaqServices;
using ConfigurationManagement;
using ConfigurationManagement.AddConfigManager;
using SaciEntities.Sessions;
using SaciEntities.Sessions.Etc;
using SaciReferences.ConfigurationServices;
using SaciReferences.SecurityService;
using SessionServicesClient = SaciReferences.SessionsServices.SessionServicesClient;
using SaciServices;
using SaciServicesCore;
using SaciSession;
using SaciSession.Implement;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The jobs of the configuration, session, security and core services, through the proxies (or the
    /// services' own contracts) against the services that ServicesHost opens.
    /// </summary>
    public class ServicesHostTests
    {
        /// <summary>The release operation of the security service, which its proxy doesn't call.</summary>
        [ServiceContract(Name = "ISecurityServices")]
        public interface ISecurityRelease
        {
            [OperationContract]
            void Release(Session session);
        }

        public ServicesHostTests()
        {
            Hosts.Open(ServicesHost.Program.Services);
        }

        [Fact]
        public void Configuration_ReadsChangesAndSavesAComponent()
        {
            string component = "Wire" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(EntryHost.Dir, component + ".config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"temporally\" value=\"/tmp/saci\" /></appSettings></configuration>");

            Assert.Equal("/tmp/saci", new ConfigurationClient().GetValue(component, "AppSettings", "temporally"));
            var service = Hosts.Channel<SellaRix.IConfiguration>("Configuration");
            Dictionary<string, SellaRix.entry> values = service.GetValues(component, "AppSettings");
            values["temporally"].Value = "/tmp/other";
            service.SetValues(component, "AppSettings", values);
            service.Write(component);

            Assert.Contains("value=\"/tmp/other\"", File.ReadAllText(file));
            Assert.Equal("/tmp/other", new ConfigurationClient().GetValue(component, "AppSettings", "temporally"));
            File.Delete(file);
        }

        [Fact]
        public void Start_RemovesTheLocksAStoppedHostLeft_SoAWriteSaves()
        {
            // ServicesHost.exe in a folder of its own, on ports other than the test domain's services
            string dir = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => !f.EndsWith("ConfigurationClient.config")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            string config = Path.Combine(dir, "ServicesHost.exe.config"), ini = Path.Combine(dir, "ConfigurationClient.ini");
            File.WriteAllText(config, File.ReadAllText(config).Replace(":8733/", ":8753/"));
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("8735", "8755"));
            File.WriteAllText(Path.Combine(dir, "Wire.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"temporally\" value=\"/tmp/saci\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(dir, "Wire.lock"), "");

            var host = Process.Start(new ProcessStartInfo("mono", "ServicesHost.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                while (!host.StandardOutput.ReadLine().EndsWith("/saci/reporting")) { }
                var service = new ChannelFactory<SellaRix.IConfiguration>(new BasicHttpBinding(), "http://localhost:8753/saci/Configuration").CreateChannel();
                Dictionary<string, SellaRix.entry> values = service.GetValues("Wire", "AppSettings");
                values["temporally"].Value = "/tmp/other";
                service.SetValues("Wire", "AppSettings", values);
                service.Write("Wire");
            }
            finally
            {
                host.StandardInput.Close();
                host.WaitForExit();
            }
            Assert.Contains("value=\"/tmp/other\"", File.ReadAllText(Path.Combine(dir, "Wire.config")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Sessions_StoreReadListAndRelease_WithTheirValues()
        {
            var sessions = Hosts.Channel<ISessionServices>("SessionServices");
            Session session = sessions.SetSession(new Session { user = new User { name = "ana" }, aplication = new Aplication { type = SaciEntities.Sessions.Type.viewer } });
            Assert.False(string.IsNullOrEmpty(session.guid));

            sessions.SetValue(session, "doc", "ab");
            sessions.SetValueExt(session, "doc", "cd");
            Assert.Equal("abcd", new SessionServicesClient().GetValue(session, "doc"));
            Assert.Equal("cd", sessions.GetValueExt(session, "doc", 1));
            Assert.Equal(2, sessions.GetValueLength(session, "doc"));
            sessions.SetValue(session, "doc", "new");
            Assert.Equal("new", sessions.GetValue(session, "doc"));
            sessions.SetValueObSession(session, "ObSession", new ObSession { Guid = session.guid, Company = "Empresa", ControlTagSaci = new ControlTagSaci { GuidDSL = "dsl1" } });
            Assert.Equal("dsl1", new SessionServicesClient().GetValueObSession(session, "ObSession").ControlTagSaci.GuidDSL);
            Assert.Equal(new[] { "ObSession", "doc" }, sessions.GetValues(session).OrderBy(k => k, StringComparer.Ordinal).ToArray());
            sessions.RemoveValue(session.guid, "doc");
            Assert.Null(sessions.GetValue(session, "doc"));

            Assert.Equal("ana", new SessionServicesClient().GetSession(new Session { guid = session.guid }).user.name);
            Assert.Contains(sessions.GetSessions(), s => s.guid == session.guid);
            new SessionServicesClient().Release(session);
            Assert.DoesNotContain(sessions.GetSessions(), s => s.guid == session.guid);
            Assert.ThrowsAny<FaultException>(() => sessions.GetValue(session, "doc"));
        }

        [Fact]
        public void Sessions_IdleOnesExpire_ClosingTheirThirdPartySessions()
        {
            using (var adminpaq = new ServiceHost(typeof(AdminpaqServices.AdminpaqServices)))
            {
                adminpaq.AddServiceEndpoint(typeof(SaciReferences.AdminpaqServices.IAdminpaqServices), new BasicHttpBinding(), "http://localhost:8734/adminpaq/AdminpaqServices");
                adminpaq.AddServiceEndpoint(typeof(SaciReferences.AdminpaqsdkServices.IAdminpaqSDKServices), new BasicHttpBinding(), "http://localhost:8734/adminpaq/AdminpaqSDKServices");
                adminpaq.Open();
                // the sweep's thread, started by the first attribute made in this domain, sweeps at once
                typeof(ISessionServices).GetCustomAttributes(typeof(SessionGarbage), false);
                Thread.Sleep(1000);
                var idle = new Session { guid = "idle-" + Guid.NewGuid() };
                var fresh = new Session();
                new GlobalSession().setSession(ref idle);
                new GlobalSession().setSession(ref fresh);
                DateTime idleSince = idle.timeStamp = DateTime.Now.AddMinutes(-SessionDAO.GARBAGE_COLLECTOR_MAXLIMIT_MINUTES - 1);
                // made again (any reading of the contract's attributes makes one), it starts no second sweep: the idle
                // session stays untouched (a sweep's release would renew its time at once, then remove it)
                typeof(ISessionServices).GetCustomAttributes(typeof(SessionGarbage), false);
                Thread.Sleep(1000);
                Assert.Contains(GlobalSession.getSessions(), s => s.guid == idle.guid && s.timeStamp == idleSince);

                new SessionDAO().GarbageRelease();

                List<string> guids = GlobalSession.getSessions().ConvertAll(s => s.guid);
                Assert.DoesNotContain(idle.guid, guids);
                Assert.Contains(fresh.guid, guids);
                Assert.Contains("Release " + idle.guid, AdminpaqServices.AdminpaqServices.Closed);
                Assert.Contains("Destroy " + idle.guid, AdminpaqServices.AdminpaqServices.Closed);
            }
        }

        [Fact]
        public void Sessions_ManyClientsAtOnce_AreAllStoredListedAndReleased()
        {
            Task[] clients = Enumerable.Range(0, 8).Select(c => Task.Run(() =>
            {
                for (int i = 0; i < 20; i++)
                {
                    var mine = Enumerable.Range(0, 100).Select(n => new Session()).ToList();
                    mine.ForEach(session => new GlobalSession().setSession(ref session));
                    List<string> listed = GlobalSession.getSessions().ConvertAll(s => s.guid);
                    Assert.All(mine, session => Assert.Contains(session.guid, listed));
                    mine.ForEach(session => GlobalSession.release(session));
                }
            })).ToArray();
            Assert.True(Task.WaitAll(clients, 60000));
        }

        [Fact]
        public void Security_LogsInByApplicationType_AuthorizesAndReleases()
        {
            foreach (string name in new[] { "ConfigurationClient.config", "ConfigurationTemplate.xml", "ConfigurationClient.ini" })
                File.Delete(Path.Combine(EntryHost.Dir, name));
            File.Copy("ConfigurationTemplate.xml", Path.Combine(EntryHost.Dir, "ConfigurationTemplate.xml"));
            File.Copy("ConfigurationClient.ini", Path.Combine(EntryHost.Dir, "ConfigurationClient.ini"));
            new ConfigFileManager(EntryHost.Dir, new Config(false)).ApplyConfiguration();
            var config = new Config(false);
            config.SetValue("ConfigurationClient", "AddViewer", "AddAdminUserPswd", "visor");
            config.Write("ConfigurationClient");
            var security = new SecurityServicesClient();

            Session session = security.Login(new Session { user = new User { name = "supervisor", password = "visor" }, aplication = new Aplication { type = SaciEntities.Sessions.Type.viewer } });
            Assert.Equal("supervisor", new SessionServicesClient().GetSession(new Session { guid = session.guid }).user.name);
            Assert.True(security.Authorize(session.guid, Guid.NewGuid()));
            Assert.ThrowsAny<FaultException>(() => security.Login(new Session { user = new User { name = "supervisor", password = "x" }, aplication = new Aplication { type = SaciEntities.Sessions.Type.add } }));
            Assert.ThrowsAny<FaultException>(() => security.Login(new Session { user = new User { name = "application_user", password = "x" }, aplication = new Aplication { type = SaciEntities.Sessions.Type.service } }));

            Hosts.Channel<ISecurityRelease>("SecurityServices").Release(session);
            Assert.DoesNotContain(GlobalSession.getSessions(), s => s.guid == session.guid);

            // authorizations cached by calls at once, while the clean-up thread walks the cache, are all kept
            System.Type cache = typeof(SaciSecurity.SecurityServices).Assembly.GetType("SaciSecurity.SecurityCache");
            object authorized = Enum.ToObject(cache.Assembly.GetType("SaciSecurity.TypeSecurityValue"), 1);
            Func<string, object[], object> call = (name, args) => cache.GetMethod(name).Invoke(null, args);
            string[] guids = Enumerable.Range(0, 16000).Select(i => "cache-" + i + "-" + Guid.NewGuid()).ToArray();
            var calls = Enumerable.Range(0, 8).Select(t => Task.Run(() => { for (int i = t; i < guids.Length; i += 8) call("setfeatureAuthorization", new[] { guids[i], "f", authorized }); })).ToList();
            calls.Add(Task.Run(() => { for (int i = 0; i < 200; i++) call("GarbageRelease", new object[0]); }));
            Assert.True(Task.WaitAll(calls.ToArray(), 60000));
            Assert.All(guids, g => Assert.Equal(authorized, call("getfeatureAuthorization", new object[] { g, "f" })));
            foreach (string g in guids)
                call("release", new object[] { g });
        }

        [Fact]
        public void Core_VersionProductsAndFiles()
        {
            ISaciServices core = Hosts.Channel<ISaciServices>("SaciServices");
            Assert.Equal("1.0.0", core.GetApplicationInfo().version);
            var loader = new SaciEntities.Saci.ServiceLoader();
            loader.Services.Add(new SaciEntities.Saci.Service { name = "SessionServices", url = "http://localhost:8733/saci/SessionServices" });
            var service = new Session { guid = "ServiceLoader" };
            new GlobalSession().setSession(ref service);
            new SessionDAO().SetValue(service, "serviceLoader", SaciServices.Implement.SerializationExtensions.Serialize(loader), false);
            Assert.Equal("SessionServices", core.GetProducts().services.Single().name);

            ISaciServicesStream stream = Hosts.Channel<ISaciServicesStream>("SaciServicesStream");
            string name = stream.UploadStream(new MemoryStream(new byte[] { 1, 2, 3 }));
            using (var reader = new MemoryStream())
            {
                stream.GetStream(name).CopyTo(reader);
                Assert.Equal(new byte[] { 1, 2, 3 }, reader.ToArray());
            }
            Assert.ThrowsAny<FaultException>(() => stream.GetStream("../" + name));
            File.Delete(Path.Combine(Environment.CurrentDirectory, name));
        }
    }
}
