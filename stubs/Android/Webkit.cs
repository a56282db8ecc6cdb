// Stand-in for the Android platform's Android.Webkit (Mono.Android), which no registry serves here:
// only the members the app calls. The WebView runs no script and draws nothing; it navigates, asks
// its clients as Android's does, fetches from the network and says through Log what it loads and
// the text a page shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum CacheModes
    {
        CacheElseNetwork = 1
    }

    /// <summary>Settings are only stored.</summary>
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public CacheModes CacheMode { get; set; }
        internal bool SupportMultipleWindows { get; private set; }
        internal bool SupportZoom { get; private set; }

        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;
        public void SetSupportZoom(bool support) => SupportZoom = support;
    }

    public interface IWebResourceRequest
    {
        Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        string Method { get; }
    }

    internal class WebResourceRequest : IWebResourceRequest
    {
        public WebResourceRequest(string url, bool isForMainFrame = true, string method = "GET")
        {
            Url = Net.Uri.Parse(url);
            IsForMainFrame = isForMainFrame;
            Method = method;
        }

        public Net.Uri Url { get; }
        public bool IsForMainFrame { get; }
        public string Method { get; }
    }

    /// <summary>The WebView's cookies: its own network loads keep and send them.</summary>
    public class CookieManager
    {
        internal readonly CookieContainer Cookies = new CookieContainer();

        public static CookieManager Instance { get; } = new CookieManager();

        /// <summary>The Cookie header for the URL, or null when it has none.</summary>
        public string GetCookie(string url)
        {
            var header = Cookies.GetCookieHeader(new Uri(url));
            return header == "" ? null : header;
        }
    }

    public class WebResourceResponse
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }
        public string Encoding { get; }
        public Stream Data { get; }
    }

    public class WebResourceError
    {
    }

    public class JsResult
    {
        internal bool Cancelled { get; private set; }

        public void Cancel() => Cancelled = true;
    }

    public class WebViewClient
    {
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    public class WebChromeClient
    {
        public virtual bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg) => false;

        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;

        public virtual void OnProgressChanged(WebView view, int newProgress)
        {
        }
    }

    public class WebView : View
    {
        private static readonly HttpClient Network = new HttpClient(new HttpClientHandler { CookieContainer = CookieManager.Instance.Cookies });
        private readonly List<string> _history = new List<string>();
        private WebViewClient _client = new WebViewClient();
        private WebChromeClient _chromeClient = new WebChromeClient();

        public WebView(Context context) : base(context)
        {
        }

        public class WebViewTransport
        {
            public WebView WebView { get; set; }
        }

        public WebSettings Settings { get; } = new WebSettings();
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public string Url { get; private set; }

        /// <summary>The document shown now.</summary>
        internal string Data { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;
        public void SetWebChromeClient(WebChromeClient client) => _chromeClient = client;
        public void ClearHistory() => _history.Clear();
        public bool CanGoBack() => _history.Count > 1;

        public void GoBack()
        {
            _history.RemoveAt(_history.Count - 1);
            // With an empty history, RemoveAt throws here, and with a single entry the index that
            // follows does too. Android's GoBack does nothing when there is nothing to go back to.
            Navigate(_history[_history.Count - 1]);
        }

        /// <summary>Shows the data and follows its meta refresh unless the client overrides it.</summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // Unlike Android, the base URL is ignored, the history URL is not added to the back
            // list, and the data's resources are not requested. A meta refresh is followed at
            // once, whatever its delay.
            Url = historyUrl ?? "about:blank";
            Show(data);
            var refresh = Regex.Match(data, "<meta http-equiv=\"refresh\" content=\"\\d+; url=([^\"]*)\"");
            if (refresh.Success && !_client.ShouldOverrideUrlLoading(this, new WebResourceRequest(refresh.Groups[1].Value)))
                LoadUrl(refresh.Groups[1].Value);
        }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                Log.Info("WebView", url);
                return;
            }
            _history.Add(url);
            Navigate(url);
        }

        private void Navigate(string url)
        {
            Url = url;
            Log.Info("WebView", "load " + url);
            // Progress is only ever reported as 10 and then 100, with nothing in between.
            _chromeClient.OnProgressChanged(this, 10);
            var request = new WebResourceRequest(url);
            try
            {
                Show(Fetch(request, out var mimeType));
                if (mimeType == "text/html")
                    LoadResources(new Uri(url), Data);
            }
            catch (HttpRequestException e)
            {
                Log.Info("WebView", "load failed: " + e.Message);
                _client.OnReceivedError(this, request, new WebResourceError());
            }
            _chromeClient.OnProgressChanged(this, 100);
        }

        /// <summary>The page's src="…" and link href="…" resources are requested too; a failed one goes to the client as not for the main frame.</summary>
        private void LoadResources(Uri page, string html)
        {
            foreach (Match link in Regex.Matches(html, "src=\"([^\"]*)\"|<link[^>]*href=\"([^\"]*)\""))
            {
                var resource = new Uri(page, link.Groups[1].Success ? link.Groups[1].Value : link.Groups[2].Value);
                if (resource.Scheme != "http" && resource.Scheme != "https")
                    continue;
                var request = new WebResourceRequest(resource.ToString(), false);
                try
                {
                    Fetch(request, out var mimeType);
                    Log.Info("WebView", "resource " + resource + " (" + mimeType + ")");
                }
                catch (HttpRequestException)
                {
                    Log.Info("WebView", "resource " + resource + " failed");
                    _client.OnReceivedError(this, request, new WebResourceError());
                }
            }
        }

        private string Fetch(IWebResourceRequest request, out string mimeType)
        {
            var response = _client.ShouldInterceptRequest(this, request);
            if (response == null)
            {
                // The client hook and the fetch run on the caller's thread, blocking it. Android
                // calls ShouldInterceptRequest on a background thread.
                using (var reply = Network.GetAsync(request.Url.ToString()).GetAwaiter().GetResult())
                {
                    mimeType = reply.Content.Headers.ContentType?.MediaType;
                    return reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            mimeType = response.MimeType;
            // The response's Encoding is ignored; StreamReader reads UTF-8 unless the data has a
            // byte-order mark.
            using (var reader = new StreamReader(response.Data))
                return reader.ReadToEnd();
        }

        /// <summary>Logs the text the page shows: no head, script, style or element hidden by a #id{display:none} rule.</summary>
        private void Show(string html)
        {
            Data = html;
            foreach (Match hidden in Regex.Matches(html, @"#(\w+)\{display:none\}"))
                html = Regex.Replace(html, "<(\\w+)[^>]*id=\"" + hidden.Groups[1].Value + "\".*?</\\1>", "", RegexOptions.Singleline);
            html = Regex.Replace(html, "<(head|script|style)\\b.*?</\\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Log.Info("WebView", "show " + Url + ": " + WebUtility.HtmlDecode(Regex.Replace(html, @"\s+", " ").Trim()));
        }
    }
}
