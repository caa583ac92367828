using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the buff table, found by id in AttackDataConfig.buffDataDictionary.
    /// </summary>
    [System.Serializable]
    public class BuffData
    {
        public string id;

        public BuffType buffType;

        /// <summary>
        /// 持续时间
        /// </summary>
        public float duration;

        /// <summary>
        /// 值。具体类型，具体对待
        /// </summary>
        public float value;

        /// <summary>
        /// 作用时间间隔
        /// </summary>
        public float interval;

        /// <summary>
        /// 特效ID
        /// </summary>
        public ParticleType effectId;

        /// <summary>
        /// 暂定（技能等级）
        /// </summary>
        public int skillLevel;
    }
}
