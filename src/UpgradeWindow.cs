/*
 * Hosts four tabs, each tied by name to a sub-window that opens while its toggle is on and closes
 * when the toggle is turned off. OpenWindow stores the chosen tab and an optional card or gem id
 * on that tab's sid, then opens this window. OnOpen applies the level locks, turns on the current
 * tab (the card tab by default) and refreshes the hallows tag. Going back resets the window to the
 * card tab with no card selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeWindow : BaseWindowWrapper<UpgradeWindow>
{
    public class TabGroup : UIGroup
    {
        public UIToggle toggle;
        public UpgradeType type;
        public GameObject unlockGo1;
        public GameObject unlockGo2;
        public GameObject lockGo;
        public UILabelEx unlockLevel;
        public UILabelEx tagLabel;

        /// <summary>
        /// Name of the sub-window this tab drives, used both to fetch it and to pick which
        /// selection to apply.
        /// </summary>
        string controlUI;
        /// <summary>
        /// Fetched on the first toggle-on and cached for later toggles.
        /// </summary>
        BaseWindow window;

        public void Init(UpgradeType _type, string _controlUI, GameObject _parent)
        {
            InitGroup(_parent);
            type = _type;
            controlUI = _controlUI;
            toggle = _parent.GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, OnToggleChanged);
            unlockGo1 = _parent.GetChildControl<Transform>("Background").gameObject;
            unlockGo2 = _parent.GetChildControl<Transform>("Checkmark").gameObject;
            lockGo = _parent.GetChildControl<Transform>("CheckUnlock").gameObject;
            unlockLevel = _parent.GetChildControl<UILabelEx>("CheckUnlock/Lbl_UnlockLevel");
            tagLabel = _parent.GetChildControl<UILabelEx>("Lbl_Tag");
            // Tags start hidden; only the hallows tag is later updated, by RefreshToggleEffect.
            SetTag(0);
        }

        public void OnToggleChanged()
        {
            if (toggle.value)
            {
                // Marks this tab as the outer window's current tab, so the next OnOpen turns this
                // same tab on again.
                instance.currentTab = this;
                if (window == null)
                {
                    window = WindowManager.Instance.GetWindow(controlUI);
                }
                // A non-zero sid preselects that card or gem in the sub-window and is then reset
                // to 0, so later toggles do not apply it again; for other sub-windows it is left
                // as set.
                if (sid != 0)
                {
                    switch (controlUI)
                    {
                        case "UpgradeCardWindow":
                            (window as UpgradeCardWindow).selectCard = PluginSingleton<CardListMgr>.Instance.GetPlayerCardInfo(sid);
                            sid = 0;
                            break;
                        case "UpgradeGemWindow":
                            (window as UpgradeGemWindow).selectGem = PluginSingleton<ItemMgr>.Instance.GetGemInfo(sid);
                            sid = 0;
                            break;
                    }
                }
                else
                {
                    // With no sid the card window opens with no card selected, while the gem
                    // window keeps its previous selection.
                    switch (controlUI)
                    {
                        case "UpgradeCardWindow":
                            (window as UpgradeCardWindow).selectCard = null;
                            break;
                    }
                }
                window.DoOpen();
            }
            else
            {
                if (window != null)
                {
                    window.DoClose();
                }
            }
        }

        public void ChechUnlock(int _currentLevel, int _unlockLevel)
        {
            // A tab is usable once the current level reaches the unlock level: level 20 against 25
            // shows the lock overlay and disables the collider so the tab cannot be clicked, while
            // level 25 shows the normal sprites.
            unlockGo1.SetActive(_currentLevel >= _unlockLevel);
            unlockGo2.SetActive(_currentLevel >= _unlockLevel);
            lockGo.SetActive(_currentLevel < _unlockLevel);
            unlockLevel.text = GameMessage.GetLang("LevelOpenAfterLevelUp", _unlockLevel);
            toggle.collider.enabled = _currentLevel >= _unlockLevel;
        }

        public void SetTag(int _cnt)
        {
            bool isShow = _cnt > 0;
            tagLabel.SetActive(isShow);
        }
    }

    Dictionary<UpgradeType, TabGroup> tablist = new Dictionary<UpgradeType, TabGroup>();
    TabGroup currentTab;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        var pagePanel = "UISv_Type/Panel";
        var target = uiPrefab.GetChildControl<UIPanel>(pagePanel);
        subUIPanels.Add(target);

        TabGroup tempGroup;
        tempGroup = new TabGroup();
        tempGroup.Init(
            UpgradeType.type_card,
            "UpgradeCardWindow",
            uiPrefab.GetChildControl<Transform>(pagePanel + "/UIGrid/Tge_Card").gameObject
        );
        tablist.Add(UpgradeType.type_card, tempGroup);

        tempGroup = new TabGroup();
        tempGroup.Init(
            UpgradeType.type_gem,
            "UpgradeGemWindow",
            uiPrefab.GetChildControl<Transform>(pagePanel + "/UIGrid/Tge_Gem").gameObject
        );
        tablist.Add(UpgradeType.type_gem, tempGroup);

        tempGroup = new TabGroup();
        tempGroup.Init(
            UpgradeType.type_inherit,
            "UpgradeInheritWindow",
            uiPrefab.GetChildControl<Transform>(pagePanel + "/UIGrid/Tge_Inherit").gameObject
        );
        tablist.Add(UpgradeType.type_inherit, tempGroup);

        tempGroup = new TabGroup();
        tempGroup.Init(
            UpgradeType.type_hallows,
            "UpgradeHallowsWindow",
            uiPrefab.GetChildControl<Transform>(pagePanel + "/UIGrid/Tge_Hallows").gameObject
        );
        tablist.Add(UpgradeType.type_hallows, tempGroup);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PlayerResourceBarWindow.instance.SwitchWindow(ToggleWindow.Backup);
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // The card and gem tabs unlock at level 1; the other two read their level from the unlock
        // table.
        tablist[UpgradeType.type_card].ChechUnlock(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel, 1);
        tablist[UpgradeType.type_gem].ChechUnlock(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel, 1);
        tablist[UpgradeType.type_inherit].ChechUnlock(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel, RefUnlockFunction.GetUnlockData(UnlockType.UnlockInherit).UnlockLevel);
        tablist[UpgradeType.type_hallows].ChechUnlock(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel, RefUnlockFunction.GetUnlockData(UnlockType.unlockHallows).UnlockLevel);

        // When no tab has been chosen yet, the card tab is used.
        if (currentTab == null)
        {
            tablist.TryGetValue(UpgradeType.type_card, out currentTab);
        }
        if (currentTab != null)
        {
            // Setting value to true on a toggle that is already on would not raise onChange, so
            // the handler is called directly to reopen the sub-window.
            if (currentTab.toggle.value)
            {
                currentTab.OnToggleChanged();
            }
            else
            {
                currentTab.toggle.value = true;
            }
        }
        RefreshToggleEffect();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    public override void OnReturn()
    {
        // Going back resets to the card tab and clears the selected card, so the next open starts
        // fresh.
        tablist.TryGetValue(UpgradeType.type_card, out currentTab);
        UpgradeCardWindow.instance.selectCard = null;
        if (currentTab != null)
        {
            currentTab.toggle.value = true;
        }
        base.OnReturn();
    }

    void RefreshToggleEffect()
    {
        int hallowsCount = 0;
        // Only the hallows tab gets a count: 1 when hallows is ready or unlocked and a camp hallow
        // can be upgraded, otherwise 0, which hides its tag.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.unlockHallows, false) && PluginSingleton<HallowMgr>.Instance.IsCampHallowCanUpgrade())
        {
            hallowsCount++;
        }
        tablist[UpgradeType.type_hallows].SetTag(hallowsCount);
    }

    public void OpenWindow(UpgradeType _type, long _sid)
    {
        // Only the hallows type is gated here; if hallows is not ready or unlocked, the method
        // returns without changing the tab or opening anything.
        switch (_type)
        {
            case UpgradeType.type_card:
                break;
            case UpgradeType.type_gem:
                break;
            case UpgradeType.type_hallows:
                if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.unlockHallows, true))
                {
                    return;
                }
                break;
        }

        // The tab and sid are stored before opening, so OnOpen turns that tab on and its handler
        // consumes the sid; for example, (type_gem, 42) selects gem 42 and resets sid to 0.
        tablist.TryGetValue(_type, out currentTab);
        currentTab.sid = _sid;
        WindowManager.Instance.OpenAndRecordAllOpen<UpgradeWindow>(instance, PlayerResourceBarWindow.instance);
    }
}
