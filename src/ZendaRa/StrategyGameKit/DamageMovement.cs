using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The DEAD state: the character lies still and its object is destroyed after DEAD_TIME.
    /// </summary>
    public class DamageMovement : Movement
    {
        private const float DEAD_TIME = 1f;

        private float deadTime;

        void Start()
        {
            characterState = CharacterState.DEAD;
        }

        public override bool DoMove()
        {
            deadTime += TimeManager.FrameTime;
            if (deadTime >= DEAD_TIME)
            {
                Destroy(character.gameObject);
            }
            return true;
        }

        public override AnimationState AnimationState { get { return AnimationState.DEAD; } }
    }
}
