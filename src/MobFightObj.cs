/*
 * Builds a monster combatant from its card table row. Init reads the card's drop entries into two
 * lists of HP-fraction thresholds. Every hit compares the remaining HP fraction against those
 * thresholds, and each entry whose threshold is reached shows a blood or energy pickup. That
 * pickup's callback requests a heal or an energy gain for the player, and the entry is then
 * removed so it fires once. Passive skills also take the current dungeon's extra mob skills, and
 * the AI is a MobAI.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobFightObj : BaseFightObj
{
    public MonsterType monsterType;
    public bool isBoss = false;
    public bool isElementBoss = false;
    public int elementdiff = 1; // 元素关卡难度
    public bool isActivityTowerMonster;

    /// <summary>
    /// Holds untriggered entries only: Injured removes each one as it fires, and InitDropBlood
    /// refills the list.
    /// </summary>
    private List<DropBloodStruct> dropBloodList = new List<DropBloodStruct>(); //玩家给怪物吃了之后怪物恢复自己血的信息
    private List<DropEnergyStruct> dropEnergyList = new List<DropEnergyStruct>(); //玩家给怪物吃了之后怪物提升对方怒气的信息
    public override void Init(int _sid, int _cardId)
    {
        base.Init(_sid, _cardId);
        InitDropBlood();
        InitMonsterType();
    }

    protected override void InitPassiveSkill()
    {
        base.InitPassiveSkill(); //忽略
        RefCard _card = RefCard.GetCardData(this.cardId);
        List<int> mobEtraSkillList = Singleton<DungeonMgr>.Instance.CurDungeon.mobExtraSkillList;
        // Reads the dungeon's extra skill ids in order and stops at the first 0, so ids after a
        // zero are ignored; each added skill takes the card's level.
        for (int i = 0; i < mobEtraSkillList.Count; i++)
        {
            int skillId = mobEtraSkillList[i];
            if (skillId == 0)
                break;
            skillIdList.Add(skillId);
            skillLvList.Add(_card.CardLevel);
        }
    }

    private void InitDropBlood() //初始化掉落数据
    {
        RefCard _card = RefCard.GetCardData(this.cardId);
        if (_card == null)
            return;
        // Clearing first means a second Init rebuilds both lists instead of appending duplicates.
        dropBloodList.Clear(); //玩家给怪物吃了之后怪物恢复自己血的信息
        dropEnergyList.Clear();//玩家给怪物吃了之后怪物提升对方怒气的信息
        foreach (var itemId in _card.DropId)
        {
            RefMonsterDrop _drop = RefMonsterDrop.GetRef(itemId);
            if (_drop == null)
                continue;
            // The other blood columns are read at the same index, so they must be at least as long
            // as GiveBloodHpPer. The percentage is stored in ten-thousandths, so 3000 becomes 0.3.
            for (int i = 0, iMax = _drop.GiveBloodHpPer.Count; i < iMax; i++)
            {
                DropBloodStruct _bloodData = new DropBloodStruct();
                _bloodData.GiveBloodHpPer = _drop.GiveBloodHpPer[i] / 10000f;
                _bloodData.BloodType = _drop.BloodType[i];
                _bloodData.BloodHealNum = _drop.BloodHealNum[i];
                _bloodData.BloodNum = _drop.BloodNum[i];
                dropBloodList.Add(_bloodData);
            }
            for (int i = 0, iMax = _drop.GiveEnergyHpPer.Count; i < iMax; i++)
            {
                DropEnergyStruct _energyData = new DropEnergyStruct();
                _energyData.GiveEnergyHpPer = _drop.GiveEnergyHpPer[i] / 10000f;
                _energyData.EnergyType = _drop.EnergyType[i];
                _energyData.EnergyRecoveryNum = _drop.EnergyRecoveryNum[i];
                _energyData.EnergyNum = _drop.EnergyNum[i];
                dropEnergyList.Add(_energyData);
            }
        }
        
    }

    private void InitMonsterType()
    {
        RefCard _card = RefCard.GetCardData(this.cardId);
        if (_card == null)
            return;
        monsterType = _card.MonsterType;
    }

    protected override void InitAI()
    {
        ai = new MobAI(this);
    }
    

    public override void Injured(AttackResultInfo _attackResultInfo, bool isCheckTrigger = true, bool CheckDamageLink = true)
    {
        base.Injured(_attackResultInfo, isCheckTrigger, CheckDamageLink);
        // This is the fraction of HP left after the hit, and each threshold below is compared with
        // it.
        float curHPPer = CurHP / MaxHP; //对手现有血量

        // 给血
        int bloodCount = dropBloodList.Count;
        // Walks backwards so that removing the current entry does not shift entries still to be
        // visited. An entry at 0.3 fires once HP is at or below 30%, and several entries can fire
        // on the same hit.
        for (int i = bloodCount - 1; i >= 0; i--)
        {
            DropBloodStruct _blood = dropBloodList[i];
            if (_blood.GiveBloodHpPer >= curHPPer)
            {
                // The heal request is put off into the callback passed with the show message; each
                // iteration captures its own _blood copy.
                System.Action action = () =>
                {
                    Req.SendMsg(ReqType.AddCardLife, new object[] { _blood.BloodHealNum });
                };
                Send.SendMsg(SendType.OnShowBlood, new object[] { sid, _blood.BloodNum, this.position, action });
                dropBloodList.Remove(_blood);
            }
        }
        //给怒气
        int energyCount = dropEnergyList.Count;
        for (int i = energyCount - 1; i >= 0; i--)
        {
            DropEnergyStruct _energy = dropEnergyList[i];
            if (_energy.GiveEnergyHpPer >= curHPPer)
            {
                System.Action action = () =>
                {
                    Req.SendMsg(ReqType.AddCardEnergy, new object[] { _energy.EnergyRecoveryNum });
                };
                Send.SendMsg(SendType.OnShowEnergy, new object[] { sid, _energy.EnergyNum, this.position, action });
                dropEnergyList.Remove(_energy);
            }
        }
    }
}
