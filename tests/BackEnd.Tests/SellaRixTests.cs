using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Xml.Linq;
using SellaRix;
using SellaRix.Implement;
using UtilsCryptography;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The test host has no entry exe, while 001 (and its lock files) work beside the entry exe, as under
    /// ServicesHost. This gives the test domain an empty exe in a temporary folder as its entry assembly.
    /// </summary>
    public static class EntryHost
    {
        public static readonly string Dir = Create();

        private static string Create()
        {
            if (Assembly.GetEntryAssembly() == null)
            {
                string dir = Path.Combine(Path.GetTempPath(), "entryhost-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("EntryHost"), AssemblyBuilderAccess.Save, dir);
                var type = assembly.DefineDynamicModule("EntryHost", "EntryHost.exe").DefineType("Program");
                var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                main.GetILGenerator().Emit(OpCodes.Ret);
                type.CreateType();
                assembly.SetEntryPoint(main);
                assembly.Save("EntryHost.exe");
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "EntryHost.exe"));
                AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(dir, true);
            }
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
    }

    public class SellaRixTests : IDisposable
    {
        private const string File0 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""appSettingsDescriptionManager"" type=""SellaRix.Implement.AppSettingsDescriptionSection, SellaRix"" />
  </configSections>
  <appSettings>
    <add key=""temporally"" value=""/tmp/saci"" />
    <add key=""hidden"" value=""h"" lockItem=""true"" />
    <add key=""fixed"" value=""1"" lockAttributes=""value"" />
    <add key=""password"" value="""" />
    <add key=""password_Crypto"" value="""" />
  </appSettings>
  <appSettingsDescriptionManager>
    <AppSettingsDescription>
      <add key=""7"" description=""Stamping"" value=""true"" />
    </AppSettingsDescription>
  </appSettingsDescriptionManager>
</configuration>";

        private readonly string _component = "Comp" + Guid.NewGuid().ToString("N");
        private readonly string _file;
        private readonly Configuration _service;

        public SellaRixTests()
        {
            _file = Path.Combine(EntryHost.Dir, _component + ".config");
            File.WriteAllText(_file, File0);
            _service = new Configuration();
        }

        public void Dispose()
        {
            File.Delete(_file);
            File.Delete(Path.Combine(EntryHost.Dir, _component + ".lock"));
        }

        private string FileValue(string key)
        {
            return XDocument.Load(_file).Descendants("add").First(a => (string)a.Attribute("key") == key).Attribute("value").Value;
        }

        private static Dictionary<string, entry> Values(string key, string value)
        {
            return new Dictionary<string, entry> { { key, new entry { Key = key, Value = value } } };
        }

        [Fact]
        public void GetValues_LeavesOutLockedItems_InBothSectionKinds()
        {
            var app = _service.GetValues(_component, "AppSettings");
            var desc = _service.GetValues(_component, "AppSettingsDescriptionManager");

            Assert.Equal(new[] { "temporally", "fixed", "password", "password_Crypto" }, app.Keys);
            Assert.True(app["fixed"].LockAttributes);
            Assert.Equal("Stamping", desc["7"].Description);
            Assert.Equal("true", desc["7"].Value);
        }

        [Fact]
        public void GetValue_GetValueToString_GetEntryValue()
        {
            Assert.Equal("/tmp/saci", _service.GetValue(_component, "AppSettings", "temporally"));
            Assert.Equal("/tmp/saci", _service.GetValueToString(_component, "AppSettings", "temporally"));
            Assert.Equal("", _service.GetValueToString(_component, "AppSettings", "absent"));
            Assert.True(_service.GetEntryValue(_component, "AppSettings", "hidden").LockItem);
            entry described = _service.GetEntryValue(_component, "AppSettingsDescriptionManager", "7");
            Assert.Equal("Stamping", described.Description);
            Assert.Null(_service.GetValue(_component, "NoSection", "temporally"));
        }

        [Fact]
        public void SetValues_Write_SavesBothSectionKinds_ButNotLockedValues()
        {
            _service.SetValues(_component, "AppSettings", Values("temporally", "/var/saci"));
            _service.SetValues(_component, "AppSettings", Values("fixed", "2"));
            _service.SetValues(_component, "AppSettings", Values("added", "new"));
            _service.SetValues(_component, "AppSettingsDescriptionManager", Values("7", "False"));
            _service.Write(_component);

            Assert.Equal("/var/saci", FileValue("temporally"));
            Assert.Equal("1", FileValue("fixed"));
            Assert.Equal("new", FileValue("added"));
            Assert.Equal("false", FileValue("7"));
            Assert.Equal("Stamping", _service.GetEntryValue(_component, "AppSettingsDescriptionManager", "7").Description);
            // the locks stay in the file
            Assert.DoesNotContain("hidden", _service.GetValues(_component, "AppSettings").Keys);
            Assert.True(_service.GetEntryValue(_component, "AppSettings", "fixed").LockAttributes);
        }

        [Fact]
        public void Reload_DropsUnwrittenChanges()
        {
            _service.SetValues(_component, "AppSettings", Values("temporally", "/var/saci"));
            Assert.Equal("/var/saci", _service.GetValueToString(_component, "AppSettings", "temporally"));

            _service.Reload(_component);

            Assert.Equal("/tmp/saci", _service.GetValueToString(_component, "AppSettings", "temporally"));
        }

        [Fact]
        public void CryptoMarker_WritesTheValueEncrypted_AndReadsItPlain()
        {
            _service.SetValues(_component, "AppSettings", Values("password", "s3cret"));
            _service.Write(_component);

            Assert.DoesNotContain("s3cret", File.ReadAllText(_file));
            Assert.Equal("s3cret", CryptoProvider.Decrypt(FileValue("password")));
            _service.Reload(_component);
            Assert.Equal("s3cret", _service.GetValueToString(_component, "AppSettings", "password"));
        }

        [Fact]
        public void Write_WhileTheLockFileExists_WritesNothingUntilItIsGone()
        {
            _service.SetValues(_component, "AppSettings", Values("temporally", "/var/saci"));
            File.WriteAllText(Path.Combine(EntryHost.Dir, _component + ".lock"), "locked");

            Assert.ThrowsAny<Exception>(() => _service.Write(_component));
            Assert.Equal(File0, File.ReadAllText(_file));

            File.Delete(Path.Combine(EntryHost.Dir, _component + ".lock"));
            _service.Write(_component);
            Assert.Equal("/var/saci", FileValue("temporally"));
            Assert.False(File.Exists(Path.Combine(EntryHost.Dir, _component + ".lock")));
        }

        [Fact]
        public void Write_ThatFails_LeavesNoLock_SoTheNextWriteSaves()
        {
            // a value marked for encryption whose plain key the file lacks: the section's write throws
            _service.SetValues(_component, "AppSettings", Values("token_Crypto", ""));
            Assert.ThrowsAny<Exception>(() => _service.Write(_component));

            _service.Reload(_component);
            _service.SetValues(_component, "AppSettings", Values("temporally", "/var/saci"));
            _service.Write(_component);
            Assert.Equal("/var/saci", FileValue("temporally"));
        }

        [Fact]
        public void Load_WhileTheLockFileExists_ReadsTheFileOnceItIsGone()
        {
            string lockFile = Path.Combine(EntryHost.Dir, _component + ".lock");
            File.WriteAllText(lockFile, "locked");
            // the writer that holds the lock finishes the file and removes its lock after 2.5 s
            Task writer = Task.Delay(2500).ContinueWith(t =>
            {
                File.WriteAllText(_file, File0.Replace("/tmp/saci", "/var/saci"));
                File.Delete(lockFile);
            });

            Assert.Equal("/var/saci", _service.GetValueToString(_component, "AppSettings", "temporally"));
            writer.Wait();
        }

        [Fact]
        public void Encryption_UnprotectsOnlyAProtectedSection_AndReportsAFailure()
        {
            ToggleConfigEncryption.Encryption(_file, "appSettings", false);
            Assert.Equal(File0, File.ReadAllText(_file));

            Assert.ThrowsAny<Exception>(() => ToggleConfigEncryption.Encryption(_file, "noSuchSection", true));
        }
    }
}
