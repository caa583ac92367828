
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A diamond pack of the shop; rechargeId is the store's product id.
    /// </summary>
    [System.Serializable]
    public class RechargeData
    {
        public string id;
        public string rechargeId;
        public int diamondCount;
    }
}
