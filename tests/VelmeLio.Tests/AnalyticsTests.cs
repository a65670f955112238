using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Components;
using VelmeLio.Services;
using Xunit;

namespace VelmeLio.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public async Task HappenedPostsTheEventOnceInitialised()
        {
            const string config = @"{""distr"":{""custom_attributes"":{""gaKeyWrapper"":""secret"",""gaMeasurementIdWrapper"":""G-1""}}}";
            using (var server = new LocalServer(new Dictionary<string, string> { { "/config", config }, { "/collect", "" } }))
            {
                var network = new NetworkService();
                var attributes = (await network.GetJsonAsync<ApiConfig>(server.Url + "/config")).Distr.CustomAtr;
                server.Requests.Take();

                // Without the attributes the event is dropped.
                GAnalytics.Init(network, server.Url + "/collect", null);
                GAnalytics.Happened(Events.StartApp("x64"));
                GAnalytics.Init(network, server.Url + "/collect", attributes);
                GAnalytics.Happened(Events.PreselectedSoftShown("7-Zip"));

                Assert.True(server.Requests.TryTake(out var request, TimeSpan.FromSeconds(10)));
                Assert.Equal("?measurement_id=G-1&api_secret=secret", request.Url.Query);
                Assert.Matches(@"^\{""client_id"":""[0-9a-f-]{36}"",""events"":\[\{""name"":""Preselected_soft_shown"",""params"":\{""Name"":""SevenZip""\}\}\]\}$", request.Body);
            }
        }
    }
}
