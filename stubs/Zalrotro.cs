// Stand-in for the Zalrotro ads, billing and analytics services. Banners, analytics and screen
// events print a line; a rewarded video completes with the requested reward; a purchase answers
// unpaid, and only a test's own call to AnswerPaid makes it answer paid.
using System;

namespace Zalrotro
{
    public enum RewardType { Cash }

    public enum RewardVideoResults { Completed }

    public class IntegrationManager
    {
        /// <summary>A test may put a new one in place, so no listener outlives its test.</summary>
        public static IntegrationManager Instance = new IntegrationManager();

        bool paid;

        public event Action<bool, string> OnItemPurchased;
        public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;

        static void Say(string line) => Console.WriteLine("[services] " + line);

        /// <summary>For tests only: the store answers paid from now on.</summary>
        public void AnswerPaid(bool value) => paid = value;

        public void Purchase_Consumable(string productId) => Purchase(productId);
        public void Purchase_NonConsumable(string productId) => Purchase(productId);

        void Purchase(string productId)
        {
            Say((paid ? "purchased " : "purchase not paid: ") + productId);
            OnItemPurchased?.Invoke(paid, productId);
        }

        public void ShowRewardedVideo(RewardType type, int value)
        {
            Say("rewarded video watched: " + value + " " + type);
            OnRewardedVideoCallBack?.Invoke(RewardVideoResults.Completed, type, value);
        }

        public void ShowBanner() => Say("banner shown");
        public void DisableBanner() => Say("banner hidden");
        public void UpdateAnalytics(string eventName) => Say("analytics " + eventName);
        public void NextLevel() => Say("next level");
        public void OnGamePause() => Say("game paused");
        public void OnGameFailed() => Say("game failed");
        public void OnGameCompleted() => Say("game completed");
        public void OnSettingScreen() => Say("setting screen");
        public void OnExitScreen() => Say("exit screen");
        public void OnLoadingScreen() => Say("loading screen");
        public void OnHomeButton() => Say("home button");
        public void OnReplayButton() => Say("replay button");
    }
}
