using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UtilsExtensions;
using Xunit;

namespace BackEnd.Tests
{
    public class UtilsExtensionsTests : IDisposable
    {
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "utilsext-" + Guid.NewGuid().ToString("N"));

        public UtilsExtensionsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Json_ListToJsonAndBack()
        {
            string json = new List<Item> { new Item { Name = "a", Count = 1 }, new Item { Name = "b", Count = 2 } }.ToJson();

            List<Item> back = json.ParseToJson<List<Item>>();

            Assert.Equal(new[] { "a", "b" }, back.ConvertAll(i => i.Name));
            Assert.Equal(2, back[1].Count);
            Assert.Equal("a", "\"a\"".ParseToJson<string>());
            // bad or mismatched text is an error; empty text gives an empty object
            Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => "not json".ParseToJson<List<Item>>());
            Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => "{\"Name\":\"a\"}".ParseToJson<List<Item>>());
            Assert.Null("".ParseToJson<Item>().Name);
        }

        [Fact]
        public void Case_ChangesOnlyTheFirstLetter()
        {
            Assert.Equal("FOlio", "fOlio".ToTitleCase());
            Assert.Equal("fOLIO", "FOLIO".ToLowerCase());
            Assert.Equal("", "".ToTitleCase());
        }

        [Fact]
        public void ToDictionaryString_KeepsOnlyKeyValueElements()
        {
            var source = new Dictionary<string, object>
            {
                { "x", new KeyValueConfigurationElement("Saci", "localhost") },
                { "y", 12 }
            };

            Dictionary<string, string> result = source.ToDictionaryString();

            Assert.Equal("localhost", Assert.Single(result).Value);
            Assert.Equal("localhost", result["Saci"]);
        }

        private string MakeZip(params string[] entries)
        {
            string zip = Path.Combine(_dir, "in.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (string entry in entries)
                    using (var writer = new StreamWriter(archive.CreateEntry(entry).Open()))
                        writer.Write("content of " + entry);
            return zip;
        }

        [Fact]
        public void Zip_ExtractsOneFileAListOrAll()
        {
            string zip = MakeZip("a.xml", "b.xml", "docs/c.pdf");
            string one = Path.Combine(_dir, "one"), list = Path.Combine(_dir, "list"), all = Path.Combine(_dir, "all");

            ZipExtensions.ExtractFileFromZip(zip, one, "", "a.xml", null, true);
            ZipExtensions.ExtractFilesFromZip(zip, list, "", new List<string> { "a.xml", "b.xml" }, null, true);
            ZipExtensions.ExtractAllFilesFromZip(zip, all, null, true);

            Assert.Equal(new[] { "a.xml" }, Array.ConvertAll(Directory.GetFiles(one), Path.GetFileName));
            Assert.Equal(2, Directory.GetFiles(list).Length);
            Assert.Equal("content of docs/c.pdf", File.ReadAllText(Path.Combine(all, "docs", "c.pdf")));
        }

        [Fact]
        public void Zip_RefusesAnEntryThatLeavesTheTarget()
        {
            string zip = MakeZip("ok.txt", "../evil.txt");
            string target = Path.Combine(_dir, "target");

            Assert.Throws<IOException>(() => ZipExtensions.ExtractAllFilesFromZip(zip, target, null, true));
            Assert.False(File.Exists(Path.Combine(_dir, "evil.txt")));
        }

        [Fact]
        public void ConsumeServiceJason_PostsTheParameterAsJsonAndReturnsTheBody()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://localhost:" + port + "/api/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                Task<string> server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes("{\"echo\":" + body + "}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.ContentType;
                });

                string result = ServiceRestExtensions.ConsumeServiceJason(prefix + "todo", "POST", "hola");

                Assert.Equal("{\"echo\":\"hola\"}", result);
                Assert.Equal("POST application/json", server.Result);
            }
        }
    }
}
