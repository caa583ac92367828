/*
 * Victory screen for a finished stage. OnEnter pauses time and advances the saved main mission
 * progress when the stage just won equals that progress. InitOnce fills the texts and credits the
 * stage's gold award once, and the watch-ads button can credit it a second time. Quitting loads
 * the home scene, sets the map view as the home entry mode and unpauses time.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinView : BaseView
{
    ButtonWatchAds doubleRewardBtn;
    Button confirmBtn;
    Text titleText;
    Text describeText;
    Text coinNumberText;
    Text doubleRewardText;
    Text confirmText;
    string currentStageId;
    List<StageData> stageDataList;
    public WinView()
    {
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        TimeManager.Instance.Pause(true);

        //设置成功进度
        string progress = StrategyGameData.Instance.profile.MainMissionProgress;
        // Both ids are parsed as ints, so non-numeric values throw FormatException; the dictionary
        // is still indexed by the progress string.
        int intProgress = int.Parse(progress);
        int intStageId = int.Parse(StrategyGameData.Instance.currentStageId);
        // Progress advances only when the stage won equals the saved progress. Example: progress
        // "3", stage 3 won and nextStageId "4" gives progress "4". Replaying stage 2 leaves it at
        // "3".
        if (intStageId == intProgress)
        {
            // For nextStageId "-1", progress stays on that stage's own id and the ClearanceStage
            // pref is set to 1.
            if (StrategyGameData.Instance.stageDataConfig.stageDataDictionary[progress].nextStageId == "-1")
            {
                StrategyGameData.Instance.profile.MainMissionProgress = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[progress].id;
                PlayerPrefs.SetInt("ClearanceStage", 1);
            }
            else
            {
                StrategyGameData.Instance.profile.MainMissionProgress = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[progress].nextStageId;
            }

        }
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

    public override void InitOnce()
    {
        base.InitOnce();
        doubleRewardBtn = transform.Find("WinViewBG/ButtonWatchADs").GetComponent<ButtonWatchAds>();
        confirmBtn = transform.Find("WinViewBG/ButtonQuit").GetComponent<Button>();
        titleText = transform.Find("WinViewBG/box_title/title").GetComponent<Text>();
        describeText = transform.Find("WinViewBG/bg/Description").GetComponent<Text>();
        coinNumberText = transform.Find("WinViewBG/bg/CoinNum").GetComponent<Text>();
        doubleRewardText = transform.Find("WinViewBG/ButtonWatchADs/Text").GetComponent<Text>();
        confirmText = transform.Find("WinViewBG/ButtonQuit/Text").GetComponent<Text>();

        AudioManager.Instance.PlayTone(ToneType.shengli);
        titleText.text = LTLocalization.GetText("22");
        describeText.text = LTLocalization.GetText("1026");
        confirmText.text = LTLocalization.GetText("1018");
        // The ad button gets key "18" and GetDoubleReward as its callback.
        doubleRewardBtn.Init("18", GetDoubleReward);
        confirmBtn.onClick.AddListener(OnClickQuit);
        currentStageId = StrategyGameData.Instance.currentStageId;
        coinNumberText.text = "+" + StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;
        // First payout of goldAward, credited as soon as InitOnce runs.
        StrategyGameData.Instance.profile.Gold += StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;

    }

    void GetDoubleReward()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // The display doubles but only one more award is added. With an award of 100, it shows
        // "+200" after 100 from InitOnce and 100 here.
        coinNumberText.text = "+" + StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward *2;
        StrategyGameData.Instance.profile.Gold += StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;
        // Disabling the Button component stops further clicks, and its image switches to sprite
        // index 2 of UISpriteArray.
        doubleRewardBtn.GetComponent<Button>().enabled = false;
        doubleRewardBtn.GetComponent<Image>().sprite = ArcheryGameData.Instance.UISpriteArray.mySprites[2];
    }

    void OnClickQuit()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        // This is the only call to UnPause in this view, matching the Pause(true) in OnEnter.
        TimeManager.Instance.UnPause(true);
    }
}
