using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace BackEnd.Tests
{
    public class NormeFenTests
    {
        private static string Logged(Action write)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                write();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Trim();
        }

        [Fact]
        public void LogEntry_ReachesTheConsoleListenerOfItsCategory_AsCsvOrXml()
        {
            string csv = Logged(() => NormeFen.Logger.Write(new NormeFen.LogEntry("Login ok", "Trace", 1, 1, NormeFen.TraceEventType.Verbose, "SaciSecuryty")));
            string xml = Logged(() => NormeFen.Logger.Write(new NormeFen.LogEntry("Login failed", "Exception", 1, 1, NormeFen.TraceEventType.Information, "SaciSecuryty")));
            string plain = Logged(() => NormeFen.Logger.Write("Saving to file x"));
            // an entry of the message-only constructor (no categories, no title), its message an exception
            string exception = Logged(() => NormeFen.Logger.Write(new NormeFen.LogEntry(new InvalidOperationException("disk full"))));

            Assert.Matches(@"^\d\d/\d\d/\d{4},\d\d:\d\d:\d\d\.\d{3},Verbose,SaciSecuryty,Login ok$", csv);
            XNamespace ns = "urn:backend:log";
            XElement entry = XDocument.Parse(xml).Root;
            Assert.Equal(ns + "logEntry", entry.Name);
            Assert.Equal("log", entry.GetPrefixOfNamespace(ns));
            Assert.Equal("Information", (string)entry.Attribute(ns + "Severity"));
            Assert.Equal("Login failed", (string)entry.Element(ns + "Message"));
            Assert.EndsWith(",Verbose,,Saving to file x", plain);
            Assert.EndsWith(",Verbose,,System.InvalidOperationException: disk full", exception);
        }
    }
}
