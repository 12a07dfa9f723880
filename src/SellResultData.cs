using System.Collections.Generic;

/// <summary>
/// What a sell, melt or recast gave back (RecyleSuccessWindow.OpenSuccessWindow): the recycle
/// kind and the things returned.
/// </summary>
public class SellResultData
{
    /// <summary>
    /// The things returned. The id lists go with the count lists beside them, index by index.
    /// </summary>
    public class ItemInfo
    {
        public int gold;
        public int expDust;
        // One card of refId plus refCount more copies (refId 0: none).
        public int refId;
        public int refCount;
        public List<int> refCardId = new List<int>();
        public List<int> refCardCount = new List<int>();
        // One piece of equipment (0: none), then pieces by id and count.
        public int equipRefId;
        public List<int> refEquipId = new List<int>();
        public List<int> refEquipCount = new List<int>();
        public int soulCrystalCount;
        public int evolveStoneCount;
        public int refBroadBeanCount;
        public int guardianRope;
        public List<int> runeIdList = new List<int>();
        public List<int> runeCountList = new List<int>();
        public List<int> itemIdList = new List<int>();
        public List<int> itemCountList = new List<int>();
        // RefUniformItem ids.
        public List<int> uniformItemIdList = new List<int>();
        public List<int> uniformItemCountList = new List<int>();
    }

    public Recyle_Type type;
    public ItemInfo itemInfo = new ItemInfo();
}
