// Stand-in for Android starting the app: it plays Android's part and no more. Arguments: the app
// host as host:port (set as MainApp.AppHost, the setting that points the app at this machine), an
// optional app URL (MainApp.AppUrl, browser mode) and an optional URL to open (a VIEW launch intent,
// else MAIN). Each standard input line "back" or "menu" is that key.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using com.with;

namespace Android.App
{
    internal static class Launcher
    {
        private static void Main(string[] args)
        {
            var activity = Start(args);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "back")
                    activity.DispatchKey(Keycode.Back);
                else if (line.Trim() == "menu")
                    activity.DispatchKey(Keycode.Menu);
            }
            // The start-up thread is a foreground thread: the program ends once it is done.
        }

        internal static TilesActivity Start(string[] args)
        {
            MainApp.AppHost = args[0];
            MainApp.AppUrl = args.Length > 1 ? args[1] : "";
            new MainApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            var activity = new TilesActivity();
            activity.Create(args.Length > 2 ? new Intent(Intent.ActionView, Net.Uri.Parse(args[2])) : new Intent(Intent.ActionMain));
            return activity;
        }
    }
}
