/*
 * Update reads this transform's world Euler angle on axis and subtracts lastRotation from it. It
 * rebuilds each unit's world rotation with Quaternion.Euler from the unit's own eulerAngles,
 * adding that difference to the entry's chosen component and keeping the other two. Only after
 * every unit is turned does lastRotation take the parent's current angle. Start seeds lastRotation
 * from initRotation, so the first frame passes on the parent's full offset from that value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns one axis of every listed unit's world rotation by the parent's offset from initRotation
/// on one of its own axes: each frame adds what the parent has turned since the last.
/// </summary>
public class RotationFollower : MonoBehaviour
{
    #region 变量

    /// <summary>
    /// Seeds lastRotation. Set it to the parent's starting angle on axis and the first frame moves
    /// no unit, since the difference is then zero.
    /// </summary>
    [Header("爸爸初始旋转")]
    public float initRotation;

    [Header("爸爸轴")] 
    public Axis axis;
    
    /// <summary>
    /// Each entry's axis picks which Euler component of its unit receives the parent's turn, and it
    /// can differ from the parent's axis.
    /// </summary>
    [Header("旋转单位列表")]
    public List<RotationFollowUnit> RotationFollowUnitList;

    #endregion

    /// <summary>
    /// Parent angle already passed on to the units.
    /// </summary>
    private float lastRotation;

    private void Start()
    {
        lastRotation = initRotation;
    }

    private void Update()
    {
        // Every unit in the list gets the same difference this frame, because lastRotation changes
        // only after the loop. With an empty list lastRotation still advances, so a unit added
        // later misses the turning made meanwhile.
        for (var i = 0; i < RotationFollowUnitList.Count; i++)
        {
            // The outer switch picks which parent component is the source, and the inner switch
            // picks which unit component receives it.
            switch (axis)
            {
                // Only the parent's turn since the last frame is added: with initRotation 0 and
                // the parent held at 10, the unit turns 10 degrees once and then stays.
                case Axis.X:
                    switch(RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            // eulerAngles always reports 0 to 360, so a parent at -5 reads as 355;
                            // the turn is 360 off, which is the same rotation.
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x+(transform.rotation.eulerAngles.x-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Y:
                            // A cross-axis pairing: the parent turning 15 degrees about X turns
                            // this unit 15 degrees about its Y.
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y+(transform.rotation.eulerAngles.x-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z+(transform.rotation.eulerAngles.x-lastRotation)));
                            break;
                    }
                    break;
                case Axis.Y:
                    switch(RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            // The Y and Z branches repeat the X branch, reading the parent's Y or
                            // Z angle as the source.
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x+(transform.rotation.eulerAngles.y-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Y:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y+(transform.rotation.eulerAngles.y-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z+(transform.rotation.eulerAngles.y-lastRotation)));
                            break;
                    }
                    break;
                case Axis.Z:
                    switch(RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x+(transform.rotation.eulerAngles.z-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Y:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y+(transform.rotation.eulerAngles.z-lastRotation),
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z));
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(new Vector3(RotationFollowUnitList[i].unit.rotation.eulerAngles.x,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.y,
                                RotationFollowUnitList[i].unit.rotation.eulerAngles.z+(transform.rotation.eulerAngles.z-lastRotation)));
                            break;
                    }
                    break;
            }
        }
        // Storing the angle read after the units were turned means the next frame passes on only
        // the turning made since now. If the parent goes from 10 to 25, the units get 15 once, and
        // then nothing while the parent stays at 25.
        lastRotation = axis == Axis.X ? transform.rotation.eulerAngles.x : axis == Axis.Y ? transform.rotation.eulerAngles.y : transform.rotation.eulerAngles.z;
    }
}
