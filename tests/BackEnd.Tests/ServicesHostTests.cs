using System;
using System.IO;
using SaciReferences.ConfigurationServices;
using Xunit;

namespace BackEnd.Tests
{
    public class ServicesHostTests
    {
        [Fact]
        public void Configuration_AnswersThroughItsProxy()
        {
            string component = "Wire" + Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(EntryHost.Dir, component + ".config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"temporally\" value=\"/tmp/saci\" /></appSettings></configuration>");
            Hosts.Open(typeof(SellaRix.Configuration));

            var client = new ConfigurationClient();
            Assert.Equal("/tmp/saci", client.GetValue(component, "AppSettings", "temporally"));
            client.Close();
        }
    }
}
