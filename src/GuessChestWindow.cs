/*
 * Runs a pick-one-of-three chest game. OpenGuessChest checks the data and opens the window, and
 * OnPreOpen builds three chest groups, each with an animated effect and a hidden item widget. When
 * a chest animation reaches its pause point, it stops and becomes clickable. Clicking a chest
 * resumes its animation, shows obtainReward and removes every click handler so only one pick
 * happens. The chest's effect callback then plays a reveal effect, and when that finishes,
 * OtherChestEffect shows the rare card view and reveals the two other rewards. OnPreClose destroys
 * the groups so the next open starts fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuessChestWindow : BaseWindowWrapper<GuessChestWindow>
{
    private UIButton buttonConfirm;
    private List<ChestGroup> chestList = new List<ChestGroup>();
    private ChestGroup selectChest = null;
    private GuessChestData guessData = null;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonConfirm = uiPrefab.GetChildControl<UIButton>("Btn_Confirm");
        EventDelegate.Set(buttonConfirm.onClick, DoClose);
        subUIPanels.Add(uiPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Groups are rebuilt on every open and destroyed in OnPreClose, so chestList holds three
        // entries while the window is open.
        AddChestGroup("GuessChest1");
        AddChestGroup("GuessChest2");
        AddChestGroup("GuessChest3");
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
        for (int i = 0; i < chestList.Count; i++)
        {
            // Each group's item widget and event trigger are destroyed; its effect object is not
            // destroyed here.
            chestList[i].item.parent.Destroy();
            chestList[i].selectEvent.Destroy();
        }
        chestList.Clear();
    }
    private void AddChestGroup(string _wigetName)
    {
        GameObject obj = uiPrefab.GetChildControl<Transform>(_wigetName).gameObject;
        GameObject effect = UIWidgetEffect.BeginEffect(this, "UI_ChestsEffect_1", obj.gameObject).gameObject;
        chestList.Add(new ChestGroup(obj, effect));
    }
    /// <summary>
    /// 选择宝箱
    /// </summary>
    private void SelectChest(ChestGroup _chest)
    {
        selectChest = _chest;
        // A speed of 1 resumes the animation that PauseAnimation set to 0.
        Unity.ChangeObjectAnimSpeed(_chest.chest, 1);
        _chest.item.SetGroupValue(guessData.obtainReward);

        _chest.item.parent.BeginTween(true);
        _chest.SelectChest();

        buttonConfirm.gameObject.SetActive(true);
        for (int i = 0; i < chestList.Count; i++)
        {
            // Every chest's click handlers are cleared, including the one just clicked, so no
            // second chest can be picked.
            chestList[i].selectEvent.onClick.Clear();
        }
    }
    private void OtherChestEffect()
    {
        BaseWindowWrapper<RareCardViewWindow>.instance.OpenRareCardView(new List<RewardStruct> { selectChest.item.itemData });
        // index walks otherRewards separately from i and skips the chosen chest. With three chests
        // this reads exactly two entries, which the Count check in OpenGuessChest guarantees.
        int index = 0;
        for (int i = 0; i < chestList.Count; i++)
        {
            if (chestList[i] != selectChest)
            {
                chestList[i].item.SetGroupValue(guessData.otherRewards[index]);
                // Unchosen items rise only 40 units instead of the 150 set in the ChestGroup
                // constructor.
                chestList[i].tween.to = new Vector3(0, 40, 0);
                chestList[i].item.parent.BeginTween(true);
                Unity.ChangeObjectAnimSpeed(chestList[i].chest, 1);
                index++;
            }
        }
    }
    /// <summary>
    /// 刷新抽卡界面
    /// </summary>
    public void OpenGuessChest(GuessChestData _data)
    {
        // Data without an obtained reward or with fewer than two other rewards is ignored, and the
        // window does not open.
        if (_data.obtainReward == null || _data.otherRewards.Count < 2)
        {
            return;
        }

        // The confirm button stays hidden until SelectChest shows it, so the window can only be
        // closed after a pick.
        buttonConfirm.gameObject.SetActive(false);
        guessData = _data;
        DoOpen();
    }
    public class ChestGroup
    {
        /// <summary>
        /// 宝箱选择事件
        /// </summary>
        public UIEventTrigger selectEvent;
        /// <summary>
        /// 宝箱特效
        /// </summary>
        public GameObject chest;
        /// <summary>
        /// 宝箱动画
        /// </summary>
        public ControlChests chestAnim;
        /// <summary>
        /// 物品的值
        /// </summary>
        public ItemGroup item;
        /// <summary>
        /// 物品的移动特效
        /// </summary>
        public TweenPosition tween;
        public ChestGroup(GameObject _go, GameObject _effect)
        {
            selectEvent = NGUITools.AddMissingComponent<UIEventTrigger>(_go);
            chest = _effect;
            chestAnim = NGUITools.AddMissingComponent<ControlChests>(_effect.GetComponentInChildrenFast<Animation>());
            // PauseAnimation runs when the chest animation signals its pause point.
            EventDelegate.Add(chestAnim.pauseCall, PauseAnimation);

            item = new ItemGroup();
            item.InitGroup(NGUITools.AddChild(_go, Singleton<CommonControlMgr>.Instance.PrefabItem));
            item.UseItemTips(UIWidget.Pivot.Top);
            // The item moves up 150 units and fades from 0 to 1 over 0.5 s after a 0.25 s delay,
            // ignoring time scale. ResetTween puts it back at the start so it stays hidden until
            // BeginTween.
            tween = TweenPosition.Begin(item.parent, 0.5f, new Vector3(0, 150, 0));
            TweenAlpha tweenAlpha = TweenAlpha.Begin(item.parent, 0.5f, 1);
            tween.delay = tweenAlpha.delay = 0.25f;
            tween.ignoreTimeScale = tweenAlpha.ignoreTimeScale = true;
            tweenAlpha.from = 0;
            item.parent.ResetTween(true);
        }
        void PauseAnimation()
        {
            Unity.ChangeObjectAnimSpeed(chest, 0);
            // The click handler is added only once the animation pauses, so chests cannot be
            // picked mid-animation.
            EventDelegate.Add(selectEvent.onClick, delegate()
            {
                BaseWindowWrapper<GuessChestWindow>.instance.SelectChest(this);
            });
        }
        public void BeginEffect()
        {
            UINormalEffect effect = UINormalEffect.BeginEffect(BaseWindowWrapper<GuessChestWindow>.instance, "UI_ChestsEffect_2", item.parent);
            // OtherChestEffect runs when the reveal effect finishes.
            EventDelegate.Add(effect.OnFinished, BaseWindowWrapper<GuessChestWindow>.instance.OtherChestEffect);
        }
        public void SelectChest()
        {
            // The reveal effect waits until the chest animation raises effectCall.
            EventDelegate.Add(chestAnim.effectCall, BeginEffect);
        }
    }
}
