
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A piece of equipment.
    /// </summary>
    [System.Serializable]
    public class EquipData : ZendaRaObject
    {
        public string id;

        public EquipData()
        {
            objectType = ZendaRaObjectType.EQUIPMENT;
        }
    }
}
