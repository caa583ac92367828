/*
 * Init turns the serialized aiList into aiDictionary keyed by each entry's id; ToDictionary throws
 * if two entries share an id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class AIConfig
    {
        public List<AIData> aiList;
        public Dictionary<string, AIData> aiDictionary;
        public void Init()
        {
            aiDictionary = aiList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
