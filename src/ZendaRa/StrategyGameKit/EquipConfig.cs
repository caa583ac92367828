/*
 * Equip entries come from the serialized list, and Init indexes them by id into a dictionary
 * hidden from the Inspector, throwing on a duplicate id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class EquipConfig
    {
        [HideInInspector]
        public Dictionary<string, EquipData> equipDataDictionary;
        public List<EquipData> equipDataList;
        public void Init()
        {
            equipDataDictionary = equipDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
