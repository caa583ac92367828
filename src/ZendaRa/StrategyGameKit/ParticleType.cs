namespace ZendaRa.StrategyGameKit
{
    // 特效ID
    public enum ParticleType
    {
        /// <summary>
        /// NULL is 0, the default of an unset field of this type.
        /// </summary>
        NULL,
    }

    // 攻击次数类型
    public enum AttackCountType
    {
        /// <summary>
        /// Once is 0, the default of an unset field of this type.
        /// </summary>
        Once,
    }
}
