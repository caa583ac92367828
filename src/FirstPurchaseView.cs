/*
 * Shows the first first-purchase offer: its diamond count and a buy button bound to the offer's
 * store product. While enabled, the view listens for IAP_EVENT. A successful purchase of that same
 * product adds the diamonds to the profile and pops the context; the close button also pops it.
 * Leaving destroys the view object rather than hiding it.
 */
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;

/// <summary>
/// 首充礼包: the offer of FirstPurchaseDataConfig, bought through its ButtonIap.
/// </summary>
public class FirstPurchaseView : BaseView
{
    FirstPurchaseData offer;
    Text diamondText;
    ButtonIap buyBtn;
    Button close;

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, Success);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.IAP_EVENT, Success);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Destroying the object disables it first, so OnDisable removes the IAP listener.
        Destroy(gameObject);
    }

    public override void InitOnce()
    {
        base.InitOnce();
        // Only element 0 of the list is ever shown.
        offer = StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataList[0];
        diamondText = transform.Find("bg/Diamond").GetComponent<Text>();
        buyBtn = transform.Find("bg/Button_buy").GetComponent<ButtonIap>();
        close = transform.Find("bg/Button_close").GetComponent<Button>();
        // For example, a diamondCount of 100 shows "x100".
        diamondText.text = "x" + offer.diamondCount;
        buyBtn.Init(ZendaRaData.Instance.iapProductDataDictionary[offer.iapProductId]);
        close.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone(ToneType.UI_Click);
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    void Success(object sender, EventArgs args)
    {
        var iapEventArgs = (IapEventArgs)args;
        // Failed purchases and results for other products leave the view open and the profile
        // unchanged.
        if (iapEventArgs.Success && iapEventArgs.iapProductId == offer.iapProductId)
        {
            StrategyGameData.Instance.profile.Diamond += offer.diamondCount;
            Singleton<ContextManager>.Instance.Pop();
        }
    }
}
