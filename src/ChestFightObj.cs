/*
 * Turns damage on a chest monster into trial score and gold. InitGoldInfo must run first, and each
 * hit adds its damage to the current TrailExpDungeon's score and pays whole coins out of the
 * damage built up so far.
 */
using UnityEngine;

public class ChestFightObj : MobFightObj
{
    private int curDamage = 0;   // 当前已经受到伤害值
    private int oneGoldNeedHp;
    private int oneGoldValue;

    public void InitGoldInfo(int _needHp, int _goldValue)
    {
        oneGoldNeedHp = _needHp;
        oneGoldValue = _goldValue;
    }

    public override void Injured(AttackResultInfo _attackResultInfo, bool isCheckTrigger = true, bool CheckDamageLink = true) //执行扣血
    {
        base.Injured(_attackResultInfo, isCheckTrigger, CheckDamageLink);
        curDamage += _attackResultInfo.resultValue;

        ((TrailExpDungeon)DungeonMgr.Instance.CurDungeon).Score += _attackResultInfo.resultValue;

        if (curDamage > oneGoldNeedHp)
        {
            int goldNum = curDamage / oneGoldNeedHp;
            System.Action action = () =>
            {
                Send.SendMsg(SendType.OnBattleGetGold, new object[] { (int)oneGoldValue});
            };
            Send.SendMsg(SendType.OnShowGoldCoin, new object[] { sid, goldNum, this.position, action });
            // Only the remainder is kept: with 100 HP per coin, 250 built-up damage shows 2 coins
            // and carries 50 forward. A total of exactly 100 pays nothing yet, because the check
            // above is strict.
            curDamage -= goldNum * oneGoldNeedHp;
        }
    }
}
