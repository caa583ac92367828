/*
 * A summon button for one entry of the fight view's combat list. A click spends that character's
 * cost from the fight's energy and summons it, then posts CHANGE_ENERGY. When energy is short, the
 * click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 出战角色按钮: 能量足够时召唤该角色并扣除能量。
/// </summary>
public class CombatPlayerItem : MonoBehaviour
{
    private string characterId;

    public void Init(int index)
    {
        characterId = FightView.Instance.combatPlayerList[index];
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        int cost = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].cost;
        // Equal energy is enough: 5 energy buys a cost-5 character and leaves 0.
        if (FightSceneManager.Instance.CurrentMp >= cost)
        {
            FightSceneManager.Instance.CurrentMp -= cost;
            CharacterLoader.Instance.SummonPlayer(characterId);
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_ENERGY, this, EventArgs.Empty);
        }
    }
}
