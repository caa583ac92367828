/*
 * Holds one character row and, once Init runs, the row's per-level grow rows taken from the grow
 * table by Id followed by a level number. Init must run before Clone, because Clone copies
 * growList and a null list would throw. Clone gives each copy its own list.
 */
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the character table: bases, the hero, allies and opponents.
    /// </summary>
    [System.Serializable]
    public class CharacterData : ZendaRaObject
    {
        public string Id;
        public CharacterType selfType;
        public int Level;
        public int hp;
        public int attack;
        public float attackRange;
        public float attackInterval;
        public float speed;
        /// <summary>
        /// 召唤消耗的能量
        /// </summary>
        public int cost;
        /// <summary>
        /// 死亡时提供的能量
        /// </summary>
        public int mpProvide;
        public string prefabPath;
        public string dropPackageId;
        [System.NonSerialized]
        public List<CharacterGrowData> growList;

        public CharacterData()
        {
            objectType = ZendaRaObjectType.CHARACTER;
        }

        /// <summary>
        /// Fills growList from the grow table, level 1 upward.
        /// </summary>
        public override void Init()
        {
            growList = new List<CharacterGrowData>();
            var growDictionary = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary;
            CharacterGrowData growData;
            // Level numbers are appended to Id, so Id "A" looks up "A1", "A2" and so on. The loop
            // stops at the first missing level, so rows after a gap are never added.
            while (growDictionary.TryGetValue(Id + (growList.Count + 1), out growData))
            {
                growList.Add(growData);
            }
        }

        public CharacterData Clone()
        {
            var clone = (CharacterData)MemberwiseClone();
            // The new list lets a clone change its own growList without touching this one. The
            // grow rows themselves are still shared.
            clone.growList = new List<CharacterGrowData>(growList);
            return clone;
        }
    }
}
