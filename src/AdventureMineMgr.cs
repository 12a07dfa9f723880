/*
 * Caches the mine cave state the server sends for the mine windows. Init and Clear register and
 * unregister one handler per reply, paired by module and id, and the C-prefixed methods only send
 * requests. Whole-list replies replace the cave grid, secret slots and rewards. Single-slot, box
 * and counter replies patch one item or value. Most handlers check the result first and ignore a
 * failure, leaving the old state. Slot and box patches find their target by id, so they change
 * nothing unless the matching full reply arrived first.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The mine caves (32/x): which caves are open, the grid of the cave being dug, dig and reset
/// counts, the secret cave and the friends whose secret caves can be helped. The mine windows
/// register for the same replies and redraw from this state, so the handlers here (registered
/// first, at Init) store before the windows read.
/// </summary>
public class AdventureMineMgr : PluginSingleton<AdventureMineMgr>
{
    /// <summary>
    /// Replaced by the reply's own list each time the cave list arrives.
    /// </summary>
    public List<core.MineCaveInfo.data> mineCaves = new List<core.MineCaveInfo.data>();
    /// <summary>
    /// Rebuilt by SetSlots from the cave info reply or the penalty reply; dig replies patch single
    /// entries.
    /// </summary>
    public List<MineSlot> mineSlots = new List<MineSlot>();
    //剩余挖矿次数
    public int digNum = 0;
    //剩余重置次数
    public int resetNum = 0;
    //今日已购买挖矿次数
    public int mineBuyTimes = 0;

    /// <summary>
    /// Set by the secret mini info reply, and also turned on by a dig that opens the secret cave.
    /// In this class, only a mini info reply with isOpen false turns it off.
    /// </summary>
    public bool secretMineIsOpen = false;
    public int secretMineDigNum = 0;
    public int secretMineMaxNum = 0;
    //可探索好友秘密矿洞的次数
    public int canExploreTimes = 0;
    //打开一个秘密矿位的价格，0为免费
    public int secretPrice = 0;
    public List<SecretSlot> secretSlots = new List<SecretSlot>();
    public List<TreaureBox> secretRewards = new List<TreaureBox>();

    public List<core.Mine.mineFriend> mineFriends = new List<core.Mine.mineFriend>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(32, 16, S2010_MineCave_QueryCaveList, true);
        handler.RegisterHandler(32, 17, S2011_MineCave_QueryCaveInfo, true);
        handler.RegisterHandler(32, 18, S2012_MineCave_DigMine, true);
        handler.RegisterHandler(32, 20, S2014_MineCave_DigPenalUpdate, true);
        handler.RegisterHandler(32, 21, S2015_MineCave_ResetNumUpdate, true);
        handler.RegisterHandler(32, 22, S2016_MineCave_DigNumUpdate, true);
        handler.RegisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo, true);
        handler.RegisterHandler(32, 24, S2018_MineCave_QuerySecretCaveFullInfo, true);
        handler.RegisterHandler(32, 26, S201a_MineCave_OpenRewardSlot, true);
        handler.RegisterHandler(32, 27, S201b_MineCave_TreasureBoxUpdate, true);
        handler.RegisterHandler(32, 28, S201c_MineCave_OpenFriendRewardSlotNumUpdate, true);
        handler.RegisterHandler(32, 29, S201d_MineCave_SecretOpenPrizeUpdate, true);
        handler.RegisterHandler(32, 30, S201e_MineCave_FriendList, true);
        handler.RegisterHandler(32, 32, S2020_MineCave_BuyDigger, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(32, 16, S2010_MineCave_QueryCaveList);
        handler.UnregisterHandler(32, 17, S2011_MineCave_QueryCaveInfo);
        handler.UnregisterHandler(32, 18, S2012_MineCave_DigMine);
        handler.UnregisterHandler(32, 20, S2014_MineCave_DigPenalUpdate);
        handler.UnregisterHandler(32, 21, S2015_MineCave_ResetNumUpdate);
        handler.UnregisterHandler(32, 22, S2016_MineCave_DigNumUpdate);
        handler.UnregisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo);
        handler.UnregisterHandler(32, 24, S2018_MineCave_QuerySecretCaveFullInfo);
        handler.UnregisterHandler(32, 26, S201a_MineCave_OpenRewardSlot);
        handler.UnregisterHandler(32, 27, S201b_MineCave_TreasureBoxUpdate);
        handler.UnregisterHandler(32, 28, S201c_MineCave_OpenFriendRewardSlotNumUpdate);
        handler.UnregisterHandler(32, 29, S201d_MineCave_SecretOpenPrizeUpdate);
        handler.UnregisterHandler(32, 30, S201e_MineCave_FriendList);
        handler.UnregisterHandler(32, 32, S2020_MineCave_BuyDigger);
    }

    /// <summary>
    /// These senders change nothing locally; the matching reply handlers update the state.
    /// </summary>
    public void C2010_MineCave_QueryCaveList() { Session.session.Send(make_C2010_MineCave_QueryCaveList.Make()); }
    public void C2011_MineCave_QueryCaveInfo(long _cid, int _caveId) { Session.session.Send(make_C2011_MineCave_QueryCaveInfo.Make(_cid, _caveId)); }
    public void C2012_MineCave_DigMine(int _caveId, int _slotId) { Session.session.Send(make_C2012_MineCave_DigMine.Make(_caveId, _slotId)); }
    public void C2013_MineCave_ResetCave(int _caveId) { Session.session.Send(make_C2013_MineCave_ResetCave.Make(_caveId)); }
    public void C2017_MineCave_QuerySecretCaveMiniInfo(long _cid) { Session.session.Send(make_C2017_MineCave_QuerySecretCaveMiniInfo.Make(_cid)); }
    public void C2018_MineCave_QuerySecretCaveFullInfo(long _cid) { Session.session.Send(make_C2018_MineCave_QuerySecretCaveFullInfo.Make(_cid)); }
    public void C2019_MineCave_OpenRewardBox(int _boxId) { Session.session.Send(make_C2019_MineCave_OpenRewardBox.Make(_boxId)); }
    public void C201a_MineCave_OpenRewardSlot(long _cid, int _slotId) { Session.session.Send(make_C201a_MineCave_OpenRewardSlot.Make(_cid, _slotId)); }
    public void C201e_MineCave_FriendList() { Session.session.Send(make_C201e_MineCave_FriendList.Make()); }
    public void C2020_MineCave_BuyDigger(int _num) { Session.session.Send(make_C2020_MineCave_BuyDigger.Make(_num)); }

    private void S2010_MineCave_QueryCaveList(NetworkPacket _msg)
    {
        c2g.S_MineCave_QueryCaveList.data data = _msg.GetPacketData<c2g.S_MineCave_QueryCaveList.data>();
        mineCaves = data.caves;
    }

    private void S2011_MineCave_QueryCaveInfo(NetworkPacket _msg)
    {
        c2g.S_MineCave_QueryCaveInfo.data data = _msg.GetPacketData<c2g.S_MineCave_QueryCaveInfo.data>();
        // Cave info replaces the whole grid and all three counters at once.
        SetSlots(data.slots);
        digNum = data.digNum;
        resetNum = data.resetNum;
        mineBuyTimes = data.buyDiggerTimes;
    }

    /// <summary>
    /// A dig changes one slot in place (MineWindow redraws that cell) and costs one dig.
    /// </summary>
    private void S2012_MineCave_DigMine(NetworkPacket _msg)
    {
        c2g.S_MineCave_DigMine.data data = _msg.GetPacketData<c2g.S_MineCave_DigMine.data>();
        // Any result other than SUCCESS leaves the grid and the secret flag as they were.
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        // A slot id that is not in the current grid is ignored.
        MineSlot slot = mineSlots.Find(s => s.slotId == data.slot.slotId);
        if (slot != null)
            slot.SetData(data.slot);
        if (data.isOpenSecret)
            secretMineIsOpen = true;
    }

    //挖矿惩罚：整个矿洞矩阵刷新
    private void S2014_MineCave_DigPenalUpdate(NetworkPacket _msg)
    {
        c2g.S_MineCave_DigPenalUpdate.data data = _msg.GetPacketData<c2g.S_MineCave_DigPenalUpdate.data>();
        // The whole grid is rebuilt, so MineSlot objects held from before are no longer in the
        // list.
        SetSlots(data.slots);
    }

    private void S2015_MineCave_ResetNumUpdate(NetworkPacket _msg)
    {
        resetNum = _msg.GetPacketData<c2g.S_MineCave_ResetNumUpdate.data>().resetNum;
    }

    private void S2016_MineCave_DigNumUpdate(NetworkPacket _msg)
    {
        digNum = _msg.GetPacketData<c2g.S_MineCave_DigNumUpdate.data>().digNum;
    }

    private void S2017_MineCave_QuerySecretCaveMiniInfo(NetworkPacket _msg)
    {
        c2g.S_MineCave_QuerySecretCaveMiniInfo.data data = _msg.GetPacketData<c2g.S_MineCave_QuerySecretCaveMiniInfo.data>();
        // A failed query leaves all secret cave counts unchanged.
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        secretMineIsOpen = data.isOpen;
        secretMineDigNum = data.digNum;
        secretMineMaxNum = data.maxNum;
        canExploreTimes = data.canExploreTimes;
    }

    private void S2018_MineCave_QuerySecretCaveFullInfo(NetworkPacket _msg)
    {
        c2g.S_MineCave_QuerySecretCaveFullInfo.data data = _msg.GetPacketData<c2g.S_MineCave_QuerySecretCaveFullInfo.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        // Both lists are cleared and rebuilt in reply order with new objects, so references taken
        // earlier are stale.
        secretSlots.Clear();
        foreach (core.SecretSlotInfo.data info in data.slots)
        {
            SecretSlot slot = new SecretSlot();
            slot.SetData(info);
            secretSlots.Add(slot);
        }
        secretRewards.Clear();
        foreach (core.TreasureBoxInfo.data info in data.boxes)
        {
            TreaureBox box = new TreaureBox();
            box.SetData(info);
            secretRewards.Add(box);
        }
        // Price and explore count are updated only on success, together with the lists.
        secretPrice = data.price;
        canExploreTimes = data.canExploreTimes;
    }

    private void S201a_MineCave_OpenRewardSlot(NetworkPacket _msg)
    {
        c2g.S_MineCave_OpenRewardSlot.data data = _msg.GetPacketData<c2g.S_MineCave_OpenRewardSlot.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        // Patches the matching secret slot in place; an unknown slot id is ignored.
        SecretSlot slot = secretSlots.Find(s => s.slotId == data.slot.slotId);
        if (slot != null)
            slot.SetData(data.slot);
    }

    private void S201b_MineCave_TreasureBoxUpdate(NetworkPacket _msg)
    {
        c2g.S_MineCave_TreasureBoxUpdate.data data = _msg.GetPacketData<c2g.S_MineCave_TreasureBoxUpdate.data>();
        // Unlike the other patches, there is no result check here: any box whose id matches is
        // updated.
        TreaureBox box = secretRewards.Find(b => b.boxId == data.box.boxId);
        if (box != null)
            box.SetData(data.box);
    }

    private void S201c_MineCave_OpenFriendRewardSlotNumUpdate(NetworkPacket _msg)
    {
        // Overwrites the same explore count that the secret cave replies set.
        canExploreTimes = _msg.GetPacketData<c2g.S_MineCave_OpenFriendRewardSlotNumUpdate.data>().num;
    }

    private void S201d_MineCave_SecretOpenPrizeUpdate(NetworkPacket _msg)
    {
        secretPrice = _msg.GetPacketData<c2g.S_MineCave_SecretOpenPrizeUpdate.data>().price;
    }

    private void S201e_MineCave_FriendList(NetworkPacket _msg)
    {
        // Replaced by the reply's own friend list.
        mineFriends = _msg.GetPacketData<c2g.S_MineCave_FriendList.data>().friends;
    }

    private void S2020_MineCave_BuyDigger(NetworkPacket _msg)
    {
        c2g.S_MineCave_BuyDigger.data data = _msg.GetPacketData<c2g.S_MineCave_BuyDigger.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        // Both counts come from the reply rather than from adding the requested number locally.
        mineBuyTimes = data.buyTimes;
        digNum = data.digNum;
    }

    /// <summary>
    /// Builds new MineSlot objects from scratch, in reply order. An empty reply leaves an empty
    /// grid.
    /// </summary>
    private void SetSlots(List<core.MineSlotInfo.data> _slots)
    {
        mineSlots.Clear();
        foreach (core.MineSlotInfo.data info in _slots)
        {
            MineSlot slot = new MineSlot();
            slot.SetData(info);
            mineSlots.Add(slot);
        }
    }
}
