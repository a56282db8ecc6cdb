// Stand-in for the Google Mobile Ads binding (Android.Gms.Ads), which no registry serves here: only
// the members the app calls. No ad is fetched; an ad request is said through Log.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        private readonly int _width, _height;

        public AdSize(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public override string ToString() => _width + "x" + _height;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : View
    {
        public AdView(Context context) : base(context)
        {
        }

        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }

        public void LoadAd(AdRequest request)
        {
            Log.Info("Ads", "banner request " + AdUnitId + " " + AdSize);
        }
    }
}
