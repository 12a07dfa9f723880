using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One card (hero) the player owns, or a card shown from the config only (SetRefData: a reward, a
/// preview). Its growth (level, stars, quality, skill levels, break-throughs, red stages) comes from
/// the server's card record; its fight values are computed here from that and its RefCard row.
/// Values in ten-thousandths (rates) follow RefCard.
/// </summary>
public class CardInfo
{
    /// <summary>
    /// The card level a passive skill slot starts levelling at: slot i can reach card level minus
    /// skillStartLevel[i].
    /// </summary>
    public static readonly int[] skillStartLevel = { 0, 10, 20, 30 };

    public long sId;
    public RefCard cardData;
    public int level = 1;
    public int exp;
    public int starLevel;
    public int quality;
    public int redStage;
    public int redLevel;
    public int activeSkillLv = 1;
    public int leaderSkillLv = 1;
    /// <summary>
    /// The levels of the open passive skills, by slot.
    /// </summary>
    public List<int> passiveSkillLv = new List<int>();
    public List<int> equipRuneId = new List<int>();
    /// <summary>
    /// The order of the next break-through: -1 when all are done (0 never comes from the server).
    /// </summary>
    public int breakOrder = -1;
    public Dictionary<int, CardBreakInfo> cardBreakInfos = new Dictionary<int, CardBreakInfo>();
    public StarLangInfo starLangInfo;
    /// <summary>
    /// Shown as a chip of the card rather than the card (a draw result).
    /// </summary>
    public bool isChipData;
    /// <summary>
    /// The hp left in a running tower (ten-thousandths of the maximum); set by the lists that show it.
    /// </summary>
    public int cardHp;
    /// <summary>
    /// The balance arena's free card this card stands for (0: the player's own card).
    /// </summary>
    public int BalanceArenaTeamfreeId;

    /// <summary>
    /// A card's star language (the growth past the top star).
    /// </summary>
    public class StarLangInfo
    {
        public int starLangLevel;
        public int starLangValue;
        public int maxStarLangLvl;
        public List<int> passiveSkillList = new List<int>();

        public bool CheckCanUpgradeOrLighten()
        {
            return starLangLevel < maxStarLangLvl;
        }
    }

    /// <summary>
    /// A card from the config only: the row's base star, the given level.
    /// </summary>
    public void SetRefData(int _cardId, int _level)
    {
        cardData = RefCard.GetCardData(_cardId);
        level = _level;
        starLevel = cardData != null && cardData.StarLevel.Count > 0 ? cardData.StarLevel[0] : 0;
    }

    /// <summary>
    /// A card of the balance arena (every player fights with the same cards): the card its row
    /// stands for at level 1, marked with the row's id, which is also its sId (the balance team
    /// windows tell the cards in a team apart by sId).
    /// </summary>
    public static CardInfo CreateBalanceCard(RefBalanceCard _ref)
    {
        CardInfo card = new CardInfo();
        card.SetRefData(_ref.CardId, 1);
        card.BalanceArenaTeamfreeId = _ref.ID;
        card.sId = _ref.ID;
        return card;
    }

    /// <summary>
    /// Takes the server's record of the card.
    /// </summary>
    public void SetData(core.Card.data _data)
    {
        sId = _data.sId;
        cardData = RefCard.GetCardData(_data.cardId);
        level = _data.level;
        exp = _data.exp;
        starLevel = _data.starLevel;
        quality = _data.quality;
        redStage = _data.redStage;
        redLevel = _data.redLevel;
        activeSkillLv = _data.activeSkillLv;
        leaderSkillLv = _data.leaderSkillLv;
        passiveSkillLv = new List<int>(_data.passiveSkillLv);
        equipRuneId = new List<int>(_data.equipRuneId);
        breakOrder = _data.breakOrder;
        cardBreakInfos.Clear();
        foreach (core.CardBreak.data breakData in _data.breaks)
        {
            SetBreakInfo(breakData);
        }
        if (_data.starLangLevel > 0)
        {
            starLangInfo = new StarLangInfo();
            starLangInfo.starLangLevel = _data.starLangLevel;
            starLangInfo.starLangValue = _data.starLangValue;
            starLangInfo.maxStarLangLvl = _data.maxStarLangLvl;
            starLangInfo.passiveSkillList = new List<int>(_data.starLangSkills);
        }
        else
        {
            starLangInfo = null;
        }
    }

    public CardBreakInfo SetBreakInfo(core.CardBreak.data _data)
    {
        CardBreakInfo info;
        if (!cardBreakInfos.TryGetValue(_data.bId, out info))
        {
            info = new CardBreakInfo();
            cardBreakInfos[_data.bId] = info;
        }
        info.SetData(_data);
        return info;
    }

    public CardInfo Clone()
    {
        CardInfo card = (CardInfo)MemberwiseClone();
        card.passiveSkillLv = new List<int>(passiveSkillLv);
        card.equipRuneId = new List<int>(equipRuneId);
        card.cardBreakInfos = new Dictionary<int, CardBreakInfo>(cardBreakInfos);
        return card;
    }

    #region 排序和筛选

    /// <summary>
    /// Higher quality first, then more stars, higher level, lower config id.
    /// </summary>
    public static int CompareCard(CardInfo _a, CardInfo _b)
    {
        if (_a.quality != _b.quality)
        {
            return _b.quality.CompareTo(_a.quality);
        }
        if (_a.starLevel != _b.starLevel)
        {
            return _b.starLevel.CompareTo(_a.starLevel);
        }
        if (_a.level != _b.level)
        {
            return _b.level.CompareTo(_a.level);
        }
        return _a.cardData.ID.CompareTo(_b.cardData.ID);
    }

    /// <summary>
    /// True for a card that may not be spent as material: in the normal team or grown.
    /// </summary>
    public static bool PredicateCard(CardInfo _card)
    {
        return PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistTeamBySid(_card.sId) || IsGrown(_card);
    }

    /// <summary>
    /// Melting takes only ungrown cards outside any team: true removes the card.
    /// </summary>
    public static bool PredicateCard_Melt(CardInfo _card)
    {
        return PluginSingleton<CardTeamMgr>.Instance.IsInAnyTeam(_card.sId) || IsGrown(_card);
    }

    /// <summary>
    /// Recasting takes grown cards outside any team: true removes the card.
    /// </summary>
    public static bool PredicateCard_Recast(CardInfo _card)
    {
        return PluginSingleton<CardTeamMgr>.Instance.IsInAnyTeam(_card.sId) || !IsGrown(_card);
    }

    public static bool PredicateCard_Sell(CardInfo _card)
    {
        return PredicateCard_Melt(_card);
    }

    /// <summary>
    /// Lowest quality, fewest stars, lowest level first.
    /// </summary>
    public static int SordCard_Recyle_Melt(CardInfo _a, CardInfo _b)
    {
        return -CompareCard(_a, _b);
    }

    public static int Sort_Recyle_Sell(CardInfo _a, CardInfo _b)
    {
        return -CompareCard(_a, _b);
    }

    private static bool IsGrown(CardInfo _card)
    {
        return _card.level > 1 || _card.exp > 0 || _card.redStage > 0 || _card.cardBreakInfos.Count > 0;
    }

    #endregion

    #region 技能

    public int GetPassiveSkillCount()
    {
        return passiveSkillLv.Count;
    }

    public int GetBaseSkillLevel(int _index)
    {
        return _index < passiveSkillLv.Count ? passiveSkillLv[_index] : 0;
    }

    /// <summary>
    /// The extra levels the break-throughs give the passive skill of the slot.
    /// </summary>
    public int GetBreakSkillAddition(int _index)
    {
        if (_index >= cardData.PassiveSkillID.Count)
        {
            return 0;
        }
        int addition = 0;
        foreach (CardBreakInfo info in cardBreakInfos.Values)
        {
            if (info.refSkill == null && info.skillId == cardData.PassiveSkillID[_index])
            {
                addition += info.proValue;
            }
        }
        return addition;
    }

    public int GetSkillRealLevel(int _index)
    {
        return GetBaseSkillLevel(_index) + GetBreakSkillAddition(_index);
    }

    /// <summary>
    /// The card level the slot's skill level stands for: it may rise while this is below the card level.
    /// </summary>
    public int GetSkillLimitLevel(int _index)
    {
        return GetBaseSkillLevel(_index) + skillStartLevel[Mathf.Min(_index, skillStartLevel.Length - 1)];
    }

    /// <summary>
    /// The first open passive slot whose skill can still rise, or -1.
    /// </summary>
    public int SkillCanUpIndex()
    {
        for (int i = 0; i < GetPassiveSkillCount(); i++)
        {
            if (GetSkillLimitLevel(i) < level)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The extra skills the break-throughs link to the active skill.
    /// </summary>
    public List<int> GetActiveExtraSkill()
    {
        return GetBreakExtraSkills(cardData.ActiveSkillID, activeSkillLv);
    }

    public List<int> GetLeaderExtraSkill()
    {
        return GetBreakExtraSkills(cardData.LeaderSkillID, leaderSkillLv);
    }

    private List<int> GetBreakExtraSkills(int _skillId, int _skillLevel)
    {
        List<int> list = new List<int>();
        for (int lv = 1; lv <= _skillLevel; lv++)
        {
            RefBreakSkill breakSkill = RefBreakSkill.GetBreakSkill(_skillId, lv);
            if (breakSkill != null && breakSkill.ExtraSkill != 0)
            {
                list.Add(breakSkill.ExtraSkill);
            }
        }
        return list;
    }

    /// <summary>
    /// The break-throughs that give the card a new skill.
    /// </summary>
    public List<CardBreakInfo> GetBreakInfoNewSkills()
    {
        List<CardBreakInfo> list = new List<CardBreakInfo>();
        foreach (CardBreakInfo info in cardBreakInfos.Values)
        {
            if (info.refSkill != null)
            {
                list.Add(info);
            }
        }
        return list;
    }

    /// <summary>
    /// The hallow skills the player has and their levels, in the same order (copies: the fight adds
    /// to them).
    /// </summary>
    public List<int> GetHallowExtraSkill()
    {
        return new List<int>(PluginSingleton<HallowMgr>.Instance.skillIds);
    }

    public List<int> GetHallowExtraSkillLevel()
    {
        return new List<int>(PluginSingleton<HallowMgr>.Instance.skillLevels);
    }

    /// <summary>
    /// The skills the red stages reached so far unlock.
    /// </summary>
    public List<int> GetRedUpExtraSkill()
    {
        List<int> list = new List<int>();
        RefRedHeroSkill skills = RefRedHeroSkill.GetRef(cardData.ID);
        if (skills == null)
        {
            return list;
        }
        for (int i = 0; i < skills.SkillIdList.Count && i < skills.Activation.Count; i++)
        {
            // As the red-upgrade window shows it: a skill is active once the card is past its
            // activation stage; the last one at the top stage.
            bool active = i == skills.SkillIdList.Count - 1 ? IsRedUpMax() : redStage > skills.Activation[i];
            if (active)
            {
                list.Add(skills.SkillIdList[i]);
            }
        }
        return list;
    }

    #endregion

    #region 属性

    public float GetGrowthHp()
    {
        return cardData.HpGrowth;
    }

    /// <summary>
    /// Attack and defence grow in the same proportion as hp does.
    /// </summary>
    public float GetGrowthAtk()
    {
        return cardData.MaxHp == 0 ? 0f : (float)cardData.Attack * cardData.HpGrowth / cardData.MaxHp;
    }

    public float GetGrowthDef()
    {
        return cardData.MaxHp == 0 ? 0f : (float)cardData.Defense * cardData.HpGrowth / cardData.MaxHp;
    }

    public float GetBasicHp()
    {
        return cardData.GetGrowHp(level);
    }

    public float GetBasicAtk()
    {
        return cardData.Attack + GetGrowthAtk() * (level - 1);
    }

    public float GetBasicDef()
    {
        return cardData.Defense + GetGrowthDef() * (level - 1);
    }

    /// <summary>
    /// The fixed additions of the break-throughs and red stages to an attribute. The team type
    /// names the fight the card is in; no team bonus applies outside it.
    /// </summary>
    public float GetAdditionHp(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.Life) + GetRedUpAddition(BuffType.Life);
    }

    public float GetAdditionAtk(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.PhysicalAttack) + GetRedUpAddition(BuffType.PhysicalAttack);
    }

    public float GetAdditionDef(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.PhysicalDefense) + GetRedUpAddition(BuffType.PhysicalDefense);
    }

    public float GetAdditionCritLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.Crit) + GetRedUpAddition(BuffType.Crit);
    }

    public float GetAdditionTenacityLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.Tenacity) + GetRedUpAddition(BuffType.Tenacity);
    }

    public float GetAdditionDodgeLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.Dodge) + GetRedUpAddition(BuffType.Dodge);
    }

    public float GetAdditionHitLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.AccurateHurting) + GetRedUpAddition(BuffType.AccurateHurting);
    }

    public float GetAdditionParryLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.Parry) + GetRedUpAddition(BuffType.Parry);
    }

    public float GetAdditionPenetrateLevel(TeamType _teamType)
    {
        return GetBreakInfoAddition(BuffType.BreakParry) + GetRedUpAddition(BuffType.BreakParry);
    }

    public float GetCardHp(TeamType _teamType)
    {
        return GetBasicHp() + GetAdditionHp(_teamType);
    }

    public float GetCardAtk(TeamType _teamType)
    {
        return GetBasicAtk() + GetAdditionAtk(_teamType);
    }

    public float GetCardDef(TeamType _teamType)
    {
        return GetBasicDef() + GetAdditionDef(_teamType);
    }

    public float GetCardCritLevel(TeamType _teamType)
    {
        return GetAdditionCritLevel(_teamType);
    }

    public float GetCardTenacityLevel(TeamType _teamType)
    {
        return GetAdditionTenacityLevel(_teamType);
    }

    public float GetCardDodgeLevel(TeamType _teamType)
    {
        return GetAdditionDodgeLevel(_teamType);
    }

    public float GetCardHitLevel(TeamType _teamType)
    {
        return GetAdditionHitLevel(_teamType);
    }

    public float GetCardParryLevel(TeamType _teamType)
    {
        return GetAdditionParryLevel(_teamType);
    }

    public float GetCardPenetrateLevel(TeamType _teamType)
    {
        return GetAdditionPenetrateLevel(_teamType);
    }

    /// <summary>
    /// The rates (ten-thousandths) of the card's row.
    /// </summary>
    public float GetTotalCrit(TeamType _teamType)
    {
        return cardData.CritRate;
    }

    public float GetTotalTenacity(TeamType _teamType)
    {
        return cardData.CritResistRate;
    }

    public float GetTotalDodge(TeamType _teamType)
    {
        return cardData.Dodge;
    }

    public float GetTotalHit(TeamType _teamType)
    {
        return cardData.Percision;
    }

    public float GetTotalParry(TeamType _teamType)
    {
        return cardData.Parry;
    }

    public float GetTotalPenetrate(TeamType _teamType)
    {
        return cardData.BreakParry;
    }

    public float GetTotalCritDamage()
    {
        return cardData.CriticalDamage + GetBreakInfoAddition(BuffType.CritDamage);
    }

    public float GetTotalAtkSpeed()
    {
        return cardData.AtkSpeed;
    }

    public float GetTotalHpLeech()
    {
        return 0f;
    }

    public float GetFinalDamage(TeamType _teamType)
    {
        return cardData.GetFinalDamage(level);
    }

    public float GetFinalDefense(TeamType _teamType)
    {
        return cardData.GetFinalDefense(level);
    }

    public int GetCardDamagePer()
    {
        return (int)GetBreakInfoAddition(BuffType.DamageBonus);
    }

    public int GetCardDefensePer()
    {
        return (int)GetBreakInfoAddition(BuffType.DefenseBonus);
    }

    /// <summary>
    /// The card's fight power: its hp, attack and defence with their additions.
    /// </summary>
    public int GetCardPower(TeamType _teamType)
    {
        return (int)(GetCardHp(_teamType) / 5f + GetCardAtk(_teamType) + GetCardDef(_teamType));
    }

    /// <summary>
    /// What the break-throughs add to an attribute.
    /// </summary>
    public float GetBreakInfoAddition(BuffType _type)
    {
        float value = 0f;
        foreach (CardBreakInfo info in cardBreakInfos.Values)
        {
            if (info.refSkill == null && info.buffType == _type)
            {
                value += info.proValue;
            }
        }
        return value;
    }

    /// <summary>
    /// No table or reply gives what a rune, a piece of equipment or a signet adds: they add nothing.
    /// </summary>
    public float GetEquipsAddition(BuffType _type)
    {
        return 0f;
    }

    public float GetEquipSuitAddition(BuffType _type)
    {
        return 0f;
    }

    public float GetRuneAddition(BuffType _type)
    {
        return 0f;
    }

    public float GetSignetAddition(BuffType _type)
    {
        return 0f;
    }

    private float GetRedUpAddition(BuffType _type)
    {
        if (redStage == 0 && redLevel == 0)
        {
            return 0f;
        }
        AttrInfo attr;
        return GetUpRedTotalAttr(cardData.ID, redStage, redLevel).TryGetValue(_type, out attr) ? attr.AttrValue : 0f;
    }

    #endregion

    #region 红化

    /// <summary>
    /// The attributes a card reaches with the stages below _stage done and _level steps of _stage.
    /// </summary>
    public Dictionary<BuffType, AttrInfo> GetUpRedTotalAttr(int _cardId, int _stage, int _level)
    {
        Dictionary<BuffType, AttrInfo> total = new Dictionary<BuffType, AttrInfo>();
        for (int stage = 1; stage <= _stage + 1; stage++)
        {
            RefRedUpGrade row = RefRedUpGrade.GetRef(_cardId * 100 + stage);
            if (row == null)
            {
                break;
            }
            int steps = stage <= _stage ? row.AttributeTypeList.Count : Mathf.Min(_level, row.AttributeTypeList.Count);
            for (int i = 0; i < steps; i++)
            {
                AttrInfo step = row.GetSingleAttrInfo(i);
                AttrInfo sum;
                if (!total.TryGetValue(step.buffType, out sum))
                {
                    sum = new AttrInfo(step.buffType, 0f);
                    total[step.buffType] = sum;
                }
                sum.AttrValue += step.AttrValue;
            }
        }
        return total;
    }

    /// <summary>
    /// Whether no red stage is left above the current one.
    /// </summary>
    public bool IsRedUpMax()
    {
        return RefRedUpGrade.GetRef(cardData.ID * 100 + redStage + 1) == null;
    }

    /// <summary>
    /// Whether the card has red stages at all and has reached the top quality they need.
    /// </summary>
    public bool IsCanRedUp()
    {
        return RefRedUpGrade.GetRef(cardData.ID * 100 + 1) != null && quality >= PluginSingleton<GeneralDefine>.Instance.MaxQuality;
    }

    /// <summary>
    /// Whether the next red step can be taken now: a stage is left and its things are at hand.
    /// </summary>
    public bool IsCanRedUpGrade(bool _showTip)
    {
        if (!IsCanRedUp() || IsRedUpMax())
        {
            return false;
        }
        foreach (RewardStruct cost in GetRedUpRewardList(false))
        {
            if (!ItemMgr.CheckItemCount(cost.ItemType, cost.count, cost.ItemID, _showTip))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The things the next red step (or, _oneKey, the rest of the stage's five steps) costs: the
    /// next stage's cost of a step (uniform items), times the steps.
    /// </summary>
    public List<RewardStruct> GetRedUpRewardList(bool _oneKey)
    {
        List<RewardStruct> list = new List<RewardStruct>();
        RefRedUpGrade next = RefRedUpGrade.GetRef(cardData.ID * 100 + redStage + 1);
        int steps = _oneKey ? 5 - redLevel : 1;
        for (int i = 0; next != null && i < next.CostItemList.Count && i < next.CostCountList.Count; i++)
        {
            list.Add(new RewardStruct(RefUniformItem.GetRef(next.CostItemList[i]), next.CostCountList[i] * steps));
        }
        return list;
    }

    #endregion

    #region 培养提示

    /// <summary>
    /// Whether the quality can be raised with runes now: below the top quality, and every rune the
    /// current quality needs is put on.
    /// </summary>
    public bool IsCanQualityUp(bool _showTip)
    {
        if (quality >= PluginSingleton<GeneralDefine>.Instance.MaxQuality || cardData.GetNeedRuneId(quality, 0) == 0)
        {
            if (_showTip)
            {
                GameMessage.ShowMessage("QualityUpMax");
            }
            return false;
        }
        for (int i = 0; cardData.GetNeedRuneId(quality, i) != 0; i++)
        {
            if (i >= equipRuneId.Count || equipRuneId[i] != cardData.GetNeedRuneId(quality, i))
            {
                if (_showTip)
                {
                    GameMessage.ShowMessage("QualityUpNeedRunes");
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Whether a rune this card's quality needs is in the bag and not yet worn.
    /// </summary>
    public bool IsCanEquipRune()
    {
        for (int i = 0; ; i++)
        {
            int runeId = cardData.GetNeedRuneId(quality, i);
            if (runeId == 0)
            {
                return false;
            }
            if ((i >= equipRuneId.Count || equipRuneId[i] == 0) && PluginSingleton<ItemMgr>.Instance.GetRuneCount(runeId) > 0)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Whether the next star can be paid now: below the top star, with the gold, items and copies.
    /// </summary>
    public bool IsCanStarUp(bool _showTip)
    {
        if (cardData.StarLevel.Count < 2 || starLevel >= cardData.StarLevel[1])
        {
            return false;
        }
        RefStarLvlUpInfo info = RefStarLvlUpInfo.GetUpgradeInfo(cardData.StarLevel[0], starLevel);
        if (info == null || !PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Gold, info.GoldExpense, _showTip))
        {
            return false;
        }
        for (int i = 0; i < info.UseItemList.Count && i < info.ItemCountList.Count; i++)
        {
            if (!ItemMgr.CheckItemCount(PrizeType.Item, info.ItemCountList[i], info.UseItemList[i], _showTip))
            {
                return false;
            }
        }
        // Copies short are made up with the universal cards of the card's first star (the star-up
        // asks before spending them).
        List<CardInfo> copies = PluginSingleton<CardListMgr>.Instance.GetRefIDList(cardData.ID);
        copies.RemoveAll(card => card.sId == sId || PredicateCard(card));
        if (copies.Count + PluginSingleton<ItemMgr>.Instance.GetUniversalCount(cardData.StarLevel[0]) >= info.CardExpense)
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage("CardNotEnough");
        }
        return false;
    }

    /// <summary>
    /// The star language opens at the top star.
    /// </summary>
    public bool CheckOpenStarLanguage()
    {
        return cardData.StarLevel.Count > 1 && starLevel >= cardData.StarLevel[1];
    }

    public bool IsCanStarLangeUp()
    {
        return CheckOpenStarLanguage() && starLangInfo != null && starLangInfo.CheckCanUpgradeOrLighten();
    }

    #endregion
}
