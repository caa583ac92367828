
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the price table.
    /// </summary>
    [System.Serializable]
    public class ObjectPriceData
    {

    }
}
