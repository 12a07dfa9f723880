using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's fixed numbers (fight tuning, camera, arena and guild-war rules, costs and limits),
/// text colours and icon names. Each value may be set in the "GeneralDefine" section of
/// data/Settings.json; times are in seconds, rates and factors are plain fractions.
/// </summary>
public class GeneralDefine : PluginSingleton<GeneralDefine>
{
    // Text colours (NGUI colour codes put before a text).
    public string RedColor = "[ff0000]";
    public string WhiteColor = "[ffffff]";
    public string GreenColor = "[00ff00]";

    // Text colour a quality (0 white, 1 green, 2 blue, 3 purple, 4 orange, 5 red …).
    private List<string> qualityColors = new List<string> { "[ffffff]", "[00ff00]", "[00b4ff]", "[c850ff]", "[ff9600]", "[ff0000]" };

    // Card base attributes, in hundredths.
    public int CardAtkBase = 100;
    public int CardDefBase = 100;
    public int CardHpBase = 100;

    // Cards, skills and growth.
    public int HeroMaxLevel = 100;
    public int MaxCardStarLevel = 7;
    public int MaxQuality = 12;
    public int MaxRedLevel = 10;
    public int MaxCheerCount = 6;
    public int CardEquipLvLimit = 10;
    public int UpgradeSkillSPCost = 1;
    public string SkillLocked = "-";

    // Fight: energy.
    public int LineUpInitialEnergy = 0;
    public int EnergyArenaExtra = 0;
    public float EnergyRecoverySecond = 1f;
    public int EnergyRecoveryBeAttack = 1;
    public int EnergyRecoveryCrit = 2;
    public int EnergyRecoveryDodge = 1;
    public int EnergyRecoveryParry = 1;
    public int EnergyRecoveryInjury = 1;
    public float EnergyRecoveryHpProportion = 0.1f;

    // Fight: attack, defence and movement.
    public float ParryFactor = 0.5f;
    public float MinDefensePer = 0.1f;
    public float MinAtkSpeedFactor = 0.5f;
    public float MaxAtkSpeedFactor = 2f;
    public float FixCastDisFactor = 1f;
    public float FixWarningFactor = 1f;
    public float MaxRange = 30f;
    public float StandRadius = 1.5f;
    public float MinMoveStopDistance = 0.2f;
    public float AdjustTeamMaxSpeedUp = 1.5f;
    public float AutoBattleSpeedUp = 2f;
    public float RunAdjustTime = 0.5f;
    // The public skill cool-down, in milliseconds.
    public int SkillPublicCD = 1000;
    public float HpDangerShowPer = 0.3f;
    public float TDMouseMoveDis = 0.5f;
    public float GuideArrowDistance = 3f;
    public int DropGoldRandomMin = 1;
    public int DropGoldRandomMax = 3;

    // Fight: speed and camera.
    public float CombatSpeed = 2f;
    public float ArenaBattleCameraDistance = 12f;
    public float MediumCameraDistance = 10f;
    public float MoveDampingDuration = 0.5f;
    public float SkillMoveDampingDuration = 0.3f;
    public float SkillDistance = 8f;
    public float SkillRotUp = 30f;
    public float SkillOffsetY = 1f;
    public bool SkillCameraToCast = true;
    public float ArenaSkillCameraChange = 0.5f;
    public float NormalSkillCameraChange = 0.5f;
    public float KillBossDistance = 6f;
    public float KillBossTimeScale = 0.3f;
    public float KillBossBackTime = 1f;
    public float ShowKillBossTime = 2f;
    public float ShowResultWindowTime = 2f;
    public float WaitWeRecTime = 1f;

    // Fight: time limits and waves.
    public int ArenaLimitTime = 90;
    public int ArenaExtraSkillId = 0;
    public int HardNormalLimitTime = 180;
    public int GuildDungeonLimitTime = 180;
    public int WorldBossTotalTime = 120;
    public int WorldBossOverLimit = 10;
    public int TrailExpLimitTime = 120;
    public int TrailGoldLimitTime = 60;
    public int TrailMaxMonsterNum = 10;
    public float TrailRefreshTime = 3f;
    public float TrailWaitTime = 3f;
    public List<string> TrailWaveNum = new List<string> { "1/3", "2/3", "3/3" };
    public float TrailGoldFactor = 1f;
    public int TrailDropGoldFactor = 1;
    public float TrialScoreDamageFactor = 1f;
    // The level each trial is fought on (TrialLevelType: exp, gold).
    public int TrailExpLevelID = 60001;
    public int TrailGoldLevelID = 60002;

    // Auto battle and VIP.
    public int VipOpenAutoBattleLevel = 1;
    public string AutoBattleOpenIcon = "AutoBattleOpen";
    public string AutoBattleCloseIcon = "AutoBattleClose";
    public int AutoFightWorldBossCost = 10;
    public int AutoFightWorldBossVipLimit = 3;

