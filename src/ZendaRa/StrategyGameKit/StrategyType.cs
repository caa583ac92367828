namespace ZendaRa.StrategyGameKit
{

    //队伍类型
    public enum TeamType
    {
        Team_1,
        Team_2,
        Player,
        Opponent,

        ENEMY,
        NPC,
        NULL,
    }

    public enum GongSanArmy
    {
        MOBILEGROUP,
        DEATHARMY,
        SPECIALFORCES,
        FTARMY,
        WARCENTRE,
        CAVALRYCROWD,
        FLAMMAGE,
        ELEMENTARY,
        SPIRIT,
        ELITE,
        WEAPONTRY,
        TANKCOLUMN
    }

    // 游戏模式
    public enum GameMode
    {
        Normal, //主动开始游戏
        Endless // 无尽模式
    }

    /// <summary>
    /// 角色方向
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The values are −1 and 1, so a direction can be used as a sign.
        /// </summary>
        Left = -1,
        Right = 1
    }

    public enum DamageType
    {
        None,
        Normal,
        Crit,
        Cure
    }

    public static class DamageTypeExtension
    {
        public static string AsString(this DamageType type)
        {
            return type.ToString();
        }
    }

    public enum PathType
    {
        STRAIGHT,//直线
        JUMP,//抛物线
        GROUND,//直线，碰到地面会停止
    }

    public enum RotateType
    {
        NONE,//不转动
        AUTOROTATE,//子弹的轨迹匹配子弹方向
    }

    /// <summary>
    /// 伤害区域的类型
    /// </summary>
    public enum BoxType
    {
        Circle,//圆形区域
        Square,//正方形区域
    }


    /// <summary>
    /// 伤害盒子的偏移类型。
    /// </summary>
    public enum OffsetType
    {
        /// <summary>
        /// 伤害盒子自己结算伤害盒子尺寸的偏移值。
        /// </summary>
        Auto,

        /// <summary>
        /// 伤害盒子自己结算特效自己尺寸的偏移。适合于箭类，伤害盒子小，但特效大，以保证能产生出射效果。
        /// </summary>
        EffectAuto,

        /// <summary>
        /// 使用伤害盒子中自己定义的偏移。
        /// </summary>
        Custom
    }


    public enum CharacterState
    {
        IDLE,//站立
        AIR,//空中状态
        PENDING, // 无状态
        WALK,//行走
        RUN0, // 奔跑
        ATTACK0, // 普攻0
        ATTACK1, // 普攻1
        ATTACK2, // 普攻2
        ATTACK3, // 普攻3
        ATTACK4, // 普攻4
        ATTACK5, // 普攻5
        ATTACK6, // 普攻6
        ATTACK7, // 普攻7
        /// <summary>
        /// ATTACK8 is skipped. CharacterState and AnimationState follow the same ATTACK names.
        /// </summary>
        ATTACK9,//技能0
        ATTACK10,//技能0
        HURTED,//受伤
        DEAD,//死亡
        COMMON,//通过点击按钮解锁技能霸体
        ULTRA,//技能1
        VICTORY,//胜利
        TRICK, // 特殊技能
        CUSTOMMOTION, // 自定义动作（在CharacterData的customMotions中获得动作数据，播放动作并自动判断伤害）
    }
    // 动画名字
    public enum AnimationState
    {
        NULL,
        IDLE0,
        IDLE1,
        WALK,
        RUN0,
        ATTACK0,
        ATTACK1,
        ATTACK2,
        ATTACK3,
        ATTACK4,
        ATTACK5,
        ATTACK6,
        ATTACK7,
        ATTACK9,
        ATTACK10,
        COMMON,
        ULTRA,
        INJURED,
        DEAD,
        VICTORY,
        TRICK,
    }


    public enum CritType
    {
        None,
        Cirt,
        Miss,
    }

    /// <summary>
    /// 可攻击目标
    /// </summary>
    public enum AttackTargetType
    {
        NoBody, // 不可攻击
        Enemy, // 敌人
        NPC, // NPC
        EnemyAndNPC, // 敌人或NPC
    }

    public enum AttackTeamType
    {
        AllyTeam, // 自己的队伍，治疗型
        EnemyTeam, // 敌对的队伍，杀伤型
        AllTeam, // 所有人都被波及
    }

    public enum CharacterStateKind
    {
        Invincible, // 无敌状态
    }

    public enum CharacterSex
    {
        Male,
        Female,
    }

    public enum UnitType
    {
        Melee, // 近战
        Distance, // 远程
        Guard, // 守护
        Healer, // 治疗
    }

    public enum RaceType
    {
        /// <summary>
        /// The numbers are set explicitly. NULL means every race.
        /// </summary>
        NULL = 0, // 所有种族
        Human = 1, // 人族
        Animal = 2, // 动物
        Plant = 3, // 植物
        Mec = 4, // 机械
    }
        
    /// <summary>
    /// 伤害数字类型。
    /// </summary>
    public enum DamageTextType
    {
        Auto, // 自动让美术去匹配。
        Big,
        Small,
    }

    /// <summary>
    /// 可见类型
    /// </summary>
    public enum VisibleType
    {
        Always, // 游戏开始的时候就可以看到
        Invisable, // 游戏开始的时候不可看到
        Appeared, // 游戏开始的时候不可看到，然后出现了
    }


    public enum TrickAnimationDownType
    {
        HeightUp,//升高
        HeightDown,//降低
        Fixed, // 保持不变
    }

    public enum BuffType
    {
        HealthGain, // 加血
        HealthRecover,// 回血
        HealthLoseConfused,// 扣血混乱
        AttackEnhace,//攻击增强
        DefaceEnhance,//防御增强
        SpeedGain,//速度增加
        MoveAbilityGain,//行动力增加
        MoveAbilityLose,//行动力减少
        HealthImmediatelyGain,//立即恢复生命
        AttackRangeAdd, // 增加攻击范围//攻击距离增强
        DamageEnhance, // 伤害增强
    }

    /// <summary>
    /// Decides what happens to a projectile's effect after it passes through a target.
    /// </summary>
    public enum PassThroughType
    {
        //无穿透
        PASSTHOUGH_NOEFFECT,
        //穿透后效果衰减
        PASSTHOUGH_EFFECT,
        //穿透后效果带来叠加
        PASSTHOUGH_EFFECTSUPERIMPOSE,
        //穿透后效果不变
        PASSTHOUGH_EFFECTNOCHANGE,

    }



    public enum ConditionType
    {
        TARGETHEIGHER, // 攻击更高的目标的时候
        TARGETREDDER, // 攻击红方的时候
        TARGETGREENER, // 攻击绿方的时候
    }
    public enum EffectType
    {
        ATTACK, // 攻击力
        DEFACE, // 防御力
        CRITRATE, // 暴击概率
        DELAYSPEED, // 攻击速度
        ATTACKRANGE, // 攻击范围

        HPMAX, //最大生命值
        HPCURRENT, // 当前生命值
        HPLOST, // 损失的生命值
    }
    // 色调Id
    public enum ToneType
    {
        NULL, // 原色
        W2,  // 状态二
        W3,   // 状态三
        W4    // 状态四
    }
    // 阵营
    public enum Camp
    {
        BlueCamp,
        RedCamp,
        GreenCamp,
    }
    public enum MaterialType
    {
        Photoshop, // 美术设计提供的
        Default, // 游戏中原有的
    }

    // 状态ID枚举
    public enum StateKind
    {
        NULL,
        COMMON,
        ULTRA,
    }

    /// <summary>
    /// 动作强度，主要是控制动作的时长
    /// </summary>
    public enum ActionStrength
    {
        Strong,
        OldStrong,
        Weak,
    }


    public enum CurrencyType
    {
        Gold,
        Diamond
    }

    public enum Theme
    {
        Light,
        LightRainBow,
        Bright,
    }

    public enum RechargeCurrencyType
    {
        Diamond,
        Gold
    }

}
