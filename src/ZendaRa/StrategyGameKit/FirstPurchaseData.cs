
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An offer of the first-purchase screen.
    /// </summary>
    [System.Serializable]
    public class FirstPurchaseData
    {
        public string id;
        public string iapProductId;
        public int diamondCount;
    }
}
