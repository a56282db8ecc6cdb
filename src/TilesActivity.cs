using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json.Linq;
using YandexMetrica;

namespace com.with
{
    [Activity(
        MainLauncher = true,
        Theme = "@android:style/Theme.NoTitleBar",
        ExcludeFromRecents = false,
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize,
        ResizeableActivity = true,
        SupportsPictureInPicture = true
        )]
    public class TilesActivity : Activity
    {

        internal static readonly string[] UrlStrings = new[] { "PermanentContent", "favicon", "shaders_cache", "jquery", "woff", "ttf", "csv", "wp-content_uploads" };

        internal static TilesActivity Instance;
        public ProgressBar ProgBar;
        private WebView _webView;
        public Android.Gms.Ads.AdView AdsView;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Instance = this;
            SetContentView(Resource.Layout.Main);

            var pd = new ProgressDialog(this);
            pd.SetCancelable(false);
            pd.SetTitle("Пожалуйста, подождите");
            pd.SetMessage("Приложение запускается...");
            pd.SetProgressStyle(ProgressDialogStyle.Spinner);
            pd.Show();

            new Thread(delegate ()
            {
                RunOnUiThread(() =>
                {
                    ProgBar = FindViewById<ProgressBar>(Resource.Id.pB1);
                    ProgBar.Max = 100;
                    ProgBar.Visibility = MainApp.IsAppAsBrowser ? ViewStates.Visible : ViewStates.Gone;
                    _webView = new WebView(this);
                    FindViewById<RelativeLayout>(Resource.Id.webviewCont).AddView(_webView, new
                    RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
                    _webView.Settings.JavaScriptEnabled = true;
                    _webView.Settings.DomStorageEnabled = true;
                    _webView.Settings.SetSupportMultipleWindows(true);
                    _webView.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
                    if (!MainApp.IsAppAsBrowser)
                    {
                        _webView.Settings.CacheMode = CacheModes.CacheElseNetwork;
                    }
                    _webView.Settings.SetSupportZoom(false);
                    _webView.ClearHistory();
                    _webView.SetWebViewClient(new MainWebViewClient(this));
                    _webView.SetWebChromeClient(new MainWebChromeClient(this));
                });
                if (!MainApp.IsAppAsBrowser)
                {
                    using (WebClient client = new WebClient())
                    {
                        try
                        {
                            client.Headers.Add(System.Net.HttpRequestHeader.UserAgent, MainApp.GetUserAgentString());
                            string url = "https://" + MainApp.AppHost + "/Data/GetConfig?appname=" + MainApp.AppName + "&" + GetInfoUrlParams(ApplicationContext);
                            string json = client.DownloadString(url);
                            if (!string.IsNullOrWhiteSpace(json))
                            {
                                var jO = JObject.Parse(json);
                                try
                                {
                                    string adUnitId = jO["adId"].ToString();
                                    if (!string.IsNullOrEmpty(adUnitId))
                                    {
                                        TurnAdsOn(adUnitId, bool.Parse(jO["adBottom"].ToString()));
                                    }
                                }
                                catch (Exception) { }
                                foreach (string fileToDelete in Directory.EnumerateFiles(CacheDir.AbsolutePath).Where(f => UrlStrings.All(part => f.IndexOf(part, StringComparison.InvariantCultureIgnoreCase) == -1)).ToArray())
                                {
                                    File.Delete(fileToDelete);
                                }
                                File.WriteAllText(Path.Combine(CacheDir.AbsolutePath, "Config"), json);
                            }
                            else
                            {
                                RunOnUiThread(() => { _webView.LoadDataWithBaseURL("file:///android_asset/", "<html><body>Error loading config. Please try later.</body></html>", "text/html", "UTF-8", null); });
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else if (MainApp.AppUrl.IndexOf("GetWordpress", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    using (WebClient client = new WebClient())
                    {
                        try
                        {
                            client.Headers.Add(System.Net.HttpRequestHeader.UserAgent, MainApp.GetUserAgentString());
                            string url = MainApp.AppUrl.Replace("GetWordpress", "GetWordpressConfig");
                            url = url.Contains("?") ? url + "&" + GetInfoUrlParams(ApplicationContext) : url + "?" + GetInfoUrlParams(ApplicationContext);
                            string json = client.DownloadString(url);
                            if (!string.IsNullOrWhiteSpace(json))
                            {
                                var jO = JObject.Parse(json);
                                string adUnitId = jO["adId"].ToString();
                                if (!string.IsNullOrEmpty(adUnitId))
                                {
                                    TurnAdsOn(adUnitId, bool.Parse(jO["adBottom"].ToString()));
                                }
                            }
                            else
                            {
                                RunOnUiThread(() => { _webView.LoadDataWithBaseURL("file:///android_asset/", "<html><body>Error loading config. Please try later.</body></html>", "text/html", "UTF-8", null); });
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                RunOnUiThread(() =>
                {
                    pd.Dismiss();
                    OnNewIntent(Instance.Intent);
                });
            }).Start();

        }

        internal static string GetInfoUrlParams(Context context)
        {
            string infoParams = "";
            try
            {
                infoParams = "aid=" + Android.Provider.Settings.Secure.GetString(context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            }
            catch (Exception) { }

            return infoParams;
        }

        internal string LoadHtml = @"
<html>
<head>
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
    <meta charset=""utf-8"" />
    <meta http-equiv=""refresh"" content=""0; url={0}"" />
    <style>#img{};</style>
    <style>#a{display:none};</style>      
    <style>/*CSS*/</style>
</head>
<body>
    <table width=""100%"" height=""100%"">
        <tr>
            <td align=""center"" valign=""middle"">
                <span id=""LoadLbl"">
                    <img id=""img"" src=""data:image/gif;base64,R0lGODlhKAAoAPcWAP////f39+/v7+bm5t7e3tbW1szMzMXFxb29vbW1ta2traWlpZmZmZmZmYyMjISEhHNzc2ZmZlJSUkpKSkJCQjo6Ov8AADMzMwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACH/C05FVFNDQVBFMi4wAwEAAAAh+QQFBwAWACwAAAAAKAAoAAAI+AABCBxIsKDBgwgTKlzIsKHDhxAjSpxIsaLFixgzOkyQQKPBAAUIPnhAMIBHAhAQDIwQYaAAAiY1PoBAQCBLgQEI1PSIAEIDgSMFDiAg4GJOgg4gFOUokMCAkhMJOHBwAOeCpwMDYAXwEubEA1MbxEw4lGjFAQscKFA4dMDYigKKepwb0YCCBg0UGGAooOwAuQ7t4tXL1y9gunQDvEUsFIGCqmSdLoZYQIECBJMLlj38cIDlkAINHNbqUmfmhaQHHsAMYABWp1AvEkCwF0AB0EM5X0SAQK6B2jl3ZhSAQPjv0qcnbrUNGidjocufS59Ovbr169izLwwIACH5BAUHABYALAgACAATABgAAAiiAC0IHEjQAgIEBRNaIEDQgQOCBgIUHODgwEAIEAYmiFAgocOLGS0UiBCy4AEHCwR+tOAgQoKBAwg2eGgQoYAID2QuMDBQwcQGEgcaaNDAp8KjFhI0QIhUYYCgTaMeLYBAgQIEHaVStYpVqtevYAUYQMDTK4GDBwB8PchQIAGoCgEIIFigrIC5UQcYyDogZlQDZRe2bWrAr2CpeAX2BSvwbsKAACH5BAUHABYALAgACAAXABcAAAinAC0IHEjQwoEDBRMqHNigAcECCxkaGOjAwUAEEAhEtLCgwQCBFQUSgPBgowUDDRIIbLgSAgKTFhQ4NIjQAgSLAwsEsDBAgQKIAhEIKLhgYAIIESZaKODz5cYADyJEUEkQgYKaCxtEcAAUZkEBQ716JXAAAYIDGsWKLHs2rdq3cOEWMOBW7QADBrqqFYD3o0C/cXkSABBYAAHAcAkQ2Bk3AIGwgRmLDQgAIfkEBQcAFgAsCAAIABgAEwAACJwALQgcSNCCAQMFEyYcQFCBAoIEFBZUUGBggwYDDzhgKFGgQ4sYBTpw0HFgAQUIPD60sMDBAYUABBBEoCCAQYQWHIQUGHEgAgQ9Lbyc6PMBhIo8fx4AUDInBAgpCQowgACnxAUQGgRtyrUr1wEFDhbgWDLBgwgRHiQAK5ZsR7No1XqdC4DpXIIBBhBwO1cAgb13Bwb4KzOwYMMDAwIAIfkEBQcAFgAsCAAIABgAEwAACJ4ALQgcSNBCgQIFExYEUBABAoUQLQhAQGCgAgUDDTSIONChAIEXBQ5osICjQAIIDAh0KDBBA5UmLRx4aBChhQYYFQowYGCAQAAwB04ceMCBg4oiedrk2MDogYQFDCCFqMDBAp8xs2o1KWAAAQIDPppE4AACBAcIun4NG5OsWbRb43IUIFbuwAYRHCyVG+BBhAgJ7A5MACFCUMEFAlgICAAh+QQFBwAWACwJAAgAFwAXAAAIrgAtCBxIkAABgggTWhBA8MABggMUEjQQUSACBAMLKJA40ICBgRcHKtjI0cIAAwUEOrSoIGXCAAQLfLRg0EIABRgHVgxgkKFAAjAbdlzQYKAAgxVLKmjQYKbAAAMIJFWIoEECiQAAlAwQtKTXryUPNHDgoMFDsAPFkjWLtq3btwsgNDj4VqADCBBygh3QICiCBxBcfhUQ4UFBtw4iXK1roUAECIwFJogguK6BrgIDAgAh+QQFBwAWACwNAAgAEwAYAAAInwAtCBw4YMDAgwgDHCxQACGAhAQEDDRgYCABBBIREiCg0AJFgQIQIEAIkoBBCwwFGkBAgKTAAQQeFhSI4IBLgiQNPESpQMHJmwcR9GwI9OABBSOLKl3K9KYBBQ0aKKi49GnUqU2zakWowMGCrQ0cOLCp9KvAA2JbkkyQQCAEBwd/InzwQGADCEmLRoggkACEukr3DkQAQS1QuguXslUaEAAh+QQFBwAWACwNAAgAEwAYAAAIpAAtCBwoQMDAgwgRDhhw0GBChAQIDBxg4CFEiQINVLQ4kaGFAgY8crRQMGOBhgBGBsBogQACBCMPAjjwkmVMAwgMOIzJs6dPgQUQKFCA4CTPoEOL/lzKVCCCBglE9lTQoMFGgQEaSLWgYKCBBQ0OPohg8KVAB2EfJojg4GxbCwscHHgIIYJRCBAEDnDw9mCBCAkG4h14wMHWAFct8D1o06LZkQEBACH5BAUHABYALAkACQAXABcAAAioAC0IHEiwoIUABhMqFEAAocKHBwkQgAhxAAEBFBUCIDAg48OOAgcYMIDRI8ECI0GaFEjAQIGVMGPKtEDgAAIEBybCrHkz58yFJRUGcFiwgIMIDSAeUICgYIIIER4QVYhAgYKXFgxEgJBg4IKCApoKLGC1YwCsAh1AEHjgwMEGCjIigJDUQoO6CRoYoPgAgk4HDgY2+PqQAASxFgAPNFD3IVq7jWW2pRgQACH5BAUHABYALAgADQAYABMAAAibAC0IHEiwoMEABhMqFECAAEKFEC0MaCggIsSJAx5aTAgAwMaPBBM8iBDhQYKNAwoYMFBggEiSJlGqZDkApM2bBgk0gLAgogEEBioSRAABggOLAA4gQEBgYAEIDxAMVGDwwEACSwk2HdjgqIWVAhVIHSjAY1UHPS0ooGoBgYICGx04qGmhQYOpbC86sCrQrtO8ELeGBUzXJtiIAQEAIfkEBQcAFgAsCAANABgAEwAACJsALQQoYKGgwYMIE1owEAFCAoUQEyaIEOFBgIgYLRRwEKFBxowCBHwcSbIgAgcQIDhA8FHAAAIEBgg4mXJly5cxRZbcydPgAgcKMBIwQBDhAQcOPGYsYMDAAIMEkB4wiECnQQMACg5oavWpQQUNLhYoimDqRwMNHlpAwHIhAgIfFyi1oCCohZltMTYw8NWuBQJVd7JFmLXk2IwBAQAh+QQJBwAWACwIAAkAFwAXAAAIqAAtCBQYwMDAgwgTDiwQIYHChwkhRCgAsaKFBBEcWERI4OCDCAI2CiwA4QECgg0GiBSIAAIEjSs5NoCwIKbNmysPNHDgoMGBmzp5+sRJtCgAAAoHJGhwEuIAAgMCHDTQoIGCjU8JhBTYYIFBgT8PBugoUAABAlITIrhq4axAAxQHpkVYQEHTA2ELGFBZUQFbCwiaWjDwFaKCuIAFDyj8kC/YsGVtuoUYEAA7"" />
                    <div id=""a"">Не удается подключится к серверу. Для первого запуска приложения нужен интернет.<br><br><a href=""{0}"" 
                        onclick='document.getElementById(""a"").style.display=""none"";document.getElementById(""img"").style.display=""inherit"";return true;'>Повторить</a></div>
                </span>
            </td>
        </tr>
    </table>
</body>
</html>
";
        protected override void OnNewIntent(Intent intent)
        {
            string url;
            if (!MainApp.IsAppAsBrowser)
            {
                url = "https://" + MainApp.AppHost + "/?appname=" + MainApp.AppName + "&" + GetInfoUrlParams(ApplicationContext);
            }
            else
            {
                url = MainApp.AppUrl;
                if (!string.IsNullOrWhiteSpace(intent?.DataString) && intent.DataString.StartsWith("http") && url.Contains("GetWordpress"))
                {
                    if (url.Contains("url="))
                    {
                        url = url.Replace("url=", "url=#");
                    }
                    else
                    {
                        url = url.Contains("?") ? url + "&url=" : url + "?url=";
                    }
                    url = url.Replace("url=", "url=" + Uri.EscapeDataString(intent.DataString));
                }
                url = url.Contains("?") ? url + "&" + GetInfoUrlParams(ApplicationContext) : url + "?" + GetInfoUrlParams(ApplicationContext);
            }

            string html = LoadHtml.Replace("{0}", url);
            _webView.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                if (!MainApp.IsAppAsBrowser && _webView.Url.IndexOf(MainApp.AppHost, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    _webView.LoadUrl("javascript:back()");
                }
                else if (_webView.Url == "about:blank")
                {
                    _webView.LoadUrl("javascript:back()");
                }
                else if (_webView.CanGoBack())
                {
                    _webView.GoBack();
                }
                return true;
            }
            if (keyCode == Keycode.Menu)
            {
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        public void TurnAdsOn(string adUnitId, bool bottom = false)
        {
            if (AdsView != null)
            {
                return;
            }

            RunOnUiThread(() =>
        {
            try
            {
                var adView = new Android.Gms.Ads.AdView(this);
                adView.AdUnitId = adUnitId;
                adView.AdSize = Android.Gms.Ads.AdSize.Banner;
                AdsView = adView;
                FindViewById<RelativeLayout>(bottom ? Resource.Id.adContainer : Resource.Id.adContainerTop)
                    .AddView(AdsView, new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));

                AdsView.LoadAd(new Android.Gms.Ads.AdRequest.Builder().Build());
            }
            catch (Exception)
            {
                return;
            }
        });
        }
    }

    /// <summary>
    ///  Automatically generated wrapper class for getting at application resources.
    /// </summary>
    [GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues()
        {
        }

        public Resource()
        {
        }

        public class Attribute
        {
            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }

            public const int adSize = 2130771974;

            public const int adSizes = 2130771975;

            public const int adUnitId = 2130771976;

            public const int buttonSize = 2130771971;

            public const int circleCrop = 2130771970;

            public const int colorScheme = 2130771972;

            public const int imageAspectRatio = 2130771969;

            public const int imageAspectRatioAdjust = 2130771968;

            public const int scopeUris = 2130771973;
        }

        public class Color
        {
            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }

            public const int common_google_signin_btn_text_dark = 2131099656;

            public const int common_google_signin_btn_text_dark_default = 2131099648;

            public const int common_google_signin_btn_text_dark_disabled = 2131099649;

            public const int common_google_signin_btn_text_dark_focused = 2131099650;

            public const int common_google_signin_btn_text_dark_pressed = 2131099651;

            public const int common_google_signin_btn_text_light = 2131099657;

            public const int common_google_signin_btn_text_light_default = 2131099652;

            public const int common_google_signin_btn_text_light_disabled = 2131099653;

            public const int common_google_signin_btn_text_light_focused = 2131099654;

            public const int common_google_signin_btn_text_light_pressed = 2131099655;

            public const int common_google_signin_btn_tint = 2131099658;
        }

        public class Drawable
        {
            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }

            public const int backgroundA = 2130837504;

            public const int common_full_open_on_phone = 2130837505;

            public const int common_google_signin_btn_icon_dark = 2130837506;

            public const int common_google_signin_btn_icon_dark_focused = 2130837507;

            public const int common_google_signin_btn_icon_dark_normal = 2130837508;

            public const int common_google_signin_btn_icon_dark_normal_background = 2130837509;

            public const int common_google_signin_btn_icon_disabled = 2130837510;

            public const int common_google_signin_btn_icon_light = 2130837511;

            public const int common_google_signin_btn_icon_light_focused = 2130837512;

            public const int common_google_signin_btn_icon_light_normal = 2130837513;

            public const int common_google_signin_btn_icon_light_normal_background = 2130837514;

            public const int common_google_signin_btn_text_dark = 2130837515;

            public const int common_google_signin_btn_text_dark_focused = 2130837516;

            public const int common_google_signin_btn_text_dark_normal = 2130837517;

            public const int common_google_signin_btn_text_dark_normal_background = 2130837518;

            public const int common_google_signin_btn_text_disabled = 2130837519;

            public const int common_google_signin_btn_text_light = 2130837520;

            public const int common_google_signin_btn_text_light_focused = 2130837521;

            public const int common_google_signin_btn_text_light_normal = 2130837522;

            public const int common_google_signin_btn_text_light_normal_background = 2130837523;

            public const int googleg_disabled_color_18 = 2130837524;

            public const int googleg_standard_color_18 = 2130837525;

            public const int Icon = 2130837526;
        }

        public class Id
        {
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }

            public const int adContainer = 2131230732;

            public const int adContainerTop = 2131230729;

            public const int adjust_height = 2131230720;

            public const int adjust_width = 2131230721;

            public const int auto = 2131230726;

            public const int dark = 2131230727;

            public const int icon_only = 2131230723;

            public const int light = 2131230728;

            public const int none = 2131230722;

            public const int pB1 = 2131230730;

            public const int standard = 2131230724;

            public const int webviewCont = 2131230731;

            public const int wide = 2131230725;
        }

        public class Integer
        {
            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }

            public const int google_play_services_version = 2130968576;
        }

        public class Layout
        {
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }

            public const int Main = 2130903040;
        }

        public class String
        {
            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }

            public const int accept = 2131034129;

            public const int common_google_play_services_enable_button = 2131034113;

            public const int common_google_play_services_enable_text = 2131034114;

            public const int common_google_play_services_enable_title = 2131034115;

            public const int common_google_play_services_install_button = 2131034116;

            public const int common_google_play_services_install_text = 2131034117;

            public const int common_google_play_services_install_title = 2131034118;

            public const int common_google_play_services_notification_ticker = 2131034119;

            public const int common_google_play_services_unknown_issue = 2131034112;

            public const int common_google_play_services_unsupported_text = 2131034120;

            public const int common_google_play_services_update_button = 2131034121;

            public const int common_google_play_services_update_text = 2131034122;

            public const int common_google_play_services_update_title = 2131034123;

            public const int common_google_play_services_updating_text = 2131034124;

            public const int common_google_play_services_wear_update_text = 2131034125;

            public const int common_open_on_phone = 2131034126;

            public const int common_signin_button_text = 2131034127;

            public const int common_signin_button_text_long = 2131034128;

            public const int create_calendar_message = 2131034130;

            public const int create_calendar_title = 2131034131;

            public const int debug_menu_ad_information = 2131034132;

            public const int debug_menu_creative_preview = 2131034133;

            public const int debug_menu_title = 2131034134;

            public const int debug_menu_troubleshooting = 2131034135;

            public const int decline = 2131034136;

            public const int store_picture_message = 2131034137;

            public const int store_picture_title = 2131034138;
        }

        public class Style
        {
            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }

            public const int Theme_IAPTheme = 2131165184;
        }

        public class Styleable
        {
            static Styleable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }

            public static int[] AdsAttrs = new int[] {
                    2130771974,
                    2130771975,
                    2130771976};
            public const int AdsAttrs_adSize = 0;
            public const int AdsAttrs_adSizes = 1;
            public const int AdsAttrs_adUnitId = 2;
            public static int[] LoadingImageView = new int[] {
                    2130771968,
                    2130771969,
                    2130771970};
            public const int LoadingImageView_circleCrop = 2;
            public const int LoadingImageView_imageAspectRatio = 1;
            public const int LoadingImageView_imageAspectRatioAdjust = 0;
            public static int[] SignInButton = new int[] {
                    2130771971,
                    2130771972,
                    2130771973};
            public const int SignInButton_buttonSize = 0;
            public const int SignInButton_colorScheme = 1;
            public const int SignInButton_scopeUris = 2;
        }
    }
}
