/*
 * End-of-game summary screen. InitOnce finds the quit button and three result text fields and
 * wires the quit handler, while the context hooks only forward to the base class. Quitting plays
 * the click tone and loads the home scene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class SummaryView :  BaseView
{
    Button buttonQuit;
    Text textKill;
    Text textBestScore;
    Text textCoinNum;
    public SummaryView()
    {
    }

    public override void InitOnce()
    {
        base.InitOnce();
        buttonQuit = transform.Find("BG/ButtonQuit").GetComponent<Button>();
        textKill = transform.Find("BG/KillNumber/Text").GetComponent<Text>();
        textBestScore = transform.Find("BG/BestScore/Text").GetComponent<Text>();
        textCoinNum = transform.Find("BG/Coin/CoinNum").GetComponent<Text>();
        buttonQuit.onClick.AddListener(OnClickButtonQuit);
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

    private void OnClickButtonQuit()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // A scene change only; no profile or time state is touched here.
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
    }
}
