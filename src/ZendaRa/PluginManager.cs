/*
 * Passes ads, leaderboard scores and purchases to the phone platform layer. BuyProduct answers
 * through the event system: when the store reports back, it posts IAP_EVENT with an IapEventArgs
 * holding success and the product id. Views such as FirstPurchaseView match that id against their
 * own product.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    // 插屏广告的位置
    public enum AdsPosition
    {
        GameMiddle,
    }

    // 购买结果, 随 IAP_EVENT 发出
    public class IapEventArgs : EventArgs
    {
        public bool Success;
        public string iapProductId;
    }

    /// <summary>
    /// 手机平台的广告, 商店和排行榜
    /// </summary>
    public class PluginManager : MonoBehaviour
    {
        public static PluginManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void ShowRewardAds(Action onFinished)
        {
            PhonePlatform.Ads.ShowRewarded(onFinished);
        }

        public void RequestInterstitial(AdsPosition position)
        {
            // The position reaches the platform as its enum name, for example "GameMiddle".
            PhonePlatform.Ads.ShowInterstitial(position.ToString());
        }

        public void SubmitScore(int score)
        {
            PhonePlatform.Leaderboard.Submit(score);
        }

        public void BuyProduct(string productId)
        {
            PhonePlatform.Store.Buy(productId, paid =>
            {
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.IAP_EVENT, this, new IapEventArgs { Success = paid, iapProductId = productId });
            });
        }
    }
}
