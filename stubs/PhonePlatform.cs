// Stand-in for the phone platform's services: the ads SDK, the app store's billing and the
// leaderboard. Nothing is shown, charged or sent: a rewarded ad reports that it was watched, an
// interstitial shows nothing, the store answers unpaid unless a test sets Paid, the leaderboard
// keeps the submitted scores.
using System;
using System.Collections.Generic;

namespace PhonePlatform
{
    public static class Ads
    {
        public static void ShowRewarded(Action onWatched)
        {
            onWatched();
        }

        public static void ShowInterstitial(string placement)
        {
        }
    }

    public static class Store
    {
        /// <summary>Only tests set this.</summary>
        public static bool Paid;

        public static void Buy(string productId, Action<bool> onResult)
        {
            onResult(Paid);
        }
    }

    public static class Leaderboard
    {
        public static List<int> Scores = new List<int>();

        public static void Submit(int score)
        {
            Scores.Add(score);
        }
    }
}
