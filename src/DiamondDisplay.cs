/*
 * Keeps a UI label bound to the profile's diamond total through its refresh event and makes a
 * button open the coin purchase screen. The subscription lasts from OnEnable to OnDisable, and
 * unsubscribing is skipped once the game data instance is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DiamondDisplay : MonoBehaviour
{
    public Text diamondText;
    public Button diamondBtn;

    private void Start()
    {
        Refresh(0);
        // Code-added listeners are cleared first, so the click handler is registered only once.
        diamondBtn.onClick.RemoveAllListeners();
        diamondBtn.onClick.AddListener(OnDiamondButtonClick);
    }

    private void OnDiamondButtonClick()
    {            
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    /// <summary>
    /// The int argument is unused; the label always shows the current diamond total.
    /// </summary>
    public void Refresh(int gap)
    {
        if (diamondText != null)
        {
            diamondText.text = StrategyGameData.Instance.profile.Diamond.ToString();
        }
    }

    private void OnEnable()
    {
        Refresh(0);
        StrategyGameData.Instance.profile.diamondRefreshEvent += Refresh;
    }

    private void OnDisable()
    {
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.diamondRefreshEvent -= Refresh;
        }
    }
}
