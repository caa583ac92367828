/*
 * Weapon entries come from the serialized list, and Init builds the id-keyed dictionary, hidden
 * from the Inspector; ToDictionary throws on a duplicate id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class WeaponConfig
    {
        [HideInInspector]
        public Dictionary<string, WeaponData> weaponDataDictionary;
        public List<WeaponData> weaponDataList;
        public void Init()
        {
            weaponDataDictionary = weaponDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
