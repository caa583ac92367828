/*
 * Init indexes the serialized NPC entries by id into npcDataDictionary; a duplicate id makes
 * ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class NPCConfig
    {
        [HideInInspector]
        public Dictionary<string, NPCData> npcDataDictionary;
        public List<NPCData> npcDataList;
        public void Init()
        {
            npcDataDictionary = npcDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
