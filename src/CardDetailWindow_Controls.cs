using UnityEngine;

public partial class CardDetailWindow : BaseWindowWrapper<CardDetailWindow>
{
    /// <summary>
    /// Binds the window once: the close and help buttons, the card view, the four tab views with
    /// their tab toggles (one radio group), the card list with its selection marker, and the fate
    /// and rune views that slide in over the card; the awakened card's three sub-tabs are one radio group.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(buttonClose.onClick, OnReturn);
        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        InitToggleTab();

        GameObject viewHero = uiPrefab.GetChildControl<Transform>("Container_Hero").gameObject;
        GameObject viewDetail = uiPrefab.GetChildControl<Transform>("Container_Detail").gameObject;
        GameObject viewSkill = uiPrefab.GetChildControl<Transform>("Container_SkillTab").gameObject;
        GameObject viewAwake = uiPrefab.GetChildControl<Transform>("Container_AwakeTab").gameObject;
        InitHeroTab(viewHero);
        InitDetailTab(viewDetail);
        InitSkillTab(viewSkill);
        InitAwakeShow(viewAwake);
        foreach (UIToggle tab in toggleBreak)
        {
            tab.group = 32;
        }
        BindTab(CardDetailType.Hero, viewHero);
        BindTab(CardDetailType.Detail, viewDetail);
        BindTab(CardDetailType.Skill, viewSkill);
        BindTab(CardDetailType.Awake, viewAwake);
        heroFlag = uiPrefab.GetChildControl<UISprite>("Tabs/Tge_Hero/Spt_Flag");
        skillFlag = uiPrefab.GetChildControl<UISprite>("Tabs/Tge_Skill/Spt_Flag");

        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_CardList/Panel"));
        cardListView.ItemClickEvent = ClickCardGroup;
        cardListView.ItemWrapEnterEvent = CardEnterListView;
        cardListView.ItemWrapOutEvent = CardOutListView;
        cardSelect = uiPrefab.GetChildControl<UISprite>("UISv_CardList/Spt_Select");
        cardAmount = uiPrefab.GetChildControl<UILabelEx>("Lbl_CardNum");

        fateEvent = NGUITools.AddMissingComponent<UIEventTrigger>(viewHero.GetChildControl<Transform>("Container_Fate").gameObject);
        EventDelegate.Add(fateEvent.onClick, () => ToggleFateView(true));
        EventDelegate.Add(btnPreView.onClick, () => ToggleRuneView(true));
    }

    void BindTab(CardDetailType _type, GameObject _view)
    {
        DetailToggle tab = new DetailToggle();
        tab.InitGroup(uiPrefab.GetChildControl<Transform>("Tabs/Tge_" + _type).gameObject, _type, _view);
        tab.toggle.group = 31;
        toggleList[_type] = tab;
    }
}
