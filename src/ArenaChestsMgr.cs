using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The guess chests that arena fights fill: when a fight's guess-chest score reaches the goal the
/// server sends the chest (6/49) of that arena, and the result window opens it from here.
/// </summary>
public class ArenaChestsMgr : Singleton<ArenaChestsMgr>
{
    //竞技场, 天界竞技场, 锦标赛, 荣耀竞技场的宝箱
    public GuessChestData arenaChest = new GuessChestData();
    public GuessChestData skyArenaChest = new GuessChestData();
    public GuessChestData championshipChest = new GuessChestData();
    public GuessChestData honorArenaChest = new GuessChestData();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(6, 49, S0630_GuessChestPrize, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(6, 49, S0630_GuessChestPrize);
    }

    /// <summary>
    /// The first prize is the one obtained, the others fill the chests not picked.
    /// </summary>
    private void S0630_GuessChestPrize(NetworkPacket _msg)
    {
        c2g.S_GuessChestPrize.data data = _msg.GetPacketData<c2g.S_GuessChestPrize.data>();
        GuessChestData chest = new GuessChestData();
        for (int i = 0; i < data.prizes.Count; ++i)
        {
            core.FightPrize.data prize = data.prizes[i];
            RewardStruct reward = new RewardStruct((PrizeType)prize.prizeType, prize.prizeID, prize.amount);
            if (i == 0)
                chest.obtainReward = reward;
            else
                chest.otherRewards.Add(reward);
        }
        // arenaType: 1 天界竞技场, 2 锦标赛, 3 荣耀竞技场, any other the arena.
        switch (data.arenaType)
        {
            case 1:
                skyArenaChest = chest;
                break;
            case 2:
                championshipChest = chest;
                break;
            case 3:
                honorArenaChest = chest;
                break;
            default:
                arenaChest = chest;
                break;
        }
    }
}
