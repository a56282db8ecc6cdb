// Stand-in for the Android platform's Android.App and Android.Runtime (Mono.Android), which no
// registry serves here: only the members the app calls. The launcher and the tests reach the
// protected OnCreate and the keys through the internal host entries.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public bool HardwareAccelerated { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public bool ResizeableActivity { get; set; }
        public bool SupportsPictureInPicture { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; private set; }

        public Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
        {
            Context = this;
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        internal static readonly object UiLock = new object();
        internal ProgressDialog Dialog;
        private View _content;

        public Intent Intent { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        /// <summary>Inflates Resources/layout/&lt;name&gt;.axml, where name is the Resource.Layout field holding the id.</summary>
        public void SetContentView(int layoutResId)
        {
            var resource = GetType().Assembly.GetType(GetType().Namespace + ".Resource");
            // An id with no matching Resource.Layout field makes First throw
            // InvalidOperationException in this stub. Android's SetContentView throws
            // Resources.NotFoundException instead.
            var name = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResId).Name;
            var ids = resource.GetNestedType("Id");
            _content = Inflate(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml")), ids);
        }

        private View Inflate(XElement element, Type ids)
        {
            var view = (View)Activator.CreateInstance(typeof(Widget.ProgressBar).Assembly.GetType("Android.Widget." + element.Name.LocalName), this);
            var id = (string)element.Attributes().FirstOrDefault(a => a.Name.LocalName == "id");
            if (id != null)
                view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Inflate(child, ids), null);
            return view;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)_content?.Find(id);
        }

        public void RunOnUiThread(Action action)
        {
            // The action runs at once on the calling thread while the lock is held. Android posts
            // it to the UI thread's queue when called from another thread.
            lock (UiLock)
                action();
        }

        internal void Create(Intent intent)
        {
            Intent = intent;
            RunOnUiThread(() => OnCreate(null));
        }

        internal bool DispatchKey(Keycode keyCode)
        {
            lock (UiLock)
            {
                if (Dialog == null)
                    return OnKeyDown(keyCode, new KeyEvent());
                Log.Info("ProgressDialog", keyCode + " taken by the dialog");
                return true;
            }
        }

        /// <summary>Waits until the start-up dialog is gone and the UI work queued with it is done.</summary>
        internal void WaitStarted()
        {
            while (Dialog != null)
                Thread.Sleep(20);
            lock (UiLock) { }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0
    }

    public class ProgressDialog
    {
        private readonly Activity _owner;
        private bool _cancelable = true;
        private string _title, _message;

        public ProgressDialog(Context context)
        {
            _owner = context as Activity;
        }

        public void SetCancelable(bool flag) => _cancelable = flag;
        public void SetTitle(string title) => _title = title;
        public void SetMessage(string message) => _message = message;
        public void SetProgressStyle(ProgressDialogStyle style) { }

        public void Show()
        {
            Log.Info("ProgressDialog", "show " + _title + ": " + _message + (_cancelable ? "" : " (not cancelable)"));
            // Only a non-cancelable dialog takes the keys in this stub. On Android any shown
            // dialog has key focus, and Back closes a cancelable one.
            if (!_cancelable && _owner != null)
                _owner.Dialog = this;
        }

        public void Dismiss()
        {
            Log.Info("ProgressDialog", "dismiss " + _title);
            if (_owner?.Dialog == this)
                _owner.Dialog = null;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
