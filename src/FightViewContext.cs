/*
 * A context that opens the UI type registered as "FightView".
 */
using ZendaRa;

public class FightViewContext : BaseContext
{
    public FightViewContext() : base(Singleton<UIManager>.Instance.GetUIType("FightView")) { }
}
