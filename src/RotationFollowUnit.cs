/*
 * Pairs a transform with the axis X, Y or Z it turns on.
 */
using System;
using UnityEngine;

/// <summary>
/// 旋转单位：跟随爸爸旋转的物体和它的轴
/// </summary>
[Serializable]
public class RotationFollowUnit
{
    public Transform unit;
    public Axis axis;
}

public enum Axis
{
    X,
    Y,
    Z,
}
