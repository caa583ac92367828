using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The hero's arrow: leaves at its projectile row's degree, falls by gravity times the row's
    /// gravityScale, turns along its path, hurts the first opponent it reaches and is gone on the
    /// ground or past the row's distance.
    /// </summary>
    public class Arrow : MonoBehaviour
    {
        private ProjectileData data;
        private Vector2 velocity;
        private Vector3 startPosition;
        private int attack;

        public void Shoot(ProjectileData projectileData, float speed, int attack)
        {
            // 每支箭有自己的一份数据，ChangeDegreeAndRotation 会改写 degree
            data = projectileData.Clone();
            this.attack = attack;
            startPosition = transform.position;
            float radian = data.degree * Mathf.PI / 180;
            velocity = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian)) * speed;
            transform.rotation = Quaternion.Euler(0, 0, data.degree);
        }

        void Update()
        {
            Vector3 lastPosition = transform.position;
            velocity += Physics2D.gravity * data.gravityScale * TimeManager.FrameTime;
            transform.position = lastPosition + (Vector3)(velocity * TimeManager.FrameTime);
            data.ChangeDegreeAndRotation(lastPosition, transform.position);
            transform.rotation = Quaternion.Euler(0, 0, data.degree);

            foreach (var opponent in CharacterLoader.Instance.OpponentTeamList)
            {
                // 基地没有受击盒子
                if (opponent.HurtBox != null && opponent.HurtBox.Contains(transform.position))
                {
                    opponent.Hurt(attack);
                    Destroy(gameObject);
                    return;
                }
            }
            if (transform.position.y <= Character.GROUND_Y || Vector3.Distance(startPosition, transform.position) > data.distance)
            {
                Destroy(gameObject);
            }
        }
    }
}
