/*
 * Debug overlay for a fight: FightTestContext opens it, and FightViewTest shows current energy, a
 * value derived from the player's controller and weapon data, and a notification line set by win,
 * failure and base-attack events. It also animates seven sliders placed at the ground and sky
 * spawn positions. Its public methods change the time scale, switch stage, set gold and diamond,
 * show or hide the sliders, and kill all players or opponents.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightTestContext : BaseContext
{
    public FightTestContext()
        : base(Singleton<UIManager>.Instance.GetUIType("FightViewTest"))
    {
    }
}


public class FightViewTest : BaseView
{
    public Text notification;

    public Slider timeScaleSlider;
    public Text timeScaleText;

    public InputField stageIdInputField;
    public Text stageIdText;

    public Button killPlayerButton;
    public Button KILLOpponentButton;

    //单元测试用
    public Text mpText;
    public Text zhujuexuli;
    /// <summary>
    /// Entry for the profile's current weapon, read in InitOnce; Update uses its throw speed range.
    /// </summary>
    WeaponData weaponData;

    /// <summary>
    /// Needs at least seven entries: InitOnce places indices 0 to 3 on ground positions and 4 to 6
    /// on sky positions.
    /// </summary>
    public Slider[] groundSliders;

    public InputField goldInputField;
    public InputField diamondInputField;

    public Button showLine;

	void OnEnable()
	{
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, OnGameFail);
	}

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_FAIL, OnGameFail);
    }
    void Update()
    {
        mpText.text = FightSceneManager.Instance.CurrentMp + "";
        // Maps the controller's CurrentSaveProgress onto the weapon's throw speed range and
        // truncates: progress 0.5 with min 10 and max 30 shows 20.
        zhujuexuli.text = (int)((FightSceneManager.Instance.Player.PlayerController.CurrentSaveProgress) * (
            weaponData.throwSpeed_max - weaponData.throwSpeed_min) + weaponData.throwSpeed_min) + "";

        // Advances by 0.005 each frame rather than each second and drops the integer part to stay
        // in [0, 1), so one cycle takes 200 frames.
        value += 0.005f;
        value = value - (int)value;

        for (int i = 0; i < groundSliders.Length; i++)
        {
            // Each slider is offset by 0.1 per index and wrapped the same way: with value 0.95,
            // slider 1 gets 1.05 - 1 = 0.05.
            groundSliders[i].value = value + i * 0.1f - (int)(value + i * 0.1f);
        }
    }
    public override void InitOnce()
    {
        // The dictionary indexer throws KeyNotFoundException when the profile's WeaponId has no
        // config entry.
        weaponData = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId];

        groundSliders[0].transform.position = CharacterLoader.Instance.groundBornPosition[0];
        groundSliders[1].transform.position = CharacterLoader.Instance.groundBornPosition[1];
        groundSliders[2].transform.position = CharacterLoader.Instance.groundBornPosition[2];
        groundSliders[3].transform.position = CharacterLoader.Instance.groundBornPosition[3];
        groundSliders[4].transform.position = CharacterLoader.Instance.skyBornPosition[0];
        groundSliders[5].transform.position = CharacterLoader.Instance.skyBornPosition[1];
        groundSliders[6].transform.position = CharacterLoader.Instance.skyBornPosition[2];

        value = 0;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void OnGameWin(object sender, EventArgs e)
    {
        notification.text = "战斗胜利";
    }

    private void OnBaseAttack(object sender, System.EventArgs e)
    {
        notification.text = "基地正在被攻击";
    }

    private void OnGameFail(object sender, EventArgs e)
    {
        notification.text = "战斗失败";
    }

    public void ChangeTimeScale()
    {
        TimeManager.Instance.SetTimeScale(timeScaleSlider.value);
        // Shows Time.timeScale read back after the call, to one decimal place, rather than the raw
        // slider value.
        timeScaleText.text = "时间加速: x" + Time.timeScale.ToString("F1");
    }

    public void ChangeStageId()
    {
        // Only ids in the stage dictionary are applied; an unknown id leaves currentStageId
        // unchanged and replaces the field's text with a message.
        if (StrategyGameData.Instance.stageDataConfig.stageDataDictionary.ContainsKey(stageIdInputField.text))
        {
            stageIdText.text = "跳关(当前: " + stageIdInputField.text + ")";
            StrategyGameData.Instance.currentStageId = stageIdInputField.text;
            FightSceneManager.Instance.InitForTest();
        }
        else
        {
            stageIdInputField.text = "不存在";
        }
    }

    public void ChangeGold()
    {
        // int.Parse throws FormatException on empty or non-numeric text and OverflowException for
        // values outside the int range.
        StrategyGameData.Instance.profile.Gold = int.Parse(goldInputField.text);
    }

    public void ChangeDiamond()
    {
        StrategyGameData.Instance.profile.Diamond = int.Parse(diamondInputField.text);
    }


    public void ToggleLine()
    {
        // The first slider's active state decides for all of them, so sliders in mixed states all
        // end up opposite to slider 0.
        if(groundSliders[0].gameObject.activeSelf)
        {
            for (int i = 0; i < groundSliders.Length; i++)
            {
                groundSliders[i].gameObject.SetActive(false);
            }
        }
        else if (!groundSliders[0].gameObject.activeSelf)
        {
            for (int i = 0; i < groundSliders.Length; i++)
            {
                groundSliders[i].gameObject.SetActive(true); 
            }
        }
        
    }

    public void KillAllPlayer()
    {
        FightSceneManager.Instance.KillAllPlayer();
    }

    public void KillAllOpponent()
    {
        FightSceneManager.Instance.KillAllOpponent();
    }

    /// <summary>
    /// Phase of the slider animation, reset in InitOnce and advanced in Update.
    /// </summary>
    float value;
    private void OnGUI()
    {
		// Application.targetFrameRate is the requested frame rate, not a measured one.
		GUI.Label(new Rect(0, 0, 200, 100), Application.targetFrameRate + "");

    }
}
