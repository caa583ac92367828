
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A character's stats at one level, keyed by characterId + level.
    /// </summary>
    [System.Serializable]
    public class CharacterGrowData : ZendaRaObject
    {
        public string characterId;
        public int level;
        public int hp;

        public CharacterGrowData()
        {
            objectType = ZendaRaObjectType.CHARACTERGROW;
        }
    }
}
