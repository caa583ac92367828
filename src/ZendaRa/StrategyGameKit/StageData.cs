
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A stage: its opponents' waves, the enemy base's hp, the starting energy and the award. A nextStageId of "-1" marks the last stage; ids starting with "9" are endless stages.
    /// </summary>
    [System.Serializable]
    public class StageData
    {
        public string id;
        public string nextStageId;
        public int goldAward;
        public int statueHp;
        public int initEnergy;
        /// <summary>
        /// 每一波的敌人ID, 以逗号分隔
        /// </summary>
        public System.Collections.Generic.List<string> waves;
    }
}
