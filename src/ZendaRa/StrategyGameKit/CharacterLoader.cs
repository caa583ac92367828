using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Makes the fight's characters: the hero, the allies summoned by the player and the
    /// opponents' waves. Index 0 of each team list is that team's base.
    /// </summary>
    public class CharacterLoader : MonoBehaviour
    {
        public static CharacterLoader Instance;

        /// <summary>
        /// The hero is always made from character id "1".
        /// </summary>
        private const string HERO_ID = "1";

        public Vector3[] groundBornPosition;
        public Vector3[] skyBornPosition;

        public List<Character> PlayerTeamList { get; private set; }
        public List<Character> OpponentTeamList { get; private set; }

        private string stageId;
        /// <summary>
        /// 每次 Init 加一，旧的 CallOpponent 看到变化就停止
        /// </summary>
        private int fightCount;

        void Awake()
        {
            Instance = this;
            PlayerTeamList = new List<Character>();
            OpponentTeamList = new List<Character>();
        }

        /// <summary>
        /// 开始一场战斗: 清掉上一场的角色 (基地除外) 和波次
        /// </summary>
        public void Init(string stageId)
        {
            // Bases are kept alive but removed from the lists. They must be added back at index 0
            // before SummonPlayer or CallOpponent runs.
            foreach (var character in PlayerTeamList)
            {
                if (!character.isBase)
                    Destroy(character.gameObject);
            }
            foreach (var character in OpponentTeamList)
            {
                if (!character.isBase)
                    Destroy(character.gameObject);
            }
            PlayerTeamList.Clear();
            OpponentTeamList.Clear();
            this.stageId = stageId;
            // A running CallOpponent compares its saved count with this one and stops at its next
            // check.
            fightCount++;
        }

        public Character GeneratePlayer(Vector3 position)
        {
            return Create(HERO_ID, TeamType.Player, position);
        }

        /// <summary>
        /// 召唤我方角色 (combat_player 已扣除能量)，在我方基地处出生
        /// </summary>
        public Character SummonPlayer(string characterId)
        {
            // Spawns at the x of the player base (list index 0) and the y of the first ground
            // spawn point (-1.8).
            return Create(characterId, TeamType.Player, new Vector3(PlayerTeamList[0].transform.position.x, groundBornPosition[0].y, 0));
        }

        /// <summary>
        /// 一波接一波召唤敌人: 上一波全部死亡后等待 FightSceneManager.NEXT_WAVE_WAIT_TIME 再召唤下一波；无尽模式循环召唤。
        /// </summary>
        public IEnumerator CallOpponent()
        {
            // Saved so this coroutine can tell whether Init started a new fight.
            int fight = fightCount;
            var waves = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId].waves;
            bool endless = StrategyGameData.Instance.currentGameMode == GameMode.Endless;
            // Endless mode wraps the waves: with 3 waves, i=4 uses waves[1]. An empty wave list
            // ends at once in normal mode and throws DivideByZeroException in endless mode.
            for (int i = 0; endless || i < waves.Count; i++)
            {
                int ground = 0;
                int sky = 0;
                // A wave is a comma-separated id list. Ground and air units keep separate
                // counters: for "a,b,a" with b flying, a spawns at ground[0], b at sky[0], a at
                // ground[1].
                foreach (var id in waves[i % waves.Count].Split(','))
                {
                    var character = Create(id, TeamType.Opponent, groundBornPosition[ground % groundBornPosition.Length]);
                    if (character.State == CharacterState.AIR)
                        character.transform.position = skyBornPosition[sky++ % skyBornPosition.Length];
                    else
                        ground++;
                }
                // Count > 1 because the base stays in the list. This waits until only the base is
                // left, or a new fight starts.
                while (fight == fightCount && OpponentTeamList.Count > 1)
                    yield return null;
                // The wait runs even after the last wave. The fight is checked again once it ends.
                yield return new WaitForSeconds(FightSceneManager.NEXT_WAVE_WAIT_TIME);
                if (fight != fightCount)
                    yield break;
            }
        }

        /// <summary>
        /// The prefab at data.prefabPath must carry Character and BloodPanel.
        /// </summary>
        private Character Create(string characterId, TeamType teamType, Vector3 position)
        {
            var data = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId];
            var go = (GameObject)Instantiate(Resources.Load(data.prefabPath), position, Quaternion.identity);
            var character = go.GetComponent<Character>();
            // 有 AirMovement 的角色在空中状态移动
            var state = data.selfType == CharacterType.Hero ? CharacterState.IDLE : go.GetComponent<AirMovement>() != null ? CharacterState.AIR : CharacterState.WALK;
            character.Initialize(teamType, data, state);
            go.GetComponent<BloodPanel>().Init(character, character.MaxBlood, character.MaxBlood);
            (teamType == TeamType.Player ? PlayerTeamList : OpponentTeamList).Add(character);
            return character;
        }
    }
}
