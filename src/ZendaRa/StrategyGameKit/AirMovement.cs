/*
 * Moves a character through a jump and its fall, one frame per DoMove call. Each call may first
 * start a jump, but only when the component is enabled, the character is in the AIR state and
 * grounded, and no jump is under way. It then moves the character horizontally and vertically,
 * scaled by TimeManager.FrameTime. The jumpStart flag ties these steps together: DoJump sets it,
 * and landing or LosingControl clears it so a new jump can begin.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class AirMovement : Movement
    {
        public float speed;
        public float jumpHeight;

        protected float initialVelocity;
        protected bool jumpStart;
        protected float expectedJumpPeak;

        protected bool showJumpStartedAnimation = false;

		// Use this for initialization
        public override Movement Init(Character character)
		{
            return base.Init(character);
		}
		
		void Start()
		{
            characterState = CharacterState.AIR;
		}

        public override bool DoMove()
        {
            if (WantsJump())
            {
                DoJump();
            }
            MoveInX();
            MoveInY();
            return true;
        }

        public override void GainingControl()
        {
        }

        public override bool LosingControl()
        {
            //在起跳未结束切换动作，会导致继续上浮
            jumpStart = false;
            return false;
        }

        private bool WantsJump()
        {
            if (!enabled)
                return false;
            if (character.State == CharacterState.AIR && character.Grounded &&!jumpStart)
            {
                return true;
            }
            return false;
        }


        public void DoJump()
        {
            // Launch speed comes from v² = -2·g·h, which needs character.Gravity to be negative:
            // Gravity -20 and jumpHeight 2 give sqrt(80) ≈ 8.94.
            initialVelocity = Mathf.Sqrt(-2 * character.Gravity * jumpHeight);
            jumpStart = true;

            expectedJumpPeak = character.transform.position.y + jumpHeight;

            character.SetVelocityY(initialVelocity);
        }

        protected void MoveInX() {
            switch (character.CurrentHorizontalDirection)
            {
                case Direction.Left:
                        character.SetVelocityX(-speed);
                        character.Translate(-speed * TimeManager.FrameTime, 0);
                    break;
                case Direction.Right:
                        character.SetVelocityX(speed);
                        character.Translate(speed * TimeManager.FrameTime, 0);
                    break;
                default:
                    character.SetVelocityX(0f);
                    break;
            }
        }

        protected void MoveInY()
        {
            // The Velocity.y > 0 test admits the launch frame, when DoJump has already set an
            // upward speed but the character is still grounded.
            if(character.Grounded == false || character.Velocity.y > 0)
            {
                if(character.Velocity.y > 0 && (expectedJumpPeak - character.transform.position.y) > 0)
                {
                    // On the way up, the speed is recomputed each frame as the speed that coasts
                    // exactly to expectedJumpPeak from the current height, so the top of the jump
                    // does not depend on frame times.
                    float newSpeedY = Mathf.Sqrt(-2*(expectedJumpPeak - character.transform.position.y) * character.Gravity);
                    // That speed shrinks toward zero near the peak, so this floor keeps each step
                    // at least 0.001 units: with FrameTime 0.02, a speed of 0.03 (a step of
                    // 0.0006) becomes 0.05.
                    if (newSpeedY * TimeManager.FrameTime < 0.001f)
                    {
                        newSpeedY = 0.001f / TimeManager.FrameTime;
                    }
                    character.SetVelocityY(newSpeedY);
                }
                else
                {
                    character.AddVelocity(0, TimeManager.FrameTime * character.Gravity);
                }
            }
            else
            {
                // On the ground the jump is over, so the next one can start.
                jumpStart = false;
                character.SetVelocityY(0f);
            }
            character.Translate(0, character.Velocity.y * TimeManager.FrameTime);
        }

        public override AnimationState AnimationState {
            get {
                if (showJumpStartedAnimation)
                    return AnimationState.IDLE0;
                else
                    return AnimationState.IDLE0;
            } }
    }
}
