using System;
using System.Collections.Generic;

/// <summary>
/// The crystal wheel activity: its eight prize grids, the prices, the free draws left, the shared
/// pool and its last winner, and the recent winners shown in the news scroll.
/// </summary>
public class CrystalDrawInfo
{
    public string title = string.Empty;
    public DateTime beginTime = DateTime.MinValue;
    public DateTime endTime = DateTime.MinValue;
    public int onceCrystalConsume;
    public int tenCrystalConsume;
    public int freeDrawNum;
    public int pond;
    public string lastWinner = string.Empty;
    public List<DrawItemInfo> drawItemList = new List<DrawItemInfo>();
    public List<core.CrystalDrawAwarded.data> awardedList = new List<core.CrystalDrawAwarded.data>();
    //奖池格子
    public int fullPondGrid = -1;

    /// <summary>
    /// The grid that wins the whole pool.
    /// </summary>
    public int GetFullPondGrid()
    {
        return fullPondGrid;
    }
}
