/*
 * Keeps a UI label showing the profile's gold and makes a button open the activity screen.
 * OnEnable subscribes Refresh to the profile's gold event. OnDisable unsubscribes it, but skips
 * that step when the game data instance is already gone.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class CoinDisplay : MonoBehaviour
{
    public Text coinText;
    public Button coinBtn;

    private void Start()
    {
        Refresh(0);
        // Code-added listeners are cleared first, so the click handler is registered only once.
        coinBtn.onClick.RemoveAllListeners();
        coinBtn.onClick.AddListener(OnCoinButtonClick);
    }

    private void OnCoinButtonClick()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
    }

    /// <summary>
    /// The event's int argument is ignored; the label always rereads the full gold total.
    /// </summary>
    public void Refresh(int gap)
    {
        if (coinText != null)
        {
            coinText.text = StrategyGameData.Instance.profile.Gold.ToString();
        }
    }

    private void OnEnable()
    {
        Refresh(0);
        StrategyGameData.Instance.profile.goldRefreshEvent += Refresh;
    }

    private void OnDisable()
    {
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.goldRefreshEvent -= Refresh;
        }
    }
}
