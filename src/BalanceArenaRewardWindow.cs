/*
 * Runs an eight-card reward window. For a fresh set, each card's reward is shown face up, then the
 * cards flip face down and gather at the center before returning to their places. The player then
 * pays crystal to flip single cards or to buy all the remaining ones at once. The nested
 * RewardGroup wraps one card's widgets and, when clicked, reads the window singleton's turnCount
 * and toggle. Choices go to BalanceArenaMgr, and the server reply handlers registered in OnPreOpen
 * update the cards, turnCount and prices. Closing sends a give-up request, whose reply resets the
 * tweens, closes the window and clears the reward list.
 */
using c2g;
using core;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BalanceArenaRewardWindow : BaseWindowWrapper<BalanceArenaRewardWindow>
{
    /// <summary>
    /// Holds the widgets and state of one card. It is built once per grid slot in
    /// OnInitUIControlLogic and filled again on each open through OnSetValue or OnSetHasTurnValue.
    /// </summary>
    class RewardGroup
    {
        ItemGroup reward;                           //奖励
        public GameObject parent;
        UILabel lblMuit;                            //翻倍
        UILabel lblPrice;                           //翻牌价格
        public UIPlayTween TweenFront;              //正面
        public UIPlayTween TweenBack;               //反面
        BoxCollider collFront;
        BoxCollider collBack;
        UIEventTrigger tog;
        int index = 0;                              //卡牌编号
        UILabel crystalPrice;                       //翻牌的价格
        /// <summary>
        /// Set as soon as a choice is sent, before the server replies, so that OnGetAll and the
        /// edge effects skip this card.
        /// </summary>
        public bool isTurnOver = false;             //是否已经翻开了
        Color priceNormalColor;                     //正常的显示颜色
        UILabelEx lbl_Free;
        public GameObject effectPos;

        public RewardGroup()
        {

        }

        /// <summary>
        /// Must run before any other member, since every later call uses the widgets found here
        /// under the given child paths. The click trigger is added to the front button object, so
        /// clicks come through that side.
        /// </summary>
        public void OnInit(GameObject _parent)
        {
            parent = _parent;
            reward = new ItemGroup();
            reward.InitGroup(_parent.GetChildControl<Transform>("Btn_Reverse/Panel/Prefab_Reward").gameObject);
            lblMuit = parent.GetChildControl<UILabel>("Btn_Reverse/Panel/Lbl_Muti");
            lblPrice = parent.GetChildControl<UILabel>("Btn_Front/Panel/Lbl_Crystal");
            TweenFront = parent.GetChildControl<UIPlayTween>("Btn_Front");
            TweenBack = parent.GetChildControl<UIPlayTween>("Btn_Reverse");
            collFront = parent.GetChildControl<BoxCollider>("Btn_Front");
            collBack = parent.GetChildControl<BoxCollider>("Btn_Reverse");
            tog = TweenFront.gameObject.AddMissingComponent<UIEventTrigger>();
            crystalPrice = parent.GetChildControl<UILabel>("Btn_Front/Panel/Lbl_Crystal");
            lbl_Free = parent.GetChildControl<UILabelEx>("Btn_Front/Panel/Lbl_Free");
            // Keeps the label's prefab color so that OnSetPrice can switch back to it after
            // showing red.
            priceNormalColor = crystalPrice.color;
            effectPos = _parent.GetChildControl<Transform>("Effect").gameObject;
        }

        /// <summary>
        /// 设置组的数据
        /// </summary>
        /// <param name="_brs"></param>
        /// <param name="_index"></param>
        public void OnSetValue(BalanceWinReward _brs, int _index)
        {
            index = _index;
            isTurnOver = false;
            reward.SetGroupValue(_brs.reward);
            reward.UseItemTips();
            lblMuit.text = "MutiTip" + _brs.times;
            // The multiplier label shows only when times is greater than 1.
            lblMuit.gameObject.SetActive(_brs.times>1);
            OnSetTweenEnable(false);
            OnSetColliderEnable(true);
            EventDelegate.Set(tog.onClick, OnClick);
            OnSetPrice(0);
        }

        /// <summary>
        /// 已经翻过牌了
        /// </summary>
        /// <param name="_brs"></param>
        /// <param name="_index"></param>
        public void OnSetHasTurnValue(BalanceWinReward _brs, int _index)
        {
            index = _index;
            reward.SetGroupValue(_brs.reward);
            reward.UseItemTips();
            lblMuit.text = "MutiTip" + _brs.times;
            lblMuit.gameObject.SetActive(_brs.times > 1);
            isTurnOver = true;
            PlayTween(true);
            EventDelegate.Set(tog.onClick, UnityEngineExtends.DoNothing);
            OnSetColliderEnable(false);
            OnShowEffect(_brs.reward.quality);
        }

        /// <summary>
        /// 显示领取的奖励
        /// </summary>
        /// <param name="_rs"></param>
        public void OnShowGetReward(RewardStruct _rs, int _mult)
        {
            reward.SetGroupValue(_rs);
            // Resets the front tween before playing it, so the flip starts from its beginning even
            // if it played earlier.
            TweenFront.gameObject.ResetTween(true); 
            TweenFront.Play(true);
            OnSetColliderEnable(false);
            isTurnOver = true;
            lblMuit.text = "MutiTip" + _mult;
            lblMuit.gameObject.SetActive(_mult > 1);
            OnShowEffect(_rs.quality);
        }

        /// <summary>
        /// 显示效果
        /// </summary>
        /// <param name="_quality"></param>
        private void OnShowEffect(int _quality)
        {
            if(_quality == 5)
            {
                UINormalEffect.BeginEffect(BaseWindowWrapper<BalanceArenaRewardWindow>.instance, "UI_BalanceArena_chengse", effectPos); 
            }
            else if(_quality == 4)
            {
                UINormalEffect.BeginEffect(BaseWindowWrapper<BalanceArenaRewardWindow>.instance, "UI_BalanceArena_zise", effectPos); 
            }
        }

        /// <summary>
        /// 设置当前轮数的价格
        /// </summary>
        /// <param name="_price"></param>
        public void OnSetPrice(int _price)
        {
            if (_price == 0)
            {
                crystalPrice.gameObject.SetActive(false);
                lbl_Free.gameObject.SetActive(true);
            }
            else
            {
                lbl_Free.gameObject.SetActive(false);
                crystalPrice.gameObject.SetActive(true);
                crystalPrice.text = _price.ToString();
                crystalPrice.color = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= _price ? priceNormalColor : Color.red;
            }
        }

        /// <summary>
        /// 设置是否可以点击
        /// </summary>
        /// <param name="_isCan"></param>
        public void OnSetColliderEnable(bool _isCan)
        {
            collFront.enabled = _isCan;
            collBack.enabled = _isCan;
        }

        /// <summary>
        /// 是否播放TWEEN组件
        /// </summary>
        /// <param name="_isCan"></param>
        public void OnSetTweenEnable(bool _isCan)
        {
            TweenFront.enabled = _isCan;
            TweenBack.enabled = _isCan;
        }

        /// <summary>
        /// 当翻牌的时候
        /// </summary>
        void OnClick()
        {
            int price = RefCrystalPrice.GetRefCrystalPrice(BaseWindowWrapper<BalanceArenaRewardWindow>.instance.turnCount).BalanceTurnCardPrice;
            if (BaseWindowWrapper<BalanceArenaRewardWindow>.instance.togIsCheck.value || BaseWindowWrapper<BalanceArenaRewardWindow>.instance.turnCount == 0)
            {
                if (ItemMgr.CheckItemCount((PrizeType)((uint)PrizeType.Crystal), price, 0, true))
                {
                    OnSendChoose();
                }
            }
            else
            {
                string str = GameMessage.GetLang("$balanceArenaRewardCost", price);
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(str, () =>
                {
                    if (ItemMgr.CheckItemCount((PrizeType)((uint)PrizeType.Crystal), price, 0, true))
                    {
                        OnSendChoose();
                    }
                },UnityEngineExtends.DoNothing);
            }
        }

        /// <summary>
        /// 发送选择结果
        /// </summary>
        void OnSendChoose()
        {
            List<int> choose = new List<int>();
            choose.Add(index);
            OnSetTweenEnable(false);
            PluginSingleton<BalanceArenaMgr>.Instance.OnC210c_Balance_ChoosePrize(choose);
            isTurnOver = true;
        }

        public void PlayTween(bool _isForward)
        {
            if (_isForward)
            {
                TweenFront.Play(true);
            }
            else
            {
                TweenBack.Play(true);
            }
        }
    }

    /// <summary>
    /// Window-level controls. They are hidden in OnPreOpen and shown once the reveal finishes or
    /// turned cards are restored.
    /// </summary>
    UIButton btnGetAll;
    UILabel lblAllGetPrice;                                 //购买全部的价格
    UIToggle togIsCheck;
    UIButton btnClose;
    /// <summary>
    /// Holds the highest sequence value among the turned cards. It is used as the row into the
    /// crystal price table and resets to 0 in OnClose.
    /// </summary>
    public int turnCount = 0;                               //当前已经抽卡的次数

    /// <summary>
    /// Keys run from 0 to 7 and match the grid slots Container_Reward1 to Container_Reward8. Reward
    /// indexes from the server are used directly as keys.
    /// </summary>
    Dictionary<int, RewardGroup> rewardGroupList = new Dictionary<int, RewardGroup>();
    List<BalanceWinReward> rewardList = new List<BalanceWinReward>();
    /// <summary>
    /// The home position of each card, captured at init, which DrawRun moves the cards back to
    /// after gathering them at the center.
    /// </summary>
    List<Vector3> rewardPosList = new List<Vector3>();

    Vector3 tweenCenterPos;
    static EventDelegate.Callback wr = null;
    int[] MuitCards = new int[]
    {
        60002,
        60003,
        60005,
    };
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        btnGetAll = uiPrefab.GetChildControl<UIButton>("Btn_AllGet");
        lblAllGetPrice = uiPrefab.GetChildControl<UILabel>("Btn_AllGet/Lbl_Cost");
        togIsCheck = uiPrefab.GetChildControl<UIToggle>("Tge_TipNoMore");
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        togIsCheck = uiPrefab.GetChildControl<UIToggle>("Tge_TipNoMore");
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("Grid"));
        // Saves the don't-ask toggle to PlayerPrefs as 1 or 0, and OnPreOpen reads it back.
        EventDelegate.Set(togIsCheck.onChange, ()=>
            {
                PlayerPrefs.SetInt("balanceArenaCheck", togIsCheck.value ? 1 : 0);
            }
            );
        tweenCenterPos = uiPrefab.GetChildControl<Transform>("Texture_Bg").position;
        // Creates exactly eight card groups, so rewardList must never hold more than eight
        // entries, or the indexing in OnOpen fails.
        for (int i = 0; i < 8; i++)
        {
            RewardGroup rg = new RewardGroup();
            rg.OnInit(uiPrefab.GetChildControl<Transform>("Grid/Container_Reward" + (i + 1)).gameObject);
            rewardGroupList.Add(i, rg); 
            rewardPosList.Add(rg.parent.transform.position);
        }
        EventDelegate.Set(btnGetAll.onClick, OnGetAll);
        EventDelegate.Set(btnClose.onClick, OnCloseHandle);

        subUIPanels.Add(uiPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // The two reply handlers are registered on each pre-open and removed in OnPreClose, so
        // replies are handled only while the window is open.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(33, 12, S210c_Balance_ChoosePrize, false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(33, 24, S2118_Balance_GiveUpChoose, false);
        togIsCheck.value = PlayerPrefs.GetInt("balanceArenaCheck", 0) == 1;
        btnGetAll.gameObject.SetActive(false);
        togIsCheck.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(33, 12, S210c_Balance_ChoosePrize);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(33, 24, S2118_Balance_GiveUpChoose);
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Stops the card effects, and turnCount goes back to 0 so the next set starts priced from
        // turn 0.
        StopAllEffect();
        turnCount =0;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // _turnCount becomes the largest nonzero sequence. For example, sequences 0, 2 and 1 give
        // 2. It stays 0 when no card has been turned.
        int _turnCount = 0;
        Dictionary<int, BalanceWinReward> hiddens = new Dictionary<int, BalanceWinReward>();
        for(int i=0;i<rewardList.Count; i++)
        {
            rewardGroupList[i].OnSetValue(rewardList[i], i); 
            if(rewardList[i].sequence!=0)
            {
                // Keyed by the reward's own index, so two turned rewards with the same index would
                // make Add throw.
                hiddens.Add(rewardList[i].index, rewardList[i]);
                _turnCount = Mathf.Max(_turnCount, rewardList[i].sequence);
            }
        }
        if(_turnCount == 0)//如果还没有翻过牌
        {
            // Fresh set: the reveal coroutine shows the rewards, then shows the buttons itself.
            OnRewardShow();
        }       
        else
        {
            btnGetAll.gameObject.SetActive(true);
            togIsCheck.gameObject.SetActive(true);
            btnClose.gameObject.SetActive(true);
            int muitIndex = 0;
            foreach (var item in hiddens)
            {
                rewardGroupList[item.Key].OnSetHasTurnValue(item.Value, item.Key);
                // Only whether muitIndex ends up nonzero is read below, as a sign that a turned
                // card matches one of the listed ids.
                for (int i = 0; i < MuitCards.Length; i++)
                {
                    if (item.Value.reward.UniformID == MuitCards[i])
                    {
                        muitIndex = item.Value.reward.UniformID - 60000;
                        UINormalEffect.BeginEffect(this, "UI_GetDoubleCard", rewardGroupList[item.Value.index].parent, 0f, 10000f, true);
                    }
                }
            }

            // Once such a card is turned, every card still face down gets a long-running edge
            // effect.
            if (muitIndex != 0)
            {
                for (int i = 0; i < rewardGroupList.Count; i++)
                {
                    if (!rewardGroupList[i].isTurnOver)
                    {
                        UINormalEffect.BeginEffect(this, "UI_BalanceArena_bianyuan", rewardGroupList[i].parent, 0f, 10000f, true);
                    }
                } 
            }
            turnCount = _turnCount;
        }
        OnSetCardPrice();
    }

    /// <summary>
    /// 设置显示的价格
    /// </summary>
    void OnSetCardPrice()
    {
        // Each card shows the price of the next flip, taken from the table row for turnCount.
        int price = RefCrystalPrice.GetRefCrystalPrice(turnCount).BalanceTurnCardPrice;
        foreach (var item in rewardGroupList)
        {
            item.Value.OnSetPrice(price);
        }

        price = 0;
        // The buy-all price sums the rows from turnCount up to 7. For example, turnCount 5 adds
        // rows 5, 6 and 7. At 8 the sum stays 0 and the button is disabled.
        if (turnCount < 8)
        {
            for (int i = turnCount; i < 8; i++)
			{
                price += RefCrystalPrice.GetRefCrystalPrice(i).BalanceTurnCardPrice;
			}
        }
        btnGetAll.isEnabled = price != 0;
        lblAllGetPrice.text = price.ToString();
        lblAllGetPrice.color = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= price ? Color.white : Color.red;
    }

    /// <summary>
    /// 停止所有的闪光效果
    /// </summary>
    void StopAllEffect()
    {
        for (int i = 0; i < rewardGroupList.Count; i++)
        {
            UINormalEffect.StopEffect(rewardGroupList[i].parent);
            if(!rewardGroupList[i].isTurnOver)//如果没有反过来
            {
                UINormalEffect.StopEffect(rewardGroupList[i].effectPos);//停止特效
            }
        }
    }

    /// <summary>
    /// 单个选择返回
    /// </summary>
    /// <param name="_msg"></param>
    void S210c_Balance_ChoosePrize(CrystalNetClient.NetworkPacket _msg)
    {
        S_Balance_ChoosePrize.data msg = _msg.GetPacketData<S_Balance_ChoosePrize.data>();
        // On success each returned item flips its card. The popup list multiplies count by times,
        // and turnCount becomes the highest returned sequence. Any other result shows its name as
        // a message.
        if(msg.result ==core.ProtoEnum.GeneralErrorResult.OK)
        {
            List<RewardStruct> rewardList = new List<RewardStruct>();
            int isMuit = 0;
            int turnCount = 0;
            // Starts from the first item and is replaced by whichever item has a higher sequence,
            // so the multiplier-card check below looks only at the most recent pick.
            core.Balance.item maxItem = msg.items[0];
            StopAllEffect();
            for (int i = 0; i < msg.items.Count; i++)
            {
                RewardStruct r = new RewardStruct(RefUniformItem.GetRef(msg.items[i].uniformId), msg.items[i].count);
                // Tweens were disabled when the choice was sent, so they must be enabled again
                // before OnShowGetReward can play the flip.
                rewardGroupList[msg.items[i].index].OnSetTweenEnable(true);
                rewardGroupList[msg.items[i].index].OnShowGetReward(r, msg.items[i].times);
                r = new RewardStruct(RefUniformItem.GetRef(msg.items[i].uniformId), msg.items[i].count * msg.items[i].times);
                rewardList.Add(r);
                if (turnCount < msg.items[i].sequence)
                {
                    turnCount = msg.items[i].sequence;
                    maxItem = msg.items[i];
                }
                if (msg.items[i].times > 1)//添加特效
                {
                    UINormalEffect go = UINormalEffect.BeginEffect(this, "UI_GetDoubleReward", rewardGroupList[msg.items[i].index].parent, 0f, 0.5f, true);
                }
            }

            for (int i = 0; i < MuitCards.Length; i++)
            {
                if (maxItem.uniformId == MuitCards[i])
                {
                    isMuit = maxItem.uniformId - 60000;
                    UINormalEffect.BeginEffect(this, "UI_GetDoubleCard", rewardGroupList[maxItem.index].parent, 0f, 10000f, true);
                }
            }

            if (isMuit != 0)
            {
                for (int i = 0; i < rewardGroupList.Count; i++)
                {
                    if (!rewardGroupList[i].isTurnOver)
                    {
                        UINormalEffect.BeginEffect(this, "UI_BalanceArena_bianyuan", rewardGroupList[i].parent, 0f, 10000f, true);
                    }
                }
            }


            GetRewardWindow.Open();
            GetRewardWindow.instance.SetData(rewardList);
            // Updating turnCount before OnSetCardPrice moves the per-card and buy-all prices on to
            // the next row.
            this.turnCount = turnCount;
            OnSetCardPrice();
        }
        else
        {
            GameMessage.ShowMessage(msg.result.ToString());
        }
    }

    /// <summary>
    /// 发送丢弃返回
    /// </summary>
    /// <param name="_msg"></param>
    void S2118_Balance_GiveUpChoose(CrystalNetClient.NetworkPacket _msg)
    {
        S_Balance_GiveUpChoose.data msg = _msg.GetPacketData<S_Balance_GiveUpChoose.data>();
        if (msg.result == core.ProtoEnum.GeneralErrorResult.OK)
        {
            for (int i = 0; i < rewardGroupList.Count; i++)
            {
                // Turned cards are reset here so the next open starts with unflipped tweens.
                if(rewardGroupList[i].isTurnOver)//如果已经翻过了卡牌 那么需要让tween恢复至初始状态
                {
                    rewardGroupList[i].TweenFront.gameObject.ResetTween(true);
                    rewardGroupList[i].TweenBack.gameObject.ResetTween(true);
                }
            }
            DoClose();
            rewardList.Clear();
        }
        else
        {
            GameMessage.ShowMessage(msg.result.ToString());
        }
    }

    /// <summary>
    /// 当打开
    /// </summary>
    public void OnTryOpen()
    {
        //将各类数据塞进去
        rewardList = PluginSingleton<BalanceArenaMgr>.Instance.winRewardList;
        if(rewardList.Count == 0)
        {
            DoClose();
        }
        else
        {
            DoOpen();
        }
 
    }

    /// <summary>
    /// 当关闭的时候
    /// </summary>
    void OnCloseHandle()
    {
        // With no card turned yet, giving up asks for confirmation. After at least one flip, the
        // give-up request is sent directly.
        if (turnCount == 0)
        {
            string str = GameMessage.GetLang("$balanceRewardGiveUp");
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(str, () =>
            {
                PluginSingleton<BalanceArenaMgr>.Instance.OnC2118_Balance_GiveUpChoose();
            },UnityEngineExtends.DoNothing);
        }
        else
        {
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2118_Balance_GiveUpChoose();
        }
    }

    /// <summary>
    /// 展示全部奖励后盖牌洗牌
    /// </summary>
    void OnRewardShow()
    {
        // Runs on CoDelegator's coroutine host rather than on this window.
        CoDelegator.Instance.StartCoroutine(DrawRun());
    }

    /// <summary>
    /// 当全部购买时
    /// </summary>
    void OnGetAll()
    {
        // Computes the same sum as OnSetCardPrice, then collects the index of every card not yet
        // turned and sends them all in one request.
        int price = 0;
        if (turnCount < 8)
        {
            for (int i = turnCount; i < 8; i++)
            {
                price += RefCrystalPrice.GetRefCrystalPrice(i).BalanceTurnCardPrice;
            }
        }
        if (togIsCheck.value)
        {
            if (ItemMgr.CheckItemCount((PrizeType)((uint)PrizeType.Crystal), price, 0, true))
            {
                List<int> choose = new List<int>();
                for (int i = 0; i < rewardGroupList.Count; i++)
                {
                    rewardGroupList[i].OnSetTweenEnable(false);
                    if(!rewardGroupList[i].isTurnOver)
                    {
                        choose.Add(i);
                    }
                }
                PluginSingleton<BalanceArenaMgr>.Instance.OnC210c_Balance_ChoosePrize(choose);
            }
        }
        else
        {
            string str = GameMessage.GetLang("$balanceArenaRewardGetAll",price);
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(str, () =>
                {
                    if (ItemMgr.CheckItemCount((PrizeType)((uint)PrizeType.Crystal), price, 0, true))
                    {
                        List<int> choose = new List<int>();
                        for (int i = 0; i < rewardGroupList.Count; i++)
                        {
                            rewardGroupList[i].OnSetTweenEnable(false);
                            if (!rewardGroupList[i].isTurnOver)
                            {
                                choose.Add(i);
                            }
                        }
                        PluginSingleton<BalanceArenaMgr>.Instance.OnC210c_Balance_ChoosePrize(choose);
                    }
                },UnityEngineExtends.DoNothing);
        }
    }


    /// <summary>
    /// Disables input and tweens, flips each card face up 0.2 seconds apart, waits the configured
    /// show time, then flips them back the same way. After that it moves every card to the
    /// background's center over 0.5 seconds and back to its home position. Colliders are enabled as
    /// soon as the return move starts, and the buttons are shown at the end.
    /// </summary>
    IEnumerator DrawRun()
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardGroupList[i].OnSetColliderEnable(false);
            rewardGroupList[i].OnSetTweenEnable(false);
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardGroupList[i].PlayTween(true);
            yield return new WaitForSeconds(0.2f); 
        }

        yield return new WaitForSeconds(PluginSingleton<GeneralDefine>.Instance.BalanceArenaRewardShowtime);
        
        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardGroupList[i].PlayTween(false);
            yield return new WaitForSeconds(0.2f); 
        }

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < rewardList.Count; i++)
        {
            Hashtable args = new Hashtable();
            args.Add("position", tweenCenterPos);
            args.Add("time", 0.5f);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("easeType", iTween.EaseType.linear);
            iTween.MoveTo(rewardGroupList[i].parent, args);
        }
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < rewardList.Count; i++)
        {
            Hashtable args = new Hashtable();
            args.Add("position", rewardPosList[i]);
            args.Add("time", 0.5f);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("easeType", iTween.EaseType.linear);
            iTween.MoveTo(rewardGroupList[i].parent, args);
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardGroupList[i].OnSetColliderEnable(true);
        }
        btnGetAll.gameObject.SetActive(true);
        togIsCheck.gameObject.SetActive(true);
        btnClose.gameObject.SetActive(true);
        yield return null;
    }
}
