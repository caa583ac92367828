/*
 * Keeps the camera's x on a target, clamped between the fight manager's player and enemy base
 * positions, while y and z stay as they are.
 */
using UnityEngine;

public enum CameraMode
{
    FollowTarget_Area, // 在两个基地之间跟随目标
}

/// <summary>
/// 摄像机跟随
/// </summary>
public class CameraMove : MonoBehaviour
{
    private CameraMode mode;
    private Transform target;

    public void SetCameraMode(CameraMode mode, Transform target)
    {
        this.mode = mode;
        this.target = target;
    }

    private void LateUpdate()
    {
        if (mode == CameraMode.FollowTarget_Area && target != null)
        {
            // If the bases are at x -8 and 8, a target at x 10 puts the camera at 8. Running in
            // LateUpdate uses the target's position after this frame's Update moves.
            float x = Mathf.Clamp(target.position.x, FightSceneManager.Instance.playerBasePosition.x, FightSceneManager.Instance.enemyBasePosition.x);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
    }
}
