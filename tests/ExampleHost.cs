/*
 * Runs the example site as a real process for integration tests. It finds the project root, picks
 * a free loopback port, starts the site's start script on that port and polls until the root page
 * answers with 200. Tests then drive the site through one cookie-keeping HttpClient, so session
 * state carries from a GET into the postbacks that follow. One host is shared by every test class
 * in the "example" collection and is stopped when that collection ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace jQueryWebControls.Tests
{
    // Starts example/start.sh on a free port for the tests of a collection, and stops it with TERM afterwards.
    public class ExampleHost : IDisposable
    {
        readonly Process process;
        readonly HttpClient client;

        public ExampleHost()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until the project file appears. Trimming the
            // slash makes GetDirectoryName step to the parent instead of only dropping the slash.
            // If no ancestor holds the file, the walk ends in an exception.
            while (!File.Exists(Path.Combine(repo, "jQueryWebControls.csproj")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            Site = Path.Combine(repo, "example");

            // Port 0 lets the OS pick a free port; the listener is closed again so the site can
            // bind to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            process = Process.Start(new ProcessStartInfo("bash", Path.Combine(Site, "start.sh") + " " + port) { UseShellExecute = false });
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:" + port + "/") };
            // Polls every half second. A refused connection surfaces through .Result as an
            // AggregateException and is retried. It gives up after about 120 seconds, or at once
            // if the script exits.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    if (client.GetAsync("").Result.StatusCode == HttpStatusCode.OK)
                        break;
                }
                catch (AggregateException) { }
                if (tries > 240 || process.HasExited)
                    throw new Exception("example/start.sh did not answer on port " + port);
                Thread.Sleep(500);
            }
        }

        public string Site { get; private set; }

        public HttpResponseMessage Send(string path)
        {
            return client.GetAsync(path).Result;
        }

        public string Get(string path)
        {
            var response = Send(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        // Posts the form of a page as its own scripts do: its hidden fields, then the given fields.
        public string PostBack(string path, string page, IDictionary<string, string> fields)
        {
            var form = new Dictionary<string, string>();
            // Collects each hidden input with its value entity-decoded, keyed by its name when
            // name comes before id and by its id otherwise. This way view state and event fields
            // go back as a browser would send them, and the given fields then overwrite any field
            // with the same key.
            foreach (Match hidden in Regex.Matches(page, "<input type=['\"]hidden['\"] (?:name=['\"]([^'\"]+)['\"] )?id=['\"]([^'\"]+)['\"](?: name=['\"][^'\"]*['\"])? value=['\"]([^'\"]*)['\"]"))
                form[hidden.Groups[1].Success ? hidden.Groups[1].Value : hidden.Groups[2].Value] = WebUtility.HtmlDecode(hidden.Groups[3].Value);
            foreach (var field in fields)
                form[field.Key] = field.Value;
            var response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, text);
            return text;
        }

        public static string Result(string page)
        {
            // Accepts a bare "Result" id or a prefixed one such as "ctl00_Main_Result", taking the
            // text up to the first closing span. When nothing matches, it returns an empty string.
            return Regex.Match(page, "<span id=\"(?:\\w+_)?Result\">(.*?)</span>").Groups[1].Value;
        }

        public void Dispose()
        {
            client.Dispose();
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(20000);
        }
    }

    [CollectionDefinition("example")]
    public class ExampleCollection : ICollectionFixture<ExampleHost> { }
}
