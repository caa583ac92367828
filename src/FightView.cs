/*
 * Drives the in-battle HUD: on entering it shows either the normal or the endless panel according
 * to the current game mode, spawns one combat player item per fight candidate in reversed order,
 * and fills in the energy, gold, diamond and kill text. While enabled it publishes itself through
 * Instance and listens to game events, refreshing text when resources change and pushing a result
 * context on a win or a failure. Each frame it checks touches against two circle colliders and
 * forwards left or right movement to the player's controller. OnEnter and Update rely on
 * references that only InitOnce assigns.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightView : BaseView
{
    /// <summary>
    /// Points at the enabled view; OnDisable sets it back to null, so code reading it after the
    /// view is disabled gets null.
    /// </summary>
    public static FightView Instance;

    Button pauseBtn;
    Button moveLeftBtn;
    Button moveRightBtn;

    /// <summary>
    /// Assigned in OnEnter to the fight candidate config's own list object, not a copy; this view
    /// never reorders it.
    /// </summary>
    [HideInInspector]
    public List<string> fightCandidateList;

    GameObject normalObj;
    GameObject endlessObj;

    Text energyText;
    Text endlessEnergyText;
    Text endlessGoldText;
    Text endlessDiamondText;
    Text endlessKillEnemyCount;



    /// <summary>
    /// Hit areas for the move buttons, tested against touch positions in Update rather than through
    /// button click events.
    /// </summary>
    CircleCollider2D leftMoveCollider;
    CircleCollider2D rightMoveCollider;

    Transform parentTran;

    /// <summary>
    /// Rebuilt in OnEnter as a reversed copy of fightCandidateList, so reversing it leaves the
    /// config list untouched.
    /// </summary>
    [HideInInspector]
    public List<string> combatPlayerList;

    /// <summary>
    /// Recomputed from scratch each frame in Update; they only carry state from the touch loop to
    /// the move calls.
    /// </summary>
    private bool hasFingerOnLeftButton = false;
    private bool hasFingerOnRightButton = false;

    /// <summary>
    /// Each listener added here is removed in OnDisable; the two lists must stay in step, or a
    /// handler stays registered on a disabled view.
    /// </summary>
    void OnEnable()
    {
        Instance = this;
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, OnGameFail);

        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_DIAMOND, OnDiamondChange);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_GOLD, OnGoldChange);

        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_ENERGY, OnEnergyChange);
    }

    void OnDisable()
    {
        Instance = null;
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_FAIL, OnGameFail);

        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_DIAMOND, OnDiamondChange);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_GOLD, OnGoldChange);

        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_ENERGY, OnEnergyChange);
    }

    /// <summary>
    /// Looks children up by fixed paths; Transform.Find returns null for a missing path and the
    /// GetComponent call that follows then throws, so renaming a child in the prefab breaks this
    /// method.
    /// </summary>
    public override void InitOnce()
    {
        parentTran = transform.Find("box_combat");

        pauseBtn = transform.Find("Button_stop").GetComponent<Button>();
        moveLeftBtn = transform.Find("left_move").GetComponent<Button>();
        moveRightBtn = transform.Find("right_move").GetComponent<Button>();
        leftMoveCollider = transform.Find("left_move/Collider").GetComponent<CircleCollider2D>();
        rightMoveCollider = transform.Find("right_move/Collider").GetComponent<CircleCollider2D>();

        normalObj = transform.Find("normal").gameObject;
        endlessObj = transform.Find("endless").gameObject;

        energyText = transform.Find("normal/box_energy/Text").GetComponent<Text>();
        endlessEnergyText = transform.Find("endless/box_energy/Text").GetComponent<Text>();
        endlessGoldText = transform.Find("endless/box_gold/Text").GetComponent<Text>();
        endlessDiamondText = transform.Find("endless/box_diamond/Text").GetComponent<Text>();
        endlessKillEnemyCount = transform.Find("endless/killEnemyCount").GetComponent<Text>();

        // Only the pause button gets a click listener here; movement comes from the touch checks
        // in Update.
        pauseBtn.onClick.AddListener(OnClickButtonPause);
    }

    private void OnClickButtonPause()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        // The pushed PauseContext opens PauseView, which pauses time when it is entered.
        Singleton<ContextManager>.Instance.Push(new PauseContext());
    }

    void LeftMove(int status)
    {
        FightSceneManager.Instance.Player.PlayerController.LeftMove(status);
    }

    void RightMove(int status)
    {
        FightSceneManager.Instance.Player.PlayerController.RightMove(status);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        // A fresh list on each entry, so an order built on an earlier entry never carries over.
        combatPlayerList = new List<string>();

        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            normalObj.SetActive(true);
            endlessObj.SetActive(false);
        }
        else
        {
            normalObj.SetActive(false);
            endlessObj.SetActive(true);
        }

        // Loaded once and instantiated once per candidate below.
        string prefabPath = "View/Common/combat_player";
        GameObject go = Resources.Load(prefabPath) as GameObject;

        fightCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;

        //英雄列表。上是下方，需要倒序
        for (int i = 0; i < fightCandidateList.Count; i++)
        {
            combatPlayerList.Add(fightCandidateList[i]);
        }

        //倒序
        for (int i = 0; i < combatPlayerList.Count / 2; i++)
        {
            //Swap
            string tempId = combatPlayerList[i];
            // Swaps index i with its mirror Count-1-i for the first Count/2 indices: for [a, b, c]
            // one swap gives [c, b, a], and the middle entry of an odd-length list stays where it
            // is.
            combatPlayerList[i] = combatPlayerList[combatPlayerList.Count - 1 - i];
            combatPlayerList[combatPlayerList.Count - 1 - i] = tempId;
        }

        for (int i = 0; i < combatPlayerList.Count; i++)
        {
            // Each item is parented to box_combat, has its scale reset to one after SetParent, and
            // is initialised with its index i in the reversed list.
            GameObject tempGo = GameObject.Instantiate(go);
            tempGo.transform.SetParent(parentTran);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.GetComponent<CombatPlayerItem>().Init(i);
        }

        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            energyText.text = FightSceneManager.Instance.CurrentMp + "";
        }
        else
        {
            // Endless mode also fills gold, diamond and kill text from the current totals, because
            // the change events only report later changes.
            endlessEnergyText.text = FightSceneManager.Instance.CurrentMp + "";
            endlessGoldText.text = DropPackManager.Instance.GetTotalGold() + "";
            endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond() + "";
            // Label from localization key 16 followed by the value of EndlessTotalFuck; Update
            // rewrites the same text every frame.
            endlessKillEnemyCount.text = LTLocalization.GetText("16") + ":   " + FightSceneManager.Instance.EndlessTotalFuck;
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

    private void OnDiamondChange(object sender, System.EventArgs e)
    {
        // Writes the endless diamond text in either mode, even when the endless panel is inactive.
        endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond() + "";
    }

    private void OnGoldChange(object sender, System.EventArgs e)
    {
        endlessGoldText.text = DropPackManager.Instance.GetTotalGold() + "";
    }

    private void OnEnergyChange(object sender, System.EventArgs e)
    {
        // Chooses the label for the current mode, because the normal and endless panels each have
        // their own energy text.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            energyText.text = FightSceneManager.Instance.CurrentMp + "";
        }
        else
        {
            endlessEnergyText.text = FightSceneManager.Instance.CurrentMp + "";
        }
    }

    private void OnCharacterDead(object sender, System.EventArgs e)
    {
        // Reposts CHANGE_ENERGY, which this view also listens for, so a character's death leads to
        // OnEnergyChange refreshing the energy text.
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_ENERGY, this, System.EventArgs.Empty);
    }

    void Update()
    {
        endlessKillEnemyCount.text = LTLocalization.GetText("16") + ":   " + FightSceneManager.Instance.EndlessTotalFuck;

        hasFingerOnLeftButton = false;
        hasFingerOnRightButton = false;
        // A touch marks a side as held when its screen position, converted by the main camera,
        // lies inside that side's collider.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (leftMoveCollider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position)))
            {
                hasFingerOnLeftButton = true;
            }

            if (rightMoveCollider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position)))
            {
                hasFingerOnRightButton = true;
            }
        }

        // Left wins when both sides are held; with neither side held RightMove(1) is sent, so the
        // controller gets a call on every frame, with or without input.
        if (hasFingerOnLeftButton)
        {
            LeftMove(0);
        }
        else if (hasFingerOnRightButton)
        {
            RightMove(0);
        }
        else
        {
            RightMove(1);
        }
    }

    private void OnGameWin(object sender, System.EventArgs e)
    {
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            Singleton<ContextManager>.Instance.Push(new WinContext());
        }
        else
        {
            //本模式下不会输也不会赢
        }

    }

    private void OnBaseAttack(object sender, System.EventArgs e)
    {
    }

    private void OnGameFail(object sender, System.EventArgs e)
    {
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            // In normal mode a failure opens SummaryContext, which resolves to the FailView UI
            // type; in endless mode it opens StatsContext instead.
            Singleton<ContextManager>.Instance.Push(new SummaryContext());
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new StatsContext());
        }

    }

}
