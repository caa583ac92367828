/*
 * Opens the victory screen by looking up "WinView" by name.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using UnityEngine.UI;

public class WinContext : BaseContext
{
    public WinContext() : base(Singleton<UIManager>.Instance.GetUIType("WinView"))
    {

    }
}
