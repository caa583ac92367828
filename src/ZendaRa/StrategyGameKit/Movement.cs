using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色某一状态下的移动。Character 每帧调用其当前状态 (characterState) 的 DoMove。
    /// </summary>
    public abstract class Movement : MonoBehaviour
    {
        /// <summary>
        /// Character uses the first Movement whose characterState matches its State, so each state
        /// should have at most one Movement.
        /// </summary>
        public CharacterState characterState = CharacterState.PENDING;

        protected Character character;

        public virtual Movement Init(Character character)
        {
            this.character = character;
            return this;
        }

        /// <summary>
        /// Character ignores the returned value.
        /// </summary>
        public abstract bool DoMove();

        /// <summary>
        /// 成为当前移动时调用
        /// </summary>
        public virtual void GainingControl()
        {
        }

        /// <summary>
        /// 不再是当前移动时调用
        /// </summary>
        public virtual bool LosingControl()
        {
            return true;
        }

        public virtual AnimationState AnimationState { get { return AnimationState.IDLE0; } }
    }
}
