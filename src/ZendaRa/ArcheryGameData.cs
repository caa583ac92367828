/*
 * A data asset that sets itself as the static Instance in Init and holds a serializable array of
 * shared UI sprites.
 */
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Shared UI art.
    /// </summary>
    public class ArcheryGameData : XJScriptableObject
    {
        public static ArcheryGameData Instance;

        public SpriteArray UISpriteArray;

        public override void Init()
        {
            Instance = this;
        }
    }

    [System.Serializable]
    public class SpriteArray
    {
        public Sprite[] mySprites;
    }
}
