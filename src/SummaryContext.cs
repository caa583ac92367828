/*
 * Context that opens the UI type named FailView.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class SummaryContext : BaseContext
{
    public SummaryContext() : base(Singleton<UIManager>.Instance.GetUIType("FailView")) { }
}
