namespace Battle
{
    /// <summary>
    /// 品质类型
    /// </summary>
    internal enum ActorQualityType
    {
        /// <summary>
        /// All is zero and is listed last, so it is also default(ActorQualityType).
        /// </summary>
        White = 1,
        Green = 2,
        Blue = 3,
        Purple = 4,
        Orange = 5,
        //所有
        All = 0,
    }

    /// <summary>
    /// 角色状态
    /// </summary>
    internal enum ActorStateType
    {
        //待机
        Idle = 0,
        //出场
        Welcome = 1,
        //移动
        Move = 2,
        //释放技能中
        Skill = 3,
        //受伤中
        Hurt = 4,
        //死亡中
        Die = 5,
        //胜利
        Win = 6,
        //濒死
        NearDeath = 7
    }

    /// <summary>
    /// 基础效果类型
    /// </summary>
    internal enum BasicEffectType
    {
        /// <summary>
        /// Values skip 17, 22, 30 and 31; keep existing numbers unchanged because effects are
        /// identified by number.
        /// </summary>
        Attack = 1, //攻击
        Heal = 2, //治疗
        ChangeHPPro = 3,      //修改HP    第一个为Client基础属性类型，第二个为修改量
        ChangeAtt = 4,        //改变战斗力(修改类型)   
        AddHealFixed = 5,     //增加治疗量（数字，修改类型）
        AddHealRate = 6,      //增加治疗百分比（数字，修改类型）
        ChangeLinghuo = 7,//获得怒气值

        StrongCtr = 8,        //强控            
        Super = 9,            //无敌
        Mirror = 10,          //反弹
        UnBeDamange = 11,     //致死不受伤害
        Seal = 12,            //封印（Null）
        Dispel = 13,          //驱散
        AttackTurn = 14,      //延时存在(数字，修改下回合)
        HealTurn = 15,        //修改治疗(数字，修改下回合)
        Sneer = 16,           //嘲讽（0，0）
        StrikeBack = 18,      //反击（傻战士）
        CoAttack = 19,        //合击（无涯）
        Nothing = 20,         //混乱（无力）
        NearDeath = 21,       //濒死（无想）

        ExtraDamage = 23,     //看得见的一击(数字，无描述)
        ExtraTurn = 24,       //额外攻击
        Disorder = 25,        //暗示忽略左右
        BreakDef = 26,        //碎甲

        Reborn = 27,          //轮回（数字，必死）
        ReduceDamage = 28,    //固定伤害吸收
        SuckBlood = 29,       //吸取

        Shell = 32,           //防护（次数，次数）
        Codefense = 33,       //同命（主角，类型1参数）
        CodefenseHelp = 34,   //护法（血量80%，类型1参数）
        Dragon = 35,          //龙魂（数字，数字）
        Resist = 36,          //抵抗（反射类型，反弹正比）

        Awake = 37,           //觉醒（幻想，幻想）

        //技能書技能
        ToughGoing = 38, //越挫越勇
        SwordHeart = 39, //剑心通明
        ChangeDis = 40, //声东击西
        Relive = 41, //DieReliveAllPercent
        SwardThree = 42,
        StarShell = 43, //星星血盾
        RateStrongCtr = 44,//提升强控概率
        StealCritRate = 45,//睑偷施法者暴击率
        StealCritRateTarget = 46,//偷取暴击率
        TeachPower = 47, //口偷师
        NineGhost = 48, //口阴气
        SwordShadow = 49, ///剑影重重
        ShellFromAttack = 50, //浴火重生
        RandomDispel = 51,//随机驱散
        ShareDamage = 52,//分担伤害“伙伴临危不乱，击败时将自己身上20%的气血值转移给伤害自己最大的人。”

        EveryOneLoves = 53,

        ChangeAllDis = 54,//口怒打一排

        GoldBody = 55,//无坚不摧

        DeathScythe = 56,//命夺之悍

        GhostRaper = 57,//鬼夺之悍

        CoidleAttack = 58,//怒魔真诀



        /// <summary>
        /// This name carries no separate description.
        /// </summary>
        BringBasicEffect = 59, //BringBasicEffect

        DieReliveAll = 60,//绝境重生2

        HillBless =61, //女神的祝福

        FreezeBuff = 62, //口霜封

        CutGhost = 63, //口破虚

        Sleep = 64, //让战士睡大觉

        AttackRange = 65,//扩散扩散再扩散

        StartDispel = 66, //无双的主角自动驱散对方增益

        ReliveResist = 67, //转生的巨猿，不死之身

