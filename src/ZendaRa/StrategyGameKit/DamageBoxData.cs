using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the damage-area table, found by id in AttackDataConfig.damageBoxDataDictionary.
    /// </summary>
    [System.Serializable]
    public class DamageBoxData
    {
        /// <summary>
        /// 数据ID。
        /// </summary>
        public string id;

        /// <summary>
        /// 伤害比率
        /// </summary>
        public float damageRate;

        /// <summary>
        /// 可攻击目标类型
        /// </summary>
        public AttackTargetType attackTargetType;

        /// <summary>
        /// 可攻击队伍类型
        /// </summary>
        public AttackTeamType attackTeamType;

        /// <summary>
        /// 攻击次数类型
        /// </summary>
        public AttackCountType attackCountType;

        /// <summary>
        /// 盒子的类型，比如星星，方块
        /// </summary>
        public BoxType boxType;

        /// <summary>
        /// 表示伤害区域的中心点，比如子弹的位置。
        /// </summary>
        public Vector3 offset;

        /// <summary>
        /// 检测范围。
        /// </summary>
        public Vector2 boxSize;

        /// <summary>
        /// 命中的时候，就引起的特效
        /// </summary>
        public ParticleType effectId;

        /// <summary>
        /// 该粒子效果的偏移类型，默认是与伤害范围的大小有关
        /// </summary>
        public OffsetType particleOffsetType;

        /// <summary>
        /// 命中后产生的粒子效果偏移
        /// </summary>
        public Vector2 particleOffset;

        /// <summary>
        /// 命中后粒子效果延迟时间
        /// </summary>
        public float effectDelayTime;

        /// <summary>
        /// 延迟时间，比如长矛刺击。
        /// </summary>
        public float delayTime;

        /// <summary>
        /// 攻击判定持续的时间，0 表示瞬间结束。
        /// </summary>
        public float duration;

        /// <summary>
        /// 盒子开始检测，父物体位移效果开始时间，一般情况不使用，大招的时候使用
        /// </summary>
        public float parentShiftTime;

        /// <summary>
        /// 盒子开始检测，父物体会产生一个滑步的效果，这个效果的大小和方向
        /// </summary>
        public float parentShift;

        /// <summary>
        /// 当对方是一个处于空中的角色的时候，是否能被击飞
        /// </summary>
        public bool canBlastUp;

        /// <summary>
        /// 当击飞发生的时候，击飞的高度
        /// </summary>
        public float blastUpHeigh;

        /// <summary>
        /// 当击打到敌人的时候，敌人的位移效果开始时间
        /// </summary>
        public float targetShiftTime;

        /// <summary>
        /// 当击打敌人的时候，使其产生一个滑步的效果，这个效果的大小和方向
        /// </summary>
        public float targetShift;

        /// <summary>
        /// 当击打敌人的时候，使其暂留一会儿的时间
        /// </summary>
        public float targetHoldDuration;

        /// <summary>
        /// 当击打敌人的时候，敌人身上产生的粒子效果
        /// </summary>
        public ParticleType targetEffectId;

        /// <summary>
        /// 被击打敌人身上产生的Buff
        /// </summary>
        public string buffId;

        /// <summary>
        /// 色调
        /// </summary>
        public ToneType toneId;
    }
}
