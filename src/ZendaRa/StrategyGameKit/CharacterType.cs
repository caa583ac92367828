namespace ZendaRa.StrategyGameKit
{
    // 角色类型
    public enum CharacterType
    {
        /// <summary>
        /// Hero is moved by PlayerController, Base never moves or attacks, and Soldier fights on
        /// its own.
        /// </summary>
        Soldier,
        Hero,
        Base,
    }
}
