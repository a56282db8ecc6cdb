using System;
using System.IO;
using System.Linq;
using System.Net;
using Android.Util;
using Android.Webkit;

namespace com.@with
{
	public class MainWebViewClient : WebViewClient
	{
	    private readonly TilesActivity _activity;

	    /// <summary>
	    /// Host, path and query become one flat file name, e.g. "http://app.example/a/b?x=1&amp;y=2"
	    /// gives "app.example_a_b_x=1_y=2". The full path is cut to 250 characters, so long URLs
	    /// sharing a prefix map to the same file.
	    /// </summary>
	    private string GetFileNameForCacheFromUrl(string url)
	    {
	        var uri = new Uri(url);
	        string fn = (uri.Host + uri.PathAndQuery).Replace("/", "_").Replace("?", "_").Replace("&", "_");
	        fn = Path.Combine(_activity.CacheDir.AbsolutePath, fn);
	        if (fn.Length > 250)
	            fn = fn.Remove(250);
	        return fn;
	    }

	    private bool SafeDownloadFile(string url, string fn)
	    {
	        try
	        {
	            using (var client = new WebClient())
	            {
	                client.Headers.Add(HttpRequestHeader.UserAgent, MainApp.GetUserAgentString());
	                // The WebView's cookies for the URL go along, so a page gets its session.
	                var cookie = CookieManager.Instance.GetCookie(url);
	                if (cookie != null)
	                    client.Headers.Add(HttpRequestHeader.Cookie, cookie);
	         
	                byte[] bytes = client.DownloadData(url);
	                File.WriteAllBytes(fn, bytes);
	                // The content type goes to a side file so the cached copy can later be served
	                // with its original MIME type.
	                File.WriteAllText(fn + ".ctype", client.ResponseHeaders["Content-Type"]);
	            }
	            return true;
	        }
	        catch
	        {
	            return false;
	        }
	    }

        private WebResourceResponse GetResponseFromFile(string fn)
        {
            // Without a side file the content is served as text/html, and parameters after ";"
            // such as charset are dropped because the encoding is always given as UTF-8.
            string ct = File.Exists(fn + ".ctype") ? File.ReadAllText(fn + ".ctype") : "text/html";
            if (ct.Contains(";"))
                ct = ct.Remove(ct.IndexOf(";", StringComparison.Ordinal));
            return new WebResourceResponse(ct, "UTF-8", File.OpenRead(fn));
        }

        public MainWebViewClient(TilesActivity activity)
	    {
	        _activity = activity;
	    }
		
	    /// <summary>
	    /// Intercepted GET requests are checked in order: cached config, always-refreshed wall posts,
	    /// listed resources cached once, then app-host pages; the first local file found is served,
	    /// otherwise WebView loads normally.
	    /// </summary>
	    public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
	    {
	        var url = request.Url.ToString();
	        // Only GETs are served here: any other request goes on to WebView with its body.
	        if (request.Method != "GET")
	            return base.ShouldInterceptRequest(view, request);

            if ( url.ToLower().Contains("data/getconfig"))
            {
                string fn = Path.Combine(_activity.CacheDir.AbsolutePath, "Config");
                if (File.Exists(fn))
                {
                    return new WebResourceResponse("application/json", "UTF-8", File.OpenRead(fn));
                }
            }

	        if (url.Contains("wall.getById"))
	        {
	            var fn = GetFileNameForCacheFromUrl(url);
	            if (!SafeDownloadFile(url, fn))
	                Log.Info("Cache", "File " + url + " not downloaded" );

	            if (File.Exists(fn))
	                return GetResponseFromFile(fn);
	        }

	        if (TilesActivity.UrlStrings.Any(part => url.IndexOf(part, StringComparison.InvariantCultureIgnoreCase) != -1))
	        {
	            var fn = GetFileNameForCacheFromUrl(url);
	            // Listed resources are downloaded only once; an existing file is reused and never
	            // refreshed.
	            if (!File.Exists(fn))
	            {
	                if (!SafeDownloadFile(url, fn))
	                    Log.Info("Cache", "File " + url + " not downloaded");
	            }

	            if (File.Exists(fn))
	                return GetResponseFromFile(fn);
	        }

	        if (!MainApp.IsAppAsBrowser && !String.IsNullOrWhiteSpace(MainApp.AppHost) && url.IndexOf(MainApp.AppHost, StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                var fn = GetFileNameForCacheFromUrl(url);
                // App-host pages are fetched fresh each time, and the old copy is served only when
                // the download fails, so content still shows offline.
                if (!SafeDownloadFile(url, fn))
                    Log.Info("Cache", "File " + url + " not downloaded");

                if (File.Exists(fn))
                    return GetResponseFromFile(fn);
            }
            
            return base.ShouldInterceptRequest(view, request);
	    }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            var reqUrl = request.Url.ToString();
            // Errors from bundled assets are ignored, which keeps a failing error page from
            // reloading itself, and so are those of a page's sub-resources.
            if (reqUrl.Contains("android_asset") || !request.IsForMainFrame)
                return;

            // Renaming "refresh" turns off the page's auto-refresh, the style swaps show element
            // "a" and hide "img", and "{0}" becomes the failed URL, HTML-encoded.
            string html = _activity.LoadHtml.Replace("refresh", "refresh1")
                .Replace("#a{display:none};", "#a{};")
                .Replace("#img{}", "#img{display:none}")
                .Replace("{0}", WebUtility.HtmlEncode(reqUrl));
            view.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);
        }
        
	    public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
	    {
	        return false;
	    }
	}
}
