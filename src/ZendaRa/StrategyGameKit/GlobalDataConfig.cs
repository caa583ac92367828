/*
 * Global constants arrive as a serialized list, and Init turns them into a dictionary keyed by id,
 * hidden from the Inspector, which fails on a repeated id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class GlobalDataConfig
    {
        [HideInInspector]
        public Dictionary<string, GlobalData> globalDataDictionary;
        public List<GlobalData> globalDataList;
        public void Init()
        {
            globalDataDictionary = globalDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
