/*
 * A prompt for the "NoDiamondTipView" UI type. Its message and both button labels come from
 * LTLocalization. Cancel pops the context and confirm pushes a BuyCoinContext. Both clicks play
 * the click tone first. OnPause and OnResume hide and show the view, so it stays hidden while a
 * context pushed over it is active.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 钻石不足的提示, 确定打开商店
/// </summary>
public class NoDiamondTipContext : BaseContext
{
    public NoDiamondTipContext() : base(Singleton<UIManager>.Instance.GetUIType("NoDiamondTipView"))
    {
    }
}

public class NoDiamondTipView : BaseView
{
    Button cancelBtn;
    Button confirmBtn;

    public override void InitOnce()
    {
        // LTLocalization returns the key itself when an entry is missing, so a missing text shows
        // as its key.
        transform.Find("bg/Text").GetComponent<Text>().text = LTLocalization.GetText("13");
        transform.Find("bg/Button_cancel/Text").GetComponent<Text>().text = LTLocalization.GetText("1019");
        transform.Find("bg/Button_confirm/Text").GetComponent<Text>().text = LTLocalization.GetText("1018");
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelBtn.onClick.AddListener(OnClickCancel);
        confirmBtn.onClick.AddListener(OnClickConfirm);
    }

    public override void OnEnter(BaseContext context)
    {
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        gameObject.SetActive(true);
    }

    void OnClickCancel()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }
}
