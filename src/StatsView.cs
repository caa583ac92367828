/*
 * Result screen that FightView opens when an endless game fails: when built it pauses time, fills
 * localized labels, plays a tone, shows the gold and diamond totals and the run's score, and keeps
 * a best score in PlayerPrefs under HighScore. A new best is saved and submitted through
 * PluginManager. Confirming resumes time and loads the home scene; exiting the context also
 * resumes time and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StatsContext : BaseContext
{
    public StatsContext() : base(Singleton<UIManager>.Instance.GetUIType("StatsView")) { }
}

public class StatsView : BaseView
{
    Text txt_title;
    Text txt_scoreTitle;
    Text txt_haha;
    Text txt_score;
    Text txt_thisReward;
    Text txt_diamondReward;
    Text txt_coinReward;
    Text txt_makesure;

    Button btn_makeSure;

    public override void InitOnce()
    {
        base.InitOnce();
        // Time is paused as soon as the view is built, before any element lookup.
        TimeManager.Instance.Pause(true);
        GetElements();
        AddListener();
        Refresh();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        this.gameObject.SetActive(true);
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        Destroy(this.gameObject);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }


    void GetElements()
    {
        txt_title = transform.Find("bg/img_title/txt_title").GetComponent<Text>();
        txt_title.text = LTLocalization.GetText("1026");
        txt_scoreTitle = transform.Find("bg/txt_scoretitle").GetComponent<Text>();
        txt_scoreTitle.text = LTLocalization.GetText("1027");
        txt_haha = transform.Find("bg/txt_scoretitle/txt_haha").GetComponent<Text>();
        txt_haha.text = LTLocalization.GetText("1029");
        txt_score = transform.Find("bg/txt_scoretitle/txt_score").GetComponent<Text>();
        txt_thisReward = transform.Find("bg/img_reward/txt_title").GetComponent<Text>();
        txt_thisReward.text = LTLocalization.GetText("1028");
        txt_diamondReward = transform.Find("bg/img_reward/img_diamond/Text").GetComponent<Text>();
        txt_coinReward = transform.Find("bg/img_reward/img_coin/Text").GetComponent<Text>();
        txt_makesure = transform.Find("bg/btn_makesure/Text").GetComponent<Text>();

        btn_makeSure = transform.Find("bg/btn_makesure").GetComponent<Button>();

        btn_makeSure.gameObject.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("1018");
        // Because the tone plays during lookup, it sounds once each time the view runs InitOnce.
        AudioManager.Instance.PlayTone(ToneType.shengli);
    }

    void AddListener()
    {
        btn_makeSure.onClick.AddListener(OnClickMakeSure);
    }

    void OnClickMakeSure()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // Time resumes before the home scene is loaded.
        TimeManager.Instance.UnPause(true);
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
    }

    void Refresh()
    {
        txt_diamondReward.text = DropPackManager.Instance.GetTotalDiamond() + "";
        txt_coinReward.text = DropPackManager.Instance.GetTotalGold() + "";

        if (!PlayerPrefs.HasKey("HighScore"))
        {
            // Seeds the key with 0 so that the comparison below always has a stored value, even on
            // a first run.
            PlayerPrefs.SetInt("HighScore", 0);
        }

        //看看玩家是不是破纪录了
        int highScore = 0;
        // Strictly greater only: with 120 stored, a run of 150 saves and submits 150, while a run
        // of 120 or 90 keeps 120 and submits nothing.
        if (FightSceneManager.Instance.EndlessTotalFuck > PlayerPrefs.GetInt("HighScore"))
        {
            highScore = FightSceneManager.Instance.EndlessTotalFuck;
            PlayerPrefs.SetInt("HighScore", highScore);

            //上传排行榜
            PluginManager.Instance.SubmitScore(highScore);

            txt_haha.text = LTLocalization.GetText("1029");
        }
        else
        {
            highScore = PlayerPrefs.GetInt("HighScore");
        }
        // Shows this run's own value, not the stored best.
        txt_score.text = FightSceneManager.Instance.EndlessTotalFuck.ToString();
    }
}
