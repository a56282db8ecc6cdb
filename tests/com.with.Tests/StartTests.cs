/*
 * Drives the app through its launcher entry point against a local HTTPS host and checks what it
 * logs, requests, caches and shows. Each test fills the host's Files map with canned responses,
 * clears the cache, then calls Start. Start launches the activity, waits for it to finish starting
 * and captures console output during that time. It also picks the WebView out of the web view
 * container so tests can check its URL and loaded data. Tests then read the host's recorded
 * Requests to check query strings and the user agent that was sent.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Gms.Ads;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xunit;

namespace com.with.Tests
{
    /// <summary>The app started as the launcher starts it, against the tests' app host.</summary>
    public class StartTests
    {
        /// <summary>
        /// Read once for the class and compared with the aid parameter that the app appends to
        /// config and page requests.
        /// </summary>
        private static readonly string Aid = Android.Provider.Settings.Secure.GetString(null, Android.Provider.Settings.Secure.AndroidId);

        private static (TilesActivity Activity, WebView View, string Log) Start(params string[] args)
        {
            TilesActivity activity = null;
            // The launch and the wait both run inside the log capture, so everything written to
            // the console until the activity reports it has started ends up in the returned log.
            var log = TestHost.Log(() =>
            {
                activity = Launcher.Start(args);
                activity.WaitStarted();
            });
            // Single throws unless the container holds exactly one child, so every start also
            // checks that exactly one WebView was placed there.
            return (activity, (WebView)Container(activity, Resource.Id.webviewCont).Children.Single(), log);
        }

        private static RelativeLayout Container(TilesActivity activity, int id) => activity.FindViewById<RelativeLayout>(id);

        [Fact]
        public void LaunchEventIsReportedAfterMetricsActivation()
        {
            // Builds the application object directly, without a launch, passing a zero handle with
            // no ownership transfer, and runs only its OnCreate.
            var log = TestHost.Log(() => new MainApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate());

            // The pattern needs the activation line to come directly before the event line, so the
            // order is checked and not just the presence of each line.
            Assert.Matches("I/AppMetrica: activate [^\n]+\nI/AppMetrica: event knittingwithdiagrams", log);
        }

        [Fact]
        public void AppModeSavesConfigTurnsAdsOnOnceAndShowsTheAppPage()
        {
            using var host = new TestHost();
            const string config = "{\"adId\":\"unit-1\",\"adBottom\":true}";
            host.Files["/Data/GetConfig"] = ("application/json", config);
            host.Files["/"] = ("text/html", "<html><body><h1>Patterns</h1></body></html>");
            // The cache is emptied first so only the two files written next exist before the
            // start; afterwards the stale one must be gone and the underscore-named script kept.
            var cache = TestHost.ClearCache();
            File.WriteAllText(Path.Combine(cache, "stale"), "x");
            File.WriteAllText(Path.Combine(cache, "_jquery.min.js"), "kept");

            var (activity, view, log) = Start(host.Address);

            Assert.Contains("show Пожалуйста, подождите: Приложение запускается... (not cancelable)", log);
            Assert.Contains("dismiss Пожалуйста, подождите", log);
            Assert.Equal(ViewStates.Gone, activity.FindViewById<ProgressBar>(Resource.Id.pB1).Visibility);
            // Takes the first matching request and checks the exact query the app builds and the
            // user agent from MainApp.GetUserAgentString.
            var request = host.Requests.First(r => r.PathAndQuery.StartsWith("/Data/GetConfig"));
            Assert.Equal("/Data/GetConfig?appname=knittingwithdiagrams&aid=" + Aid, request.PathAndQuery);
            Assert.Equal(MainApp.GetUserAgentString(), request.UserAgent);
            // The config body must be stored verbatim in a cache file named Config.
            Assert.Equal(config, File.ReadAllText(Path.Combine(cache, "Config")));
            Assert.False(File.Exists(Path.Combine(cache, "stale")));
            Assert.True(File.Exists(Path.Combine(cache, "_jquery.min.js")));

            // With adBottom true the banner goes into the bottom container, and the top container
            // stays empty.
            var ad = Assert.IsType<AdView>(Assert.Single(Container(activity, Resource.Id.adContainer).Children));
            Assert.Equal("unit-1", ad.AdUnitId);
            Assert.Same(AdSize.Banner, ad.AdSize);
            // A second call with another unit id must not add a second banner, so the container
            // still has one child.
            activity.TurnAdsOn("unit-2");
            Assert.Single(Container(activity, Resource.Id.adContainer).Children);
            Assert.Empty(Container(activity, Resource.Id.adContainerTop).Children);

            // The page URL is https plus the host address, with the same appname and aid
            // parameters as the config request.
            Assert.Equal("https://" + host.Address + "/?appname=knittingwithdiagrams&aid=" + Aid, view.Url);
            Assert.Contains("<h1>Patterns</h1>", view.Data);
        }

        [Fact]
        public void EmptyConfigShowsErrorLoadingAndUnreachableHostTheErrorPage()
        {
            using var host = new TestHost();
            // An empty config body makes the app log an about:blank page carrying an error
            // message.
            host.Files["/Data/GetConfig"] = ("application/json", "");
            TestHost.ClearCache();
            Assert.Contains("I/WebView: show about:blank: Error loading config. Please try later.", Start(host.Address).Log);

            // FreePort releases the port before returning, so nothing is listening there and the
            // app's connection fails.
            var down = "127.0.0.1:" + TestHost.FreePort();
            TestHost.ClearCache();
            var view = Start(down).View;
            Assert.Equal("about:blank", view.Url);
            // The error page's link carries the page URL, with the ampersand written as an HTML
            // entity.
            Assert.Contains("href=\"https://" + down + "/?appname=knittingwithdiagrams&amp;aid=" + Aid + "\"", view.Data);
        }

        [Fact]
        public void BackCallsThePageInAppModeAndGoesBackInBrowserModeMenuIsSwallowed()
        {
            using var host = new TestHost();
            host.Files["/"] = ("text/html", "<h1>App</h1>");
            host.Files["/wp/GetWordpress"] = ("text/html", "<h1>Site</h1>");
            host.Files["/wp/post"] = ("text/html", "<h1>Post</h1>");
            TestHost.ClearCache();

            var app = Start(host.Address);
            var appUrl = app.View.Url;
            // In app mode Back is handed to the page as a javascript call and the URL stays the
            // same; Menu returns true and logs nothing.
            Assert.Contains("I/WebView: javascript:back()", TestHost.Log(() => Assert.True(app.Activity.DispatchKey(Keycode.Back))));
            Assert.Equal(appUrl, app.View.Url);
            Assert.Equal("", TestHost.Log(() => Assert.True(app.Activity.DispatchKey(Keycode.Menu))));

            // A second launch argument switches the app to browser mode, where Back moves the
            // WebView to the previous page in its history.
            var browser = Start(host.Address, "https://" + host.Address + "/wp/GetWordpress?site=demo");
            var siteUrl = browser.View.Url;
            browser.View.LoadUrl("https://" + host.Address + "/wp/post");
            Assert.True(browser.Activity.DispatchKey(Keycode.Back));
            Assert.Equal(siteUrl, browser.View.Url);
            Assert.Contains("<h1>Site</h1>", browser.View.Data);
        }

        [Fact]
        public void BrowserModeShowsProgressTurnsAdsOnAndPassesTheOpenedLink()
        {
            using var host = new TestHost();
            host.Files["/wp/GetWordpressConfig"] = ("application/json", "{\"adId\":\"unit-wp\",\"adBottom\":false}");
            host.Files["/wp/GetWordpress"] = ("text/html", "<h1>Site</h1>");
            ViewStates? whileLoading = null;
            // Captures the progress bar's visibility when the page request reaches the host,
            // before the reply is written, because it has changed by the time Start returns.
            host.OnRequest = path => { if (path.StartsWith("/wp/GetWordpress?")) whileLoading = TilesActivity.Instance.ProgBar.Visibility; };

            // The third argument, a link, must appear URL-encoded as the url parameter, placed
            // before aid.
            var (activity, view, _) = Start(host.Address, "https://" + host.Address + "/wp/GetWordpress?site=demo", "http://example.org/p?id=1");

            // Browser mode fetches its config from a wp path, with the site parameter carried over
            // from the page URL.
            Assert.Contains(("/wp/GetWordpressConfig?site=demo&aid=" + Aid), host.Requests.Select(r => r.PathAndQuery));
            // With adBottom false the banner goes into the top container.
            var ad = Assert.IsType<AdView>(Assert.Single(Container(activity, Resource.Id.adContainerTop).Children));
            Assert.Equal("unit-wp", ad.AdUnitId);
            Assert.Equal("https://" + host.Address + "/wp/GetWordpress?site=demo&url=http%3A%2F%2Fexample.org%2Fp%3Fid%3D1&aid=" + Aid, view.Url);
            // The path and query of the view's URL must match a request that the host actually
            // received.
            Assert.Contains(view.Url.Substring(view.Url.IndexOf("/wp/")), host.Requests.Select(r => r.PathAndQuery));
            Assert.Equal(ViewStates.Visible, whileLoading);
            // After loading finishes the bar is hidden but keeps its space, and its progress
            // stands at 100.
            Assert.Equal(ViewStates.Invisible, activity.ProgBar.Visibility);
            Assert.Equal(100, activity.ProgBar.Progress);
        }
    }
}
