
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A bow: its arrow's attack and throw speed range.
    /// </summary>
    [System.Serializable]
    public class WeaponData : ZendaRaObject
    {
        public string id;
        public int attack;
        public float throwSpeed_min;
        public float throwSpeed_max;

        public WeaponData()
        {
            objectType = ZendaRaObjectType.GUN;
        }
    }
}
