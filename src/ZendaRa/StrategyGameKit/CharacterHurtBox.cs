using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 受击盒子: a box of the given size centred on this object; projectiles hurt what they enter.
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour
    {
        public Vector2 size;

        public bool Contains(Vector3 point)
        {
            Vector3 center = transform.position;
            return Mathf.Abs(point.x - center.x) <= size.x / 2 && Mathf.Abs(point.y - center.y) <= size.y / 2;
        }
    }
}
