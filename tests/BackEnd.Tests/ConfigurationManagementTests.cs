using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ConfigurationManagement;
using ConfigurationManagement.AddConfigManager;
using UtilsCryptography;
using Xunit;

namespace BackEnd.Tests
{
    public class ConfigurationManagementTests : IDisposable
    {
        private const string File0 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""SaciClient"" type=""ConfigurationManagement.Configuration.KeyValueSections.SaciClientSection, ConfigurationManagement"" />
    <section name=""AddViewer"" type=""ConfigurationManagement.Configuration.KeyValueSections.AddViewerSection, ConfigurationManagement"" />
    <section name=""ManagementConfiguration"" type=""ConfigurationManagement.Configuration.KeyValueSections.ManagementConfigurationSection, ConfigurationManagement"" />
    <section name=""ServidorBDDComercial"" type=""ConfigurationManagement.Configuration.KeyValueSections.ServidorBDDComercialSection, ConfigurationManagement"" />
  </configSections>
  <SaciClient description=""Saci"">
    <SaciClientSection>
      <add key=""Saci"" value=""localhost"" enabled=""true"" type=""text"" description=""Servidor"" show_on=""Local"" />
      <add key=""SaciPort"" value=""8733"" enabled=""true"" type=""integer"" />
      <add key=""SaciSSLPort"" value=""8743"" enabled=""true"" type=""integer"" />
      <add key=""SaciEndPoint"" value="""" enabled=""false"" />
      <add key=""SaciEndPointSSL"" value="""" enabled=""false"" />
    </SaciClientSection>
  </SaciClient>
  <AddViewer description=""Visor"">
    <AddViewerSection>
      <add key=""AddAdminUserPswd"" value=""SECRET"" enabled=""true"" type=""password"" />
      <add key=""AddAdminUserPswd_Crypto"" value="""" enabled=""false"" />
    </AddViewerSection>
  </AddViewer>
  <ManagementConfiguration description=""Instalación""><ManagementConfigurationSection /></ManagementConfiguration>
  <ServidorBDDComercial description=""Comercial"">
    <ServidorBDDComercialSection>
      <add key=""password_Crypto"" value="""" enabled=""false"" />
      <add key=""password"" value=""SECRET"" enabled=""true"" type=""password"" />
    </ServidorBDDComercialSection>
  </ServidorBDDComercial>
  <appSettings>
    <add key=""Mode"" value=""test"" />
  </appSettings>
</configuration>";

        private readonly string _component = "Client" + Guid.NewGuid().ToString("N");
        private readonly string _file;
        private readonly Config _config;

        public ConfigurationManagementTests()
        {
            _file = Path.Combine(EntryHost.Dir, _component + ".config");
            File.WriteAllText(_file, File0.Replace("SECRET", CryptoProvider.Encrypt("s3cret")));
            _config = new Config(false);
        }

        public void Dispose()
        {
            foreach (string name in new[] { _component + ".config", "ConfigurationClient.config", "ConfigurationClient.log", "ConfigurationTemplate.xml", "ConfigurationClient.ini" })
            {
                File.Delete(Path.Combine(EntryHost.Dir, name));
            }
        }

        private static XElement Entry(string file, string key)
        {
            return XDocument.Load(file).Descendants("add").FirstOrDefault(a => (string)a.Attribute("key") == key);
        }

        private static string Xml(params SectionKeyObject[] keyObjects)
        {
            return Config.ConvertSectionToXMLString(new Section { KeyObject = keyObjects });
        }

        [Fact]
        public void Read_SectionsAndValues_DecryptingCryptoMarkedKeys()
        {
            Assert.Equal("s3cret", _config.GetValueToString(_component, "AddViewer", "AddAdminUserPswd"));
            // the marker before its key
            Assert.Equal("s3cret", _config.GetValueToString(_component, "ServidorBDDComercial", "password"));
            Assert.Equal("test", _config.GetValueToString(_component, "AppSettings", "Mode"));
            Assert.Equal("", _config.GetValueToString(_component, "SaciClient", "Absent"));

            SectionKeyObject saci = Config.ConvertXMLStringToSection(_config.GetValue(_component, "SaciClient", "Saci")).KeyObject.Single();
            Assert.Equal(new[] { "Saci", "localhost", "text", "Servidor", "Local" }, new[] { saci.key, saci.value, saci.type, saci.description, saci.show_on });
            Assert.True(saci.enabled);

            Section section = Config.ConvertXMLStringToSection(_config.GetValues(_component, "SaciClient"));
            Assert.Equal(new[] { "Saci", "SaciPort", "SaciSSLPort", "SaciEndPoint", "SaciEndPointSSL" }, section.KeyObject.Select(k => k.key));
            Assert.False(section.KeyObject[3].enabled);
        }

