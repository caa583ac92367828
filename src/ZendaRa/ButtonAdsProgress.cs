/*
 * Shows progress toward an item's ad requirement on a fill bar and an "n/need" label, and makes
 * the button play a rewarded ad. Init stores the item and a callback, refreshes the display and
 * installs one click handler. After each completed ad the counts rise, the display refreshes,
 * OnAdsFinished runs and then the callback is invoked. Items with privateAds keep their own
 * finished count, which they display, and also add to the shared profile total.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonAdsProgress:MonoBehaviour
    {
        public Image progressBar;
        public Text progressText;

        private ZendaRaObject zendaRaObject;
        /// <summary>
        /// Invoked last after each completed ad, after the virtual OnAdsFinished hook.
        /// </summary>
        private Action adsFinishedEvent;

        private void OnEnable()
        {
            Refresh();
        }

        private void OnDisable()
        {

        }

        public virtual void Refresh()
        {
            // Nothing is drawn until Init supplies an item, so the OnEnable call before Init
            // leaves the display as it is.
            if (zendaRaObject == null)
            {
                return;
            }
            int finished = 0;
            if (zendaRaObject.privateAds)
            {
                finished = zendaRaObject.AdsFinished;
                if (progressBar != null)
                {
                    // The fill is the fraction of adsNeed done: 3 of 5 finished gives 0.6, and the
                    // text reads "3/5".
                    progressBar.fillAmount = finished / (float)zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = finished + "/" + zendaRaObject.adsNeed;
                }
            }
            else
            {
                // Non-private items show the profile's shared ad total, so every such button shows
                // the same numerator.
                finished = StrategyGameKit.StrategyGameData.Instance.profile.AdsCount;
                if (progressBar != null)
                {
                    progressBar.fillAmount = finished / (float)zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = finished + "/" + zendaRaObject.adsNeed;
                }
            }
        
        }

        /// <summary>
        /// Hook for subclasses; it runs after Refresh and before the Init callback for each
        /// completed ad.
        /// </summary>
        public virtual void OnAdsFinished()
        {
            
        }

        public virtual void Init(ZendaRaObject zendaRaObject,Action finishedEvent)
        {
            this.zendaRaObject = zendaRaObject;
            this.adsFinishedEvent = finishedEvent;
            Button btn = this.GetComponent<Button>();
            // Without a Button on this object, the item and callback are still stored, but no
            // refresh or handler happens.
            if (null == btn)
            {
                Debug.LogError("Ads Button 为空");
                return;
            }
            Refresh();
            btn.onClick.RemoveAllListeners();
            // The privateAds branch is chosen once here; changing the flag later does not switch
            // the installed handler.
            if (zendaRaObject.privateAds)
            {
                btn.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlayTone(ToneType.UI_Click);
                    PluginManager.Instance.ShowRewardAds( () =>
                    {
                        // Both counters rise, so a private ad also counts toward the shared total
                        // read by other buttons.
                        zendaRaObject.AdsFinished++;
                        StrategyGameKit.StrategyGameData.Instance.profile.AdsCount++;
                        Refresh();
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                    });
                });
            }
            else
            {
                btn.onClick.AddListener(() =>
                {                  
                    AudioManager.Instance.PlayTone(ToneType.UI_Click);
                    PluginManager.Instance.ShowRewardAds( () =>
                    {
                        StrategyGameKit.StrategyGameData.Instance.profile.AdsCount++;
                        Refresh();
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                    });
                });
            }
        }
    }
}
