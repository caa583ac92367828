// TEMPORARY until StatsView.cs joins the build (issue 6)
using ZendaRa;

public class StatsContext : BaseContext
{
    public StatsContext() : base(Singleton<UIManager>.Instance.GetUIType("StatsView")) { }
}
