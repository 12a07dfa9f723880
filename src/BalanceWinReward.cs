using System;
using System.Collections.Generic;

/// <summary>
/// One face-down card of the balance win reward: its place, the turn it was flipped on (0 =
/// not yet) and the multiple it pays.
/// </summary>
public class BalanceWinReward
{
    public int index = 0;
    public int sequence = 0;
    public int times = 1;
    public RewardStruct reward = null;
}
