// Stand-in for the Android platform's Android.Views and Android.Widget (Mono.Android), which no
// registry serves here: only the members the app calls. Views are kept as a tree and not drawn;
// a toast and the progress are said through Log.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum SoftInput
    {
        AdjustResize = 16
    }

    public enum ScrollbarStyles
    {
        OutsideOverlay = 33554432
    }

    public enum Keycode
    {
        Back = 4,
        Menu = 82
    }

    public class KeyEvent
    {
    }

    public class View
    {
        public View(Context context)
        {
        }

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }

        internal virtual View Find(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            // The layout parameters are ignored; Android applies them to the child.
            Children.Add(child);
        }

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
            }
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0
    }

    public class ProgressBar : Views.View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        private int _progress;

        public int Max { get; set; }

        public int Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                // The value is stored and logged as given, with no limit. Android's ProgressBar
                // keeps progress within 0 to Max.
                Log.Info("ProgressBar", "progress " + value + " of " + Max);
            }
        }
    }

    public class RelativeLayout : Views.ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class Toast
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show()
        {
            Log.Info("Toast", _text);
        }
    }
}
