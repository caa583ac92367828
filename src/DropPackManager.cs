/*
 * Adds up the loot of fallen enemies. On each CHARACTER_DEAD from an opponent that is not a base,
 * it looks up the character's drop package. It adds the package's gold and diamonds both to this
 * fight's totals and to the saved profile, then posts CHANGE_GOLD and CHANGE_DIAMOND. The listener
 * is attached only while the component is enabled.
 */
using System;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 敌人掉落: 每个死去的敌人的掉落包计入本局总数和存档。
/// </summary>
public class DropPackManager : MonoBehaviour
{
    public static DropPackManager Instance;

    private int totalGold;
    private int totalDiamond;

    private void Awake()
    {
        // Whichever instance wakes last becomes Instance.
        Instance = this;
    }

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
    }

    public int GetTotalGold()
    {
        return totalGold;
    }

    public int GetTotalDiamond()
    {
        return totalDiamond;
    }

    private void OnCharacterDead(object sender, EventArgs e)
    {
        // The sender is cast to Character; Character.SwitchToDeathMovement posts itself as the
        // sender.
        var character = (Character)sender;
        if (character.TeamType != TeamType.Opponent || character.isBase)
        {
            return;
        }
        var drop = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.Data.dropPackageId];
        totalGold += drop.gold;
        totalDiamond += drop.diamond;
        StrategyGameData.Instance.profile.Gold += drop.gold;
        StrategyGameData.Instance.profile.Diamond += drop.diamond;
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_GOLD, this, EventArgs.Empty);
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_DIAMOND, this, EventArgs.Empty);
    }
}
