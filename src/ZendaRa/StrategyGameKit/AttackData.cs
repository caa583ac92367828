
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the attack table.
    /// </summary>
    [System.Serializable]
    public class AttackData
    {
        public string id;
    }
}
