/*
 * Tests the app's WebView client, chrome client, settings helper and user-agent builder against
 * the stub Android classes, with a TestHost that serves files at host.Address and records and
 * counts the requests it gets. Each test builds its activity through TestHost.NewActivity. Some
 * state is static and is not reset between tests in a run: the in-memory preference stores, the
 * CookieManager cookie container and the Build fields. The cache files in the activity's CacheDir
 * stay on disk. For that reason the user-agent test sets every Build field before it asserts.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Xunit;

namespace com.with.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Attaches the app's two clients, so each load goes through the app's request
        /// interception, error handling and window handling.
        /// </summary>
        private static WebView NewWebView(TilesActivity activity)
        {
            var view = new WebView(activity);
            view.SetWebViewClient(new MainWebViewClient(activity));
            view.SetWebChromeClient(new MainWebChromeClient(activity));
            return view;
        }

        [Fact]
        public void OfflineCacheServesConfigWallPostsResourcesAndPages()
        {
            using var host = new TestHost();
            var activity = TestHost.NewActivity(host.Address);
            var client = new MainWebViewClient(activity);
            var view = NewWebView(activity);
            (string Type, string Body)? Get(string url)
            {
                // Calls the interception hook directly rather than through a WebView load. Null
                // means the client left the request to the WebView's own fetch. Otherwise the
                // result is the MIME type and body the client served.
                var response = client.ShouldInterceptRequest(view, new WebResourceRequest(url));
                if (response == null)
                    return null;
                using var reader = new StreamReader(response.Data);
                return (response.MimeType, reader.ReadToEnd());
            }
            var at = "https://" + host.Address;

            // A Config file already in the cache answers GetConfig, and the host sees no /Data
            // request at all.
            File.WriteAllText(Path.Combine(activity.CacheDir.AbsolutePath, "Config"), "{\"adId\":\"saved\"}");
            Assert.Equal(("application/json", "{\"adId\":\"saved\"}"), Get(at + "/Data/GetConfig?appname=x"));
            Assert.Equal(0, host.Count("/Data"));

            host.Files["/method/wall.getById"] = ("application/json; charset=utf-8", "post 1");
            // The charset parameter is dropped from the type: "application/json; charset=utf-8"
            // comes back as "application/json". The second call returns "post 2", so wall posts
            // are fetched afresh while the host is up.
            Assert.Equal(("application/json", "post 1"), Get(at + "/method/wall.getById?posts=1"));
            host.Files["/method/wall.getById"] = ("application/json", "post 2");
            Assert.Equal("post 2", Get(at + "/method/wall.getById?posts=1")?.Body);

            host.Files["/jquery.min.js"] = ("application/javascript", "old");
            Assert.Equal(("application/javascript", "old"), Get(at + "/jquery.min.js"));
            host.Files["/jquery.min.js"] = ("application/javascript", "new");
            // jquery.min.js is kept after the first fetch: the host now serves "new", but "old"
            // comes back and the host counted one request.
            Assert.Equal("old", Get(at + "/jquery.min.js")?.Body);
            Assert.Equal(1, host.Count("/jquery.min.js"));
            File.Delete(Path.Combine(activity.CacheDir.AbsolutePath, "127.0.0.1_jquery.min.js.ctype"));
            // The cached type is read from a ".ctype" file beside the body, named from the host
            // and path. Without that file the cached "old" body is served as text/html.
            Assert.Equal(("text/html", "old"), Get(at + "/jquery.min.js"));

            host.Files["/page"] = ("text/html", "v1");
            Assert.Equal("v1", Get(at + "/page")?.Body);
            host.Files["/page"] = ("text/html", "v2");
            Assert.Equal("v2", Get(at + "/page")?.Body);
            // Until a cookie is set, the client's own fetch sends no Cookie header. After
            // SetCookies, the next request carries "session=1" from the shared CookieManager.
            Assert.Null(host.Requests.Last().Cookie);
            CookieManager.Instance.Cookies.SetCookies(new System.Uri(at), "session=1");
            Get(at + "/page");
            Assert.Equal("session=1", host.Requests.Last().Cookie);
            Assert.Null(client.ShouldInterceptRequest(view, new WebResourceRequest(at + "/page", method: "POST")));
            // The three counted /page requests are the GETs in the calls to Get; the POST gets
            // null and is not counted.
            Assert.Equal(3, host.Count("/page"));
            host.Dispose();
            // With the host gone, the last page fetched ("v2") is still served from the cache.
            Assert.Equal("v2", Get(at + "/page")?.Body);

            // A URL on another host is not intercepted.
            Assert.Null(Get("http://other.example/page"));
        }

        [Fact]
        public void LoadErrorShowsTheEncodedUrlAsRetryLinkWithoutRefreshOnlyForThePage()
        {
            var activity = TestHost.NewActivity("app.example");
            var view = NewWebView(activity);
            // Nothing listens on a free port, so the load fails and reaches the client's
            // OnReceivedError. The query carries &, < and > to check escaping: the href must hold
            // "x?a=1&amp;b=&lt;2&gt;".
            var failed = "http://127.0.0.1:" + TestHost.FreePort() + "/x?a=1&b=<2>";

            view.LoadUrl(failed);

            Assert.Equal("about:blank", view.Url);
            Assert.Contains("href=\"" + failed.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "\"", view.Data);
            Assert.Contains("#img{display:none}", view.Data);
            // The error page must not carry a meta refresh, which the WebView would follow at
            // once.
            Assert.DoesNotContain("http-equiv=\"refresh\"", view.Data);

            using var host = new TestHost();
            host.Files["/page"] = ("text/html", "<p>Page</p><img src=\"http://127.0.0.1:" + TestHost.FreePort() + "/missing.png\">");
            view.LoadUrl("https://" + host.Address + "/page");
            // The page's image points at a dead port. That failure reaches OnReceivedError as not
            // for the main frame, and the page itself stays shown.
            Assert.Contains("<p>Page</p>", view.Data);

            var assetView = NewWebView(activity);
            new MainWebViewClient(activity).OnReceivedError(assetView, new WebResourceRequest("file:///android_asset/x.html"), new WebResourceError());
            Assert.Null(assetView.Data);
        }

        [Fact]
        public void NewWindowComesThroughTheTransportAndAlertBecomesToast()
        {
            var activity = TestHost.NewActivity("app.example");
            TilesActivity.Instance = activity;
            var view = NewWebView(activity);
            var chrome = new MainWebChromeClient(activity);
            Message sent = null;
            var message = new Message(m => sent = m) { Obj = new WebView.WebViewTransport() };

            // OnCreateWindow must return true, put a new WebView (not the opener) into the
            // transport, and send the message, which the lambda records.
            Assert.True(chrome.OnCreateWindow(view, false, true, message));
            Assert.Same(message, sent);
            Assert.NotNull(((WebView.WebViewTransport)message.Obj).WebView);
            Assert.NotSame(view, ((WebView.WebViewTransport)message.Obj).WebView);

            var result = new JsResult();
            // Log.Info writes "I/tag: message" lines. The alert text must come out as a Toast
            // line, and the JsResult must be cancelled.
            var log = TestHost.Log(() => Assert.True(chrome.OnJsAlert(view, "http://app.example/", "Saved", result)));
            Assert.Contains("I/Toast: Saved", log);
            Assert.True(result.Cancelled);
        }

        [Fact]
        public void SettingsKeepStringsDatesAndListsWithoutDuplicates()
        {
            TestHost.NewActivity("app.example");

            ApplSettings.SaveData("name", "value");
            Assert.Equal("value", ApplSettings.GetData("name"));
            // ApplSettings writes to the "config_ss12" preference store, so the value is readable
            // through the Android API as well.
            Assert.Equal("value", Application.Context.GetSharedPreferences("config_ss12", FileCreationMode.Private).GetString("name", null));
            Assert.Equal("default", ApplSettings.GetData("missing", "default"));

            var when = new System.DateTime(2026, 12, 13, 10, 30, 0, System.DateTimeKind.Local);
            ApplSettings.SaveDateTime("when", when);
            // DateTime equality compares ticks and ignores Kind, so this checks that the saved
            // instant comes back to the tick.
            Assert.Equal(when, ApplSettings.GetDateTime("when"));

            ApplSettings.AddToList("list", "a");
            ApplSettings.AddToList("list", "a");
            ApplSettings.AddToList("list", "b");
            // Adding "a" twice keeps one "a", and order of first addition is kept.
            Assert.Equal(new[] { "a", "b" }, ApplSettings.GetList("list"));
            ApplSettings.RemoveFromList("list", "a");
            ApplSettings.RemoveFromList("list", "a");
            // Removing an item that is no longer there leaves the list unchanged.
            Assert.Equal(new[] { "b" }, ApplSettings.GetList("list"));
        }

        [Fact]
        public void UserAgentNamesTheDeviceOnceCapitalised()
        {
            // The Build fields are static and other tests may change them, so all four are set
            // first.
            Build.VERSION.Release = "8.0.0";
            Build.VERSION.SdkInt = 26;
            Build.Manufacturer = "samsung";
            Build.Model = "SM-G930F";
            // The manufacturer "samsung" is capitalised to "Samsung" and put before the model.
            Assert.Equal("Android; Samsung SM-G930F; 26 (8.0.0)", MainApp.GetUserAgentString());

            Build.Manufacturer = "google";
            Build.Model = "google Pixel";
            // The model "google Pixel" already begins with the manufacturer, so the result is
            // "Google Pixel" rather than "Google google Pixel".
            Assert.Equal("Android; Google Pixel; 26 (8.0.0)", MainApp.GetUserAgentString());
        }
    }
}
