/*
 * Labels a button from a localization key and makes each click play a rewarded ad. When the ad's
 * completion callback runs, the profile's shared ad count rises by one before successEvent is
 * invoked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 通用观看广告组件. 点击按钮播放广告,之后播放成功事件.
    /// </summary>
    public class ButtonWatchAds : MonoBehaviour
    {
        private string adsAvailableKey = string.Empty;
        private const string adsUnAvailableKey = "19";

        public Button button;
        public Text buttonText;

        public void Init(string ltlocalizationKey, Action successEvent)
        {
            adsAvailableKey = ltlocalizationKey;
            // The label is set before the Button check, so it changes even when no Button is
            // found.
            buttonText.text = LTLocalization.GetText(adsAvailableKey);
            Button btn = this.GetComponent<Button>();
            if (null == btn)
            {
                Debug.LogError("Ads Button 为空");
                return;
            }
            // Clearing first means a repeated Init replaces the handler instead of adding a second
            // one.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone(ToneType.UI_Click);
                PluginManager.Instance.ShowRewardAds( () =>
                {
                    // The count is raised before successEvent, so the callback sees the new total.
                    StrategyGameData.Instance.profile.AdsCount++;
                    if (successEvent != null)
                    {
                        successEvent();
                    }
                });
            });
        }
    }
}
