/*
 * Dialog that lets the player spend diamonds on a random gold reward. InitOnce finds the child
 * widgets, shows the price from global data key "110" next to localized texts, and then wires the
 * two buttons. Confirming checks the diamond balance and rolls gold through GetRandomGold. It then
 * updates the profile and pushes either a congratulation context or a not-enough-diamonds context.
 * Cancelling pops this context.
 */
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AcitivityConfirmView : BaseView
{
    /// <summary>
    /// Points at the most recently awakened view; OnDestroy sets it back to null.
    /// </summary>
    public static AcitivityConfirmView Instance;
    /// <summary>
    /// Roll bands, matched by index against diamond2GoldDataList in GetRandomGold: x is the lowest
    /// roll and y the highest roll that selects entry i, both inclusive.
    /// </summary>
    public List<Vector2> randomRange;
    public ReturnType returnType;

    Button buttonReturn;
    Text describeText;
    Text describe1Text;
    Text diamondText;
    Text cancelText;
    Text confirmText;
    Button cancelBtn;
    Button confirmBtn;
    /// <summary>
    /// Result of the last GetRandomGold call, read by OnClickButtonConfirm right after the roll; it
    /// keeps its earlier value when a roll matches no table entry.
    /// </summary>
    int gold;
    string imageName;
    Dictionary<string, GlobalData> globalDataDictionary;

    public AcitivityConfirmView()
    {

    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    void InitViewOnce()
    {
        describeText = transform.Find("bg/Text").GetComponent<Text>();
        describe1Text = transform.Find("bg/Text (1)").GetComponent<Text>();
        diamondText = transform.Find("bg/Image/Text (1)").GetComponent<Text>();
        cancelText = transform.Find("bg/Button_left/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_right/Text (1)").GetComponent<Text>();
        cancelBtn = transform.Find("bg/Button_left").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_right").GetComponent<Button>();

        // Key "110" holds the diamond price, and OnClickButtonConfirm reads the same entry again,
        // so the price shown and the price charged come from one value.
        globalDataDictionary = StrategyGameData.Instance.globalDataConfig.globalDataDictionary;
        diamondText.text = globalDataDictionary["110"].value + "";
        describeText.text = LTLocalization.GetText("11");
        describe1Text.text = LTLocalization.GetText("12");
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");
    }

    void Register()
    {
        cancelBtn.onClick.AddListener(OnClickButtonReturn);
        confirmBtn.onClick.AddListener(OnClickButtonConfirm);
    }

    public override void InitOnce()
    {
        InitViewOnce();
        // Register uses the buttons that InitViewOnce assigns, so it has to run second.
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
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
        // Each resume ends with a Pop call, so this dialog does not stay shown after a resume.
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }
    /// <summary>
    /// Draws a roll from 1 to 9999, since the int overload of Random.Range excludes its upper
    /// bound. It takes the chance of the entry whose band contains the roll, and the last match
    /// wins when bands overlap. Example: with bands (1,7000) and (7001,9999), a roll of 8000 picks
    /// entry 1's chance.
    /// </summary>
    void GetRandomGold()
    {
        int random = UnityEngine.Random.Range(1, 10000);
        // Fallback when no band contains the roll; gold and imageName then change only if some
        // entry's chance equals 0.1.
        float randomChance = 0.1f;
        List<Diamond2GoldData> diamond2GoldDataList = StrategyGameData.Instance.diamond2GoldDataConfig.diamond2GoldDataList;
        for (int i = 0; i < randomRange.Count; i++)
        {
            if (random <= randomRange[i].y)
            {
                if (random >= randomRange[i].x)
                {
                    randomChance = diamond2GoldDataList[i].chance;
                }
            }
        }
        // Exact float comparison on chance; if several entries share that value, the later one
        // sets gold and image.
        for (int j = 0; j < diamond2GoldDataList.Count; j++)
        {
            if (randomChance == diamond2GoldDataList[j].chance)
            {
                // Int overload, so goldRandomMax itself is never drawn; equal min and max return
                // min.
                gold = UnityEngine.Random.Range(diamond2GoldDataList[j].goldRandomMin, diamond2GoldDataList[j].goldRandomMax);
                imageName = diamond2GoldDataList[j].goldImageName;
            }
        }

    }
    void OnClickButtonConfirm()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // The check compares against the float value, but the deduction truncates it to int.
        // Example: price 50 and balance 60 leave 10 diamonds.
        float needDiamond = globalDataDictionary["110"].value;
        if (StrategyGameData.Instance.profile.Diamond >= needDiamond)
        {
            // The roll comes first so gold and imageName are ready for the profile update and the
            // congratulation context.
            GetRandomGold();
            StrategyGameData.Instance.profile.Diamond -= (int)globalDataDictionary["110"].value;
            StrategyGameData.Instance.profile.Gold += gold;
            Singleton<ContextManager>.Instance.Push(new CongratulationContext(gold, imageName));
        }
        else
        {
            // The balance stays unchanged; only the tip context is pushed.
            Singleton<ContextManager>.Instance.Push(new NoDiamondTipContext());
        }
    }

}
