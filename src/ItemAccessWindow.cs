/*
 * Shows a window listing where an item can be obtained: a header with the item's name, count,
 * icon, quality frame and card stars sits above a scrollable table with one row per produce ID.
 * Setup caches the child controls once and hides the row template. OpenWnd then fills the header
 * through IAItemGroup and reuses or clones pooled ProduceProxy rows before opening. Rows stay
 * pooled across openings in approachList, so rows left over from an earlier, longer list are
 * hidden rather than destroyed. The table sorts rows by GameObject name, and each reposition
 * resets the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemAccessWindow : BaseWindowWrapper<ItemAccessWindow>
{
    /// <summary>
    /// Inactive prototype row; each new ProduceProxy wraps a clone of it parented under the table.
    /// </summary>
    private GameObject ACCESS_GROUP_TEMPLATE;
    private UIPanel panel;
    private UITable table;
    private UIScrollView scrollView;
    private UISprite sptTip;
    private UIButton btnClose;

    /// <summary>
    /// Row pool shared across OpenWnd calls; index i backs produce entry i, and the list only
    /// grows.
    /// </summary>
    private List<ProduceProxy> approachList = new List<ProduceProxy>();
    private IAItemGroup itemGroup = new IAItemGroup();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        approachList.Clear();
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, Close);

        sptTip = uiPrefab.GetChildControl<UISprite>("Spt_IfNo");

        ACCESS_GROUP_TEMPLATE = uiPrefab.GetChildControl<Transform>("UISv_Activity/Panel/ActivityOne").gameObject;
        ACCESS_GROUP_TEMPLATE.SetActive(false);

        itemGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Role_Head").gameObject);

        panel = uiPrefab.GetChildControl<UIPanel>("UISv_Activity/Panel");
        table = panel.gameObject.GetComponentInChildrenFast<UITable>();
        scrollView = panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        if (table != null)
        {
            // Rows are named with zero-padded indices in OpenWnd, so alphabetic sorting keeps list
            // order: index 9 becomes "00000009" and sorts before "00000010", which a plain "9"
            // would not.
            table.sorting = UITable.Sorting.Alphabetic;
            table.onReposition = scrollView.ResetPosition;
        }
        subUIPanels.Add(panel);
    }

    public void OpenWnd(RewardStruct itemData)
    {
        if (itemData == null)
            return;
        itemGroup.SetGroupValue(itemData);
        List<int> produceIdList = itemData.uniformData.ProduceIdList;
        // The empty-list tip shows only when the item has no produce IDs.
        sptTip.gameObject.SetActive(produceIdList.Count == 0);
        for (int pId = 0; pId < produceIdList.Count; pId++)
        {
            // Rows are cloned lazily: with 2 pooled rows and 5 IDs, indices 2 to 4 each create one
            // new row.
            if (pId >= approachList.Count)
            {
                ProduceProxy produceProxy = new ProduceProxy(NGUITools.AddChild(table.gameObject, ACCESS_GROUP_TEMPLATE));
                approachList.Add(produceProxy);
            }
            // Activated before SetData, which may hide the row again when the produce record is
            // missing or a first-buy entry no longer applies.
            approachList[pId].go.SetActive(true);
            approachList[pId].SetData(produceIdList[pId], itemData.uniformData);
            approachList[pId].go.name = pId.ToString("D8");
        }
        // Hides leftover pooled rows: with 5 pooled and 3 IDs, rows 3 and 4 are deactivated.
        for (int i = produceIdList.Count; i < approachList.Count; i++)
        {
            approachList[i].go.SetActive(false);
        }

        // Requests a layout pass so hidden rows collapse and the scroll view resets through
        // onReposition.
        table.repositionNow = true;
        DoOpen();
    }

    public class IAItemGroup : UIGroup
    {
        public UILabelEx lblName;
        public UILabelEx lblNum;
        public UISprite sptIcon;
        public UISprite sptQuality;
        public UISprite sptBg;
        public bool isChip;

        public RewardStruct itemData;

        /// <summary>
        /// Sized once from MaxCardStarLevel; slot i is bound to the child Spt_Star{i+1} in
        /// InitGroup.
        /// </summary>
        public Transform[] stars = new Transform[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            lblName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
            lblNum = _parent.GetChildControl<UILabelEx>("Lbl_Number");
            sptIcon = _parent.GetChildControl<UISprite>("Spt_Icon");
            sptQuality = _parent.GetChildControl<UISprite>("Spt_Quality");
            sptBg = _parent.GetChildControl<UISprite>("Spt_Bg");

            for (int starIndex = 0; starIndex < stars.Length; starIndex++)
            {
                stars[starIndex] = _parent.GetChildControl<Transform>("Spt_Star/Spt_Star" + (starIndex + 1));
            }
        }

        protected override void ClearGroup()
        {
        }

        public void SetGroupValue(RewardStruct itemData)
        {
            this.itemData = itemData;
            lblName.text = itemData.itemName;
            // The number label shows the count returned by ItemMgr.GetConsumeCount for this type
            // and ID, not an amount carried in itemData.
            int rewardCount = ItemMgr.GetConsumeCount(itemData.ItemType, itemData.ItemID);
            lblNum.text = rewardCount.ToString();
            // SetIcon sets isChip, which SetQuality reads to choose between chip and normal
            // quality icons, so this order must stay.
            SetIcon(itemData.ItemType, itemData.ItemID);
            SetQuality(itemData.quality);
            SetStar();
        }

        private void SetIcon(PrizeType _type, int _id)
        {
            isChip = RefUniformItem.IsChip(_type, _id);
            sptIcon.type = isChip ? UIBasicSprite.Type.Chip : UIBasicSprite.Type.Sliced;
            if (sptBg != null)
                sptBg.type = isChip ? UIBasicSprite.Type.Chip : UIBasicSprite.Type.Sliced;
            RefIcon.SetSprite(sptIcon, RefUniformItem.GetItemIconID(_type, _id));
        }

        public void SetQuality(int _quality)
        {
            if (sptQuality == null)
                return;
            RefIcon.SetSprite(sptQuality, isChip ? PluginSingleton<GeneralDefine>.Instance.GetChipQualityIcon(_quality) : PluginSingleton<GeneralDefine>.Instance.GetQualityIcon(_quality));
        }

        private void SetStar()
        {
            // Hides every star first, so a non-card item or a card without star data shows none.
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
            if (itemData.ItemType != PrizeType.Card)
                return;
            RefCard cardData = RefCard.GetCardData(itemData.ItemID);
            // The star count comes from StarLevel[1]: with StarLevel [x, 3] and five slots, stars
            // 0 to 2 show and 3 to 4 stay hidden.
            if (cardData == null || cardData.StarLevel.Count < 2)
                return;
            for (int i = 0; i < cardData.StarLevel[1]; i++)
            {
                if (stars[i] != null)
                {
                    stars[i].gameObject.SetActive(true);
                }
            }
            for (int i = cardData.StarLevel[1]; i < stars.Length; i++)
            {
                if (stars[i] != null)
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
