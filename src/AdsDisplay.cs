/*
 * Shows the profile's AdsCount in coinText and plays a rewarded ad when watchAdsBtn is clicked.
 * When the ad finishes, adsFinshed adds one to AdsCount, posts WATCHADS_END and redraws the text.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AdsDisplay : MonoBehaviour
{
    public Text coinText;

    public Button watchAdsBtn;

    private void Start()
    {
        Refresh();
 
        // Clearing first leaves watchAds as the button's only listener.
        watchAdsBtn.onClick.RemoveAllListeners();
        watchAdsBtn.onClick.AddListener(watchAds);
    }

    private void watchAds()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        PluginManager.Instance.ShowRewardAds(adsFinshed);
    }

    private void adsFinshed()
    {
        StrategyGameData.Instance.profile.AdsCount++;
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.WATCHADS_END, this, System.EventArgs.Empty);
        Refresh();
    }

    public void Refresh()
    {
        if (coinText != null)
        {
            coinText.text = StrategyGameData.Instance.profile.AdsCount.ToString();
        }
    }

    private void OnEnable()
    {
        Refresh();
        // Refresh also runs on the profile's AdsFinishedEvent while enabled. OnDisable removes it,
        // so each enable subscribes it once.
        StrategyGameData.Instance.profile.AdsFinishedEvent += Refresh;
    }

    private void OnDisable()
    {
        // When StrategyGameData.Instance is null, unsubscribing is skipped.
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.AdsFinishedEvent -= Refresh;
        }
    }
}
