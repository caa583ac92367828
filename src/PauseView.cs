/*
 * Pause menu pushed during a fight: entering it pauses time through TimeManager, and leaving it
 * resumes time and destroys its game object. InitOnce first looks up the buttons and texts and
 * sets their labels and on or off icons, and only then registers click handlers on the buttons
 * found in that step. Music and sound buttons flip the AudioManager flags and redraw themselves;
 * close and continue pop the context; exit pushes a CommonTipContext in endless mode or returns to
 * the home scene in normal mode.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class PauseContext : BaseContext
{
    /// <summary>
    /// Resolves the UI type registered under the name PauseView.
    /// </summary>
    public PauseContext()
        : base(Singleton<UIManager>.Instance.GetUIType("PauseView"))
    {
    }
}


public class PauseView : BaseView
{
    Button music;
    Button sound;
    Button exit;
    Button close;
    Button Continue;
    
    Text musicText;
    Text soundText;
    Text quitGame;
    Text title;
    Text resume;

    public override void InitOnce()
    {
        base.InitOnce();
        Init();
        Regist();
    }

    public override void OnEnter(BaseContext context)
    {
        // Time is paused before the base entry step runs.
        TimeManager.Instance.Pause(true);

        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        // The object is destroyed after time resumes, so none of this view's references or
        // listeners stay around after exit.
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

    void OnClickMusic()
    {
        // Flips the flag first so that the refresh below draws the new state, then plays the click
        // tone.
        AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
        RefreshMusicButton();
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
    }

    void OnClickSound()
    {
        AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
        RefreshSoundButton();
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
    }

    void OnClickClose()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickExit()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);

        // Endless mode shows a tip with key 1037 instead of leaving straight away; a mode other
        // than Endless or Normal does nothing here.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
        {
            Singleton<ContextManager>.Instance.Push(new CommonTipContext("1037", false, true, false));
        }
        else if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            // Normal mode loads the home scene, sets which mode the home scene starts in, and
            // unpauses time itself.
            SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
            HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.ChooseModeView;
            TimeManager.Instance.UnPause(true);
        }
    }

    void OnclickContinue()
    {
        // Pops like OnClickClose but without playing the click tone.
        Singleton<ContextManager>.Instance.Pop();
    }

    void Init()
    {
        music = transform.Find("box_2/Button_music").GetComponent<Button>();
        sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
        close = transform.Find("box_2/Button_close").GetComponent<Button>();
        // The exit button lives at the Button_suggestion path.
        exit = transform.Find("box_2/Button_suggestion").GetComponent<Button>();

        musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();
        soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();
        quitGame = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();
        title = transform.Find("box_2/title").GetComponent<Text>();
        resume = transform.Find("box_2/Button_continue/Text").GetComponent<Text>();

        Continue = transform.Find("box_2/Button_continue").GetComponent<Button>();

        // Draws the current music and sound state once at setup; later changes are redrawn by the
        // click handlers.
        RefreshMusicButton();
        RefreshSoundButton();

        quitGame.text = LTLocalization.GetText("1023");
        title.text = LTLocalization.GetText("1025");
        resume.text = LTLocalization.GetText("1024");


    }

    /// <summary>
    /// Looks the on and off icons up by path on every call and shows exactly one of them, together
    /// with the matching localized label.
    /// </summary>
    public void RefreshMusicButton()
    {

        if (AudioManager.Instance.MusicStatus)
        {
            musicText.text = LTLocalization.GetText("1001");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(false);
        }
        else
        {
            musicText.text = LTLocalization.GetText("1002");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(true);
        }
    }

    public void RefreshSoundButton()
    {
        if (AudioManager.Instance.SoundStatus)
        {
            soundText.text = LTLocalization.GetText("1031");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(false);
        }
        else
        {
            soundText.text = LTLocalization.GetText("1032");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Must run after Init, which assigns these buttons; InitOnce keeps that order.
    /// </summary>
    void Regist()
    {
        music.onClick.AddListener(OnClickMusic);
        sound.onClick.AddListener(OnClickSound);
        exit.onClick.AddListener(OnClickExit);
        close.onClick.AddListener(OnClickClose);
        Continue.onClick.AddListener(OnclickContinue);
    }
}
