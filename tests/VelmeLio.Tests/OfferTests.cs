using System.Collections.Generic;
using System.Threading.Tasks;
using VelmeLio.Components;
using VelmeLio.Offers;
using VelmeLio.Services;
using Xunit;

namespace VelmeLio.Tests
{
    public class OfferTests
    {
        private const string Offers = @"[{""texts"":{""title"":""First""},""script"":""first.ps1""},{""texts"":{""title"":""Second""},""script"":""second.ps1""}]";

        private static OfferSystem Build(string url, int limit) => new OfferSystem(new NetworkService(), new ApiConfig
        {
            Distr = new ApiConfig.DistrConfig { CustomAtr = new ApiConfig.CustomAtributs { OffersLimitWrapper = limit, SlotNameWrapper = "main" } },
            Urls = new ApiConfig.UrlsConfig { Api = new ApiConfig.ApiUrls { Offers = url } },
        });

        [Fact]
        public async Task FirstOfferIsShownAndItsScriptComesOnlyWhenAccepted()
        {
            using (var server = new LocalServer(new Dictionary<string, string> { { "/offers", Offers } }))
            {
                var offers = Build(server.Url + "/offers", 2);
                offers.SetupLang();
                var offer = await offers.GetFirstOfferForMainScreen();
                Assert.Equal("First", offer.Texts["title"]);
                Assert.Contains("slot=main", server.Requests.Take().Url.Query);
                Assert.Equal("first.ps1", offers.AcceptCurrent(true));
                Assert.Null(offers.AcceptCurrent(true));

                await offers.GetFirstOfferForMainScreen();
                Assert.Null(offers.AcceptCurrent(false));
            }
        }

        [Fact]
        public async Task NoOfferWithoutALimitOrWhenTheServerFails()
        {
            using (var server = new LocalServer(new Dictionary<string, string> { { "/offers", Offers } }))
            {
                Assert.Null(await Build(server.Url + "/offers", 0).GetFirstOfferForMainScreen());
                Assert.Null(await Build(server.Url + "/broken", 1).GetFirstOfferForMainScreen());
            }
        }
    }
}