        [Fact]
        public void Write_SavesSetValues_EncryptsCryptoMarkedKeys_AndRecomputesTheEndpoints()
        {
            _config.SetValue(_component, "SaciClient", "Saci", "saci.local");
            _config.SetValues(_component, "SaciClient", Xml(
                new SectionKeyObject { key = "SaciPort", value = "9000", enabled = true, type = "", description = "Puerto", options = "", mask = "", tooltip = "", show_on = "" },
                new SectionKeyObject { key = "Extra", value = "x", enabled = true }));
            _config.SetValues(_component, "AppSettings", Xml(new SectionKeyObject { key = "Mode", value = "live" }));
            _config.SetValue(_component, "AddViewer", "AddAdminUserPswd", "n3w");
            string[] sections = { "SaciClient", "AddViewer", "ManagementConfiguration", "ServidorBDDComercial" };
            foreach (string section in sections)
            {
                // a key new to the file with its marker: the value read stays plain, the file's is encrypted
                _config.SetValues(_component, section, Xml(new SectionKeyObject { key = "Clave", value = "k1", enabled = true, type = "", description = "", options = "", mask = "", tooltip = "", show_on = "" },
                                                           new SectionKeyObject { key = "Clave_Crypto", value = "", enabled = false, type = "", description = "", options = "", mask = "", tooltip = "", show_on = "" }));
            }
            _config.Write(_component);
            Assert.All(sections, section => Assert.Equal("k1", _config.GetValueToString(_component, section, "Clave")));
            Assert.Equal(Enumerable.Repeat("k1", 4), XDocument.Load(_file).Descendants("add").Where(a => (string)a.Attribute("key") == "Clave").Select(a => CryptoProvider.Decrypt((string)a.Attribute("value"))));

            Assert.Equal("saci.local", (string)Entry(_file, "Saci").Attribute("value"));
            Assert.Equal("9000", (string)Entry(_file, "SaciPort").Attribute("value"));
            Assert.Equal("Puerto", (string)Entry(_file, "SaciPort").Attribute("description"));
            Assert.Equal("integer", (string)Entry(_file, "SaciPort").Attribute("type"));
            Assert.Equal("x", (string)Entry(_file, "Extra").Attribute("value"));
            Assert.Equal("live", (string)Entry(_file, "Mode").Attribute("value"));
            Assert.Equal("http://saci.local:9000/saci/", (string)Entry(_file, "SaciEndPoint").Attribute("value"));
            Assert.Equal("https://saci.local:8743/saci/", (string)Entry(_file, "SaciEndPointSSL").Attribute("value"));
            Assert.Equal("n3w", CryptoProvider.Decrypt((string)Entry(_file, "AddAdminUserPswd").Attribute("value")));
            Assert.Equal("s3cret", CryptoProvider.Decrypt((string)Entry(_file, "password").Attribute("value")));

            var reader = new Config(false);
            Assert.Equal("n3w", reader.GetValueToString(_component, "AddViewer", "AddAdminUserPswd"));
            Assert.Equal("saci.local", reader.GetValueToString(_component, "SaciClient", "Saci"));
        }

