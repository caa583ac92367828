/*
 * A reward popup. The context carries a gold amount and an image name and opens the UI type
 * "CongratulationView". The view shows "+gold" and the sprite loaded from Resources under
 * Image/<name>. The close button plays the click tone and pops the top context, and OnExit hides
 * the view.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 活动的奖励界面: 显示 "+金币" 和奖励图片
/// </summary>
public class CongratulationContext : BaseContext
{
    public int gold;
    public string imageName;

    public CongratulationContext(int gold, string imageName) : base(Singleton<UIManager>.Instance.GetUIType("CongratulationView"))
    {
        this.gold = gold;
        this.imageName = imageName;
    }
}

public class CongratulationView : BaseView
{
    Text goldText;
    Image image;
    Button closeBtn;

    public override void InitOnce()
    {
        // Children are found by path under bg, so the view's object must hold bg/Text, bg/Image
        // and bg/Button_close.
        goldText = transform.Find("bg/Text").GetComponent<Text>();
        image = transform.Find("bg/Image").GetComponent<Image>();
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnClickClose);
    }

    public override void OnEnter(BaseContext context)
    {
        gameObject.SetActive(true);
        CongratulationContext congratulation = (CongratulationContext)context;
        // For example, gold 50 shows "+50".
        goldText.text = "+" + congratulation.gold;
        image.sprite = Resources.Load<Sprite>("Image/" + congratulation.imageName);
    }

    public override void OnExit(BaseContext context)
    {
        gameObject.SetActive(false);
    }

    void OnClickClose()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }
}
