/*
 * Central data asset holding the current game mode, the current stage, the player profile and the
 * configuration tables. Its Init first publishes this asset as the static Instance. It then
 * initializes the profile and each config field that has an Init, which builds their lookup
 * dictionaries, so those dictionaries are usable only after this call. Because Instance is set
 * first, code reached from the sub-config Init calls can already find this asset through it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class StrategyGameData : XJScriptableObject
    {
        public static StrategyGameData Instance;

        public GameMode currentGameMode;
        public string currentStageId;
        public StrategyGameProfile profile;

        public CharacterDataConfig characterDataConfig;
        [HideInInspector]
        public CharacterGrowDataConfig characterGrowDataConfig;
        public NPCConfig npcConfig;
       
    
        public WeaponConfig weaponConfig;
        public EquipConfig equipConfig;
        public DropPackageConfig dropPackageConfig;
        public StageDataConfig stageDataConfig;
        public AttackDataConfig attackDataConfig;
        public AIConfig aiConfig;
        /// <summary>
        /// The sign-in entries are a plain list here and need no Init.
        /// </summary>
        public List<SignInData> signInDataList;
        [Header("全局常量")]
        public GlobalDataConfig globalDataConfig;
        public RechargeDataConfig rechargeDataConfig;
        public Diamond2GoldDataConfig diamond2GoldDataConfig;
        public FirstPurchaseDataConfig firstPurchaseDataConfig;

        public FightCandidateConfig fightCandidateConfig;

        public override void Init()
        {
            Instance = this;
            profile.Init();
            attackDataConfig.Init();
            stageDataConfig.Init();
            aiConfig.Init();
            globalDataConfig.Init();
            characterGrowDataConfig.Init();
            characterDataConfig.Init();
            npcConfig.Init();
            weaponConfig.Init();
            equipConfig.Init();
            dropPackageConfig.Init();
            firstPurchaseDataConfig.Init();
            diamond2GoldDataConfig.Init();
            rechargeDataConfig.Init();
            fightCandidateConfig.Init();
        }
    }
}
