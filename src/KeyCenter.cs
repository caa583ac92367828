/// <summary>
/// PlayerPrefs 的键
/// </summary>
public static class KeyCenter
{
    public const string GUIDE_IS_OVER = "GUIDE_IS_OVER";
}
