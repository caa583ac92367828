/*
 * Init first runs each CharacterData's own Init and only then indexes the list by Id, so the
 * dictionary holds entries that are already initialized; a repeated Id makes ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class CharacterDataConfig
    {
        public List<CharacterData> characterDataList;
        public Dictionary<string, CharacterData> characterDataDictionary;

        public void Init()
        {
            for (int i = 0; i < characterDataList.Count; i++)
            {
                characterDataList[i].Init();
            }
            characterDataDictionary = characterDataList.ToDictionary(cd => cd.Id, cd => cd);
        }
    }
}
