/*
 * Marks the beginner guide as done. While enabled, it listens for both GAME_WIN and GAME_FAIL, and
 * either one sets PlayerPrefs GUIDE_IS_OVER to 1. Later fights write the same value again.
 */
using System;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 新手引导: 第一场战斗结束(胜负皆可)时记下引导已完成。
/// </summary>
public class GuideManager : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, OnFightOver);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, OnFightOver);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_WIN, OnFightOver);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_FAIL, OnFightOver);
    }

    private void OnFightOver(object sender, EventArgs e)
    {
        PlayerPrefs.SetInt(KeyCenter.GUIDE_IS_OVER, 1);
    }
}
