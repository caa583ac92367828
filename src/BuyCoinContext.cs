/*
 * Opens the shop screen by looking up the "Shop" UI type by name.
 */
using ZendaRa;
using UnityEngine;

public class BuyCoinContext : BaseContext
{
    public BuyCoinContext() : base(Singleton<UIManager>.Instance.GetUIType("Shop"))
    {
    }

}
