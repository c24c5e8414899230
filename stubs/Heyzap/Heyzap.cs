// Stand-in for the Heyzap ad SDK, not the SDK: an ad service is not rebuilt, and no ad network is
// reached. After Start, a fetched ad is available; Show uses it up, and a rewarded ad reports
// "incentivized_result_complete" to the display listener.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherID, int options) { started = true; }
        public static void SetGdprConsent(bool consentGiven) { }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static bool fetched;
        private static AdDisplayListener listener;

        public static void Fetch() { fetched = HeyzapAds.started; }
        public static bool IsAvailable() { return fetched; }
        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            if (listener == null) return;
            listener("show", "default");
            listener("incentivized_result_complete", "default");
            listener("hide", "default");
        }
    }

    public static class HZVideoAd
    {
        private static bool fetched;

        public static void Fetch() { fetched = HeyzapAds.started; }
        public static bool IsAvailable() { return fetched; }
        public static void Show() { fetched = false; }
    }
}
