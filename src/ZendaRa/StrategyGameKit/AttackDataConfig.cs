/*
 * Holds the attack, projectile, damage box and buff tables as serialized lists, and Init indexes
 * each list into a dictionary keyed by the entry's id. ToDictionary throws if one list holds two
 * entries with the same id, though separate lists may reuse an id.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class AttackDataConfig
    {
        public List<AttackData> attackDataList;
        public Dictionary<string, AttackData> attackDataDictionary;
        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;
        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;
        public List<BuffData> buffDataList;
        public Dictionary<string, BuffData> buffDataDictionary;

        public void Init()
        {
            attackDataDictionary = attackDataList.ToDictionary(ad => ad.id, ad => ad);
            projectileDataDictionary = projectileDataList.ToDictionary(pd => pd.id, pd => pd);
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(dd => dd.id, dd => dd);
            buffDataDictionary = buffDataList.ToDictionary(bd => bd.id, bd => bd);
        }
    }
}
