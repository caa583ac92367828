using System;
using UnityEngine;

/// <summary>
/// 普通攻击
/// </summary>
public class AttackEventArgs : EventArgs
{
    public AttackEventArgs()
    {
       
    }
    public AttackEventArgs(int HitCount)
    {
        this.HitCount = HitCount;
    }
    /// <summary>
    /// 命中次数
    /// </summary>
    /// <value>The hit count.</value>
    public int HitCount{get;set;}
}
