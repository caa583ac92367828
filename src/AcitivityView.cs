/*
 * Activity banner screen. InitOnce finds its child widgets and shows the diamond price from global
 * data key "110" beside localized texts. It then wires the close and exchange buttons. Exchange
 * pushes the confirmation context and close pops this one. The enter, exit, pause and resume hooks
 * only toggle the object's active state after the base call.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using UnityEngine.UI;

public class AcitivityView : BaseView
{
    Button buttonReturn;
    Text describeText;
    Text describe1Text;
    Text describe2Text;
    Text diamondText;
    Text exchangeText;
    Button exchangeBtn;
    public AcitivityView()
    {
    }

    void InitViewOnce()
    {
        buttonReturn = transform.Find("bg/Button_close").GetComponent<Button>();
        describeText = transform.Find("bg/banner/Text").GetComponent<Text>();
        describe1Text = transform.Find("bg/banner/Text (1)").GetComponent<Text>();
        describe2Text = transform.Find("bg/banner/Text (2)").GetComponent<Text>();
        diamondText = transform.Find("bg/Button_exchange/Text").GetComponent<Text>();
        exchangeText = transform.Find("bg/Button_exchange/Text (1)").GetComponent<Text>();
        exchangeBtn = transform.Find("bg/Button_exchange").GetComponent<Button>();

        // The same price entry that AcitivityConfirmView charges, shown here as plain text.
        diamondText.text = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["110"].value + "";
        describeText.text = LTLocalization.GetText("7");
        describe1Text.text = LTLocalization.GetText("8");
        describe2Text.text = LTLocalization.GetText("9");
        exchangeText.text = LTLocalization.GetText("10");
    }

    void Register()
    {
        buttonReturn.onClick.AddListener(OnClickButtonReturn);
        exchangeBtn.onClick.AddListener(OnClickButtonExchange);
    }

    public override void InitOnce()
    {
        InitViewOnce();
        // Register needs the buttons that InitViewOnce assigns, so it runs second.
        Register();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        // The object stays inactive while paused; OnResume reactivates it.
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
    }

    void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickButtonExchange()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // A new context object is created on each click; the confirm dialog decides whether any
        // diamonds are spent.
        Singleton<ContextManager>.Instance.Push(new AcitivityConfirmContext());
    }

}
