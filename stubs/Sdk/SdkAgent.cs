using System;

// Stand-in for the native platform SDKs the game talks to through ThirdPlatformMgr. It answers as
// a device without any platform account: there is no sign-in token and no push or advertising id,
// analytics calls are only logged (standard error), and any store or billing call answers unpaid (a purchase stays
// a purchase: nothing here completes one).
namespace ISdkAgent
{
    /// <summary>
    /// The SDK's one entry: a config call is "code" or "code_argument" (for example "5" asks for the
    /// push id, "6_url" opens a page, "19_…" shares).
    /// </summary>
    public static class SdkAgent
    {
        /// <summary>
        /// No config call has an answer on this device: no token, no ids, no platform screens; the
        /// caller gets null.
        /// </summary>
        public static string GetConfig(string _config)
        {
            return null;
        }

        /// <summary>
        /// An analytics event, only logged: there is no analytics service on this device.
        /// </summary>
        public static void Track(string _event)
        {
            Console.Error.WriteLine("analytics " + _event);
        }

        /// <summary>
        /// Sign-in to the platform account: there is none, so no token comes back.
        /// </summary>
        public static string Login()
        {
            return null;
        }

        public static string DeviceName
        {
            get { return Environment.MachineName; }
        }
    }
}

namespace ISdkAgent.iOS_SDK
{
    /// <summary>
    /// The store: any purchase or billing request answers unpaid.
    /// </summary>
    public static class AppStore
    {
        public static bool Purchase(string _productId)
        {
            return false;
        }
    }
}