    // Honor (glory) arena.
    public int GloryArena_ArenaRankLimit = 1000;
    public int GloryArena_FightRankLimit = 10;
    public int GloryArena_FightLimitStart = 20;
    public int GloryArena_MaxFightTimes = 5;
    public int GloryArena_BuyFightTimes = 5;
    public int GloryArena_MaxFightTime = 90;
    public int GloryArena_FinalWinScore = 3;
    public int GloryArena_FinalDrawScore = 1;
    public int GloryArena_FinalLoseScore = 0;
    public int GloryArena_InvestMaxGold = 100000;
    public int GloryArena_InvestMaxCrystal = 1000;
    public float GloryArena_InvestRatioGold = 1.5f;
    public float GloryArena_InvestRatioCrystal = 2f;
    public int GloryArenaIntenseTime = 600;
    public int HonorRoomDefaultCardId = 1001;

    // Balance arena.
    public float BalanceArenaRewardShowtime = 2f;
    public long balanceCommonModelStartTime = 0;
    public long balanceCommonModelEndTime = 0;

    // Guild war and guild finals.
    public int JoinTimeForGuildWar = 86400;
    public int GuildWarPrepareTime = 300;
    public int GuildWarDailyChallengeCount = 3;
    public int GuildWarMaxFightRound = 3;
    public int GuildWarPVPFightTime = 90;
    public int GuildWarPVEFightTime = 90;
    public int WelfarePrizeRecieveTimes = 1;
    public int GuildFinalPVPChallengeTime = 300;
    public int GuildFinalPVPSkillID = 10013;
    public int GuildFinalSingleSkillID = 10023;
    public int GuildFinalMultiSkillID = 10014;
    public int GuildFinalSingleLevelID = 102;
    public int GuildFinalMultiLevelID = 102;
    public int GuildFinalPveOneLimitTime = 120;
    public int GuildFinalPveOneMaxMonsterNum = 5;
    public float GuildFinalPveOneRefreshTime = 3f;
    public int GuildFinalPveMoreLimitTime = 120;
    public int GuildFinalPveMoreMaxMonsterNum = 10;
    public float GuildFinalPveMoreRefreshTime = 3f;

    // Chests, crystal wheel, tower defence.
    public int GuessChestReqScore = 3;
    public int GuessChestWinScore = 2;
    public int GuessChestLoseScore = 1;
    public int TreasyreOnceCost = 10;
    public int TreasyreTenCost = 90;
    public float BeginRotateSpeed = 5f;
    public float SpeedUpSpeed = 1f;
    public float SlowDownSpeed = 1f;
    public float FastestRotateSpeed = 20f;
    public float SlowestRotateSpeed = 2f;
    public int RotateCount = 3;
    public int SlowCount = 1;
    public int DailyTDActivity = 3;

    // Guides and chat.
    public int StartDownLoadGuildId = 0;
    public string TranslateLanguage = "en";
    public string GoogleTranslateKey = string.Empty;

    public GeneralDefine()
    {
        GameSettings.Apply(this, "GeneralDefine");
    }

    /// <summary>
    /// A rank as shown in ranking lists: the number, or the "no rank" text for 0 and less.
    /// </summary>
    public static string GetRankString(int rank)
    {
        return rank > 0 ? rank.ToString() : GameMessage.GetLang("NoRank");
    }

    /// <summary>
    /// The name of a quality ("Quality_3" of the language table).
    /// </summary>
    public static string GetQualityString(int quality)
    {
        return GameMessage.GetLang("Quality_" + quality);
    }

    /// <summary>
    /// Whether a kind of thing is a currency (gold, crystal, energy, skill points): counted on the
    /// player, not held as items in the bag.
    /// </summary>
    public bool IsCurrency(PrizeType type)
    {
        return type == PrizeType.Gold || type == PrizeType.Crystal || type == PrizeType.ACTION || type == PrizeType.SkillPoint;
    }

    public string GetQualityColorString(int quality)
    {
        return qualityColors[Mathf.Clamp(quality, 0, qualityColors.Count - 1)];
    }

    public Color GetQualityColor(int quality)
    {
        string code = GetQualityColorString(quality);
        return new Color(Channel(code, 1), Channel(code, 3), Channel(code, 5));
    }

    // One channel of an "[rrggbb]" code, 0 to 1.
    private static float Channel(string code, int at)
    {
        return System.Convert.ToInt32(code.Substring(at, 2), 16) / 255f;
    }

    public string GetCardQualityColor(int quality)
    {
        return GetQualityColorString(quality);
    }

    public string GetQualityIcon(int quality)
    {
        return "Quality" + quality;
    }

    public string GetCardQualityIcon(int quality)
    {
        return "CardQuality" + quality;
    }

    public string GetChipQualityIcon(int quality)
    {
        return "ChipQuality" + quality;
    }

    public string GetElementIcon(ElementType element)
    {
        return "Element" + element;
    }

    /// <summary>
    /// What an element does ("ElementDesc_FIRE" of the language table).
    /// </summary>
    public string GetElementDesc(ElementType element)
    {
        return GameMessage.GetLang("ElementDesc_" + element);
    }

    public string GetVIPIcon(int vipLevel)
    {
        return "VIP" + vipLevel;
    }

    public string GetVIPBgIcon(int vipLevel)
    {
        return "VIPBg" + vipLevel;
    }
}
