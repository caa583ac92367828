
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the character damage table.
    /// </summary>
    [System.Serializable]
    public class CharacterDamageData
    {

    }
}
