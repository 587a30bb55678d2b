using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using DSLCommon.semaphore;
using Newtonsoft.Json.Linq;
using RestoreStorage;
using RestoreStorage.Entities;
using SaciReferences.ConfigurationServices;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// 018 on a backup zip that the test writes to &lt;indexLocationPath&gt;/Respaldos. SQL Server is not here: the
    /// calls through SQLProvider fail as they would with the server down.
    /// </summary>
    public class RestoreStorageTests : IDisposable
    {
        private static readonly string Root = Setup();
        private readonly string _company = Guid.NewGuid().ToString();
        private readonly string _process = Guid.NewGuid().ToString();
        private readonly string _backup = "Respaldo" + Guid.NewGuid().ToString("N");
        private readonly string _old = Guid.NewGuid().ToString();
        private readonly RestoreSQLStorage _restore = new RestoreSQLStorage();

        private static string Setup()
        {
            string storage = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));
            WriteComponent("DigitalStorage", "<add key=\"indexLocationPath\" value=\"" + storage + "\" />");
            WriteComponent("Restore", "<add key=\"dbDirectory\" value=\"DB_Directory\" /><add key=\"dbMaster\" value=\"master\" />");
            Hosts.Open(typeof(SellaRix.Configuration));
            return (string)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "indexLocationPath");
        }

        private static void WriteComponent(string component, string settings)
        {
            string file = Path.Combine(EntryHost.Dir, component + ".config");
            if (!File.Exists(file))
                File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" + settings + "</appSettings></configuration>");
        }

        public RestoreStorageTests()
        {
            string old = _old;
            var control = new JObject(new JProperty("GuidCompany", old), new JProperty("ProductVersion", "13.0.5026.0"),
                new JProperty("BackupOptions", new JArray(
                    Option("database", "document", "metadata", "DocumentsMetadata_" + old + ".bak", "2.5"),
                    Option("database", "document", "content", "DocumentsContent_" + old + ".bak", "3.0"),
                    Option("filesystem", "Default", null, "document_" + old + ".zip", null))));
            Directory.CreateDirectory(Path.Combine(Root, "Respaldos"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(Root, "Respaldos", _backup + ".zip"), ZipArchiveMode.Create))
            {
                Add(zip, "controlDocument.json", Encoding.UTF8.GetBytes(control.ToString()));
                Add(zip, "DocumentsMetadata_" + old + ".bak", new byte[] { 1 });
                Add(zip, "notes.txt", new byte[] { 2 });
                var files = new MemoryStream();
                using (var fs = new ZipArchive(files, ZipArchiveMode.Create, true))
                {
                    Add(fs, "A/3f2a.xml", Encoding.UTF8.GetBytes("<a/>"));
                    Add(fs, "B/3f2b.pdf", new byte[] { 3 });
                    Add(fs, "readme.txt", new byte[] { 4 });
                }
                Add(zip, "document_" + old + ".zip", files.ToArray());
            }
        }

        public void Dispose()
        {
            File.Delete(Path.Combine(Root, "Respaldos", _backup + ".zip"));
            if (Directory.Exists(Company))
                Directory.Delete(Company, true);
        }

        private string Company => Path.Combine(Root, _company + "_SQL");

        private string Tmp => Path.Combine(Company, "tmp_" + _company);

        private static JObject Option(string backupType, string storageType, string dataType, string backup, string version)
        {
            return new JObject(new JProperty("backupType", backupType), new JProperty("storageType", storageType),
                new JProperty("dataType", dataType), new JProperty("backup", backup), new JProperty("VersionSchema", version));
        }

        private static void Add(ZipArchive zip, string name, byte[] content)
        {
            using (Stream stream = zip.CreateEntry(name).Open())
                stream.Write(content, 0, content.Length);
        }

        private object Call(string method, params object[] args)
        {
            return typeof(RestoreSQLStorage).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_restore, args);
        }

        private string Semaphore(ProviderProcess process)
        {
            KeyValuePair<string, string> value;
            Assert.True(ProviderDictionary.Processes.TryGetValue(_company + "|" + process, out value), process.ToString());
            Assert.Equal(_process, value.Key);
            return value.Value;
        }

        [Fact]
        public void Restore_And_ResetSchema_WithoutTheDatabaseServer_ReleaseTheSemaphoresWithTheReason()
        {
            _restore.restoreSQL(_process, _company, _backup);

            string reason = "0|0|0|||La empresa aún no esta registrada en el directorio de base de datos";
            Assert.Equal(reason, Semaphore(ProviderProcess.RestoreProccess_Metadata));
            Assert.Equal(reason, Semaphore(ProviderProcess.RestoreProccess_FileSystem));
            Assert.Equal(reason, Semaphore(ProviderProcess.RestoreProccess_PostgreSQLFileSysteml));
            Assert.False(_restore.restoreSchemaDB(_company));
        }

        [Fact]
        public void ControlDocument_IsUnzippedAndRead_WithTheValuesTheChecksCompare()
        {
            Assert.True(_restore.extractFile(_backup, Tmp));
            Assert.Equal(new[] { "DocumentsMetadata_" + _old + ".bak", "controlDocument.json", "document_" + _old + ".zip" },
                Directory.GetFiles(Tmp).Select(f => Path.GetFileName(f)).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains(_old, _restore.getContentFile(Path.Combine(Tmp, "controlDocument.json")));
            Assert.False(_restore.extractFile("Missing" + _backup, Tmp));

            dynamic read = Call("getControlDocumentJson", _backup, Tmp);
            Assert.Equal(_old, (string)read.GuidCompany);
            var databases = (IEnumerable<object>)Call("getBackupInfo", read.BackupOptions, BackupType.Database);
            var fileSystems = (IEnumerable<object>)Call("getBackupInfo", read.BackupOptions, BackupType.FileSystem);
            Assert.Equal(2, databases.Count());
            Assert.Equal("document_" + _old + ".zip", (string)((dynamic)fileSystems.Single()).backup);
            var version = (VersionSchemaDB)Call("getVersionSchemaBackup", databases);
            Assert.Equal(2.5, version.DocumentMetadata);
            Assert.Equal(3.0, version.Content);
            Assert.Equal(new Version(13, 0), Call("extractProduct", "13.0.5026.0"));
            Assert.Equal(new Version(), Call("extractProduct", "Microsoft SQL Server"));
            Assert.True((dynamic)Call("extractProduct", "13.10.1000.0") > (dynamic)Call("extractProduct", "13.9.1000.0"));

            Assert.True(_restore.isValidExtension("x/DocumentsMetadata.bak", ".bak"));
            Assert.False(_restore.isValidExtension("x/DocumentsMetadata.bak.zip", "bak"));
        }

        [Fact]
        public void DBNamesFromBackup_PutEachOfTheFourDatabasesInItsOwnSlot()
        {
            var control = new JObject(new JProperty("GuidCompany", _old), new JProperty("BackupOptions", new JArray(
                Option("database", "Metadata", "Documentos", "DocumentsMetadata.bak", "2.5"),
                Option("database", "Metadata", "Otros", "OthersMetadata.bak", "2.5"),
                Option("database", "Content", "Documentos", "DocumentsContent.bak", "3.0"),
                Option("database", "Content", "Otros", "OthersContent.bak", "3.0"))));
            File.Delete(Path.Combine(Root, "Respaldos", _backup + ".zip"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(Root, "Respaldos", _backup + ".zip"), ZipArchiveMode.Create))
                Add(zip, "controlDocument.json", Encoding.UTF8.GetBytes(control.ToString()));

            var names = (DBCompany)Call("getDBNamesFromBackup", _company, _backup);

            Assert.Equal("documentsmetadata_tmp", names.DBDocumentMetadata);
            Assert.Equal("documentscontent_tmp", names.DBDocumentContent);
            Assert.Equal("othersmetadata_tmp", names.DBOtherMetadata);
            Assert.Equal("otherscontent_tmp", names.DBOtherContent);
        }

        [Fact]
        public void FileSystemRestore_UnzipsTheValidFilesUnderTheCompany_AndReleasesItsSemaphores()
        {
            Assert.True(_restore.extractFile(_backup, Tmp));
            dynamic read = Call("getControlDocumentJson", _backup, Tmp);
            var fileSystems = (IEnumerable<object>)Call("getBackupInfo", read.BackupOptions, BackupType.FileSystem);

            _restore.restoreFSInBackground(_company, _process, Tmp, Company, fileSystems, 80);

            string restored = Path.Combine(Company, "document_" + _company);
            Assert.Equal(new[] { Path.Combine("A", "3f2a.xml"), Path.Combine("B", "3f2b.pdf") },
                Directory.GetFiles(restored, "*", SearchOption.AllDirectories).Select(f => f.Substring(restored.Length + 1)).OrderBy(f => f));
            Assert.Equal("<a/>", File.ReadAllText(Path.Combine(restored, "A", "3f2a.xml")));
            Assert.False(Directory.Exists(Tmp));
            Assert.Equal("0|0|0|||", Semaphore(ProviderProcess.RestoreProccess_FileSystem));
            Assert.Equal("0|0|0|||", Semaphore(ProviderProcess.SQLStorageFinishActiveRestore));
        }
    }
}
