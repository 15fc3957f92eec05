// Stand-in for Plugin.MtAdmob: an ad network with no fill. It takes the test devices and the load
// requests, but no ad ever becomes loaded; only a test's own call to PutRewardedInPlace puts a
// rewarded ad in place, with the reward it pays.
using System;
using System.Collections.Generic;
using MarcTron.Plugin.Extra;

namespace Plugin.MtAdmob
{
    public interface IMTAdmob
    {
        List<string> TestDevices { get; set; }
        event EventHandler<MTEventArgs> OnUserEarnedReward;
        event EventHandler OnRewardedFailedToLoad;
        bool IsInterstitialLoaded();
        void LoadInterstitial(string adUnit);
        void ShowInterstitial();
        bool IsRewardedLoaded();
        void LoadRewarded(string adUnit);
        void ShowRewarded();
    }
}

namespace MarcTron.Plugin
{
    public static class CrossMTAdmob
    {
        public static global::Plugin.MtAdmob.IMTAdmob Current { get; } = new MTAdmobImplementation();
    }

    public class MTAdmobImplementation : global::Plugin.MtAdmob.IMTAdmob
    {
        private int? rewardedAmount;

        public List<string> TestDevices { get; set; }
        public event EventHandler<MTEventArgs> OnUserEarnedReward;
        public event EventHandler OnRewardedFailedToLoad;

        public bool IsInterstitialLoaded() => false;

        public void LoadInterstitial(string adUnit)
        {
        }

        public void ShowInterstitial()
        {
        }

        public bool IsRewardedLoaded() => rewardedAmount != null;

        public void LoadRewarded(string adUnit)
        {
        }

        /// <summary>
        /// A shown ad pays its reward and is used up; with none loaded, the load failure is raised.
        /// </summary>
        public void ShowRewarded()
        {
            if (rewardedAmount is int amount)
            {
                rewardedAmount = null;
                OnUserEarnedReward?.Invoke(this, new MTEventArgs { RewardAmount = amount });
            }
            else
            {
                OnRewardedFailedToLoad?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// For tests only: a rewarded ad is loaded and pays rewardAmount.
        /// </summary>
        public void PutRewardedInPlace(int rewardAmount) => rewardedAmount = rewardAmount;
    }
}

namespace MarcTron.Plugin.Extra
{
    public class MTEventArgs : EventArgs
    {
        public int RewardAmount { get; set; }
    }
}

namespace MarcTron.Plugin.Controls
{
    /// <summary>
    /// The banner; with no fill it stays empty.
    /// </summary>
    public class MTAdView : Xamarin.Forms.View
    {
        public string AdsId { get; set; }
    }
}
