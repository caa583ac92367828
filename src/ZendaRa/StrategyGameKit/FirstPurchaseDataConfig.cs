/*
 * Init indexes the serialized first purchase entries by id for direct lookup; ToDictionary throws
 * on a duplicate id.
 */
using System.Collections.Generic;
using System.Linq;
namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class FirstPurchaseDataConfig
    {
        public List<FirstPurchaseData> FirstPurchaseDataList;
        public Dictionary<string, FirstPurchaseData> FirstPurchaseDataDictionary;
        public void Init()
        {
            FirstPurchaseDataDictionary = FirstPurchaseDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
