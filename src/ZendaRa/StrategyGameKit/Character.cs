/*
 * Drives each fighter from the data given to Initialize: hit points, energy provided, facing by
 * team, and its Movement components, each tied to a state. Each Update lets living units that are
 * neither base nor hero run Fight, then lets the Movement matching the current state move.
 * SwitchState passes control between Movements. Hurt lowers hp and, at zero, calls
 * SwitchToDeathMovement, which removes the fighter from CharacterLoader's team list and posts
 * CHARACTER_DEAD. The velocity setters and Translate are exposed for moving the body, with
 * GROUND_Y as a floor.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A fighter: base, hero or unit. Units walk toward the other side and stop by the nearest
    /// enemy within their attack range, hitting it every attack interval; the hero is moved by
    /// its PlayerController; bases never move or attack.
    /// </summary>
    public class Character : MonoBehaviour
    {
        /// <summary>
        /// 地面高度
        /// </summary>
        public const float GROUND_Y = -1.8f;

        /// <summary>
        /// Initialize recomputes both flags from data.selfType, overwriting any value set
        /// beforehand.
        /// </summary>
        public bool isBase;
        public bool isLeaderPlayer;

        public TeamType TeamType { get; set; }
        /// <summary>
        /// State changes only in Initialize and SwitchState.
        /// </summary>
        public CharacterState State { get; private set; }
        public Direction CurrentHorizontalDirection { get; set; }
        public PlayerController PlayerController { get; private set; }
        public CharacterHurtBox HurtBox { get; private set; }
        public int Hp { get; private set; }
        public int MaxBlood { get; private set; }
        public int MpProvide { get; private set; }
        public CharacterData Data { get { return data; } }
        public float Speed { get { return data.speed; } }
        /// <summary>
        /// This is the y of the Physics2D gravity, which is negative under Unity's default
        /// settings.
        /// </summary>
        public float Gravity { get { return Physics2D.gravity.y; } }
        /// <summary>
        /// This is true at or below GROUND_Y, and Translate never goes below GROUND_Y.
        /// </summary>
        public bool Grounded { get { return transform.position.y <= GROUND_Y; } }
        public Vector2 Velocity { get { return velocity; } }

        private CharacterData data;
        /// <summary>
        /// The state given to Initialize; Fight returns to it whenever no enemy is in range.
        /// </summary>
        private CharacterState moveState;
        private Movement[] movements;
        private BloodPanel bloodPanel;
        private Vector2 velocity;
        /// <summary>
        /// Time gathered toward the next hit; it is reset to 0 when no enemy is in range.
        /// </summary>
        private float attackTime;

        public void Initialize(TeamType teamType, CharacterData data, CharacterState state)
        {
            this.data = data;
            TeamType = teamType;
            isBase = data.selfType == CharacterType.Base;
            isLeaderPlayer = data.selfType == CharacterType.Hero;
            Hp = data.hp;
            MaxBlood = data.hp;
            MpProvide = data.mpProvide;
            State = state;
            moveState = state;
            // Opponents start facing left and players start facing right.
            CurrentHorizontalDirection = teamType == TeamType.Opponent ? Direction.Left : Direction.Right;
            PlayerController = GetComponent<PlayerController>();
            HurtBox = GetComponentInChildren<CharacterHurtBox>();
            bloodPanel = GetComponent<BloodPanel>();
            // Every Movement is bound to this character before any Update uses it.
            movements = GetComponents<Movement>();
            foreach (var movement in movements)
            {
                movement.Init(this);
            }
        }

        private void Update()
        {
            // 场景里的基地在 Initialize 之前
            if (data == null)
                return;
            // Bases and the hero skip Fight, so they never pick targets here. Dead units still run
            // their movement.
            if (!isBase && !isLeaderPlayer && State != CharacterState.DEAD)
            {
                Fight();
            }
            // With no Movement for the current state, the character does not move this frame.
            var movement = CurrentMovement();
            if (movement != null)
            {
                movement.DoMove();
            }
        }

        /// <summary>
        /// 找最近的在攻击范围内的敌人，停下并每个攻击间隔打一次；没有则继续前进
        /// </summary>
        private void Fight()
        {
            Character target = null;
            var enemies = TeamType == TeamType.Player ? CharacterLoader.Instance.OpponentTeamList : CharacterLoader.Instance.PlayerTeamList;
            foreach (var enemy in enemies)
            {
                float distance = Mathf.Abs(enemy.transform.position.x - transform.position.x);
                // Only x distance counts, and only a strictly closer enemy replaces the current
                // pick, so ties keep the first one found. For example, with range 2 and enemies
                // 1.5 and 3 away, only the one at 1.5 qualifies.
                if (distance <= data.attackRange && (target == null || distance < Mathf.Abs(target.transform.position.x - transform.position.x)))
                {
                    target = enemy;
                }
            }
            if (target == null)
            {
                // Because of this reset, a newly found target waits a full interval before its
                // first hit.
                attackTime = 0;
                SwitchState(moveState);
                return;
            }
            SwitchState(CharacterState.ATTACK0);
            // Subtracting the interval keeps the leftover time. With an interval of 1.0 and
            // 0.3-second frames, the first hit lands at 1.2 with 0.2 carried over, so the next
            // lands at 2.1.
            attackTime += TimeManager.FrameTime;
            if (attackTime >= data.attackInterval)
            {
                attackTime -= data.attackInterval;
                target.Hurt(data.attack);
            }
        }

        public void Hurt(int damage)
        {
            // Hp floors at 0; for example, 30 damage on 20 hp gives 0.
            Hp = Mathf.Max(Hp - damage, 0);
            bloodPanel.ChangeBlood(Hp, MaxBlood);
            // CHANGE_BLOOD is posted on every hit, and bases also post BASE_IS_BEING_ATTACK.
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_BLOOD, this, EventArgs.Empty);
            if (isBase)
            {
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.BASE_IS_BEING_ATTACK, this, EventArgs.Empty);
            }
            if (Hp == 0)
            {
                SwitchToDeathMovement(false);
            }
        }

        /// <summary>
        /// 死亡: DEAD 状态，在身上生成按队伍着色的死亡粒子，立即离开队伍列表并发出 CHARACTER_DEAD。immediately 时物体立即销毁，否则由 DamageMovement 稍后销毁。
        /// </summary>
        public void SwitchToDeathMovement(bool immediately)
        {
            SwitchState(CharacterState.DEAD);
            // The particle is parented to this character, so it is destroyed along with the
            // character's object.
            var particle = (GameObject)Instantiate(Resources.Load("Prefab/DeathParticle"), transform);
            particle.GetComponent<DeathPartcileSelector>().SetTeamType(TeamType);
            (TeamType == TeamType.Player ? CharacterLoader.Instance.PlayerTeamList : CharacterLoader.Instance.OpponentTeamList).Remove(this);
            // By the time listeners such as DropPackManager receive this event, the character has
            // already left its team list.
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHARACTER_DEAD, this, EventArgs.Empty);
            if (immediately)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// 切换状态: 旧状态的移动失去控制，新状态的移动获得控制。死亡后不再切换。
        /// </summary>
        public void SwitchState(CharacterState state)
        {
            // Asking for the current state does nothing, so Fight can call this every frame
            // without restarting the movement.
            if (State == state || State == CharacterState.DEAD)
                return;
            // The old movement must be found and released before State changes, because
            // CurrentMovement looks it up by State.
            var movement = CurrentMovement();
            if (movement != null)
            {
                movement.LosingControl();
            }
            State = state;
            movement = CurrentMovement();
            if (movement != null)
            {
                movement.GainingControl();
            }
        }

        /// <summary>
        /// Returns the first Movement whose characterState equals State, or null when none does.
        /// </summary>
        private Movement CurrentMovement()
        {
            foreach (var movement in movements)
            {
                if (movement.characterState == State)
                    return movement;
            }
            return null;
        }

        public void SetVelocityX(float x)
        {
            velocity.x = x;
        }

        public void SetVelocityY(float y)
        {
            velocity.y = y;
        }

        public void AddVelocity(float x, float y)
        {
            velocity += new Vector2(x, y);
        }

        /// <summary>
        /// 移动，不会穿过地面。落地结束跳跃: 当前移动失去并重新获得控制。
        /// </summary>
        public void Translate(float x, float y)
        {
            Vector3 position = transform.position + new Vector3(x, y, 0);
            // For example, at y -1.7 a step of -0.3 is clamped to -1.8 and the vertical velocity
            // drops to 0.
            if (position.y < GROUND_Y)
            {
                position.y = GROUND_Y;
                velocity.y = 0;
                var movement = CurrentMovement();
                movement.LosingControl();
                movement.GainingControl();
            }
            transform.position = position;
        }
    }
}
