using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The hero's controls: the move buttons, and the bow that it draws while standing and shoots
    /// once fully drawn.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// 拉满弓的时间
        /// </summary>
        private const float SAVE_TIME = 1f;
        private const string ARROW_ID = "arrow";

        /// <summary>
        /// 蓄力进度 0..1
        /// </summary>
        public float CurrentSaveProgress { get; private set; }

        private Character character;
        private bool drawing;

        void Awake()
        {
            character = GetComponent<Character>();
        }

        /// <summary>
        /// status 0: 按下 (向左走)，1: 松开 (停下)
        /// </summary>
        public void LeftMove(int status)
        {
            Move(Direction.Left, status);
        }

        public void RightMove(int status)
        {
            Move(Direction.Right, status);
        }

        private void Move(Direction direction, int status)
        {
            // Any status other than 0 counts as release and stops the hero.
            if (status == 0)
            {
                character.CurrentHorizontalDirection = direction;
                character.SwitchState(CharacterState.WALK);
            }
            else
            {
                character.SwitchState(CharacterState.IDLE);
            }
        }

        /// <summary>
        /// The bow draws only while IDLE. Any other state, such as walking, drops the progress to
        /// 0.
        /// </summary>
        void Update()
        {
            if (character.State != CharacterState.IDLE)
            {
                drawing = false;
                CurrentSaveProgress = 0;
                return;
            }
            if (!drawing)
            {
                drawing = true;
                // Posted once per draw start, including the draw that begins right after each
                // shot.
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.START_LA_GONG, this, EventArgs.Empty);
            }
            // Progress grows by FrameTime / SAVE_TIME and is capped at 1. With SAVE_TIME 1, a full
            // draw takes one second.
            CurrentSaveProgress = Mathf.Min(CurrentSaveProgress + TimeManager.FrameTime / SAVE_TIME, 1);
            if (CurrentSaveProgress >= 1)
            {
                // Shoot runs before the reset because the speed uses the progress. The progress is
                // always 1 here, so the speed is throwSpeed_max: with min 5 and max 15, it is 15.
                Shoot();
                drawing = false;
                CurrentSaveProgress = 0;
            }
        }

        private void Shoot()
        {
            // The weapon is the profile's current WeaponId, read at each shot.
            var weapon = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId];
            var projectile = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[ARROW_ID];
            float speed = CurrentSaveProgress * (weapon.throwSpeed_max - weapon.throwSpeed_min) + weapon.throwSpeed_min;
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.ARCHERY_SHOOT_OUT, this, EventArgs.Empty);
            var arrow = (GameObject)Instantiate(Resources.Load(projectile.resourcePath), transform.position + projectile.projectileOffset, Quaternion.identity);
            arrow.GetComponent<Arrow>().Shoot(projectile, speed, weapon.attack);
        }
    }
}
