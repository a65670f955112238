using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using VelmeLio.Components;
using VelmeLio.Services;
using Xunit;

namespace VelmeLio.Tests
{
    public class StartTests
    {
        [Fact]
        public void SettingsComeFromDefaultsArgumentsAndProcessName()
        {
            var fromName = new AppConfiguration(new string[0], "Setup__[123abc__456");
            Assert.Equal("123", fromName.App["soft"]);
            Assert.Equal("456", fromName.App["ap"]);
            Assert.Equal("VelmeLio Mini Installer", fromName.App["nickname"]);
            Assert.Equal("http://localhost:8000/config", fromName.App["server"]);
            Assert.True(fromName.App.Mark("silent"));

            // An /ap= argument differs from the default, so the name's ap is ignored.
            var fromArgs = new AppConfiguration(new[] { "/ap=5", "/server=http://127.0.0.1:9/config", "--style", "dark" }, "Name__[77__456");
            Assert.Equal("5", fromArgs.App["ap"]);
            Assert.Equal("77", fromArgs.App["soft"]);
            Assert.Equal("http://127.0.0.1:9/config", fromArgs.App["server"]);
            Assert.Equal("dark", fromArgs.App["style"]);
            Assert.Equal("Name__[77__456", fromArgs.App["exename"]);
        }

        [Fact]
        public void FromArgsReadsEveryDocumentedForm()
        {
            var dict = Params.FromArgs(new[] { "/ap=5", "--soft", "12", "x" });
            Assert.Equal("5", dict["ap"]);
            Assert.Equal("12", dict["soft"]);
            Assert.Equal("x", dict["3"]);

            dict = Params.FromArgs(new[] { "--a", "--b" });
            Assert.Equal("", dict["a"]);
            Assert.Equal("", dict["b"]);

            dict = Params.FromArgs(new[] { "/ap", "5", "/", "--k=v", "w" });
            Assert.Equal("5", dict["ap"]);
            Assert.Equal("w", dict["k=v"]);
            Assert.Equal(2, dict.Count);
        }

        [Fact]
        public void ConfigurationMarksAndMerges()
        {
            var source = new Dictionary<string, string> { { "on", "true" }, { "off", "0" }, { "empty", "" }, { "ap", "1" } };
            var config = new Configuration(source);
            Assert.True(config.Mark("on"));
            Assert.False(config.Mark("off"));
            Assert.False(config.Mark("empty"));
            Assert.False(config.Mark("missing"));
            Assert.Null(config["missing"]);

            config.Merge(new Dictionary<string, string> { { "ap", "2" }, { "new", "n" } }, rewrite: false);
            Assert.Equal("1", config["ap"]);
            Assert.Equal("n", config["new"]);
            config.Merge(new Dictionary<string, string> { { "ap", "3" } });
            Assert.Equal("3", config["ap"]);
            config.SetMark("off", true);
            Assert.True(config.Mark("off"));
            Assert.Equal("0", source["off"]);
        }

        [Fact]
        public async Task ServerConfigIsReadAndHttpErrorsThrow()
        {
            const string json = @"{""distr"":{""custom_attributes"":{""gaKeyWrapper"":""key"",""slotNameWrapper"":""main""}},
                ""urls"":{""web"":{""info_eula"":""http://e"",""info_privacy"":""http://p""},
                ""api"":{""software"":""http://s/software"",""software_distrs"":""http://s/distrs"",""offers"":""http://s/offers""}}}";
            using (var server = new LocalServer(new Dictionary<string, string> { { "/config", json } }))
            {
                var network = new NetworkService();
                var api = await network.GetJsonAsync<ApiConfig>(server.Url + "/config?ap=133779");
                Assert.Equal("http://e", api.Urls.Web.Eula);
                Assert.Equal("http://p", api.Urls.Web.PrivacyPolice);
                Assert.Equal("http://s/distrs", api.Urls.Api.SoftwareDistrs);
                Assert.Equal("http://s/offers", api.Urls.Api.Offers);
                Assert.Equal("http://s/software?filter[slug]={0}", api.Urls.Api.AZSearchSlug);
                Assert.Equal("key", api.Distr.CustomAtr.GA_KeyWrapper);
                Assert.Equal(0, api.Distr.CustomAtr.OffersLimitWrapper);

                await Assert.ThrowsAsync<HttpRequestException>(() => network.GetJsonAsync<ApiConfig>(server.Url + "/missing"));
            }
        }
    }
}
