/*
 * Tests HubClient's account and dictionary calls against the node server that HubFixture starts on
 * a loopback port. All classes in the "hub" collection share one server and one settings folder,
 * so each test's constructor rewrites the settings before it runs.
 */
using System.Linq;
using Xunit;

namespace EvviTia.Tests
{
    [Collection("hub")]
    public class HubAccountTests
    {
        private readonly HubFixture hub;

        public HubAccountTests(HubFixture hub)
        {
            this.hub = hub;
            // Each test starts from a settings file with the demo key and the fixture's port, so a
            // base URL changed by another test does not carry over.
            hub.ResetSettings();
        }

        [Fact]
        public void GetMeGivesTheAccountWithOnlyTheBillingPlansValidNowAndAQuotaThatDropsAfterARun()
        {
            var client = new HubClient("demo-key");

            var before = client.GetMe();
            client.Hyphenate("Silbentrennung", "de-DE");
            var after = client.GetMe();

            Assert.Equal("Demo User", before.UserName);
            Assert.Equal("Demo Organization", before.Organization);
            Assert.Equal("demo-current", before.BillingPlan);
            // The quota drops by the character count of the text sent. "Silbentrennung" has 14
            // characters, so after must equal before minus 14.
            Assert.Equal(before.RemainingQuota - "Silbentrennung".Length, after.RemainingQuota);
        }

        [Fact]
        public void AnUnknownKeyOrAnUnreachableHubGivesNull()
        {
            Assert.Null(new HubClient("unknown-key").GetMe());

            var settings = hub.ResetSettings();
            // The saved base URL now points at loopback port 9, where no server is expected to
            // listen, so a failed connection must also end in null rather than an exception.
            settings.HubApiBaseUrl = "http://127.0.0.1:9/";
            settings.Save();
            Assert.Null(new HubClient("demo-key").GetMe());
        }

        [Fact]
        public void GetDictionariesGivesTheHubsList()
        {
            var dictionaries = new HubClient("demo-key").GetDictionaries();

            Assert.Equal(new[] { "de-custom", "en-custom" }, dictionaries.Select(d => d.Id));
            Assert.Equal("de", dictionaries[0].LanguageTag);
        }
    }
}
