/*
 * Connects WebView events to the tiles activity: it supplies a new WebView for each window a page
 * opens, shows JavaScript alerts as short toasts, and updates the activity's progress bar in
 * browser mode only.
 */
using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;

namespace com.@with
{
	public class MainWebChromeClient : WebChromeClient
	{
	    private readonly TilesActivity _activity;

		public MainWebChromeClient(TilesActivity activity)
	    {
	        _activity = activity;
	    }

		public override bool OnCreateWindow(WebView view, bool dialog, bool userGesture, Message resultMsg) 
		{
			// Sending the message gives the new view to WebView for the requested window.
			var newWindow = new WebView(_activity);
			((WebView.WebViewTransport)resultMsg.Obj).WebView = newWindow;
			resultMsg.SendToTarget();
			return true;
		}

        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            TilesActivity.Instance.RunOnUiThread(() => { Toast.MakeText(TilesActivity.Instance, message, ToastLength.Short).Show(); });

            // Cancelling ends the alert at once, so the script need not wait.
            result.Cancel();
            return true;
        }

	    public override void OnProgressChanged(WebView view, int newProgress)
	    {
	        if (!MainApp.IsAppAsBrowser )
	            return;

	        if (_activity.ProgBar == null)
                return;

            _activity.ProgBar.Progress = newProgress;
	        // At 100 the bar hides; lower values show it.
	        _activity.ProgBar.Visibility = newProgress == 100 ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
	    }
	}
}
