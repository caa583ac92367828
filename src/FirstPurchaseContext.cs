/*
 * Context that opens the UI type registered as FirstPurchase.
 */
using ZendaRa;

public class FirstPurchaseContext : BaseContext
{
    public FirstPurchaseContext() : base(Singleton<UIManager>.Instance.GetUIType("FirstPurchase"))
    {

    }
}
