/*
 * Serializable list of object price entries, kept without any lookup index.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class ObjectPriceConfig 
    {
        public List<ObjectPriceData> objectPriceDataList;
    }
}
