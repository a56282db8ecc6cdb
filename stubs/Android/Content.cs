// Stand-in for the Android platform's Android.Content, Android.Content.PM, Android.OS,
// Android.Provider, Android.Net, Android.Util, Android.Graphics and Java.IO (Mono.Android), which
// no registry serves here: only the members the app calls, on a fixed stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public class Context
    {
        private static readonly Dictionary<string, SharedPreferences> Stores = new Dictionary<string, SharedPreferences>();

        /// <summary>A "cache" folder beside the program, made on first use.</summary>
        public Java.IO.File CacheDir
        {
            get
            {
                var dir = Path.Combine(AppContext.BaseDirectory, "cache");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public Context ApplicationContext => App.Application.Context;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>One store a name, kept in memory for the run.</summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Stores)
            {
                if (!Stores.TryGetValue(name, out var store))
                    Stores[name] = store = new SharedPreferences();
                return store;
            }
        }
    }

    public class ContentResolver
    {
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Net.Uri uri = null)
        {
            Action = action;
            DataString = uri?.ToString();
        }

        public string Action { get; }
        public string DataString { get; }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        long GetLong(string key, long defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor : IDisposable
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        bool Commit();
    }

    internal class SharedPreferences : ISharedPreferences
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public string GetString(string key, string defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get(key, defValues)?.ToList();

        private T Get<T>(string key, T defValue)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? (T)value : defValue;
        }

        /// <summary>Changes are kept apart until Commit writes them to the store.</summary>
        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _store;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences store) => _store = store;

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            /// <summary>
            /// The values are copied into a list, so duplicates are kept and null throws. Android
            /// stores a set, which collapses duplicates, and treats null as removing the key.
            /// </summary>
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values.ToList());

            private ISharedPreferencesEditor Put(string key, object value)
            {
                // A null value is stored as null, so a later Get returns null instead of the
                // default. On Android, putting null removes the key, so the default comes back.
                _changes[key] = value;
                return this;
            }

            public bool Commit()
            {
                lock (_store._values)
                    foreach (var change in _changes)
                        _store._values[change.Key] = change.Value;
                return true;
            }

            public void Dispose()
            {
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    /// <summary>The stand-in device; a test may set its values.</summary>
    public static class Build
    {
        public static string Manufacturer = "samsung";
        public static string Model = "SM-G930F";

        public static class VERSION
        {
            public static string Release = "8.0.0";
            public static int SdkInt = 26;
        }
    }

    public class Message
    {
        private readonly Action<Message> _target;

        /// <summary>The target stands for the handler that made the message.</summary>
        internal Message(Action<Message> target)
        {
            _target = target;
        }

        public object Obj { get; set; }

        public void SendToTarget()
        {
            // The target runs synchronously inside SendToTarget. Android queues the message on its
            // handler's looper.
            _target?.Invoke(this);
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The stand-in device's fixed id.</summary>
            public static string GetString(Content.ContentResolver resolver, string name)
            {
                return name == AndroidId ? "5d1e0c7a93b2f846" : null;
            }
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uriString;

        private Uri(string uriString)
        {
            _uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _uriString;
    }
}

namespace Android.Util
{
    /// <summary>Stands for logcat: "I/tag: message" on standard output.</summary>
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            Console.WriteLine("I/" + tag + ": " + msg);
            return 0;
        }
    }
}

namespace Android.Graphics
{
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}
