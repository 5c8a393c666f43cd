using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using WelbeTix.Controls;
using Xunit;

namespace WelbeTix.Tests
{
    public class CountryPrefixTests
    {
        [Fact]
        public void CountryPrefixes_GiveTheRightCallingCodes()
        {
            var countries = new CountryPrefixControl.CountryPrefixList().Countries;
            string Prefix(string name) => countries.Single(c => c.Name == name).Prefix;

            Assert.Equal("+46", Prefix("Sweden"));
            Assert.Equal("+975", Prefix("Bhutan"));
            Assert.Equal("+371", Prefix("Latvia"));
            Assert.Equal("+500", Prefix("South Georgia and the South Sandwich Islands"));
            Assert.Equal("+31", Prefix("Netherlands"));
            Assert.All(countries, c => Assert.Matches(@"^\+\d+$", c.Prefix));
            Assert.Equal(countries.Count, countries.Select(c => c.IsoCode).Distinct().Count());
        }
    }

    public class WebGetTests : WelbeTix.Code.Web.IGet
    {
        private readonly TaskCompletionSource<string> _Result = new TaskCompletionSource<string>();

        void WelbeTix.Code.Web.IGet.Failed(object systemReference, object clientReference, string description) => _Result.SetResult("failed " + clientReference);
        void WelbeTix.Code.Web.IGet.Success(object systemReference, object clientReference, object data) => _Result.SetResult(clientReference + " " + data);

        private async Task<string> Get(int status, string body)
        {
            using var listener = new HttpListener();
            int port = 18080 + status;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task serve = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                context.Response.StatusCode = status;
                var bytes = System.Text.Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            });
            WelbeTix.Code.Web.Get.Start(this, "ref", out _, $"http://127.0.0.1:{port}/versioninfo");
            string result = await _Result.Task.WaitAsync(System.TimeSpan.FromSeconds(10));
            await serve;
            return result;
        }

        [Fact]
        public async Task Get_HandsTheTextToSuccess()
        {
            Assert.Equal("ref <Releases/>", await Get(200, "<Releases/>"));
        }

        [Fact]
        public async Task Get_ReportsAnHttpErrorAsFailed()
        {
            Assert.Equal("failed ref", await new WebGetTests().Get(404, "not here"));
        }
    }
}
