/*
 * Serializable wrapper for a list of character damage entries, with no lookup index.
 */
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class CharacterDamageDataConfig
    {
        public List<CharacterDamageData> characterDamageDataList;
    }
}
