/*
 * Lets the player pick a mine resource type and normal or elite difficulty, then passes the choice
 * to TDSelectDiffcultWindow. Three groups, each bound to one MineType, open that window with their
 * type and an elite flag; an effect runs on effectPlace while this window is open, and the
 * TD_TEAM_GO_DEFEND message closes it.
 */
using UnityEngine;
public class TDSelectWindow : BaseWindowWrapper<TDSelectWindow>
{
    UnityEngine.GameObject effectPlace;
    System.Collections.Generic.List<MineTypeGroup> typeGroupList = new System.Collections.Generic.List<MineTypeGroup>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        this.typeGroupList.Clear();
        var closeBtn = uiPrefab.GetChildControl<UIButtonEx>("Btn_Close");
        EventDelegate.Set(closeBtn.onClick, Close);
        // Children are named "01" to "03"; the types assigned below map them to powder, gold and
        // stone in that order.
        for (int i = 0; i < 3; i++)
        {
            string _name = string.Format("0{0}",i+1);
            var group = new MineTypeGroup();
            group.InitGroup(uiPrefab.GetChildControl<UnityEngine.Transform>(_name).gameObject);
            this.typeGroupList.Add(group);
        }
        this.typeGroupList[0].type = MineType.MAGIC_POWDER;
        this.typeGroupList[1].type = MineType.GOLD;
        this.typeGroupList[2].type = MineType.MAGIC_STONE;

        effectPlace = uiPrefab.GetChildControl<UnityEngine.Transform>("EffectPlace").gameObject;
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        WinMsg.RegisterMsg(WinMsgType.TD_TEAM_GO_DEFEND, OnTDMineGoDefend);
        // Started here and stopped in OnPreClose on the same anchor object.
        UINormalEffect.BeginEffect(this, "UI_Kuangdong", effectPlace, 0.0f, 0.0f, true);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        WinMsg.UnregisterMsg(WinMsgType.TD_TEAM_GO_DEFEND, OnTDMineGoDefend);
        UINormalEffect.StopEffect(effectPlace);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWindow();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    void RefreshWindow()
    {

    }

    void OnTDMineGoDefend(object[] objs)
    {
        Close();
    }

    /// <summary>
    /// Holds one resource type and routes its two buttons to TDSelectDiffcultWindow.
    /// </summary>
    public class MineTypeGroup : UIGroup
    {
        /// <summary>
        /// Assigned by TDSelectWindow after InitGroup; the click handlers read it at click time.
        /// </summary>
        public MineType type;
        public UIButtonEx btnNormal;
        public UIButtonEx btnElite;

        public override void InitGroup(UnityEngine.GameObject _parent)
        {
            base.InitGroup(_parent);

            this.btnNormal = _parent.GetChildControl<UIButtonEx>("Container/Btn_Common");
            this.btnElite = _parent.GetChildControl<UIButtonEx>("Container/Btn_Elite");

            EventDelegate.Set(this.btnNormal.onClick, OnBtnNormalClick);
            EventDelegate.Set(this.btnElite.onClick, OnBtnEliteClick);
        }

        void OnBtnNormalClick()
        {
            // This window stays open; only TD_TEAM_GO_DEFEND closes it.
            BaseWindowWrapper<TDSelectDiffcultWindow>.instance.OpenWindow(this.type, false);
        }

        void OnBtnEliteClick()
        {
            BaseWindowWrapper<TDSelectDiffcultWindow>.instance.OpenWindow(this.type, true);
        }
    }
}
