/*
 * Drives the controller's four endpoints through Web API's in-memory server and checks their JSON
 * against fixed test rows. Get builds a fresh HttpConfiguration through WebApiConfig.Register for
 * every request. GetJson adds the shared checks: status 200, a public cache for one day, and a
 * parseable body. AssertChambers holds the chamber check that several endpoints share. Other
 * repeats a request in a separate application domain whose configuration file names another
 * database, then unloads that domain and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FightDiabetes.Tests
{
    /// <summary>
    /// The four endpoints through Web API's in-memory server, configured as the site is, against
    /// the rows of tests/data.sql.
    /// </summary>
    public class HomeControllerTests
    {
        /// <summary>
        /// GetAsync buffers the whole body by default, so the response can still be read after the
        /// client is disposed.
        /// </summary>
        public static HttpResponseMessage Get(string action)
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            using (var client = new HttpClient(new HttpServer(config)))
            {
                // The in-memory server handles the request itself, so the host is never contacted;
                // only the path is routed.
                return client.GetAsync("http://localhost/api/Home/" + action).Result;
            }
        }

        private static JToken GetJson(string action)
        {
            var response = Get(action);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.True(response.Headers.CacheControl.Public);
            // 86400 seconds is one day.
            Assert.Equal(TimeSpan.FromSeconds(86400), response.Headers.CacheControl.MaxAge);
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        private static void AssertChambers(JToken chambers)
        {
            // Only active chambers, each with only its own times.
            Assert.Equal(new[] { "North Chamber", "South Chamber" }, chambers.Select(c => (string)c["NameOfChamber"]));
            // The first chamber gets times 1 and 3 and the second gets time 2, so times are
            // grouped under their own chamber, not listed in row order.
            Assert.Equal(new[] { 1, 3 }, chambers[0]["chamberTimes"].Select(t => (int)t["Id"]));
            Assert.Equal(new[] { 2 }, chambers[1]["chamberTimes"].Select(t => (int)t["Id"]));
        }

        [Fact]
        public void GetHomePageInfo()
        {
            var home = GetJson("GetHomePageInfo");
            Assert.Equal("Dr. Rahman", (string)home["userInfo"]["Name"]);
            Assert.Equal(new[] { "MBBS", "MD", "FCPS" }, home["userInfo"]["Degrees"].Values<string>());
            Assert.Empty(home["userInfo"]["AboutMeDesc"]);
            // An inactive hospital is still listed, unlike inactive chambers.
            Assert.Equal(new[] { true, false }, home["hospitalInfo"].Select(h => (bool)h["Active"]));
            Assert.Equal(new[] { "Camp", "Award" }, home["galleryGroupedDetails"].Select(g => (string)g["category"]));
            // The first category's images are "first" and "third", so images are grouped by
            // category rather than kept in row order.
            Assert.Equal(new[] { "first", "third" }, home["galleryGroupedDetails"][0]["galleryImages"].Select(i => (string)i["Caption"]));
            AssertChambers(home["chamberDetails"]);
            Assert.Equal("insulin-pump-therapy", (string)home["serviceDetails"][0]["SeoUriPart"]);
            Assert.Equal("living-with-diabetes", (string)home["blogDetails"][0]["SeoUriPart"]);
        }

        [Fact]
        public void GetChambersInfo()
        {
            var chambers = GetJson("GetChambersInfo");
            AssertChambers(chambers["chamberDetails"]);
            // This endpoint leaves userInfo null.
            Assert.Equal(JTokenType.Null, chambers["userInfo"].Type);
        }

        [Fact]
        public void GetServicesInfo()
        {
            var services = GetJson("GetServicesInfo");
            var service = services["serviceDetails"].Single();
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, service["OtherImagesUrl"].Values<string>());
            // The date and time must come back exactly, to the second.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), (DateTime)service["CreatedOn"]);
            Assert.Equal("insulin-pump-therapy", (string)service["SeoUriPart"]);
            AssertChambers(services["chamberDetails"]);
            Assert.Equal("Dr. Rahman", (string)services["userInfo"]["Name"]);
            // Unlike the home page, the services endpoint leaves blogDetails null.
            Assert.Equal(JTokenType.Null, services["blogDetails"].Type);
        }

        [Fact]
        public void GetBlogsInfo()
        {
            var blogs = GetJson("GetBlogsInfo");
            var blog = blogs["blogDetails"].Single();
            Assert.Equal("https://example.com/blog", (string)blog["externalLink"]);
            Assert.Equal("living-with-diabetes", (string)blog["SeoUriPart"]);
            AssertChambers(blogs["chamberDetails"]);
            Assert.Equal("Dr. Rahman", (string)blogs["userInfo"]["Name"]);
        }

        [Fact]
        public void TablesWithNoRowsLeaveTheirListsNull()
        {
            var home = JObject.Parse(Other.Get("FightDiabetesEmpty", "GetHomePageInfo"));
            // Against a database with empty tables, every property is null rather than an empty
            // list.
            Assert.All(home.Properties(), p => Assert.Equal(JTokenType.Null, p.Value.Type));
        }

        [Fact]
        public void FailureAnswersTheExceptionAsJsonString()
        {
            // A missing database still answers with status 200, which Answer asserts, and the body
            // is a JSON string.
            var answer = JToken.Parse(Other.Get("NoSuchDatabase", "GetChambersInfo"));
            Assert.Equal(JTokenType.String, answer.Type);
            Assert.StartsWith("Exception: ", (string)answer);
            // The message alone, without the stack trace.
            Assert.Contains("NoSuchDatabase", (string)answer);
            // " at System." would appear only in a stack trace.
            Assert.DoesNotContain(" at System.", (string)answer);
        }

        /// <summary>
        /// Runs a request in an application domain of its own, whose configuration names another
        /// database, since the repository reads the connection string from the configuration.
        /// </summary>
        public class Other : MarshalByRefObject
        {
            /// <summary>
            /// Every occurrence of "FightDiabetesTests" in the copied configuration text is
            /// replaced. The new domain keeps the same base directory so that it loads the same
            /// assemblies.
            /// </summary>
            public static string Get(string database, string action)
            {
                var file = Path.GetTempFileName();
                var configuration = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                File.WriteAllText(file, File.ReadAllText(configuration).Replace("FightDiabetesTests", database));
                var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file };
                var domain = AppDomain.CreateDomain(database, null, setup);
                try
                {
                    // Because Other derives from MarshalByRefObject, this is a proxy; Answer runs
                    // inside the new domain, and only its string result crosses back.
                    var other = (Other)domain.CreateInstanceAndUnwrap(typeof(Other).Assembly.FullName, typeof(Other).FullName);
                    return other.Answer(action);
                }
                finally
                {
                    // This runs even when Answer throws, so neither the domain nor the temporary
                    // file outlasts the call.
                    AppDomain.Unload(domain);
                    File.Delete(file);
                }
            }

            public string Answer(string action)
            {
                // This runs inside the new domain, so the configuration is registered and the
                // connection string is read from the swapped file.
                var response = HomeControllerTests.Get(action);
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal("public, max-age=86400", response.Headers.CacheControl.ToString());
                return response.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
