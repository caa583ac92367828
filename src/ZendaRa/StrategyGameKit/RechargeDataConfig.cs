/*
 * Init indexes the recharge entries by id for direct lookup; ToDictionary throws if two entries
 * share an id.
 */
using System.Collections.Generic;
using System.Linq;
namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class RechargeDataConfig
    {
        public List<RechargeData> rechargeDataList;
        public Dictionary<string, RechargeData> rechargeDataDictionary;
        public void Init()
        {
            rechargeDataDictionary = rechargeDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