        [Fact]
        public void Write_KeepsAnotherWritersLock_AndReportsAFailedWrite()
        {
            string lockFile = Path.Combine(EntryHost.Dir, _component + ".lock");
            File.WriteAllText(lockFile, "locked");
            _config.SetValue(_component, "SaciClient", "Saci", "other");
            _config.Write(_component);
            Assert.True(File.Exists(lockFile));
            Assert.Equal("localhost", (string)Entry(_file, "Saci").Attribute("value"));
            File.Delete(lockFile);

            // the file's sections gone since it was read: nothing is saved, and the caller hears of it
            File.WriteAllText(_file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration />");
            Assert.ThrowsAny<Exception>(() => _config.Write(_component));
            Assert.False(File.Exists(lockFile));
        }

        [Fact]
        public void Reload_DropsUnwrittenChanges()
        {
            _config.SetValue(_component, "SaciClient", "Saci", "other");
            Assert.Equal("other", new Config(false).GetValueToString(_component, "SaciClient", "Saci"));

            _config.Reload(_component);

            Assert.Equal("localhost", _config.GetValueToString(_component, "SaciClient", "Saci"));
            Assert.Equal("localhost", new Config(false).GetValueToString(_component, "SaciClient", "Saci"));
        }

        [Fact]
        public void ApplyConfiguration_CreatesTheFileFromTemplateAndIni_ThenUpgradesAnOlderOne()
        {
            string file = Path.Combine(EntryHost.Dir, "ConfigurationClient.config");
            string template = Path.Combine(EntryHost.Dir, "ConfigurationTemplate.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationTemplate.xml"), template);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationClient.ini"), Path.Combine(EntryHost.Dir, "ConfigurationClient.ini"));
            string version = typeof(Config).Assembly.GetName().Version.ToString();
            // a template entry with update: its value replaces the file's on an upgrade
            XDocument newTemplate = XDocument.Load(template);
            XElement useSsl = newTemplate.Descendants("entry").Single(e => (string)e.Attribute("name") == "UseSSL");
            useSsl.SetAttributeValue("value", "true");
            useSsl.SetAttributeValue("update", "true");
            useSsl.SetAttributeValue("show_on", "Servidor");
            newTemplate.Descendants("entry").Single(e => (string)e.Attribute("name") == "SaciHttpSSLPort").SetAttributeValue("show_on", "Terminal");
            newTemplate.Save(template);

            new ConfigFileManager(EntryHost.Dir, new Config(false)).ApplyConfiguration();

            var config = new Config(false);
            Assert.Equal("127.0.0.1", config.GetValueToString("ConfigurationClient", "SaciClient", "Saci"));
            Assert.Equal("8735", config.GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort"));
            Assert.Equal("http://127.0.0.1:8733/saci/", config.GetValueToString("ConfigurationClient", "SaciClient", "SaciEndPoint"));
            Assert.Equal("APP_USER_PASSWORD_PLACEHOLDER", config.GetValueToString("ConfigurationClient", "AddViewer", "AppUserPswd"));
            Assert.Equal("true", config.GetValueToString("ConfigurationClient", "ServidorBDDComercial", "ReadConfiguration"));
            Assert.Equal(version, config.GetValueToString("ConfigurationClient", "ManagementConfiguration", "version"));
            SectionKeyObject installation = Config.ConvertXMLStringToSection(config.GetValue("ConfigurationClient", "ManagementConfiguration", "InstallationType")).KeyObject.Single();
            Assert.Equal("Local", installation.value);
            Assert.False(installation.enabled);

            // an older file: a key missing, values of its own, a stale description
            XDocument old = XDocument.Load(file);
            old.Descendants("add").Single(a => (string)a.Attribute("key") == "SaciHttpSSLPort").Remove();
            old.Descendants("add").Single(a => (string)a.Attribute("key") == "Saci").SetAttributeValue("value", "saci.local");
            old.Descendants("add").Single(a => (string)a.Attribute("key") == "UseSSL").SetAttributeValue("value", "false");
            old.Descendants("add").Single(a => (string)a.Attribute("key") == "version").SetAttributeValue("value", "0.9");
            old.Root.Element("SaciClient").SetAttributeValue("description", "old");
            old.Save(file);

            new ConfigFileManager(EntryHost.Dir, new Config(false)).ApplyConfiguration();

            Assert.Equal("8745", (string)Entry(file, "SaciHttpSSLPort").Attribute("value"));
            Assert.Equal("saci.local", (string)Entry(file, "Saci").Attribute("value"));
            Assert.Equal("true", (string)Entry(file, "UseSSL").Attribute("value"));
            Assert.Equal(new[] { "Servidor", "Terminal" }, new[] { (string)Entry(file, "UseSSL").Attribute("show_on"), (string)Entry(file, "SaciHttpSSLPort").Attribute("show_on") });
            Assert.Equal(version, (string)Entry(file, "version").Attribute("value"));
            Assert.Equal("text", (string)Entry(file, "version").Attribute("type"));
            Assert.Equal("Conexión con los servicios Saci", (string)XDocument.Load(file).Root.Element("SaciClient").Attribute("description"));
        }
    }
}
