/*
 * Describes one projectile as a serializable record: its path, targeting, collision box, range,
 * speed, launch angle and related effects. ChangeSpeedAndDegree and ChangeDegreeAndRotation
 * overwrite degree, and in the first case also speed, from a start point and an end point. Clone
 * gives a copy that can be adjusted without touching the source.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class ProjectileData
    {
        public string id;
        public PathType pathType;
        public AttackTargetType attackTargetType;
        public AttackTeamType attackTeamType;
        public RotateType rotateType;
        /// <summary>
        /// 穿透方式
        /// </summary>
        public PassThroughType passThroughType;
        /// <summary>
        /// 子弹发射偏移
        /// </summary>
        public Vector3 projectileOffset;
        /// <summary>
        /// 碰撞盒子的类型
        /// </summary>
        public BoxType boxType;
        /// <summary>
        /// 子弹碰撞箱大小，以控制碰撞判定。
        /// </summary>
        public Vector2 projectileBoxSize;

        /// <summary>
        /// 碰撞后产生的粒子效果偏移
        /// </summary>
        public Vector2 particleOffset;

        /// <summary>
        /// 抛物角度
        /// </summary>
        public float degree;
        // 延迟发射
        public float delayTime;
        /// <summary>
        /// 子弹射程（超过射程就销毁消失）
        /// </summary>
        public float distance;
        
        /// <summary>
        /// 子弹移动速度。
        /// </summary>
        public float speed;
        // 子弹资源源路径
        public string resourcePath;
        // 当前子弹命中次数
        public int damageLength;
        // 可能是多骑子弹，包含了多段的伤及判定盒子
        public string damageBoxs;

        /// <summary>
        /// 色调
        /// </summary>
        public ToneType toneId;

        /// <summary>
        /// 子弹开始发射，父物体位移效果开始时间，一般情况不使用，大招的时候使用
        /// </summary>
        public float parentShiftTime;

        /// <summary>
        /// 子弹开始发射，父物体会产生一个滑步的效果，这个效果的大小和方向
        /// </summary>
        public float parentShift;
        /// <summary>
        /// 子弹的重力受影响比例
        /// </summary>
        public float gravityScale;

        /// <summary>
        /// 子弹旋转速度
        /// </summary>
        public float rotationSpeed;

        public string remark;

        /// <summary>
        /// 子弹打中目标敌人，动态计算角度
        /// </summary>
        /// <param name="startPoint">发射子弹的左边起始位置，比如枪口</param>
        /// <param name="endPoint">目标点的位置。确切的说，就是打中敌人的地方，应该是子弹碰撞的时候位置</param>
        /// <param name="BendFactor">弯曲因子，取值范围是（0, 1）子弹向上方的弯曲因子。0.2是比较合适的值</param>
        public void ChangeSpeedAndDegree(Vector3 startPoint, Vector3 endPoint, float BendFactor = 0.2f)
        {
            Vector3 vector = endPoint - startPoint;
            // Vector3.Angle against the vector's own horizontal projection gives its elevation,
            // from 0 to 90 degrees, whether the target is above or below the start.
            float angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
            // The launch angle is raised toward vertical by BendFactor of the remaining gap: with
            // BendFactor 0.2, a level target (0°) launches at 18° and a 45° target at 54°.
            float deltaTheta = (90 - angle) * BendFactor;
            float theta = angle + deltaTheta;
            float yy = (2 * startPoint.y - 2 * endPoint.y) * startPoint.x + (2 * endPoint.y * endPoint.x - 2 * startPoint.y * endPoint.x);
            yy /= (startPoint.x - endPoint.x) * (startPoint.x - endPoint.x);
            yy = Mathf.Abs(yy);
            float criticalTheta = Mathf.Atan(yy) * 180 / Mathf.PI;
            float g = -Physics2D.gravity.y;
            float w = endPoint.x - startPoint.x;
            float h = endPoint.y - startPoint.y;
            float velocityX = 0;
            if (w > 0)
            {
                // Solves y = x·tanθ - g·x²/(2·vx²) at x = w, y = h. The root is real for w ≠ 0
                // while w·tanθ > h, which holds whenever theta exceeds the target's elevation.
                // Example: start (0,0), end (10,0), g 9.81 and theta 18° give vx ≈ 12.29.
                velocityX = Mathf.Sqrt(g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) - 2 * h));
                degree = theta;
            }
            else
            {
                // For a target to the left, the same relation is solved with |w|, which gives a
                // negative horizontal speed and a mirrored degree.
                velocityX = -Mathf.Sqrt(-g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) + 2 * h));
                degree = -theta;
            }
            float velocityY = velocityX * Mathf.Tan(theta * Mathf.PI / 180);
            Vector2 velocity = new Vector2(velocityX, velocityY);
            // Only the magnitude is kept, so the sign of velocityY does not matter; the example
            // above gives about 12.92.
            speed = velocity.magnitude;
        }
        /// <summary>
        /// 箭贴合抛物线运动
        /// </summary>
        public void ChangeDegreeAndRotation(Vector3 startPoint, Vector3 endPoint)
        {
            // degree is the direction from start to end, measured counterclockwise from +X over 0
            // to 360: a point straight below the start gives 270.
            if (endPoint.y < startPoint.y)
                degree = 360 - Vector3.Angle(startPoint - endPoint, Vector3.left);
            else
                degree = Vector3.Angle(startPoint - endPoint, Vector3.left);
        }
        public float recoil;
        public float recoilTime;

        public bool groundRemain;

        public ProjectileData Clone()
        {
            // This is a shallow copy, but every field is a value type or a string, so the copy's
            // degree and speed can change independently of the source.
            return (ProjectileData)MemberwiseClone();
        }
    }

}
