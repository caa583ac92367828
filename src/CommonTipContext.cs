/*
 * Holds one tip dialog's text key and the flags that choose what confirm does. Each constructor
 * call replaces the static Instance that the view reads.
 */
using ZendaRa;

public class CommonTipContext : BaseContext
{
    public static CommonTipContext Instance;

    public string textKey;

    public bool isWatchAds;

    public bool isEndlessAccounts;

    public bool isBuyDiamond;

    public CommonTipContext(string textKey, bool isWatchAds = false, bool isEndlessAccounts = false, bool isBuyDiamond = false) : base(Singleton<UIManager>.Instance.GetUIType("CommonTipView"))
    {
        Instance = this;
        this.textKey = textKey;
        this.isWatchAds = isWatchAds;
        this.isBuyDiamond = isBuyDiamond;
        this.isEndlessAccounts = isEndlessAccounts;
    }
}
