/*
 * Keeps app-wide static settings, registers the app with AppMetrica when the process starts, and
 * builds the user agent string that the web client sends with its downloads. The constructor
 * stores the instance before OnCreate runs, so activation can pass it on.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using YandexMetricaAndroid;
using YandexMetricaPCL;

namespace com.@with
{
	[Application(Debuggable = false, HardwareAccelerated = true)]
    public class MainApp : Application
    {
        public static Application Instance;
        /// <summary>
        /// Stores itself in Instance so that OnCreate, and code running later, can reach the
        /// application.
        /// </summary>
        public MainApp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Instance = this;
        }
        public override void OnCreate()
        {
            base.OnCreate();

            YandexMetricaImplementation.Activate(this, "YOUR_APPMETRICA_API_KEY", MainApp.Instance);
            YandexMetricaPCL.YandexMetrica.Implementation.ReportEvent(MainApp.AppName);
        }

        internal static string AppHost = "app.example";
        internal static string AppName = "knittingwithdiagrams";

        internal static string AppUrl = "";
	    /// <summary>
	    /// With AppUrl empty, as set here, this is false.
	    /// </summary>
	    public static bool IsAppAsBrowser => !String.IsNullOrWhiteSpace(AppUrl);

	    internal static string GetUserAgentString()
	    {
	        return "Android; " + GetDeviceName() + "; " + GetAndroidVersion();
	    }
	    private static string GetAndroidVersion()
        {
            string release = Build.VERSION.Release;
            var sdkVersion = Build.VERSION.SdkInt;
            return sdkVersion + " (" + release + ")";
        }

        private static string GetDeviceName()
        {
            var manufacturer = Build.Manufacturer;
            var model = Build.Model;
            // Case-sensitive: manufacturer "Google" with model "Pixel 5" gives "Google Pixel 5";
            // model "Google Pixel" gives just "Google Pixel".
            if (model.StartsWith(manufacturer))
            {
                return Capitalize(model);
            }

            return Capitalize(manufacturer) + " " + model;
        }

        private static string Capitalize(string s)
        {
            // Null or empty yields an empty string; a string whose first letter is already upper
            // case is returned unchanged.
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }

            var firstChar = s[0];
            if (char.IsUpper(firstChar))
            {
                return s;
            }

            return char.ToUpper(firstChar) + s.Substring(1);
        }
    }
}
