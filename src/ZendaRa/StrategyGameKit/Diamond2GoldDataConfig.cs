/*
 * Init indexes the diamond-to-gold entries by id; the dictionary is not built before Init runs,
 * and duplicate ids make ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class Diamond2GoldDataConfig {
        public List<Diamond2GoldData> diamond2GoldDataList;
        public Dictionary<string, Diamond2GoldData> diamond2GoldDataDictionary;
        public void Init()
        {
            diamond2GoldDataDictionary = diamond2GoldDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }   
}
