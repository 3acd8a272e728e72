// Stand-in for the in-app purchase channel's Java SDK (com.ixsarel.iap.IAppPayHandler), reached
// through the Android bridge. No payment service is contacted: every payment answers unpaid, as a
// payment the player did not complete. Only a test's own code may set answerPaid.
namespace com.ixsarel.iap
{
    public static class IAppPayHandler
    {
        /// <summary>Set only by a test; nothing in the game, the host or a setting touches it.</summary>
        public static bool answerPaid;

        static bool _sdkReady, _started;

        public static void initSDK(string appName, string appId, string appvKey, string paltpKey, string merchantId, int screenType)
        {
            _sdkReady = true;
        }

        public static void init(UnityEngine.AndroidJavaObject activity)
        {
            _started = _sdkReady;
        }

        /// <summary>Answers through the game's receiver object as "error,message"; error 0 is paid.</summary>
        public static void startPay(int waresId, int price)
        {
            string answer = !_started ? "2,Payment service not started" : answerPaid ? "0,Payment complete" : "1,Payment not completed";
            com.unity3d.player.UnityPlayer.UnitySendMessage("IAPAiBeiMsgReceiver", "OnPurchaseResult", answer);
        }
    }
}