        NineLife = 68, //妖坝，重获新生

        ReliveAndAttack = 69,//提前战斗力

        Summon = 70, //口音音和鬼鬼飞到了我的队伍里

        ClearDis =71,//口辟邪

        UpsideDown = 72, //口最喜欢的怪物

        FairyLand = 73, //口无猜新娘

        Supervise = 74,//口捆绑and捆绑

        LinkHurt = 75, //口人鬼情

        Nightmare = 76, //口噩梦

        GhostFire = 77, //口怨力

        ComboChop =78, /// //口闪电

        BrightSward = 79, //口 剑芒

        ForceAttack = 80,

        HpToLinghuo = 81,

        ResistSkill = 82,

        ChangeAllDisCopy = 83,

        SkillBringBuff = 84, //口技能自带buff

        AttackUnwake = 85, //口寂静

        TheVoid = 86, //虚无

        ChangeIdleAnim = 87,

        Boom = 88,

        HPClearCD = 89,

        HurtLimit = 90,

        ChangeDisEnemy = 91,


        /// <summary>
        /// 剧情特殊自定义类型1001起
        /// </summary>
        ////----------客户端使用的额外效果类型------------//
        /// 古董
        Antique = 1001,

        ////----------预留区-------
        ///BOSS
        BossDetectUp = 2000,

        BossDetectDown = 2001,

        //---------------------PVP仅段位系统

        /// <summary>
        /// 单体越界后退，用于段位匹配退防越界单位，-1 表示 一直后退
        /// </summary>
        OutsideScreenBack = 5000,

        /// <summary>
        /// The highest value in the enum.
        /// </summary>
        AttackForever = 10000,

    }

    /// <summary>
    /// PVE中怪物类型
    /// </summary>
    public enum BattleMonsterType
    {
        /// <summary>
        /// Boss, Elite and Normal are numbered from 1 to 3 in the reverse of the listed order;
        /// Default is -1 for no type.
        /// </summary>
        Default = -1,
        Normal = 3, //小怪
        Elite = 2, //精英
        Boss =1, //Boss
    }

    /// <summary>
    /// 战斗角色类型
    /// </summary>
    public enum BattleActorType
    {
        //主角
        Major = 1,
        //伙伴
        Partner = 2,
        //怪物
        Monster = 3,
        //其他
        Other = 4,
    }

    /// <summary>
    /// 战斗结果类型
    /// </summary>
    internal enum BattleResultType
    {
        /// <summary>
        /// Next means the battle goes on, and None is zero.
        /// </summary>
        None = 0,
        Left = 1,  //己方胜利
        Right = 2, //敌方胜利
        Next = 3 //继续战斗
    }

    /// <summary>
    /// 战斗方类型
    /// </summary>
    public enum BattleSideType
    {
        /// <summary>
        /// There is no zero member, so default(BattleSideType) matches neither side.
        /// </summary>
        Left = 1, 
        Right = 2
    }

    internal enum BattleSkillEffectTargetTypes
    {
        Target = 1,//目标
        TargetAll = 2,//目标队伍
        Self = 3,//自己
        SelfAll = 4,//自己的队伍
        Main = 5,//自己队伍主角
        Second = 6,//自己队伍副将
    }
    
    /// <summary>
    /// 状态类型
    /// </summary>
    internal enum BattleStateTypes
    {
        /// <summary>
        /// 加载战斗资源阶段
        /// </summary>
        Init=0,

        /// <summary>
        /// 所有单位进入动画：显示在场上
        /// </summary>
        Wait=1,
        
        /// <summary>
        /// 武将布阵，主角布阵
        /// </summary>
        Embattle =2,

        /// <summary>
        /// 欢迎动画，此时NPC刷新出来
        /// </summary>
        Welcome=3,

        /// <summary>
        /// 欢迎动画-只针对NPC入场特效
        /// </summary>
        WelcomeNPC = 4,

        /// <summary>
        /// 战斗中
        /// </summary>
        Play=5,

        /// <summary>
        /// 胜利
        /// </summary>
        Win=6,

        /// <summary>
        /// 失败
        /// </summary>
        Lose=7,

        /// <summary>
        /// 多个NPC切换到另外一个NPC中
        /// </summary>
        Next=8,

        /// <summary>
        /// NPC战斗结束
        /// </summary>
        Over=9,

        /// <summary>
        /// 场景离线状态
        /// </summary>
        Offline=10,

        /// <summary>
        /// PVE
        /// </summary>
        PVE_Init= 11,

        /// <summary>
        /// PVP
        /// </summary>
        PVP_Init=12,

