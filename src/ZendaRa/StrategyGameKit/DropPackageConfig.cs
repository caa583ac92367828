/*
 * Init builds the id lookup for drop package entries from the serialized list; ToDictionary
 * rejects two packages with the same id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace ZendaRa.StrategyGameKit {
    [System.Serializable]
    public class DropPackageConfig{
        
        public List<DropPackageData> dropPackageDataList;
        public Dictionary<string, DropPackageData> dropPackageDataDictionary;
        public void Init()
        {
            dropPackageDataDictionary = dropPackageDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
