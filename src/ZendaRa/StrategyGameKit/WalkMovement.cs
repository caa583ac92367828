using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Walks along the ground at the character's speed, in its current direction.
    /// </summary>
    public class WalkMovement : Movement
    {
        void Start()
        {
            characterState = CharacterState.WALK;
        }

        public override bool DoMove()
        {
            float speedX = (int)character.CurrentHorizontalDirection * character.Speed;
            character.SetVelocityX(speedX);
            character.Translate(speedX * TimeManager.FrameTime, 0);
            return true;
        }

        public override AnimationState AnimationState { get { return AnimationState.WALK; } }
    }
}
