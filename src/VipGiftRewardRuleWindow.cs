/*
 * Shows VIP reward rules in two tabs. The weekly tab lists every welfare award in pooled rows
 * built from a hidden template; the awards are copied from ActivityMgr and sorted on each opening.
 * That tab highlights the row for the player's VIP level and scrolls toward it. The daily tab
 * fills two fixed HonorRewardGroup blocks with the VIP awards for the current and next level, or
 * for the previous and current level at the top level. Both group classes fill item slots from
 * reward records and label them with a VIP level taken from the record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipGiftRewardRuleWindow : BaseWindowWrapper<VipGiftRewardRuleWindow>
{
    private UIButton close;

    private UIButton btn_Week;
    private UIButton btn_Daily;

    private UITable listGrid;
    private UIPanel listPanel;
    private UIScrollView scroll;
    private GameObject welGroup;

    private List<VipGiftInfo> _welfareGiftList = new List<VipGiftInfo>();
    private List<WelfareRewardGroup> _rwdGroupList = new List<WelfareRewardGroup>();

    /// <summary>
    /// Two fixed blocks, bound to children Spt_1 and Spt_2 and filled in order by ShowHonorGift.
    /// </summary>
    private HonorRewardGroup[] _honorGift = new HonorRewardGroup[2];

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        close = uiPrefab.GetChildControl<UIButton>("Btn_Out");
        if (close != null)
        {
            EventDelegate.Set(close.onClick, DoClose);
        }

        btn_Daily = uiPrefab.GetChildControl<UIButton>("Btn_Daily");
        btn_Week = uiPrefab.GetChildControl<UIButton>("Btn_Week");
        EventDelegate.Set(btn_Daily.onClick, ShowHonorGift);
        EventDelegate.Set(btn_Week.onClick, ShowWelfareGift);

        listPanel = uiPrefab.GetChildControl<UIPanel>("UISv_WelfareGift/Panel");
        scroll = uiPrefab.GetChildControl<UIScrollView>("UISv_WelfareGift/Panel");
        listGrid = uiPrefab.GetChildControl<UITable>("UISv_WelfareGift/Panel/UIGrid");
        welGroup = uiPrefab.gameObject.GetChildControl<Transform>("UISv_WelfareGift/Container_Reward").gameObject;
        // Template for the weekly rows; it stays hidden, and only its clones are shown.
        welGroup.SetActive(false);
        for (int i = 0; i < _honorGift.Length; i++)
        {
            _honorGift[i] = new HonorRewardGroup();
            _honorGift[i].InitGroup(uiPrefab.GetChildControl<Transform>("UISv_VipGift/Spt_" + (i + 1)).gameObject);
            subUIPanels.Add(_honorGift[i].listPanel);
        }

        subUIPanels.Add(listPanel);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        listPanel.gameObject.SetActive(true);

        // Copied again on every opening, so changes in ActivityMgr since the last opening are
        // picked up.
        _welfareGiftList = new List<VipGiftInfo>(PluginSingleton<ActivityMgr>.Instance.welfareAwards.Values);
        _welfareGiftList.Sort(VipGiftInfo.SortByLevel);

        ShowWelfareGift();
    }

    protected override void OnClose()
    {
        base.OnClose();

        listPanel.gameObject.SetActive(false);
    }

    private void ShowWelfareGift()
    {
        btn_Week.GetComponent<UIToggle>().value = true;

        RefreshPanel(_welfareGiftList);
    }

    private void ShowHonorGift()
    {
        btn_Daily.GetComponent<UIToggle>().value = true;

        RefVIP vipInfo = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();

        var tmpHonorRwd = new List<RefVipAward>();
        // Honor award ids are 2000 plus a VIP level; e.g. level 4 shows 2004 and 2005. At the top
        // level L, the pair is 2000+L-1 and 2000+L instead.
        if (vipInfo.IsMaxLv)
        {
            tmpHonorRwd.Add(RefVipAward.GetVipAward(2000 + vipInfo.VIPLevel - 1));
            tmpHonorRwd.Add(RefVipAward.GetVipAward(2000 + vipInfo.VIPLevel));
        }
        else
        {
            tmpHonorRwd.Add(RefVipAward.GetVipAward(2000 + vipInfo.VIPLevel));
            tmpHonorRwd.Add(RefVipAward.GetVipAward(2000 + vipInfo.VIPLevel + 1));
        }

        // tmpHonorRwd always holds exactly two entries, matching the block count.
        for (int i = 0; i < _honorGift.Length; i++)
        {
            _honorGift[i].SetGroupValue(tmpHonorRwd[i]);
        }
    }

    private void RefreshPanel(List<VipGiftInfo> _giftList)
    {
        int _VipLevel = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel;

        for (int i = 0, length = _giftList.Count; i < length; i++)
        {
            if (i >= _rwdGroupList.Count)
            {
                GameObject newGroup = NGUITools.AddChild(listGrid.gameObject, welGroup);
                WelfareRewardGroup rwdGroup = new WelfareRewardGroup();
                rwdGroup.InitGroup(newGroup);
                _rwdGroupList.Add(rwdGroup);
            }

            _rwdGroupList[i].parent.SetActive(true);
            _rwdGroupList[i].SetGroupValue(_giftList[i]);
            // Zero-padded names such as 00000002 and 00000010 sort by name in list order, where 2
            // and 10 would not.
            _rwdGroupList[i].parent.name = i.ToString("D8");

            // Rows are counted from the end: with 16 awards and VIP level 3, row 12 gets the
            // highlighted box.
            RefIcon.SetSprite(_rwdGroupList[i].spt_BGMid, _VipLevel == _giftList.Count - i - 1 ? "Box01_03" : "Box01_01");
        }

        listGrid.Reposition();
        scroll.ResetPosition();

        int _itemHeight = welGroup.GetComponent<UIWidget>().height;
        int _itemSpace = 4;
        int showIndex = 0;
        // The scroll target in rows is the player's level, capped at Count - 3. E.g. 16 awards,
        // level 5 and row height 100 give maxIndex 13, showIndex 5 and a shift of (100+4)*8 = 832.
        // Level 13 or above gives no shift.
        int maxIndex = _giftList.Count - 3;
        if (_VipLevel > maxIndex)
        {
            showIndex = maxIndex;
        }
        else
        {
            showIndex = _VipLevel;
        }
        // Applied after ResetPosition, so the shift is measured from the start of the list.
        scroll.MoveRelative(new Vector3(0, (_itemHeight + _itemSpace) * (maxIndex - showIndex), 0));
    }

    /// <summary>
    /// One weekly row with six fixed item slots (Prefab_Reward1 to Prefab_Reward6), a VIP label and
    /// a background sprite whose image RefreshPanel sets.
    /// </summary>
    public class WelfareRewardGroup : UIGroup
    {
        public VipGiftInfo rwdInfo;

        public UILabel lbl_Vip;
        public UISprite spt_BGMid;
        public BagItemGroup[] itemGroupList = new BagItemGroup[6];

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            for (int i = 0; i < itemGroupList.Length; i++)
            {
                itemGroupList[i] = new BagItemGroup();
                string itemName = string.Format("Prefab_Reward{0}", i + 1);
                itemGroupList[i].InitGroup(_parent.GetChildControl<Transform>(itemName).gameObject);
            }

            lbl_Vip = _parent.GetChildControl<UILabel>("Lbl_Vip");
            spt_BGMid = _parent.GetChildControl<UISprite>("Spt_BGMid");
        }

        public void SetGroupValue(VipGiftInfo _rwdInfo)
        {
            if (_rwdInfo == null)
            {
                return;
            }
            rwdInfo = _rwdInfo;

            List<RewardStruct> tmpRwdList = _rwdInfo.rwdItemList;
            int rwdCount = Mathf.Min(itemGroupList.Length, tmpRwdList.Count);
            // Rewards are right-aligned: with 4 rewards, slots 2–5 show rewards 0–3 and slots 0–1
            // are hidden. With more than six rewards, only the first six are shown.
            for (int i = itemGroupList.Length - rwdCount; i < itemGroupList.Length; i++)
            {
                itemGroupList[i].parent.SetActive(true);
                itemGroupList[i].SetData(tmpRwdList[i - (itemGroupList.Length - rwdCount)], false);
                itemGroupList[i].SetCount(tmpRwdList[i - (itemGroupList.Length - rwdCount)].count.ToString(),false);
                // Counts above 99999 use font size 32; all others use 40.
                itemGroupList[i].itemNumber.fontSize = tmpRwdList[i - (itemGroupList.Length - rwdCount)].count > 99999 ? 32 : 40;
                itemGroupList[i].UseItemTips(UIWidget.Pivot.Right);
            }
            for (int i = 0; i < itemGroupList.Length - rwdCount; i++)
            {
                itemGroupList[i].parent.SetActive(false);
            }

            // The last three digits of the reward id give the VIP level, e.g. 1007 gives 7.
            int _vipLv = _rwdInfo.rewardID % 1000;
            lbl_Vip.text = PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(_vipLv);
        }
    }

    /// <summary>
    /// One daily block whose item slots are created on demand from the common item prefab inside
    /// its own scroll panel.
    /// </summary>
    public class HonorRewardGroup : UIGroup
    {
        public UILabel lbl_Vip;
        public UISprite spt_BGMid;
        public UIPanel listPanel;
        public UIScrollView listScroll;
        public UITable listTable;
        public List<BagItemGroup> itemGroupList = new List<BagItemGroup>();

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            lbl_Vip = _parent.GetChildControl<UILabel>("Lbl_Vip");
            spt_BGMid = _parent.GetChildControl<UISprite>("Spt_BGMid");
            itemGroupList.Clear();

            listPanel = parent.GetChildControl<UIPanel>("Panel");
            listScroll = parent.GetChildControl<UIScrollView>("Panel");
            listTable = parent.GetChildControl<UITable>("Panel/UIGrid");
        }

        public void SetGroupValue(RefVipAward _rwdInfo)
        {
            if (_rwdInfo == null)
            {
                return;
            }

            // Ids and counts are paired by index, so the shorter list decides how many items are
            // shown.
            int rwdCount = Mathf.Min(_rwdInfo.ItemList.Count, _rwdInfo.ItemCountList.Count);
            for (int i = 0; i < rwdCount; i++)
            {
                // Slots are pooled like the weekly rows: created when needed, reused, and hidden
                // beyond rwdCount.
                if (i >= itemGroupList.Count)
                {
                    BagItemGroup bagGroup = new BagItemGroup();
                    bagGroup.InitGroup(NGUITools.AddChild(listTable.gameObject, Singleton<CommonControlMgr>.Instance.PrefabItem));
                    itemGroupList.Add(bagGroup);
                }

                RewardStruct rwdStruct = new RewardStruct(RefUniformItem.GetRef(_rwdInfo.ItemList[i]), _rwdInfo.ItemCountList[i]);
                itemGroupList[i].parent.SetActive(true);
                itemGroupList[i].SetData(rwdStruct, false);
                itemGroupList[i].itemNumber.fontSize = rwdStruct.count > 99999 ? 32 : 40;
                itemGroupList[i].UseItemTips(UIWidget.Pivot.Top);
            }
            for (int i = rwdCount; i < itemGroupList.Count; i++)
            {
                itemGroupList[i].parent.SetActive(false);
            }

            // Same rule as the weekly rows: VipLV modulo 1000 gives the level for the icon.
            int _vipLv = _rwdInfo.VipLV % 1000;
            lbl_Vip.text = PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(_vipLv);
            // Lays the slots out again after their visibility changed, then moves this block's
            // scroll view back to its start.
            listTable.Reposition();
            listScroll.ResetPosition();
        }
    }
}
