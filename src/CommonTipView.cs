/*
 * Runs the shared tip dialog as a view on the context stack. InitOnce caches the child widgets by
 * hierarchy path, wires the buttons and sets the button labels. OnEnter then reads the latest
 * CommonTipContext.Instance to set the message and to show either the confirm button or the
 * watch-ads button. Cancel and a finished ad both pop the dialog, while confirm pushes another
 * screen chosen by the flags.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class CommonTipView : BaseView
{
    private Text describeText;

    private Text cancelText;
    private Text confirmText;

    private Button cancelBtn;
    private Button confirmBtn;
    private ButtonWatchAds watchAdsBtn;

    public override void InitOnce()
    {
        base.InitOnce();
        // These paths must match the prefab hierarchy; a renamed child makes Find return null and
        // the GetComponent call then throws.
        describeText = transform.Find("bg/bg/decribe").GetComponent<Text>();

        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();

        cancelText = transform.Find("bg/Button_cancel/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_confirm/Text (1)").GetComponent<Text>();

        watchAdsBtn = transform.Find("bg/Button_ads").GetComponent<ButtonWatchAds>();
        // AddListener uses the button fields found above, so it must stay after the lookups.
        AddListener();
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        gameObject.SetActive(true);

        // The dialog reads the static Instance, not the context argument, so it shows whichever
        // tip context was constructed most recently.
        if(CommonTipContext.Instance.isWatchAds)
        {
            confirmBtn.gameObject.SetActive(false);
            watchAdsBtn.gameObject.SetActive(true);
        }
        else
        {
            confirmBtn.gameObject.SetActive(true);
            watchAdsBtn.gameObject.SetActive(false);
        }

        describeText.text = LTLocalization.GetText(CommonTipContext.Instance.textKey);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        this.gameObject.SetActive(false);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        this.gameObject.SetActive(false);

    }

    public override void OnResume(BaseContext context)
    {
        // Resuming shows the dialog and then pops it at once, so it closes itself instead of
        // waiting for another click.
        base.OnResume(context);
        this.gameObject.SetActive(true);
        Singleton<ContextManager>.Instance.Pop();
    }
    private void GetElements()
    {
    }

    private void AddListener()
    {
        confirmBtn.onClick.AddListener(OnClickConfirm);
        cancelBtn.onClick.AddListener(OnClickClose);
        // The watch-ads button uses the same label key as confirm, and a finished ad closes the
        // dialog.
        watchAdsBtn.Init("1018", WatchAdsReturn);
    }

    private void WatchAdsReturn()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // Confirm with no purpose flag opens the activity screen; the endless-accounts flag opens
        // the stats screen and the buy-diamond flag the shop.
        if(CommonTipContext.Instance.isWatchAds == false && CommonTipContext.Instance.isBuyDiamond == false && CommonTipContext.Instance.isEndlessAccounts == false)
        {
            Singleton<ContextManager>.Instance.Push(new AcitivityContext());
        }

        // The flags are checked independently, so when more than one is set, each matching screen
        // is pushed in turn.
        if (CommonTipContext.Instance.isEndlessAccounts)
        {
            Singleton<ContextManager>.Instance.Push(new StatsContext());
        }

        if (CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
        }

    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }
}
