/*
 * Diamond shop screen. InitOnce reads six recharge entries, shows each diamond count and
 * initializes a purchase button with the matching store product. While enabled, the view listens
 * for purchase events. Success credits the diamonds of the entry whose recharge id matches the
 * purchased product, then pops the context. Leaving the screen destroys its object instead of
 * hiding it.
 */
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BuyCoinView : BaseView
{
    List<IapProduct> iapProductDataList;
    List<RechargeData> shopData;
    ButtonIap buttonIap;
    ButtonIap buttonIap1;
    ButtonIap buttonIap2;
    ButtonIap buttonIap3;
    ButtonIap buttonIap4;
    ButtonIap buttonIap5;
    Button close;
    Text diamondCount1;
    Text diamondCount2;
    Text diamondCount3;
    Text diamondCount4;
    Text diamondCount5;
    Text diamondCount6;
    Text title;

    public BuyCoinView()
    {
    }

    /// <summary>
    /// Paired with OnDisable, so the Success handler is registered only while the object is active.
    /// </summary>
    private void OnEnable()
    {
        // 监听购买事件
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, Success);
    }

    private void OnDisable()
    {
        // 取消监听购买事件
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
        // Destroying an active object also runs OnDisable, which removes the purchase listener.
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    public override void InitOnce()
    {
        base.InitOnce();
        iapProductDataList = ZendaRaData.Instance.iapProductDataList;
        shopData = StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        // Box names do not follow entry order: entries 3, 4 and 5 go to "box1 (5)", "box1 (4)" and
        // "box1 (3)". The list needs at least six entries, or indexing throws.
        diamondCount1 = transform.Find("box1/Text").GetComponent<Text>();
        diamondCount2 = transform.Find("box1 (1)/Text").GetComponent<Text>();
        diamondCount3 = transform.Find("box1 (2)/Text").GetComponent<Text>();
        diamondCount4 = transform.Find("box1 (5)/Text").GetComponent<Text>();
        diamondCount5 = transform.Find("box1 (4)/Text").GetComponent<Text>();
        diamondCount6 = transform.Find("box1 (3)/Text").GetComponent<Text>();

        // Shown as "x" followed by the count, for example "x100".
        diamondCount1.text = "x"+shopData[0].diamondCount;
        diamondCount2.text = "x"+shopData[1].diamondCount;
        diamondCount3.text = "x"+shopData[2].diamondCount;
        diamondCount4.text = "x"+shopData[3].diamondCount;
        diamondCount5.text = "x"+shopData[4].diamondCount;
        diamondCount6.text = "x"+shopData[5].diamondCount;

        buttonIap = transform.Find("box1/Button").GetComponent<ButtonIap>();
        buttonIap1 = transform.Find("box1 (1)/Button").GetComponent<ButtonIap>();
        buttonIap2 = transform.Find("box1 (2)/Button").GetComponent<ButtonIap>();
        buttonIap3 = transform.Find("box1 (5)/Button").GetComponent<ButtonIap>();
        buttonIap4 = transform.Find("box1 (4)/Button").GetComponent<ButtonIap>();
        buttonIap5 = transform.Find("box1 (3)/Button").GetComponent<ButtonIap>();

        // Each rechargeId must be a key of iapProductDataDictionary; a missing id throws
        // KeyNotFoundException here.
        buttonIap.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[0].rechargeId]);
        buttonIap1.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[1].rechargeId]);
        buttonIap2.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[2].rechargeId]);
        buttonIap3.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[3].rechargeId]);
        buttonIap4.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[4].rechargeId]);
        buttonIap5.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[5].rechargeId]);
        close = transform.Find("Button_close").GetComponent<Button>();

        title = transform.Find("Shop/box_title/Text").GetComponent<Text>();
        title.text = LTLocalization.GetText("1");

        // Closing plays the click tone and pops the context; it grants nothing.
        close.onClick.AddListener(()=> {
            ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
            Singleton<ContextManager>.Instance.Pop();

        });
    }

    /// <summary>
    /// The direct cast throws if args is not an IapEventArgs. On success, the else-if chain credits
    /// only the first entry whose rechargeId equals the product id. An id that matches no entry
    /// credits nothing, but the view still pops. A failed purchase changes nothing and leaves the
    /// shop open.
    /// </summary>
    void Success(object sender, EventArgs args)
    {
        // Read again from the config on each event instead of relying on the list loaded in
        // InitOnce.
        shopData = StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        var iapEventArgs = (IapEventArgs)args;

        if (iapEventArgs.Success)
        {
            if (iapEventArgs.iapProductId == shopData[0].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[0].diamondCount;
            }
            else if(iapEventArgs.iapProductId == shopData[1].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[1].diamondCount;
            }
            else if(iapEventArgs.iapProductId == shopData[2].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[2].diamondCount;
            }
            else if(iapEventArgs.iapProductId == shopData[3].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[3].diamondCount;
            }
            else if(iapEventArgs.iapProductId == shopData[4].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[4].diamondCount;
            }
            else if(iapEventArgs.iapProductId == shopData[5].rechargeId)
            {
                StrategyGameData.Instance.profile.Diamond += shopData[5].diamondCount;
            }
            ///购买后关闭UI
            Singleton<ContextManager>.Instance.Pop();
        }
    }

}
