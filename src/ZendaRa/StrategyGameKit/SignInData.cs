
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the sign-in table.
    /// </summary>
    [System.Serializable]
    public class SignInData
    {

    }
}
