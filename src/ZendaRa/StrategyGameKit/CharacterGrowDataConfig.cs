/*
 * Indexes growth rows by characterId joined with level as text, so character "100" at level 3 is
 * stored under "1003".
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class CharacterGrowDataConfig
    {
        public List<CharacterGrowData> characterGrowDataList;
        public Dictionary<string, CharacterGrowData> characterGrowDataDictionary;

        public void Init()
        {
            characterGrowDataDictionary = characterGrowDataList.ToDictionary(cd => cd.characterId + cd.level, cd => cd);
        }
    }
}
