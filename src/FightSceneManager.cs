/*
 * Runs a fight scene. Start calls Init at once, or, in the FightScene_Test scene, creates the
 * framework prefab and calls Init only when its load reports success. Init picks the normal or
 * endless layout under BGRoot, sets up both bases with their blood panels, the starting MP, the
 * player, camera, UI contexts and backgrounds, then starts the opponent coroutine. While enabled,
 * death events drive win, fail and MP gain, and bow-draw events show a strength bar that Update
 * fills every frame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightSceneManager : MonoBehaviour
{
    /// <summary>
    /// Counts opponent kills in OnCharacterDead, leaving out bases and the leader. Init resets it
    /// to 0 only in endless mode.
    /// </summary>
    public int EndlessTotalFuck { get; set; }

    private const float START_DELAY_TIME = 0;         //开始之前停顿几秒再召唤敌方
    public const float NEXT_WAVE_WAIT_TIME = 4;      //下一波间隔时间
    private const float FIGHT_DELAY_TIME = 2.5f;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after destruction.
    /// </summary>
    public static FightSceneManager Instance;

    private Coroutine Timecontinue;

    public Vector3 playerBasePosition;

    public Character playerBase;

    public Vector3 enemyBasePosition;

    public Character enemyBase;

    public float GroundLineY;

    public bool GameEnd { get; set; }

    public int CurrentMp { get; set; }

    private CameraMove cameraMove;

    private string stageId;

    private Sprite[] sprites;

    public Character Player { get; set; }

    private Image strenghImg;

    /// <summary>
    /// True between a START_LA_GONG event and an ARCHERY_SHOOT_OUT event. OnStrenghChange caches
    /// strenghImg before setting this, so Update never reads the image before it is found.
    /// </summary>
    private bool allowStrenghChange;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        #region 打包
        if (SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
        {
            var framework = ZendaRaFramework.Create("Prefab/Framework");
            // For the test scene, Init waits for this callback.
            framework.loadEvent = LoadEventSuccess;
        }
        else
        {
            Init();
        }
        #endregion
    }

    private void LoadEventSuccess(LoadEvenetType obj)
    {
        // Only SUCCESS runs Init. A network timeout or any other result leaves the scene
        // uninitialised.
        if (obj == LoadEvenetType.SUCCESS)
        {
            Init();
        }
        else if(obj == LoadEvenetType.NETWORK_TIMEOUT)
        {
          
        }  
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.START_LA_GONG, OnStrenghChange);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.ARCHERY_SHOOT_OUT, OnStrenghHide);
        AudioManager.Instance.PlayMusic(MusicType.fightbg);
    }

    private void OnDisable()
    {
        // Besides undoing OnEnable's three listeners and music, disabling requests an interstitial
        // ad for the mid-game position.
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.START_LA_GONG, OnStrenghChange);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.ARCHERY_SHOOT_OUT, OnStrenghHide);
        AudioManager.Instance.StopMusic();
    }

    private void Init()
    {
        Resources.UnloadUnusedAssets();
        GameObject ChooseTypeGO;
        // Child 0 of BGRoot holds the normal-mode layout and child 1 holds the layout for every
        // other mode. Both bases and their BloodPanels are then found by name inside the chosen
        // child.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            ChooseTypeGO = GameObject.FindWithTag("BGRoot").transform.GetChild(0).gameObject;
        }
        else {
            ChooseTypeGO = GameObject.FindWithTag("BGRoot").transform.GetChild(1).gameObject;
            EndlessTotalFuck = 0;
        }
        playerBase = ChooseTypeGO.transform.Find("PlayerBase").GetComponent<Character>();
        playerBasePosition = ChooseTypeGO.transform.Find("PlayerBase").transform.position;
        enemyBase = ChooseTypeGO.transform.Find("EnemyBase").GetComponent<Character>();
        enemyBasePosition = ChooseTypeGO.transform.Find("EnemyBase").transform.position;
        GroundLineY = -1.6f;
        var characterLoader = GetComponent<CharacterLoader>();
        characterLoader.Init(StrategyGameData.Instance.currentStageId);
        var baseData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"];
        baseData.selfType = CharacterType.Base;
        // Level 0 keeps the config hp, and level n reads growList[n - 1]: level 3 takes
        // growList[2].hp.
        if (baseData.Level == 0)
        {
            baseData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].hp;
        }
        else
        {
            baseData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].growList[baseData.Level - 1].hp;
        }
        playerBase.Initialize(TeamType.Player, baseData, CharacterState.IDLE);
        // The panel starts full, with current and max both set to MaxBlood as read after
        // Initialize.
        ChooseTypeGO.transform.Find("PlayerBase").GetComponent<BloodPanel>().Init(playerBase, playerBase.MaxBlood, playerBase.MaxBlood);
        playerBase.CurrentHorizontalDirection = Direction.Right;
        // The enemy base starts from a Clone of the player base data, then takes its hp from the
        // current stage's statueHp instead of the level table.
        var enemyBaseData = baseData.Clone();
        enemyBaseData.selfType = CharacterType.Base;
        enemyBaseData.hp = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[StrategyGameData.Instance.currentStageId].statueHp;
        enemyBase.Initialize(TeamType.Opponent, enemyBaseData, CharacterState.IDLE);
        ChooseTypeGO.transform.Find("EnemyBase").GetComponent<BloodPanel>().Init(enemyBase, enemyBase.MaxBlood, enemyBase.MaxBlood);
        enemyBase.CurrentHorizontalDirection = Direction.Right;
        // Normal mode takes starting MP from the stage and endless mode from the global config.
        // Any other mode leaves CurrentMp as it was.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            CurrentMp = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[StrategyGameData.Instance.currentStageId].initEnergy;
        }
        if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
        {
            CurrentMp = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["114"].value;
        }
        characterLoader.PlayerTeamList.Add(playerBase);
        characterLoader.OpponentTeamList.Add(enemyBase);
        // The player spawns at x -3.4 on the character ground height and becomes the camera's
        // follow target.
        var player = characterLoader.GeneratePlayer(new Vector3(-3.4f, Character.GROUND_Y, 0));
        this.Player = player;
        StartCameraMove(player.transform);
        Singleton<UIManager>.Instance.Init();
        Singleton<ContextManager>.Instance.Init();
        // The test scene pushes the test context in place of the fight view.
        if (SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
        {
            Singleton<ContextManager>.Instance.Push(new FightTestContext());
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new FightViewContext());
        }

        #region 加背景
        // Normal mode shows BG1 under BGRoot and one of BG1 or BG2 under BGRoot1. Other modes show
        // BG2 under BGRoot and only BG0 under BGRoot1.
        if(StrategyGameData.Instance.currentGameMode == GameMode.Normal)
        {
            GameObject.FindWithTag("BGRoot").transform.Find("BG1").gameObject.SetActive(true);
            GameObject.FindWithTag("BGRoot").transform.Find("BG2").gameObject.SetActive(false);

            Transform bgRoot1 = GameObject.Find("BGRoot1").transform;
            bgRoot1.Find("BG0").gameObject.SetActive(false);
            // With int arguments the upper bound is excluded, so this returns 0 or 1, each with
            // equal chance.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                bgRoot1.Find("BG1").gameObject.SetActive(true);
                bgRoot1.Find("BG2").gameObject.SetActive(false);
            }
            else
            {
                bgRoot1.Find("BG1").gameObject.SetActive(false);
                bgRoot1.Find("BG2").gameObject.SetActive(true);
            }
        }
        else
        {
            GameObject.FindWithTag("BGRoot").transform.Find("BG2").gameObject.SetActive(true);
            GameObject.FindWithTag("BGRoot").transform.Find("BG1").gameObject.SetActive(false);
            Transform bgRoot1 = GameObject.Find("BGRoot1").transform;
            bgRoot1.Find("BG0").gameObject.SetActive(true);
            bgRoot1.Find("BG1").gameObject.SetActive(false);
            bgRoot1.Find("BG2").gameObject.SetActive(false);
        }
        #endregion

        // The guide component is added only while PlayerPrefs lacks the GUIDE_IS_OVER key.
        if (!PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER))
            this.gameObject.AddComponent<GuideManager>();

        StartCoroutine(characterLoader.CallOpponent());

        // Clearing GameEnd last means a rerun through InitForTest can post a result again after an
        // earlier win or loss.
        GameEnd = false;
    }
    #region 测试

    /// <summary>
    /// 消灭所有角色并重新开始
    /// </summary>
    public void InitForTest()
    {
        KillAllCharacter();
        // Init runs again 0.5 s later through WaitInit, after the deaths have been started.
        StartCoroutine(WaitInit());
    }    

    /// <summary>
    /// 消灭所有角色
    /// </summary>
    public void KillAllCharacter()
    {
        KillAllPlayer();
        KillAllOpponent();
    }

    public void KillAllPlayer()
    {
        // The loop stops at index 1, so the first entry is never killed, and the leader player is
        // skipped as well.
        var teamCount = CharacterLoader.Instance.PlayerTeamList.Count;
        // From the end down, so each kill's removal leaves the indexes still to come in place.
        for (int i = teamCount - 1; i >= 1; i--)
        {
            if(CharacterLoader.Instance.PlayerTeamList[i].isLeaderPlayer==false)
            {
                CharacterLoader.Instance.PlayerTeamList[i].SwitchToDeathMovement(true);
            }
        }
    }

    public void KillAllOpponent()
    {
        var teamCount = CharacterLoader.Instance.OpponentTeamList.Count;
        for (int i = 1; i < teamCount; i++)
        {
            CharacterLoader.Instance.OpponentTeamList[1].SwitchToDeathMovement(true);
        }
    }


    IEnumerator WaitInit()
    {
        yield return new WaitForSeconds(0.5f);
        Init();
    }
    #endregion

    public void StartCameraMove(Transform target)
    {
        // Looks up CameraMove on Camera.main on every call and switches it to area-follow on the
        // target.
        cameraMove = Camera.main.GetComponent<CameraMove>();
        cameraMove.SetCameraMode(CameraMode.FollowTarget_Area, target);
    }

    IEnumerator FightDelay()
    {
        yield return new WaitForSeconds(FIGHT_DELAY_TIME);
    }

    private void OnStrenghChange(object sender, EventArgs e) {
        // Shows the strength bar on the player's controller canvas and caches its fill Image.
        // While the player has no controller, nothing happens.
        if (Player.PlayerController != null) {
            Player.PlayerController.transform.Find("Canvas/strenghdown").gameObject.SetActive(true);
            strenghImg = Player.PlayerController.transform.Find("Canvas/strenghdown/strenghup").GetComponent<Image>();
            allowStrenghChange = true;
        }
    }

    private void OnStrenghHide(object sender, EventArgs e) {
        if (Player.PlayerController != null) {
            Player.PlayerController.transform.Find("Canvas/strenghdown").gameObject.SetActive(false);
            allowStrenghChange = false;
        }
    }

    private void Update()
    {
        if (allowStrenghChange)
        {
            // The fill mirrors the controller's CurrentSaveProgress on every frame the bar is
            // shown.
            strenghImg.fillAmount = Player.PlayerController.CurrentSaveProgress;
        }
    }

    private void OnCharacterDead(object sender, EventArgs e)
    {
        // Every death event arrives here, with the dead Character as sender.
        var character = (Character)sender;
        if (character.isBase)
        { 
            // Bases are told apart by GameObject name, matching the PlayerBase and EnemyBase
            // children that Init looks up.
            if(character.gameObject.name.Equals("PlayerBase"))
            {
                // The GameEnd flag lets only the first end condition post a result, 1.5 s later.
                // Later base or leader deaths just set the flag again.
                if(!GameEnd)
                {
                    Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_FAIL, this, EventArgs.Empty, this, 1.5f);
                }
                GameEnd = true;
            }
            if (character.gameObject.name.Equals("EnemyBase"))
            {
                if (!GameEnd)
                {
                    Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_WIN, this, EventArgs.Empty, this, 1.5f);
                }
                GameEnd = true;
            }
        }
        else if (character.isLeaderPlayer)
        {
            if (!GameEnd)
            {
                Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_FAIL, this, EventArgs.Empty, this, 1.5f);
            }
            GameEnd = true;
        }
        else if ((character.TeamType == TeamType.Opponent)&& (character!=null))
        {
            // Each opponent kill adds its MpProvide to CurrentMp and one to EndlessTotalFuck.
            CurrentMp += character.MpProvide;
            EndlessTotalFuck++;
        }
        // Counts every death, bases included, and unloads unused assets on the 100th, the 200th
        // and so on.
        killCount++;
        if(killCount %100 == 0)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    private void SaveData(bool win)
    {
    }

    private void SynchronousData()
    {
    }
    /// <summary>
    /// Starts at 0 for each instance, and Init never resets it.
    /// </summary>
    private int killCount;
}