        /// <summary>
        /// PVP欢迎 双方动画
        /// </summary>
        PVP_Welcome=13,

        /// <summary>
        /// PVP战斗中
        /// </summary>
        PVP_Play=14,

        /// <summary>
        /// PVP胜利
        /// </summary>
        PVP_Win=15,

        /// <summary>
        /// PVP失败
        /// </summary>
        PVP_Lose=16,

        /// <summary>
        /// PVP战斗结束
        /// </summary>
        PVP_Over=17,

        /// <summary>
        /// The Record_ states cover a separate replay flow that comes after the PVP states.
        /// </summary>
        PVP_Next=18,

        Record_Init = 19,

        Record_Welcome = 20,

        Record_Play = 21,

        /// <summary>
        /// PVE界面覆盖战斗场景阶段
        /// </summary>
        Cover_Init = 22,
    }

    /// <summary>
    /// 战斗回合状态枚举
    /// </summary>
    internal enum BattleTurnStateType
    {
        /// <summary>
        /// 回合开始状态
        /// </summary>
        Start = 0,

        /// <summary>
        /// 选技能状态
        /// </summary>
        Select = 1,

        /// <summary>
        /// 自动选技能状态
        /// </summary>
        AutoSelect = 2,

        /// <summary>
        /// 回合攻击状态
        /// </summary>
        Attack = 3,

        /// <summary>
        /// 自动攻击状态
        /// </summary>
        AutoAttack = 4,

        /// <summary>
        /// 回合结束状态
        /// </summary>
        Over = 5,

        /// <summary>
        /// 回合开始状态
        /// </summary>
        PVP_Start = 6,

        /// <summary>
        /// 选技能状态
        /// </summary>
        PVP_Select = 7,

        /// <summary>
        /// 选技能等待状态
        /// </summary>
        PVP_Select_Wait = 8,

        /// <summary>
        /// 回合攻击状态
        /// </summary>
        PVP_Attack = 9,

        /// <summary>
        /// 回合结束状态
        /// </summary>
        PVP_Over = 10,

        /// <summary>
        /// 自动攻击状态
        /// </summary>
        PVP_AutoAttack = 11,

        /// <summary>
        /// The only record turn state; a record battle has no select step.
        /// </summary>
        Record_Attack = 12,
    }

    /// <summary>
    /// 绑定点类型
    /// </summary>
    internal enum BindPointType
    {
        /// <summary>
        /// 头顶
        /// </summary>
        Head = 1,

        /// <summary>
        /// 胸口
        /// </summary>
        Chest = 2,

        /// <summary>
        /// 脚底(在射击方向currnetHand点)
        /// </summary>
        FootCenter = 3,

        /// <summary>
        /// 蓄力attackHand点
        /// </summary>
        Emit = 4,

        /// <summary>
        /// 角色脸部位置
        /// </summary>
        GOPos = 5,

        /// <summary>
        /// 在阴影地面1p位置
        /// </summary>
        ShadowCenter = 6,

        /// <summary>
        /// 头顶伤害数字
        /// </summary>
        BloodFont =7,

        /// <summary>
        /// 普通攻击点
        /// </summary>
        HP = 8,

        /// <summary>
        /// 在当前阵地算the Center
        /// </summary>
        SideCenter = 9 ,

        /// <summary>
        /// 选择框用 左移动横轴 4格 上移动纵轴 5格 
        /// </summary>
        WorldCenter = 10,
    }

    /// <summary>
    /// buffer加入时的覆盖类型
    /// </summary>
    internal enum BuffCoverType
    {
        /// <summary>
        /// 完全覆盖原有的，不合并
        /// </summary>
        Replace = 1,
        /// <summary>
        /// 合并的
        /// </summary>
        Union = 2,
        /// <summary>
        /// 原有的优先级大，就不替换进去
        /// </summary>
        Repel = 3
    }

    /// <summary>
    /// None is zero even though it is listed last.
    /// </summary>
    internal enum CameraTargetType
    {
        Self = 1,
        Enemy = 2,
        None = 0
    }

    public enum GMType
    {
        /// <summary>
        /// Test switches used in PVP battles; zero means none is active.
        /// </summary>
        PVP_GM_TYPE_NONE = 0,//无
        PVP_GM_TYPE_LINHUO = 1,//无限灵活
        PVP_GM_TYPE_LEFT_WUDI = 2,//左方无敌
        PVP_GM_TYPE_RIGH_WUDI = 3,//右方无敌
        PVP_GM_TYPE_BOTH_WUDI = 4,//双方无敌
    }
}
