/*
 * Init indexes the stage entries by id and caches their count, which RandomAEndlessStage then
 * uses.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class StageDataConfig
    {
        public List<StageData> stageDataList;
        public Dictionary<string, StageData> stageDataDictionary;
        public void Init()
        {
            stageDataDictionary = stageDataList.ToDictionary(cd => cd.id, cd => cd);
            count = stageDataList.Count;
        }

        private int count; // 关卡数据总数。
        private int index;

        /// <summary>
        /// 随机返回一个无限模式的关卡ID
        /// </summary>
        /// <returns></returns>
        public string RandomAEndlessStage()
        {
            while (true)
            {
                // Draws uniform indices from 0 to count-1 (the int overload of Random.Range
                // excludes the upper bound) until the id starts with "9": with ids 101, 902 and
                // 903, each draw hits two times in three.
                index = UnityEngine.Random.Range(0, count);

                if (stageDataList[index].id.Substring(0, 1).Equals("9"))
                {
                    return stageDataList[index].id;
                }
            }
        }
    }
}
