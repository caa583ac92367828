/*
 * Serializable pair of prefab paths for the square and circle collider boxes.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class ColliderBoxConfig
    {
        public string squreBoxPrefabPath;
        public string circleBoxPrefabPath;
    }
}
