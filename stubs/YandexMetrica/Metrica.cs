// Stand-in for the AppMetrica SDK (YandexMetricaAndroid, YandexMetricaPCL), which no registry
// serves here: only the members the app calls. Nothing is sent; activation and events are said
// through Log.
using Android.App;
using Android.Content;
using Android.Util;

namespace YandexMetrica
{
}

namespace YandexMetricaPCL
{
    public interface IYandexMetrica
    {
        void ReportEvent(string message);
    }

    public static class YandexMetrica
    {
        public static IYandexMetrica Implementation { get; internal set; }
    }
}

namespace YandexMetricaAndroid
{
    public class YandexMetricaImplementation : YandexMetricaPCL.IYandexMetrica
    {
        /// <summary>Installs the implementation as YandexMetricaPCL.YandexMetrica.Implementation.</summary>
        public static void Activate(Context context, string apiKey, Application application)
        {
            Log.Info("AppMetrica", "activate " + apiKey);
            YandexMetricaPCL.YandexMetrica.Implementation = new YandexMetricaImplementation();
        }

        public void ReportEvent(string message)
        {
            Log.Info("AppMetrica", "event " + message);
        }
    }
}
