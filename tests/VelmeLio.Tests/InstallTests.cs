using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using VelmeLio.Components;
using VelmeLio.Services;
using Xunit;

namespace VelmeLio.Tests
{
    public class InstallTests
    {
        [Fact]
        public async Task DownloadWritesTheFileAndReportsProgress()
        {
            var content = new string('x', 200000);
            using (var server = new LocalServer(new Dictionary<string, string> { { "/files/setup.exe", content } }))
            {
                var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                var reports = new List<(long Downloaded, long Total)>();
                await new NetworkService().DownloadFileAsync(server.Url + "/files/setup.exe", path, (d, t) => reports.Add((d, t)));

                Assert.Equal(content, File.ReadAllText(path));
                File.Delete(path);
                Assert.True(reports.Count > 1);
                Assert.Equal((200000L, 200000L), reports[reports.Count - 1]);

                await Assert.ThrowsAsync<HttpRequestException>(() => new NetworkService().DownloadFileAsync(server.Url + "/files/none.exe", path, null));
            }
        }

        [Fact]
        public async Task DistributionsAreRead()
        {
            const string json = @"[{""id"":1,""software_id"":6399,""size"":1024,""name"":""setup.exe"",""url"":""http://d/setup.exe""},
                {""id"":2,""software_id"":7,""name"":""other.exe"",""url"":""http://d/other.exe""}]";
            using (var server = new LocalServer(new Dictionary<string, string> { { "/software_distrs", json } }))
            {
                var distrs = await new NetworkService().GetJsonAsync<List<ContentDistrs>>(server.Url + "/software_distrs?software_id=6399");
                Assert.Equal(6399, distrs[0].SoftwareID);
                Assert.Equal(1024, distrs[0].Size);
                Assert.Equal("setup.exe", distrs[0].NameFile);
                Assert.Equal("http://d/setup.exe", distrs[0].Url);
                Assert.Null(distrs[1].Size);
            }
        }
    }
}
